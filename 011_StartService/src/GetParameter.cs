/*
 * Static helpers for installer chores that share state through static fields. path and path45 are
 * read from the registry when the type is first used, and most file, folder and XML locations are
 * built by appending to them. Three XmlDocument fields hold loaded configs: a Read method loads
 * one and returns its root, callers edit that root, and the matching save method writes the same
 * document back. Runtime DLL setup runs a registry version check, then registry writes, then file
 * copies. The other helpers check services, encrypt strings, resize an event log and connect a
 * network share.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;     // 数据加密命名空间
using Microsoft.Win32;
using restart_services;

namespace StartService
{
    public class GetParameter
    {

        /// <summary>
        /// 获得系统信息
        /// </summary>
        [DllImport("kernel32")]
        public static extern void GetSystemInfo(ref SYSTEM_INFO cpuinfo);

        /// <summary>
        /// The array is marshalled as a pointer to its first element, so a one-element array passes
        /// a single resource description; the result code comes back unchanged.
        /// </summary>
        [DllImport("mpr.dll")]
        public static extern int WNetAddConnection2W(
            [MarshalAs(UnmanagedType.LPArray)] NETRESOURCEW[] lpNetResource,
            [MarshalAs(UnmanagedType.LPWStr)]string lpPassword, 
            [MarshalAs(UnmanagedType.LPWStr)]string UserName, 
            int dwFlags);

        /// <summary>
        /// Field order and the LPWStr strings follow the native wide-character layout, so fields
        /// must not be reordered or removed.
        /// </summary>
        public struct NETRESOURCEW
        {

            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpLocalName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpRemoteName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpComment;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpProvider;


            public override string ToString()
            {
                return "LocalName: " + lpLocalName + " RemoteName: " + this.lpRemoteName + " Comment: " + this.lpComment + " lpProvider: " + this.lpProvider;
            }
        }

        /// <summary>
        /// Mirrors the native layout field by field; the pointer-sized members use UIntPtr so the
        /// struct has the right size in 32- and 64-bit processes. JudgeX64 and copyX64 compare
        /// dwOemId with PROCESSOR_ARCHITECTURE_AMD64.
        /// </summary>
        public struct SYSTEM_INFO
        {
            public uint dwOemId;
            public uint dwPageSize;
            public UIntPtr lpMinimumApplicationAddress;

            public UIntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public uint dwProcessorLevel;
            public uint dwProcessorRevision;

        }

        private const uint PROCESSOR_ARCHITECTURE_AMD64 = 9;

        /// <summary>
        /// Snapshot taken once, when the type is initialized; IsInstalled searches only this array,
        /// so services added or removed later are not seen.
        /// </summary>
        public static ServiceController[] myServicesArray = ServiceController.GetServices();
        /// <summary>
        /// Shared by Readdocave, Readdocave45 and docsave, so whichever read ran last decides what
        /// docsave writes.
        /// </summary>
        public static XmlDocument doc = new XmlDocument();
        /// <summary>
        /// doctomcat and docwasce keep the loaded document between a Read call and its save, so
        /// edits made through the returned root reach disk.
        /// </summary>
        public static XmlDocument doctomcat = new XmlDocument();
        public static XmlDocument docwasce = new XmlDocument();

        /// <summary>
        /// It is "" when the registry key or value is missing, which makes every path derived from
        /// it relative.
        /// </summary>
        public static string path = installpath();//配置docave.cfg 文件的路径.
        public static string path45 = installpath45();//计算版4.5的安装路径

        //卸载需停止应用程序服务
        public static void UnInstallService(string FloderServiceName)
        {

            // Runs uninstall.bat, hidden, from the bin folder of the named subfolder under path
            // and blocks until it exits; any failure, including a missing script, is swallowed and
            // the caller gets no signal.
            try
            {
                // Rereads the registry, which also updates the shared field that later calls use.
                path = installpath();
                Process proc = new Process();
                proc.StartInfo.FileName = "uninstall.bat";
                proc.StartInfo.WorkingDirectory = path + FloderServiceName + @"\bin";
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.Start();
                proc.WaitForExit();
                proc.Dispose();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 获取所有HTTPS端口
        /// </summary>
        public static string HttpsServiceLoad()
        {
            // Port values are joined with a comma: HTTPPortPrimary 8080 and Zeus.WebHost 9443 give
            // "8080,9443", only the second gives ",9443", neither gives "", and any exception
            // gives null.
            string path1 = path;
            string port = "";
            string sLine = "";
            try
            {
              
                if (File.Exists(path1 + "WasCE" + @"\var\config\" + "config-substitutions.properties"))   //判断文件是否存在
                {

                    StreamReader sr1 = File.OpenText(path1 + "WasCE" + @"\var\config\" + "config-substitutions.properties");
                    while ((sLine = sr1.ReadLine()) != null)//从文件读一行文本
                    {
                        // Only the text between the first and second '=' is kept, so "k=a=b"
                        // yields "a"; the first match ends the scan.
                        string[] str = sLine.Split('=');
                        if (str[0] == "HTTPPortPrimary")
                        {
                            port = str[1];
                            break;
                        }
                    }
                    sr1.Close();

                }

                // The .war entry is treated as a folder, since the properties file is opened at a
                // path inside it.
                string jarfile1 = path1 + @"\WasCE\repository\ralmeno\zeus\1.0\zeus-1.0.war";
                if (File.Exists(jarfile1+"\\WEB-INF\\zeus-web.properties"))   //判断文件是否存在
                {
                    StreamReader sr = File.OpenText(jarfile1 + "\\WEB-INF\\zeus-web.properties");

                    while ((sLine = sr.ReadLine()) != null)//从文件读一行文本
                    {
                        // Blank lines and lines without '=' are skipped before the key test, so
                        // str[1] exists whenever the key matches.
                        if(sLine.Length==0)
                            continue;
                        string[] str = sLine.Split('=');
                        if (str.Length == 1)
                            continue;
                        if (str[0] == "Zeus.WebHost")
                        {
                            port = port+","+str[1];
                            break;
                        }
                    }
                }
                return port;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //获得是否是64位操作系统

        public static bool JudgeX64()
        {
            // True only when the architecture value equals the AMD64 code; any exception from the
            // native call gives false.
            try
            {
                SYSTEM_INFO cpuinfo = new SYSTEM_INFO();
                GetSystemInfo(ref cpuinfo);
                string userfolder = GetParameter.path;
                if (cpuinfo.dwOemId == PROCESSOR_ARCHITECTURE_AMD64)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
		/// <summary>
		/// Installs the 32-bit runtime only when versionCompair is false, that is, no api key
		/// exists or its PtfLevel is below 5510. systemfolder must end with a backslash here.
		/// Nothing is caught, so a missing source file throws to the caller.
		/// </summary>
		public static void copyfileX86(string systemfolder)
        {
            string lastversion = "5.5.1.0";
            if (!versionCompair(lastversion, "86"))
            {
                // The registry is written before any copy, so once this succeeds a later call
                // reads PtfLevel 5510 and skips the whole block even if a copy below threw.
                writeRegisterX86(path, lastversion);
                File.Copy(path + "Tsm_api_runtime\\adsmv3.dll", systemfolder + "adsmv3.dll", true);
                File.Copy(path + "Tsm_api_runtime\\dsmntapi.dll", systemfolder + "dsmntapi.dll", true);
                File.Copy(path + "Tsm_api_runtime\\tsmapi.dll", systemfolder + "tsmapi.dll", true);
                File.Copy(path + "Tsm_api_runtime\\tsmutil1.dll", systemfolder + "tsmutil1.dll", true);
                // Directory.Move throws when the destination exists, and the runtime folder is
                // then not deleted.
                Directory.Move(path + "Tsm_api_runtime\\api", path + "\\api");
                Directory.Delete(path + "Tsm_api_runtime", true);
            }
        }
        /// <summary>
        /// Same flow as copyfileX86 for the 64-bit files; a backslash is inserted before each file
        /// name, so systemfolder is passed without one.
        /// </summary>
        public static void copyfileX64(string systemfolder)
        {
            string lastversion = "5.5.1.0";
            if (!versionCompair(lastversion,"64"))
            {
                writeRegisterX64(path, lastversion);
                File.Copy(path + "Tsm_api_runtimeX64\\dsmntapi64.dll", systemfolder + "\\dsmntapi64.dll", true);
                File.Copy(path + "Tsm_api_runtimeX64\\tsmapi64.dll", systemfolder + "\\tsmapi64.dll", true);
                File.Copy(path + "Tsm_api_runtimeX64\\tsmutil164.dll", systemfolder + "\\tsmutil164.dll", true);
                Directory.Move(path + "Tsm_api_runtimeX64\\api64", path + "\\api64");
                Directory.Delete(path + "Tsm_api_runtimeX64", true);
            }
        }
        /// <summary>
        /// 比较版本号
        /// </summary>
        private static bool versionCompair(string version, string bitnum)
        {
            // Returns true only when the api key (bitnum "86") or the api64 key exists and its
            // PtfLevel is at least 5510. Key names compare case-insensitively, so these are the Api
            // and Api64 keys written below.
            int lastversion= 5510;
            RegistryKey newroot = Registry.LocalMachine;
            RegistryKey newkey = null;
            if (bitnum == "86")
            {
                newkey = newroot.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\api");
            }
            else {
                newkey = newroot.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\api64");
            }
            if (newkey != null)
            {
                string pt = newkey.GetValue("PtfLevel").ToString().Replace(".", "");
                int yy = Convert.ToInt32(pt);
                if (yy >= lastversion)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Makes sure CurrentVersion, Api and ComponentsMsi exist, then reopens Api and
        /// ComponentsMsi writable to set the api folder, PtfLevel and the runtime entry. Writing
        /// under LocalMachine needs administrative rights, and a denied open or create throws to
        /// the caller.
        /// </summary>
        private static void writeRegisterX86(string userfolder, string version)
        {
            RegistryKey root = Registry.LocalMachine;
            RegistryKey subroot1 = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\", true);
            if (subroot1 == null)
            {
                root.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\");
            }
            //32位的+api
            RegistryKey subroot = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api", true);
            if (subroot == null)
            {
                root.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api");
            }
            //32位的+ComponentsMsi
            RegistryKey subroot1_ = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi", true);
            if (subroot1_ == null)
            {
                 root.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi");
            }
            // Reopened after the create calls, so both handles are writable whether the keys
            // existed before or were just made.
            RegistryKey firstchild = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api", true);
            RegistryKey secondchild = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi", true);
            firstchild.SetValue("Path", userfolder + "\\api", RegistryValueKind.String);
            firstchild.SetValue("PtfLevel", version, RegistryValueKind.String);
            secondchild.SetValue("TSM API Runtime", "Api", RegistryValueKind.String);
        }
        /// <summary>
        /// Same steps as writeRegisterX86 against Api64, with Path pointing at the api64 folder
        /// that copyfileX64 moves into place.
        /// </summary>
        private static void writeRegisterX64(string userfolder, string version)
        {
            RegistryKey root = Registry.LocalMachine;
            RegistryKey subroot1 = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\", true);
            if (subroot1 == null)
            {
                root.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\"); 
            }
            //64位的+api
            RegistryKey subroot = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api64", true);
            if (subroot == null)
            {
                root.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api64");
            }
            //64位的+ComponentsMsi
            RegistryKey subroot1_ = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi", true);
            if (subroot1_ == null)
            {
                root.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi");
            }
            RegistryKey firstchild = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api64", true);
            RegistryKey secondchild = root.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi", true);
            firstchild.SetValue("Path", userfolder + "\\api64", RegistryValueKind.String);
            firstchild.SetValue("PtfLevel", version, RegistryValueKind.String);
            secondchild.SetValue("TSM API64 Runtime", "Api64", RegistryValueKind.String);
        }

        /// <summary>
        /// Load errors are not caught; edits to the returned element reach disk only through
        /// doctomcatsave.
        /// </summary>
        public static XmlElement ReadTomcatXml()
        {
            doctomcat.Load(path + "\\Tomcat\\conf\\server.xml");
            XmlElement xmlelem = doctomcat.DocumentElement;
            return xmlelem;

        }
        
        /// <summary>
        /// Same pattern as ReadTomcatXml, paired with docwascesave.
        /// </summary>
        public static XmlElement ReadWasCEXml()
        {
            docwasce.Load(path + "\\WasCE\\var\\config\\config.xml");
            XmlElement xmlelem = docwasce.DocumentElement;
            return xmlelem;
        }

        /// <summary>
        /// On failure it writes an entry to mylog and returns null, so callers must check the
        /// result.
        /// </summary>
        public static XmlNode Readdocave45(EventLog mylog)
        {
            XmlNode root = null;
            try
            {
                doc.Load(path45 + "\\data\\norrezo.cfg");
                root = doc.DocumentElement;
            }
            catch (Exception ex)
            {
                mylog.WriteEntry("no found norrezo.cfg file!!");
            }
            return root;
        }

        /// <summary>
        /// Loads from under path; on failure it logs a localized message through FrmMain's logger
        /// and returns null.
        /// </summary>
        public static XmlNode Readdocave(EventLogger mylog)
        {
            XmlNode root = null; 
            try
            {
                doc.Load(path + "\\data\\norrezo.cfg");
                root = doc.DocumentElement;
            }
            catch (Exception ex)
            {
                StartService.FrmMain.myLog.Info(StartService.FrmMain.log.GetString("L0006", StartService.FrmMain.culture));
            }
            return root;
        }


        /// <summary>
        /// A missing key or value causes a null dereference, which is caught and turned into "".
        /// copyfileX86 and HttpsServiceLoad append names with no separator, so they rely on the
        /// stored value ending in one.
        /// </summary>
        public static string installpath()
        {

            try
            {
                string r;
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey key = rk.OpenSubKey(@"Software\ralmeno\NorreZo5");

                r = key.GetValue("installpath").ToString();
                return r;

            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the NorreZo4 key and gives "" when the key or value is missing.
        /// </summary>
        public static string installpath45()
        {

            try
            {

                string r;
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey key = rk.OpenSubKey(@"Software\ralmeno\NorreZo4");
                r = key.GetValue("installpath").ToString();
                return r;
            }
            catch
            {
                return "";
            }
        }




        /// <summary>
        /// 获取原来安装的路径
        /// </summary>
        public static string Oldinstallpath()
        {

            // Reads the same key and value as installpath45, with the same "" fallback.
            try
            {

                string r;
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey key = rk.OpenSubKey(@"Software\ralmeno\NorreZo4");
                r = key.GetValue("installpath").ToString();
                return r;

            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// An absent key gives ""; a missing value throws inside the try, is logged to mylog, and
        /// also gives "".
        /// </summary>
        public static string InstallSource(EventLog mylog)
        {
            string result = "";
            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey key = rk.OpenSubKey(@"Software\ralmeno\NorreZo5");
                if (key != null)
                {
                    result = key.GetValue("InstallSource").ToString();
                }
            }
            catch (Exception ex)
            {
                mylog.WriteEntry("Get install source" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 判断所安装的服务
        /// </summary>
        public static bool IsInstalled(string service)
        {
            bool installed;

            // The match is exact and case-sensitive on ServiceName.
            foreach (ServiceController service1 in myServicesArray)
            {
                if (service1.ServiceName == service)
                {
                    installed = true;
                    return installed;
                }
            }
            return false;
        }


        /// <summary>
        /// 数据加密.
        /// </summary>
        public static string Encrypt(string pToEncrypt, string sKey)
        {
            // The ASCII bytes of sKey serve as both key and IV; DES needs exactly eight, otherwise
            // setting Key throws. Output is uppercase hex: with the default padding, 5 input bytes
            // make one 8-byte block and 16 characters, and 8 bytes make two blocks and 32
            // characters.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();  //把字符串放到byte数组中 
            // Encoding.Default follows the system code page, so the same text can produce
            // different ciphertext on machines with other code pages.
            byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);
            //建立加密对象的密钥和偏移量
            //原文使用ASCIIEncoding.ASCII方法的GetBytes方法
            //使得输入密码必须输入英文文本
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);    //Write  him into the crypto stream 
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            ret.ToString();
            return ret.ToString();
        }

        //修改Eventlog允许最大的容量
        public static void ChangeRalmeNoEventLog()
        {
            // If the RalmeNo log key does not exist, OpenSubKey returns null and the resulting
            // exception is swallowed, so nothing changes.
            try
            {
                System.Threading.Thread.Sleep(1000);
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey key = rk.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Eventlog\RalmeNo", true);

                // Retention 0 lets the log overwrite old events as needed; MaxSize 4194304 is 4 ×
                // 1024 × 1024 bytes.
                key.SetValue("Retention", 0, RegistryValueKind.DWord);
                // 修改的日志Maxsize大小，但是原来的日志文件不变
                key.SetValue("MaxSize", 4194304, RegistryValueKind.DWord);

                key.Close();
                rk.Close();
            }
            catch { }
        }

        /// <summary>
        /// Must follow ReadTomcatXml, because it writes whatever doctomcat holds to that file;
        /// docwascesave pairs with ReadWasCEXml the same way.
        /// </summary>
        public static void doctomcatsave()
        {
            doctomcat.Save(path + @"\Tomcat\conf\server.xml");

        }

        public static void docwascesave()
        {
            docwasce.Save(path + @"\WasCE\var\config\config.xml");

        }

        /// <summary>
        /// Writes to the config under path even when Readdocave45 last loaded doc from under
        /// path45.
        /// </summary>
        public static void docsave()
        {
            doc.Save(path + @"data\norrezo.cfg");

        }

        /// <summary>
        /// "123" is true, "-1" and "1.5" are false, "" is true because the loop never runs, and
        /// null throws; other Unicode number characters such as '²' also count.
        /// </summary>
        public static bool IsNum(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsNumber(str, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// On AMD64 the x64 build of EmRuntime.dll replaces the plain one in two folders; on other
        /// architectures the x64 builds are deleted. Any exception ends the method silently and
        /// skips the remaining steps.
        /// </summary>
        public static void copyX64()
        {
            try
            {
                SYSTEM_INFO cpuinfo = new SYSTEM_INFO();
                GetSystemInfo(ref cpuinfo);
                string userfolder = GetParameter.path;
                if (cpuinfo.dwOemId == PROCESSOR_ARCHITECTURE_AMD64)
                {
                    if (File.Exists(userfolder + @"\ZeusJob\bin\login\bin\LoginValided\window\EmRuntime_x64.dll"))
                    {
                        // The old file is deleted first because File.Move throws when the
                        // destination exists.
                        File.Delete(userfolder + @"\ZeusJob\bin\login\bin\LoginValided\window\EmRuntime.dll");
                        File.Move(userfolder + @"\ZeusJob\bin\login\bin\LoginValided\window\EmRuntime_x64.dll", userfolder + @"\ZeusJob\bin\login\bin\LoginValided\window\EmRuntime.dll");
                    }
                    if (File.Exists(userfolder + @"\ZeusJob\bin\login\bin\EmRuntime_x64.dll"))
                    {
                        File.Delete(userfolder + @"\ZeusJob\bin\login\bin\EmRuntime.dll");
                        File.Move(userfolder + @"\ZeusJob\bin\login\bin\EmRuntime_x64.dll", userfolder + @"\ZeusJob\bin\login\bin\EmRuntime.dll");
                    }
                }
                else
                {
                    File.Delete(userfolder + @"\ZeusJob\bin\login\bin\LoginValided\window\EmRuntime_x64.dll");
                    File.Delete(userfolder + @"\ZeusJob\bin\login\bin\EmRuntime_x64.dll");
                }
            }
            catch (Exception ex)
            {
            }

        }


        /// <summary>
        /// 返回1表示成功
        /// 返回1219提供的凭据与已存在的凭据集冲突。
        /// </summary>
        public static int SetupNetShare(string remotepath, string username, string password)
        {
            // The null local name makes a connection without mapping a drive letter; the native
            // result code is returned as it is.
            NETRESOURCEW[] strNetRes = new NETRESOURCEW[1];
            strNetRes[0] = new NETRESOURCEW();
            strNetRes[0].dwType = 1;
            int dwFlags = 1;
            strNetRes[0].lpLocalName = null;
            strNetRes[0].lpRemoteName = remotepath;
            strNetRes[0].lpProvider = null;
            // Prints the description through NETRESOURCEW.ToString, which holds no credentials.
            System.Console.WriteLine(strNetRes[0]);
            int return2 = WNetAddConnection2W(strNetRes, password, username, dwFlags);
            return return2;
        }



    }
}
