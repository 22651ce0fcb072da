/*
 * Holds the state for DES encryption and decryption through a buffer, with separate encrypt and
 * decrypt transforms.
 */
using System.Security.Cryptography;

namespace AveAccountManager
{
	public class CyvaZa
	{
		public DESCryptoServiceProvider mCryptoProvider;
		private ICryptoTransform mEncryptor;
		private ICryptoTransform mDecryptor;
		private byte[] mBuffer;
		private int mBufferSize;
		private int mBufferPosit;
		private int bugFix;
		private byte[] mLastData;
		private int mLastLen;
		private const int DATA_BLOCK_SIZE = 65536;
		/// <summary>
		/// DES works on 8-byte blocks.
		/// </summary>
		private const int BLOCK_SIZE = 8;
	}
}
