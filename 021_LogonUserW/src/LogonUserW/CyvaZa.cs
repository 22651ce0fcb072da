using System;
using System.IO;
using System.Runtime;
using System.Security.Cryptography;

namespace LogonUserW
{
    public class CyvaZa
    {
        public CyvaZa() { }
        
		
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
