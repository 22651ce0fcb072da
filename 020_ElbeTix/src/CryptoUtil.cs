using System;
using System.Text;
using LogonUserW;

namespace ElbeTix
{
    /// <summary>
    /// Encrypts the keystore passwords the Java services read: DES (CBC, PKCS7) with the key and IV it is given, over
    /// the UTF-8 bytes, as Base64. The framework's DES refuses the all-zero key the callers give as a weak key, so
    /// CyvaZa's DES is used.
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
            return Convert.ToBase64String(CyvaZa.Des(true, mKey, mIV, Encoding.UTF8.GetBytes(text)));
        }
    }
}
