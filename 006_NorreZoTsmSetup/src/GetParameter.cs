/*
 * Installs a bundled TSM API runtime, four DLLs plus an api folder, from a Tsm_api_runtime staging
 * folder under the install path recorded in the registry. The routine for the detected
 * architecture first calls versionCompair. Only when that returns false does it copy the DLLs into
 * the given system folder, swap in the new api folder and rewrite the API registry values. When no
 * step throws, it deletes the staging folder in either case. The 64-bit routine uses the
 * Wow6432Node registry view and SysWow64, and the 32-bit routine uses the native ones.
 */
using System;

using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;

namespace NorreZoTsmSetup
{
    public class GetParameter
    {

        /// <summary>
        /// GetSystemInfo fills this struct in place through its ref parameter, so the field order
        /// and widths set what the native call writes into it. Only dwOemId is read here.
        /// </summary>
        public struct SYSTEM_INFO
        {
            /// <summary>
            /// This is read as one 32-bit value. It equals 9 only when the architecture half is 9
            /// and the reserved half is 0, and that is the case JudgeX64 tests.
            /// </summary>
            public uint dwOemId;
            //用于同时表示OEM标识、系统体系结构和处理器级别
            public uint dwPageSize;  //处理器的页面大小和大小写-敏感型系统中处理器粒度
            public UIntPtr lpMinimumApplicationAddress;   //应用程序和DLL的最小(低)内存地址
            public UIntPtr lpMaximumApplicationAddress;     //应用程序和DLL的最大(高)内存地址
            public UIntPtr dwActiveProcessorMask;   //启用处理器的掩码。如果某一位被置位了，则可以在系统上执行相应的处理器
            public uint dwNumberOfProcessors;  //系统上处理器的数量
            public uint dwProcessorType;     //系统使用的处理器类型
            public uint dwAllocationGranularity;     //Win32虚拟内存保留时预定的起始地址的粒度
            public uint dwProcessorLevel;   //系统处理器型号
            public uint dwProcessorRevision;    //系统处理器版本
        }
        [DllImport("kernel32")]
        public static extern void GetSystemInfo(ref SYSTEM_INFO cpuinfo);
        public static string getSystemDirectoryPath()
        {
            string SystemDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
            return SystemDirectoryPath;

        }
        /// <summary>
        /// Appends to the windir environment variable, so C:\Windows becomes C:\Windows\SysWow64,
        /// the folder for 32-bit system DLLs on 64-bit Windows. If windir is unset, the result is
        /// just \SysWow64.
        /// </summary>
        public static string getSystemDirectoryPathX64()
        {

            return System.Environment.GetEnvironmentVariable("windir") + (@"\SysWow64");

        }
        /// <summary>
        /// Any exception from the native call is caught and reported as false, which sends Main
        /// down the 32-bit route.
        /// </summary>
        public static bool JudgeX64()
        {
            try
            {
                SYSTEM_INFO cpuinfo = new SYSTEM_INFO();
                GetSystemInfo(ref cpuinfo);
                if (cpuinfo.dwOemId == 9) //处理器结构PROCESSOR_ARCHITECTURE_AMD64
                {
                    return true;
                }
                else
                {
                    return false;

                }
            }
            catch (System.Exception ex)
            {
                return false;
            }

        }
        /// <summary>
        /// 获取install路径
        /// </summary>
        /// <returns></returns>
        public static string installpath()
        {
            // The NorreZo5 key is read only when the IBM_NorreZo5 value is empty. A missing key or
            // value throws and yields an empty string. Callers append folder names directly, so
            // the stored path must end with a backslash.
            try
            {
                if (!string.IsNullOrEmpty(Registry.LocalMachine.OpenSubKey("Software\\ralmeno\\IBM_NorreZo5").GetValue("installpath").ToString()))
                {
                    return Registry.LocalMachine.OpenSubKey("Software\\ralmeno\\IBM_NorreZo5").GetValue("installpath").ToString();
                }
                else
                {
                    return Registry.LocalMachine.OpenSubKey("Software\\ralmeno\\NorreZo5").GetValue("installpath").ToString();
                }

            }
            catch
            {
                return "";
            }
        }
       /// <summary>
       /// Evaluated once, when the class is first used, while the copy methods also call
       /// installpath() again. An empty result makes the api and staging paths relative to the
       /// current directory.
       /// </summary>
       public static string path = installpath();
       public static void copyfileX64(string systemfolder)
        {
            // Any failure stops the remaining steps and is swallowed without a log entry, so the
            // copy can be left half done.
            try
            {
                // writeRegisterX64 stores this value as PtfLevel. With the dots removed it matches
                // the 5510 constant inside versionCompair.
                string version = "5.5.1.0";
                if (!versionCompair(version, "64"))
                {

                    File.Copy(installpath() + @"Tsm_api_runtime\adsmv3.dll", systemfolder + @"\adsmv3.dll", true);//复制文件
                    File.Copy(installpath() + @"Tsm_api_runtime\dsmntapi.dll", systemfolder + @"\dsmntapi.dll", true);//复制文件
                    File.Copy(installpath() + @"Tsm_api_runtime\tsmapi.dll", systemfolder + @"\tsmapi.dll", true);//复制文件
                    File.Copy(installpath() + @"Tsm_api_runtime\tsmutil1.dll", systemfolder + @"\tsmutil1.dll", true);//复制文件
                    // Directory.Move fails when the target already exists, so an old api folder is
                    // removed first. The move must also come before the staging folder is deleted
                    // recursively, or the new api folder would be lost with it.
                    if (Directory.Exists(path + @"api"))
                    {
                        Directory.Delete(path + @"api", true);
                        Directory.Move(path + @"Tsm_api_runtime\api", installpath() + @"api");

                    }
                    else
                    {
                        Directory.Move(path + @"Tsm_api_runtime\api", installpath() + @"api");
                    }
                    Directory.Delete(path + @"Tsm_api_runtime", true);
                    writeRegisterX64(installpath(), version);
                }
                else
                {
                    // Nothing needs replacing, so only the staging folder is removed.
                    Directory.Delete(path + @"Tsm_api_runtime", true);
                }


            }
            catch
            {

            }
        }
       /// <summary>
       /// Runs the same steps as copyfileX64 against the native registry view, but without its own
       /// try, so exceptions reach Main and are logged there.
       /// </summary>
       public static void copyfileX86(string systemfolder)
        {
            string version = "5.5.1.0";
            if (!versionCompair(version, "86"))
            {

                File.Copy(installpath() + @"Tsm_api_runtime\adsmv3.dll", systemfolder + @"\adsmv3.dll", true);//复制文件
                File.Copy(installpath() + @"Tsm_api_runtime\dsmntapi.dll", systemfolder + @"\dsmntapi.dll", true);//复制文件
                File.Copy(installpath() + @"Tsm_api_runtime\tsmapi.dll", systemfolder + @"\tsmapi.dll", true);//复制文件
                File.Copy(installpath() + @"Tsm_api_runtime\tsmutil1.dll", systemfolder + @"\tsmutil1.dll", true);//复制文件

                if (Directory.Exists(path + @"api"))
                {
                    Directory.Delete(path + @"api", true);
                    Directory.Move(path + @"Tsm_api_runtime\api", installpath() + @"api");

                }
                else
                {

                    Directory.Move(path + @"Tsm_api_runtime\api", installpath() + @"api");

                }
                Directory.Delete(path + @"Tsm_api_runtime", true);
                writeRegisterX86(installpath(), version);

            }
            else
            {
                Directory.Delete(path + @"Tsm_api_runtime", true);

            }

        }
       /// <summary>
       /// Returns an empty string when the NorreZo5 key is missing. A missing InstallSource value
       /// throws inside the try, is written to the given log, and also yields an empty string.
       /// </summary>
       public static string InstallSource(EventLog mylog)
        {

            string dir = "";
            try
            {
                RegistryKey registry1;
                registry1 = Registry.LocalMachine.OpenSubKey("Software\\ralmeno\\NorreZo5");
                if (registry1 != null)
                {
                    dir = registry1.GetValue("InstallSource").ToString();
                }
            }
            catch (Exception ex)
            {
                mylog.WriteEntry(@"Get install source" + ex.Message);

            }
            return dir;
        }
       /// <summary>
       /// Returns true when the registered API should be kept and false when it should be
       /// installed. The value of bitnum picks the registry view, and any value other than "86"
       /// reads Wow6432Node.
       /// </summary>
       private static bool versionCompair(string version, string bitnum)
        {

            int programversion = 5510;
            RegistryKey hk = Registry.LocalMachine;
            RegistryKey config = null;
            if (bitnum == "86")
            {
                config = hk.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\api");

            }
            else
            {
                config = hk.OpenSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\api");

            }
            if (config != null)
            {
                string currentversion = config.GetValue("PtfLevel").ToString().Replace(".", "");
                string currentpath = config.GetValue("Path").ToString();


                int curtag = Convert.ToInt32(currentversion);
                Program.mylog.WriteEntry(@"currentversion:" + curtag + ";versionnum:" + programversion, EventLogEntryType.Information);
                if (curtag < programversion)
                {
                    Program.mylog.WriteEntry(@"now update api " + curtag + @" to " + programversion, EventLogEntryType.Information);
                    return false;
                   
                }
                else if (curtag > programversion)
                {
                    Program.mylog.WriteEntry(@"The current version (" + curtag + @") is higher then the needed version (" + programversion + @").", EventLogEntryType.Information);
                    return true;
                    
                }
                else
                {

                     // At exactly 5510, the API is kept only when its Path does not point into a
                     // NorreZo5\Manager\api folder; one that does is installed again.
                     if (currentpath.Contains(@"NorreZo5\Manager\api"))
                    {
                        return false;
                    }
                     else
                     {
                         return true;
                     }
                }


            }
            // With no api key at all, the runtime counts as missing and gets installed.
            return false;
        }
       /// <summary>
       /// Creates any missing keys, then sets Path to the install path plus api and PtfLevel to the
       /// version, which are the two values versionCompair reads on a later run. Any failure
       /// produces one generic log line, and values already written stay written.
       /// </summary>
       private static void writeRegisterX64(string userfolder, string version)
        {
            try
            {
                RegistryKey registryWow6432 = Registry.LocalMachine;
                if (registryWow6432.OpenSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\", true) == null)
                {
                    registryWow6432.CreateSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\");
                }
                if (registryWow6432.OpenSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\Api", true) == null)
                {
                    registryWow6432.CreateSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\Api");
                }
                if (registryWow6432.OpenSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\ComponentsMsi", true) == null)
                {
                    registryWow6432.CreateSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\ComponentsMsi");
                }

                RegistryKey config2 = registryWow6432.OpenSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\Api", true);
                RegistryKey config3 = registryWow6432.OpenSubKey(@"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\ComponentsMsi", true);
                config2.SetValue(@"Path", userfolder + @"api");
                config2.SetValue(@"PtfLevel", version);
                config3.SetValue(@"TSM API Runtime", @"Api");
            }
            catch
            {
                Program.mylog.WriteEntry(@"Register 64 error", EventLogEntryType.Error);
            }

        }
        /// <summary>
        /// Writes the same values as writeRegisterX64, but under the native SOFTWARE\IBM\ADSM key
        /// instead of Wow6432Node.
        /// </summary>
        private static void writeRegisterX86(string userfolder, string version)
        {
            try
            {
                RegistryKey registryX86 = Registry.LocalMachine;
                if (registryX86.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\", true) == null)
                {
                    registryX86.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\");
                }
                if (registryX86.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api", true) == null)
                {
                    registryX86.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api");
                }
                if (registryX86.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi", true) == null)
                {
                    registryX86.CreateSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi");
                }

                RegistryKey config2 = registryX86.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\Api", true);
                RegistryKey config3 = registryX86.OpenSubKey(@"SOFTWARE\IBM\ADSM\CurrentVersion\ComponentsMsi", true);
                config2.SetValue(@"Path", userfolder + @"api");
                config2.SetValue(@"PtfLevel", version);
                config3.SetValue(@"TSM API Runtime", @"Api");

            }
            catch
            {
                Program.mylog.WriteEntry(@"Register 86 error", EventLogEntryType.Error);

            }

        }
        

    }
}
