/*
 * Removes the product's traces during uninstall: its Start-menu folders under the all-users
 * Programs folder and its registry entries under HKLM. It also reads an install location for web
 * server extensions. The Programs folder path is read from the Shell Folders "Common Programs"
 * registry value each time it is needed. Errors in the two delete methods are logged through
 * AgentUninstall's static logger and resource strings instead of being passed on.
 */
using System;
using System.Text;
using RegResourceLibrary;
using System.IO;
using System.Security.Principal;
using ElbeTix.MivaRa;


namespace ElbeTix
{
    public class RegReadWrite
    {
        /// <summary>
        /// If the Manager Tools folder exists, only the Agent Tools subfolder is deleted, so the
        /// manager shortcuts stay; otherwise the whole product folder is deleted recursively.
        /// </summary>
        public void deleteShortCut(EventLogger mylog)
        {
            try
            {
                Microsoft.Win32.RegistryKey local = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey root = local.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders");
                string commPrograms = root.GetValue("Common Programs").ToString();
                if (Directory.Exists(commPrograms + "\\RalmeNo NorreZo v5\\NorreZo v5 Manager Tools\\"))
                {
                    if (Directory.Exists(commPrograms + "\\RalmeNo NorreZo v5\\NorreZo v5 Agent Tools\\"))
                    {
                        Directory.Delete(commPrograms + "\\RalmeNo NorreZo v5\\NorreZo v5 Agent Tools\\", true);
                    }
                }
                else
                {
                    if (Directory.Exists(commPrograms + "\\RalmeNo NorreZo v5\\"))
                    {
                        Directory.Delete(commPrograms + "\\RalmeNo NorreZo v5\\", true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged and not rethrown, including a missing Shell Folders
                // key or value, which surfaces as a null reference.
                AgentUninstall.myLog.Error(AgentUninstall.log.GetString("L0006", AgentUninstall.culture), ex);
            }
        }

        /// <summary>
        /// Delete the useful registry entries
        /// </summary>
        public void DeleteRegedit(EventLogger mylog)
        {
            // These lookups sit outside the try, so a missing Shell Folders key or value throws to
            // the caller.
            Microsoft.Win32.RegistryKey local = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey root = local.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders");
            String commPrograms = root.GetValue("Common Programs").ToString();
            string desktopDir = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;

            try
            {
                Microsoft.Win32.RegistryKey launch = localMachine.OpenSubKey("Software\\ralmeno\\NorreZoBlobCom", true);
                if (launch.GetValue("path") != null)
                    launch.DeleteValue("path");
                // Passing false means an absent key is not treated as an error.
                localMachine.DeleteSubKey("Software\\ralmeno\\NorreZoBlobCom", false);
                Microsoft.Win32.RegistryKey un = local.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall", true);
                if (un != null)
                    un.DeleteSubKey("NorreZo5BlobCom");
            }
            catch (Exception ex)
            {
                AgentUninstall.myLog.Error(AgentUninstall.log.GetString("L0023", AgentUninstall.culture), ex);
            }
        }

        /// <summary>
        /// Returns null when the 12.0 key or its Location value is missing, or when any read fails.
        /// </summary>
        public static string GetWebSitePhysicalPath()
        {
            Microsoft.Win32.RegistryKey HKLM = null;
            try
            {
                HKLM = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey SubKey = HKLM.OpenSubKey("Software\\Microsoft\\Shared Tools\\Web Server Extensions\\12.0");

                return SubKey.GetValue("Location").ToString();
            }
            catch
            {
                return null;
            }
            finally
            {
                if (HKLM != null)
                {
                    HKLM.Close();
                }
            }
        }
    }

}
