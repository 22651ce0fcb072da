/*
 * Shared static helpers for the relocation tool: finding the install directory in the registry,
 * loading and saving three XML config documents held in static fields, looking up Windows services
 * from a list captured once, DES encryption of strings, rewriting an event log's registry
 * settings, digit checks and connecting a network share through mpr.dll. Each Read method must run
 * before its matching save, because the save writes back the same static XmlDocument that the Read
 * loaded. Edits made through the returned root element are therefore what get persisted.
 * installpath is read again on every load and save, so the registry value must exist at those
 * times.
 */
using System;
using System.Text;

using System.Net;
using System.Security.Cryptography;
using System.ServiceProcess;

using System.Management;
using Microsoft.Win32;  

using System.Xml;
using System.Diagnostics;  

using System.Runtime.InteropServices;
using System.IO;  



namespace ChangeDatabaseLocation
{
    //common parameter
    public class GetParameter
    {
        //dll of mpr, attach the network drive
        [DllImport("mpr.dll")]
        public static extern int WNetAddConnection2W([MarshalAs(UnmanagedType.LPArray, SizeConst = 0)]NETRESOURCEW[] lpNetResource, [MarshalAs(UnmanagedType.LPWStr)] string lpPassword, [MarshalAs(UnmanagedType.LPWStr)] string UserName, int dwFlags);

        //definition of NETRESOURCE
        public struct NETRESOURCEW
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            /// <summary>
            /// The strings are marshalled as pointers to UTF-16 text to match the wide entry point;
            /// a null string goes across as a null pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpLocalName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpRemoteName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpComment;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpProvider;

            /// <summary>
            /// Used by SetupNetShare's console echo; null fields print as empty text after their
            /// labels.
            /// </summary>
            public override string ToString()
            {
                string localName, remoteName, comment, provider;
                localName = "LocalName: " + this.lpLocalName;
                remoteName = " RemoteName: " + lpRemoteName;
                comment = " Comment: " + lpComment;
                provider = " lpProvider: " + lpProvider;
                return localName + remoteName + comment + provider;
            }
        }

        //get an service
        public static ServiceController[] myServicesArray = ServiceController.GetServices();
        
        /// <summary>
        /// A linear search by exact, case-sensitive ServiceName over myServicesArray, which is
        /// filled once when the class initialises. A service installed or removed after that isn't
        /// seen, and a miss returns null.
        /// </summary>
        public static ServiceController getservice(string service)
        {
            foreach (ServiceController aservice in myServicesArray)
            {
                if (aservice.ServiceName == service)
                {
                    return aservice;
                }
            }
            return null;

        }

        /// <summary>
        /// doc backs Readdocave and docsave, doctomcat the Tomcat server.xml, and docwasce the
        /// WasCE config.xml. Each instance is reused, so a later Load replaces its contents and
        /// drops unsaved edits.
        /// </summary>
        public static System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        public static System.Xml.XmlDocument doctomcat = new System.Xml.XmlDocument();
        public static System.Xml.XmlDocument docwasce = new System.Xml.XmlDocument();


        //read the config file of tomcat
        public static System.Xml.XmlElement ReadTomcatXml()
        {
            doctomcat.Load(installpath() + "\\Tomcat\\conf\\server.xml");
            System.Xml.XmlElement rootelem = doctomcat.DocumentElement;
            return rootelem;
        }

        //read the config file of WasCE
        public static System.Xml.XmlElement ReadWasCEXml()
        {
            docwasce.Load(installpath() + "\\WasCE\\var\\config\\config.xml");
            System.Xml.XmlElement rootelem = docwasce.DocumentElement;
            return rootelem;
        }

        //read the config file dos av
        public static System.Xml.XmlNode Readdocave()
        {
            doc.Load(installpath() + "\\data\\norrezo.cfg");
            System.Xml.XmlNode rootnode = doc.DocumentElement;
            return rootnode;
        }

        //get the path of NorreZo install directory
        public static string installpath()
        {
            string rtn;
            // Reads Installpath under HKLM. If the key or the value is missing, rk or GetValue
            // yields null and the call throws NullReferenceException.
            RegistryKey myLocalMachine = Microsoft.Win32.Registry.LocalMachine;
            RegistryKey rk = myLocalMachine.OpenSubKey(@"Software\ralmeno\NorreZo5");
            rtn = rk.GetValue("Installpath").ToString();
            return rtn;
        }

        //check if the service is installed
        public static bool IsInstalled(string service)
        {
            // Uses the same one-time service snapshot as getservice, with an exact name match.
            foreach (ServiceController aservice in myServicesArray)
            {
                if (aservice.ServiceName == service)
                {
                    return true;
                }
            }
            return false;
        }

        //save the config xml
        public static void docsave()
        {
            // Writes doc back, so Readdocave must have loaded it first.
            doc.Save(installpath() + "data\\norrezo.cfg");
        }

        //get the local ip
        public static string GetLocalIP(EventLog mylog)
        {
            string rtn;
            try
            {
                // Resolves the machine's own name and takes whichever address resolution lists
                // first; an empty list gives "".
                IPHostEntry hostEntry = Dns.Resolve(System.Environment.MachineName);

                if (hostEntry.AddressList.Length > 0)
                {
                    rtn = hostEntry.AddressList[0].ToString();
                    return rtn;
                }
                return rtn = "";
            }
            catch (Exception ex)
            {
                // Failures are logged to mylog as an Error entry and come back as "", so callers
                // must read "" as no address.
                mylog.WriteEntry("GetLocalIP() error:" + ex.ToString(), EventLogEntryType.Error);
                return rtn = "";
            }
        }

