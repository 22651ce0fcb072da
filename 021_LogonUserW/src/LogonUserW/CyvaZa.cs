using System;
using System.IO;
using System.Runtime;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace LogonUserW
{
    public class CyvaZa
    {
        public CyvaZa() { }

        /// <summary>
        /// The password text the product stores: DES (CBC, PKCS7) with the key and IV GetParameter.EncryptPassword
        /// uses, over the UTF-8 bytes, as Base64.
        /// </summary>
        public string Encrypt(string text)
        {
            return Convert.ToBase64String(Des(true, new byte[8], new byte[8], Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Reads back what Encrypt (and GetParameter.EncryptPassword) writes.
        /// </summary>
        public string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(Des(false, new byte[8], new byte[8], Convert.FromBase64String(text)));
        }

        /// <summary>
        /// Reads back what GetParameter.Encrypt(text, key) writes: hex digits of DES (CBC, PKCS7) with the key's ASCII
        /// bytes as key and IV, over the text in the default encoding.
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            byte[] data = new byte[text.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            byte[] keyBytes = Encoding.ASCII.GetBytes(key);
            return Encoding.Default.GetString(Des(false, keyBytes, keyBytes, data));
        }

        /// <summary>
        /// DES (CBC, PKCS7) through BouncyCastle, whose DES takes the weak all-zero key the product uses.
        /// </summary>
        public static byte[] Des(bool encrypt, byte[] key, byte[] iv, byte[] data)
        {
            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new DesEngine()), new Pkcs7Padding());
            cipher.Init(encrypt, new ParametersWithIV(new KeyParameter(key), iv));
            return cipher.DoFinal(data);
        }
        
		
        public CryptoStream Encryptor(Stream output, byte[] key, byte[] iv)
        {
            this.mCryptoProvider = new DESCryptoServiceProvider();
            this.mEncryptor = this.mCryptoProvider.CreateEncryptor(key, iv);
            this.mBufferSize = 65536;
            this.mBufferPosit = 0;
            this.mBuffer = new byte[65536];
            this.mLastData = new byte[8192];
            return new CryptoStream(output, this.mEncryptor, CryptoStreamMode.Write);
        }

        public int Encrypt(CryptoStream stream, byte[] data, int length, ref int state)
        {
            int offset = 0;
            int total = data.Length;
            do
            {
                int count = Math.Min(this.mBufferSize - this.mBufferPosit, total - offset);
                Buffer.BlockCopy(data, offset, this.mBuffer, this.mBufferPosit, count);
                offset += count;
                this.mBufferPosit += count;
                if (this.mBufferPosit == this.mBufferSize)
                {
                    stream.Write(this.mBuffer, 0, this.mBufferPosit);
                    this.mBufferPosit = 0;
                }
            }
            while (offset < total);
            state = 0;
            return 1;
        }

        public int Encrypt_(CryptoStream stream, byte[] data, int length, ref int state)
        {
			int offset = 0;
            int total = data.Length;
            do
            {
                int count = Math.Min(this.mBufferSize - this.mBufferPosit, total - offset);
                Buffer.BlockCopy(data, offset, this.mBuffer, this.mBufferPosit, count);
                offset += count;
                this.mBufferPosit += count;
                if (this.mBufferPosit == this.mBufferSize)
                {
                    stream.Write(this.mBuffer, 0, this.mBufferPosit);
                    this.mBufferPosit = 0;
                }
            }
            while (offset < total);
			int previous = this.bugFix;
            try
            {
                this.bugFix = this.bugFix + 1;
                Byte stateByte;
                if (previous != 0) stateByte = (Byte)previous;
				else stateByte = 0;
                state = (int)stateByte;
                if (state == 2)
                {
                    this.mLastLen = total;
                    this.mLastData = new byte[this.mLastLen];
                    Buffer.BlockCopy(data, 0, this.mLastData, 0, this.mLastLen);
                }
                return 1;
            }
            finally { }
        }

        public int DecryptClose(CryptoStream stream, ref byte[] data, out int state)
        {
            stream.Close();
            stream = null;
            state = 2;
            data = this.mLastData;
            return this.mLastLen;
        }

        public void Close(CryptoStream stream)
        {
            if (stream != null)
            {
                stream.Close();
                this.mEncryptor = null;
                this.mCryptoProvider = null;
            }

        }


        public CryptoStream Decryptor(Stream input, byte[] key, byte[] iv)
        {
            this.mCryptoProvider = new DESCryptoServiceProvider();
            this.mDecryptor = this.mCryptoProvider.CreateDecryptor(key, iv);
            return new CryptoStream(input, this.mDecryptor, CryptoStreamMode.Read);

        }
        public int Decrypt(CryptoStream stream, ref byte[] data, out int state)
        {
            int count;
            byte[] buffer;
            if (this.mLastData == null || this.mLastLen == 8208)
            {
                count = stream.Read(this.mBuffer, 0, 65536);
                if (count <= 0)
                {
                    state = 2;
                    data = this.mLastData;
                    return this.mLastLen;
                }
                else
                {
                    buffer = new byte[count];
                    state = 1;
                    data = buffer;
                    Buffer.BlockCopy(this.mBuffer, 0, data, 0, count);
                    this.mLastLen = 8208;
                    this.mLastData = new byte[this.mLastLen];
                    Buffer.BlockCopy(data, 8192, this.mLastData, 0, this.mLastLen);
                    return count - this.mLastLen;
                }
            }
            count = 65536 - this.mLastLen;
            int read;
            read = stream.Read(this.mBuffer, 0, count);
            if (read <= 0)
            {
                stream.Close();
                stream = null;
                state = 2;
                data = this.mLastData;
                return this.mLastLen;
            }
            state = 1;
            buffer = new byte[read + this.mLastLen];
            data = buffer;
            Buffer.BlockCopy(this.mLastData, 0, data, 0, this.mLastLen);
            Buffer.BlockCopy(this.mBuffer, 0, data, this.mLastLen, read);
            this.mLastLen = read + this.mLastLen - 8208;
            this.mLastData = new byte[this.mLastLen];
            Buffer.BlockCopy(data, data.Length - this.mLastLen, this.mLastData, 0, this.mLastLen);
            return this.mLastLen;
        }

        public DESCryptoServiceProvider mCryptoProvider;
        private ICryptoTransform mEncryptor;
        private ICryptoTransform mDecryptor;
        private byte[] mBuffer;
        private const int DATA_BLOCK_SIZE = 65536;
        private int mBufferSize;
        private int mBufferPosit;
        private int bugFix;
        private byte[] mLastData;
        private int mLastLen;
        private const int BLOCK_SIZE = 8;
    }



}
