using System;
using System.IO;
using Microsoft.Win32;
using ElbeTix;

namespace ServerUninstall
{
    /// <summary>
    /// Takes away what the manager's setup left outside the service folders.
    /// </summary>
    public class RegEditDelete
    {
        /// <summary>
        /// The TSM API runtime NorreZoTsmSetup copied into the system folder (SysWow64 on x64) and
        /// the api folder it moved into the install path.
        /// </summary>
        public static void deleteTsmFiles(EventLogger mylog)
        {
            string folder = CheckInstall.JudgeX64() ? CheckInstall.getSystemDirectoryPathX64() : CheckInstall.getSystemDirectoryPath();
            foreach (string dll in new string[] { "adsmv3.dll", "dsmntapi.dll", "tsmapi.dll", "tsmutil1.dll" })
            {
                File.Delete(folder + "\\" + dll);
            }
            if (Directory.Exists(GetParameter.path + "api"))
            {
                Directory.Delete(GetParameter.path + "api", true);
            }
        }

        /// <summary>
        /// The Start menu folder of the manager tools; the whole product folder when the agent
        /// tools are not there.
        /// </summary>
        public static void deleteShortCut(EventLogger mylog)
        {
            RegistryKey folders = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
            string product = folders.GetValue("Common Programs").ToString() + "\\RalmeNo NorreZo v5\\";
            if (Directory.Exists(product + "NorreZo v5 Agent Tools\\"))
            {
                if (Directory.Exists(product + "NorreZo v5 Manager Tools\\"))
                {
                    Directory.Delete(product + "NorreZo v5 Manager Tools\\", true);
                }
            }
            else if (Directory.Exists(product))
            {
                Directory.Delete(product, true);
            }
        }

        /// <summary>
        /// The product key HKLM\Software\&lt;key&gt; and its Uninstall entry.
        /// </summary>
        public static void DeleteRegedit(string key, string uninstallEntry, EventLogger mylog)
        {
            try
            {
                Registry.LocalMachine.DeleteSubKeyTree("Software\\" + key, false);
                RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", true);
                if (uninstall != null)
                {
                    uninstall.DeleteSubKeyTree(uninstallEntry, false);
                }
            }
            catch (Exception ex)
            {
                mylog.Error("Failed to delete registry.", ex);
            }
        }
    }
}