        //encrypted the password for security
        public static string EncryptPassword(string message)
        {
            // Encrypts the UTF-8 bytes of message with DES, using the fixed key and IV below, and
            // returns Base64 text. Any exception yields null, for example a null message or one
            // whose UTF-8 form exceeds the 65544-byte buffer.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            ICryptoTransform ct;
            // Create buffer and streams
            byte[] buffer = new byte[65544];

            // Create key and initialization vector.
            byte[] key = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };
            byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef };

            // Create an object to perform the data encryption.
            ct = des.CreateEncryptor(key, IV);
            // Create an object to perform the data decryption.
            des.CreateDecryptor(key, IV);

            try
            {
                // i is the number of bytes written into buffer.
                int i = System.Text.Encoding.UTF8.GetBytes(message, 0, message.Length, buffer, 0);
                // Encrypt blocks of 8 bytes using CryptoStream.
                int j = (i / 8) * 8;
                int k = 0;

                while (k < j)
                {
                    // Full 8-byte blocks are encrypted in place. ct keeps the chaining state
                    // across calls, so the output matches a single-pass encryption.
                    ct.TransformBlock(buffer, k, 8, buffer, k);
                    k += 8;
                }

                // The i - j leftover bytes are padded to a whole block. With i = 13, j = 8, so one
                // block goes through the loop, the last 5 bytes become 8, k ends at 16, and the
                // Base64 text is 24 characters. When i is a multiple of 8, a full padding block is
                // added.
                byte[] input = ct.TransformFinalBlock(buffer, k, i - j);
                // The final output is placed right after the blocks already encrypted, so
                // buffer[0..k) holds the whole ciphertext.
                Array.Copy(input, 0, buffer, k, input.Length);
                k += input.Length;

                return (Convert.ToBase64String(buffer, 0, k)).ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Key and IV are both the ASCII bytes of sKey, so sKey must give exactly 8 bytes or
        /// setting Key throws. The plaintext uses Encoding.Default, so Decrypt must run under the
        /// same code page to get the same text back.
        /// </summary>
        public static string Encrypt(string pToEncrypt, string sKey)
        {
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
            // Flushing adds the padding and pushes the last partial block into ms; ms.ToArray
            // would miss it otherwise.
            cs.FlushFinalBlock();

            //generate stringbuilder
            StringBuilder ret = new StringBuilder();

            //convert the encrypted code to a char array
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two uppercase hex digits: a 5-byte input is padded to one
                // 8-byte block and gives 16 characters.
                ret.AppendFormat("{0:X2}", b); //format control, arrangement
            }
            ret.ToString();
            return ret.ToString();
        }

        //decrypt function
        public static string Decrypt(string pToDecrypt, string sKey)
        {
            //new an instance
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            //to determin the digit of encrypted code
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];

            //read the encrypted code by char
            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                // Each pair of hex digits is parsed base 16 into one byte. A trailing odd
                // character is dropped by the integer division, and a non-hex pair throws
                // FormatException.
                int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }

            // These must be the same 8 ASCII characters that were used to encrypt.
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

            //to new an memory stream
            System.IO.MemoryStream ms = new System.IO.MemoryStream();

            //the decryption method
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // A wrong key or altered input usually fails the padding check here and throws
            // CryptographicException.
            cs.FlushFinalBlock();

            StringBuilder ret = new StringBuilder();

            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        
        //change the RalmeNoEventlog max size
        public static void ChangeRalmeNoEventLog()
        {
            try
            {
                // The caller is blocked for one second before the registry is touched.
                System.Threading.Thread.Sleep(1000);

                RegistryKey myLocalMachine = Microsoft.Win32.Registry.LocalMachine;
                // The key is opened writable. A missing RalmeNo key (rk null) or a denied access
                // is swallowed by the empty catch, and the values are then left unchanged.
                RegistryKey rk = myLocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Eventlog\RalmeNo", true);
                rk.SetValue("Retention", 0);
                // Passing int writes DWORD values; 4194304 is 4 x 1024 x 1024.
                rk.SetValue("MaxSize", 4194304);
                rk.Close();
                myLocalMachine.Close();
            }
            catch
            {
                  
            }
        }
        
        //save the tomcat config file
        public static void doctomcatsave()
        {
            doctomcat.Save(installpath() + "\\Tomcat\\conf\\server.xml");
        }

        //save the (was) config file
        public static void docwascesave()
        {
            docwasce.Save(installpath() + "\\WasCE\\var\\config\\config.xml");
        }


        //determin if the input string is numberic
        public static bool IsNum(string str)
        {
            // Char.IsNumber accepts any Unicode numeric character, not only 0-9, and an empty
            // string returns true. Unlike RegeXCheck.IsNum, dots are rejected.
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsNumber(str, i))
                    return false;

            }
            return true;
        }

        //attach a network drive
        public static int SetupNetShare(string remotepath, string username,string password)
        {           
            // Builds one NETRESOURCEW for remotepath with a null local name, so the share is
            // connected without a drive letter. The result is the Win32 return code, where 0 means
            // success.
            NETRESOURCEW[] nr = new NETRESOURCEW[1];
            nr[0] = new NETRESOURCEW();
            nr[0].dwType = 0x00000001;

            int flags = 0x00000001;
            nr[0].lpLocalName = null;
            nr[0].lpRemoteName = remotepath;
            nr[0].lpProvider = null;

            Console.WriteLine(nr[0]);

            int result = WNetAddConnection2W(nr, password, username,flags);

            return result;
        }

        
    }
}
