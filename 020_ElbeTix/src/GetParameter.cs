/*
 * Gathers static helpers for an installer. The install directory is read once from the registry
 * when the type initializes, and every config path is built from it. Three shared XmlDocument
 * fields each hold one config file, so a Read call must come before its matching save call, which
 * writes that same document back to the same file. The rest looks up services in a one-time
 * snapshot, finds the local IP, DES-encrypts and decrypts strings as hex, resizes an event log
 * through the registry, and opens an authenticated network connection through mpr.dll.
 */
using System;
using System.Text;
using System.ServiceProcess;
using System.Xml;
using Microsoft.Win32;
using System.Net;
using System.Security.Cryptography;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

namespace ElbeTix
{
    public class GetParameter
    {

        /// <summary>
        /// The one-element NETRESOURCEW array marshals as a pointer to that single struct, which is
        /// what the native call takes.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2W")]
        public static extern int WNetAddConnection2W([MarshalAs(UnmanagedType.LPArray)] NETRESOURCEW[] lpNetResource, [MarshalAs(UnmanagedType.LPWStr)] string lpPassword, [MarshalAs(UnmanagedType.LPWStr)] string UserName, int dwFlags);


        /// <summary>
        /// Snapshot taken once at type initialization; services installed or removed later are not
        /// seen by getservice or IsInstalled.
        /// </summary>
        public static ServiceController[] myServicesArray = ServiceController.GetServices();

