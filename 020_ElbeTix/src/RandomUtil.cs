/*
 * Builds a random ASCII string of num characters, or 8 when num is zero or negative, from
 * cryptographic random bytes.
 */
using System.Security.Cryptography;
using System.Text;

namespace ElbeTix
{
    public class RandomUtil
    {
        public static string rand(int num)
        {
            if (num <= 0)
            {
                num = 8;
            }

            byte[] randomBytes = new byte[num];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            byte[] result = new byte[num];

            for (int i = 0; i < num; i++)
            {
                // Maps each byte b to b % 79 + 48, so 0 gives '0', 78 gives '~' and 255 gives 'B'.
                result[i] = (byte)(randomBytes[i] % 79 + 48);
            }
            return Encoding.ASCII.GetString(result);
        }
    }
}
