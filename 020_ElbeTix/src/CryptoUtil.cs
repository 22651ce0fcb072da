using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace ElbeTix
{
    /// <summary>
    /// Encrypts the keystore passwords the Java services read: DES (CBC, PKCS7) with the key and IV it is given, over
    /// the UTF-8 bytes, as Base64. The framework's DES refuses the all-zero key the callers give as a weak key, so the
    /// DES of BouncyCastle is used.
    /// </summary>
    public class CryptoUtil
    {
        private byte[] mKey;
        private byte[] mIV;

        public void Initialize(byte[] key, byte[] iv)
        {
            mKey = key;
            mIV = iv;
        }

        public string Encrypt(string text)
        {
            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new DesEngine()), new Pkcs7Padding());
            cipher.Init(true, new ParametersWithIV(new KeyParameter(mKey), mIV));
            return Convert.ToBase64String(cipher.DoFinal(Encoding.UTF8.GetBytes(text)));
        }
    }
}