        /// <summary>
        /// 根据服务名获的该服务信息
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public static ServiceController getservice(string service)
        {
            try
            {
                foreach (ServiceController sc in myServicesArray)
                {
                    // Exact, case-sensitive match; the first match wins, and null is returned when
                    // nothing matches.
                    if (sc.ServiceName == service)
                    {
                        return sc;

                    }
                }
            }
            catch
            {

            }
            return null;
        }
         /// <summary>
         /// Each document is filled by its Read method and written back by its save method; callers
         /// edit the returned element in place between the two calls, and a later Read replaces
         /// whatever was loaded.
         /// </summary>
         public static XmlDocument doc = new XmlDocument();
         public static XmlDocument doctomcat = new XmlDocument();
         public static XmlDocument docwasce = new XmlDocument();
         /// <summary>
         /// Static initializers run in textual order. If the registry key is missing, path is null,
         /// and concatenation then gives paths rooted at "\" on the current drive.
         /// </summary>
         public static string path = GetParameter.installpath();
        /// <summary>
        /// 取得tomcat的配置文件的根节点
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlElement ReadTomcatXml()
        {
            try
            {


                //==========加载XML文档===========
                doctomcat.XmlResolver = null;
                // With XmlResolver cleared, external DTDs or entities the file references are not
                // fetched. Any load or parse failure returns null instead of throwing.
                doctomcat.Load(GetParameter.path + "\\Tomcat\\conf\\server.xml");
                XmlElement xe = doctomcat.DocumentElement;
                return xe;

            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// 将WasCE配置文件的文档转化成XmlElement类型
        /// </summary>
        /// <returns></returns>
        public static System.Xml.XmlElement ReadWasCEXml()
        {
            try
            {
                docwasce.XmlResolver = null;
                // Same pattern as ReadTomcatXml: a missing or malformed config.xml gives null.
                docwasce.Load(GetParameter.path + "\\WasCE\\var\\config\\config.xml");
                XmlElement xe = docwasce.DocumentElement;
                return xe;
            }
            catch
            {
            }
            return null;

        }


        /// <summary>
        /// 返回docave.cfg的文档
        /// </summary>
        /// <returns></returns>
        public static XmlNode Readdocave()
        {

            try
            {
                doc.XmlResolver = null;
                // Loads data\norrezo.cfg into the shared doc; docsave writes back to this same
                // path.
                doc.Load(GetParameter.path + "\\data\\norrezo.cfg");
                XmlNode xe = doc.DocumentElement;
                return xe;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// 将更改后文档保存
        /// </summary>
        public static void docsave()
        {
            // There is no try/catch here, so I/O errors reach the caller.
            doc.Save(GetParameter.path + "\\data\\norrezo.cfg");
        }
        /// <summary>
        /// 获得安装路径
        /// </summary>
        /// <returns></returns>
        public static string installpath()
        {
            string path;
            // The key is opened read-only under HKLM. A missing key gives null, and a missing
            // value becomes an empty string through Convert.ToString(null).
            RegistryKey key = Registry.LocalMachine;
            //使用RegstryKey类的OpenSubKey（）方法打开软件所在路径的注册表项
            RegistryKey key1 = key.OpenSubKey("Software\\ralmeno\\NorreZo5");

            //使用getValue（）方法得到注册表项中的安装路径
            path = key1 == null ? null : Convert.ToString(key1.GetValue("Installpath"));
            return path;
        }
        /// <summary>
        /// 判断本地机器是否安装service服务
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public static bool IsInstalled(string service)
        {
            // Same lookup as getservice, but without the try/catch.
            foreach (ServiceController sc in myServicesArray)
            {
                if (sc.ServiceName == service)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获得本机的IP地址
        /// </summary>
        /// <param name="mylog">log日志文件</param>
        /// <returns></returns>
        public static string GetLocalIP(EventLogger mylog)
        {
            try
            {
                // Takes the first address resolved for the machine name; with several adapters or
                // IPv6 enabled, the first entry need not be IPv4.
                IPHostEntry hostEntry = Dns.Resolve(Environment.MachineName);
                if (hostEntry.AddressList.Length > 0)
                {
                    return hostEntry.AddressList[0].ToString();
                }

                else
                {
                    return "";
                }
            }
            catch (Exception e)
            {
                // A failure is logged with the localized "L052" message and reported as an empty
                // string, the same result as an empty address list.
                mylog.Error(ServerInstallation.log.GetString("L052", ServerInstallation.culture), e);
                return "";
            }
        }
        //用来加密password
        public static string EncryptPassword(string message)
        {
            // DES (CBC, PKCS7) with an all-zero key and IV over the UTF-8 bytes, as Base64. The framework's DES refuses
            // that key as a weak key, so CyvaZa, which reads these values back, writes them.
            return new LogonUserW.CyvaZa().Encrypt(message);
        }

        /// <summary>
        /// 加密  （直接使用密钥）
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string Encrypt(string pToEncrypt, string sKey)
        {
            // The DES provider defaults to CBC with PKCS7 padding. Key and IV both come from the
            // ASCII bytes of sKey, which must be exactly 8 bytes or setting Key throws.
            System.Security.Cryptography.DESCryptoServiceProvider des = new DESCryptoServiceProvider();


            // Encoding.Default is the system ANSI code page on .NET Framework, so Decrypt must run
            // under the same code page for non-ASCII text to round-trip.
            byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
            des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // Flushing adds the padding. A 5-byte input becomes one 8-byte block (16 hex chars),
            // while an 8-byte input gains a full padding block, giving 16 bytes (32 hex chars).
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Each byte is written as two uppercase hex digits, e.g. 0x0A becomes "0A".
                ret.AppendFormat("{0:X2}", b);
            }
            ret.ToString();
            return ret.ToString();

        }
        /// <summary>
        /// 解密 （直接使用密钥）
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string Decrypt(string pToDecrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            // Parses the hex back in pairs. An odd trailing character is dropped, and a non-hex
            // pair throws FormatException from Convert.ToInt32.
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];

            int x, i;
            for (x = 0; x < pToDecrypt.Length / 2; x++)
            {
                i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // A wrong key or altered input usually fails the padding check here with a
            // CryptographicException.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        /// <summary>
        /// 当运行MS-SQL的卸载程序时，由于会自动生成的注册表信息需要等待几秒之后修改，所以需要先等待个1s后再执行修改事件日志的方法
        /// </summary>
        public static void ChangeRalmeNoEventLog()
        {
            try
            {
                Thread.Sleep(1000);

                RegistryKey key = Registry.LocalMachine;

                // Opened writable. If the RalmeNo log key does not exist, key1 is null and the
                // resulting exception is swallowed by the empty catch.
                RegistryKey key1 = key.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Eventlog\RalmeNo", true);
                key1.SetValue("Retention", 0);
                // Retention 0 lets old events be overwritten as needed; 4194304 is 4 × 1024 × 1024
                // bytes, i.e. 4 MB.
                key1.SetValue("MaxSize", 4194304);
                key1.Close();
                key.Close();


            }
            catch
            {
            }
        }
        /// <summary>
        /// 将修改后的文档保存 
        /// </summary>
        public static void doctomcatsave()
        {

            // Writes the document loaded by ReadTomcatXml back over the same server.xml.
            doctomcat.Save(path + "\\Tomcat\\conf\\server.xml");


        }
        /// <summary>
        /// 将修改后的文档保存到WasCE的配置文件中
        /// </summary>
        public static void docwascesave()
        {

            // Counterpart of ReadWasCEXml; errors propagate, unlike the read.
            docwasce.Save(path + "\\WasCE\\var\\config\\config.xml");


        }
        /// <summary>
        /// 判断字符串是否是数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNum(string str)
        {
            // An empty string returns true and null throws. Char.IsNumber also accepts non-ASCII
            // numerals such as '½', while a sign or decimal point gives false, so "-1" fails.
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsNumber(str, i))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Field order and Unicode layout must mirror the native NETRESOURCEW, so that the four
        /// ints and four string pointers line up when marshaled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct NETRESOURCEW
            {
                public int dwScope;
                public int dwType;
                public int dwDisplayType;
                public int dwUsage;
                [MarshalAs(UnmanagedType.LPWStr)] public string lpLocalName;
                [MarshalAs(UnmanagedType.LPWStr)] public string lpRemoteName;
                [MarshalAs(UnmanagedType.LPWStr)] public string lpComment;
                [MarshalAs(UnmanagedType.LPWStr)] public string lpProvider;

                /// <summary>
                /// Used for SetupNetShare's console trace; null fields print as empty text.
                /// </summary>
                public override string ToString()
                {
                    return "LocalName: " + lpLocalName + " RemoteName: " + lpRemoteName + " Comment: " + lpComment + " lpProvider: " + lpProvider;
                }
            }
        /// <summary>
        /// Returns the Win32 result of WNetAddConnection2W unchanged: 0 on success, an error code
        /// otherwise. Failure is never thrown.
        /// </summary>
        public static int SetupNetShare(string remotepath, string username, string password)
        {

            NETRESOURCEW[] wNetResource = new NETRESOURCEW[1];
            wNetResource[0] = new NETRESOURCEW();
            wNetResource[0].dwType = 0x00000001;
            int flag = 0x00000001; //CONNECT_UPDATE_PROFILE表示建立的时候产生的认证信息保存在注册表中,下次登录的时候可以自动建立.是永久认证
            wNetResource[0].lpLocalName = null; //为空，只建立认证
            wNetResource[0].lpRemoteName = remotepath; //连接和共享的路径
            wNetResource[0].lpProvider = null;  //网络访问提供者名字


            // Prints the resource through its ToString override before connecting.
            Console.WriteLine(wNetResource[0]);
            //这里的username还有password如果使用域帐户的话，用户名要把机器名也要附上去  例如：machinename/administrator这样格式
            int ret = WNetAddConnection2W(wNetResource, password, username, flag);
            return ret;
        }

    }
}
