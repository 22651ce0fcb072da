using System; 
using System.Text; 
using System.Security.Cryptography; 
using System.IO;
 
namespace ChangeDatabaseLocation
{
    //can de/encrypt by DES algorithm
    public class Des
    {
        //constructor
        public Des() { }

        //how to encrypt
        public string Encrypt(string pToEncrypt,string sKey)
        {
            // Key and IV are both the ASCII bytes of sKey. DES takes exactly 8 bytes for each, so
            // sKey must be 8 ASCII characters or the setters throw.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            //get the byte array of the original code, and convert the original code to be a string
            byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);

            //key in the PublicKey.Key 
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);

            //initialize vector in the PublicKey.Key 
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

            //initialize a memory stream
            System.IO.MemoryStream ms = new System.IO.MemoryStream();

            //set write method and encription method
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block. Output is always a whole number of
            // 8-byte blocks, e.g. 5 input bytes give 8 and 8 give 16.
            cs.FlushFinalBlock();

            //generate stringbuilder
            StringBuilder ret = new StringBuilder();

            //convert the encrypted code to a char array
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two uppercase hex digits, so 16 cipher bytes give a
                // 32-character string.
                ret.AppendFormat("{0:X2}", b); //format control, arrangement
            }
            ret.ToString();
            return ret.ToString();
        }

        /// <summary>
        /// Input must be the hex text from Encrypt with the same key. An odd trailing character is
        /// dropped by Length / 2, and a non-hex pair throws FormatException.
        /// </summary>
        public string Decrypt(string pToDecrypt,string sKey)
        {
            //new an instance
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            //to determin the digit of encrypted code
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];

            //read the encrypted code by char
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }

            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

            //to new an memory stream
            System.IO.MemoryStream ms = new System.IO.MemoryStream();

            //the decryption method
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();

            StringBuilder ret = new StringBuilder();

            // Encoding.Default must match the encoding used when encrypting, or characters outside
            // ASCII can come back different.
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
    }
}
