using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.DirectoryServices;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Diagnostics;

namespace SylaRa
{
    internal static class Utility
    {        
        private static List<String> initialLocalIP;

        internal static String GetString(string name)
        {
            return GlobalEnv.Manager.GetString(name);
        }

        /// <summary>
        /// Creates the parent folder of path, not path itself: "C:\a\b\c.xml" creates "C:\a\b".
        /// </summary>
        internal static Boolean CreateFolder(String path)
        {
            try
            {
                String filePath = Path.GetDirectoryName(path);

                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                return true;
            }
            catch
            {
                GlobalEnv.ErrResult = Utility.GetString("Create_F_Err_Common");
                return false;
            }
        }

        internal static String GetServerPath()
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ralmeno\NorreZo5", false);
                // Ensures exactly one trailing backslash, e.g. "C:\X\\" becomes "C:\X\"; a missing
                // key or value ends in the catch and yields an empty string.
                return regKey.GetValue("installpath").ToString().TrimEnd('\\') + @"\";
            }
            catch (Exception ex)
            {
                GlobalEnv.ErrResult = Utility.GetString("Load_Reg_Err");
                Logger.Error("Read registry key of for server install path error." + ex.ToString());
                Logger.ToConsole(@"<RemoteInstall error=""true"" errMessage=""" + GlobalEnv.ErrResult + @"""/>");
                return String.Empty;
            }
        }        
        #region IPv6 support for remote procedure of installing
        /// <summary>
        /// UNC paths cannot hold colons, so an IPv6 host becomes its ipv6-literal.net name:
        /// "\\fe80::1\c$" becomes "\\fe80--1.ipv6-literal.net\c$". IPv4 addresses and names are
        /// returned unchanged.
        /// </summary>
        internal static String CheckPathForIPVersion6(String path)
        {
            String SUB_DOMAIN_URL = ".ipv6-literal.net";
            String returnPath = path;
            String _path = path;
            if(path.StartsWith(@"\\"))
            {
                _path = 
                    path.IndexOf('\\', 2) > 0 ?
                    path.Substring(2, path.IndexOf('\\', 2) - 2) : 
                    path.Substring(2);
            }
            IPAddress ipv6;
            if (IPAddress.TryParse(_path, out ipv6) && ipv6.AddressFamily == AddressFamily.InterNetworkV6)
            {
                return returnPath.Replace(_path, ipv6.ToString().Replace(':', '-') + SUB_DOMAIN_URL);
            }
            return returnPath;
        }             
        #endregion
        #region Pre-checking
        /// <summary>
        /// Local IP addresses are not loaded when type is 4.
        /// Aim: To check local IP address.
        /// </summary>
        internal static Boolean CheckLocalIP(String type)
        {
            try
            {
                // Type "4" (TestPort) skips loading, leaving initialLocalIP unset, and
                // GetOneIPForHostWithName reads it.
                if (type != "4")
                {
                    initialLocalIP = RemoteRegistry.GetLocalIP();
                    foreach (String item in initialLocalIP)
                    {
                        // Each call appends; LocalIP is not cleared first.
                        GlobalEnv.LocalIP.Add(CheckPathForIPVersion6(item));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("[CheckLocalIP]Get local IP Address error : " + ex.Message);

                GlobalEnv.ErrResult = GetString("Local_IP_Err");
                Logger.ToConsole(@"<RemoteInstall error=""true"" errMessage=""" + GlobalEnv.ErrResult + @"""/>");

                return false;
            }

        }   
        #endregion

        /// <summary>
        /// Files are paired by index, so destFiles must be at least as long as sourceFiles;
        /// existing targets are overwritten and a failed copy is logged without stopping the rest.
        /// </summary>
        internal static void CopyFilesToDest(List<String> sourceFiles, List<String> destFiles)
        {
            for(int i = 0; i < sourceFiles.Count; i++)
            {
                try
                {
                    File.Copy(sourceFiles[i], destFiles[i], true);
                }
                catch (Exception ex)
                {
                    Logger.Error("Copy file [" + sourceFiles[i] + "] to [" + destFiles[i] + "] error. Reason : " + ex.Message);
                }
            }
        }

        #region Host address resolving
        /// <summary>
        /// A name resolves to one address, a name that cannot be resolved is returned as given, and
        /// an IPv6 result comes back in literal-net form.
        /// </summary>
        internal static String GetHostIPByName(String hostName)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(hostName, out ip))
            {
                ip = GetOneIPForHostWithName(hostName);

                return CheckPathForIPVersion6((Object)ip == (Object)IPAddress.None ? hostName : ip.ToString());
            }
            // An address of this machine is replaced by an address resolved from this machine's
            // name.
            if (GlobalEnv.LocalIP.Contains(CheckPathForIPVersion6(hostName)))
            {
                ip = GetOneIPForHostWithName(Environment.MachineName);
            }
            if (ip != IPAddress.None)
                if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    hostName = CheckPathForIPVersion6(ip.ToString());
                }
            return hostName;
        }

        /// <summary>
        /// Returns IPAddress.None when nothing fits or resolution fails.
        /// </summary>
        private static IPAddress GetOneIPForHostWithName(String hostName)
        {
            try
            {
                List<String> family = new List<string>();
                foreach (String item in initialLocalIP)
                {
                    family.Add(IPAddress.Parse(item).AddressFamily.ToString());
                }

                foreach (IPAddress ip in Dns.GetHostAddresses(hostName))
                {
                    // Only address families this machine has are kept, and addresses starting with
                    // "::" are skipped.
                    if (ip.ToString().StartsWith("::") || !family.Contains(ip.AddressFamily.ToString()))
                    {
                        continue;
                    }
                    // Loopback is replaced by the first local address.
                    if      (ip.ToString().Equals("127.0.0.1")) return IPAddress.Parse(initialLocalIP[0]);
                    else                                        return ip;
                }
            }
            catch
            {
                Logger.Warn("An empty ip for computer : [" + hostName + "] will be returned.");
            }

            return IPAddress.None;
        }
        #endregion

        #region Ping
        /// <summary>
        /// Sends a single echo; ReadToEnd blocks until ping exits.
        /// </summary>
        internal static Boolean Ping(String p)
        {
            String result = String.Empty;

            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "ping.exe";
                process.StartInfo.Arguments = "-n 1 \"" + p + "\"";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();

                result = process.StandardOutput.ReadToEnd();
                // Matches the English summary "Lost = 0 (0% loss)", meaning the one echo was
                // answered.
                return result.IndexOf(" = 0 (0% ") > 0;
            }
            catch (Exception ex)
            {
                Logger.Warn(@"Ping command to host [" + p + @"] failed. Return value : [" + result + @"]. Message : " + ex.ToString());
                return false;
            }
        }
        #endregion

        #region Host name
        /// <summary>
        /// A non-IP name is returned unchanged; an IP is reverse-resolved and cut to its first
        /// label, e.g. "srv1.corp.local" becomes "srv1". On error the input comes back.
        /// </summary>
        internal static String GetHostNameFromIPOrDNS(RIArg arg)
        {
            try
            {
                IPAddress ip;
                if (!String.IsNullOrEmpty(arg.RemoteDNS) && !IPAddress.TryParse(arg.RemoteDNS, out ip))
                {
                    return arg.RemoteDNS;
                }
                String hostName = Dns.GetHostEntry(arg.RemoteDNS).HostName;
                if (!IPAddress.TryParse(hostName, out ip))
                {
                    hostName = hostName.Split('.')[0];
                }
                return hostName;
            }
            catch (Exception ex)
            {
                Logger.Warn(@"Get host name from dns [" + arg.RemoteDNS + @"] error. Msg : " + ex.ToString());
                return arg.RemoteDNS;
            }
        }

        #endregion

        #region Files size
        /// <summary>
        /// Bytes to copy for a message type; any other type gives 0.
        /// </summary>
        internal static Int64 GetFilesTotalSize(String type, String path, String configFile, String uninstallType)
        {
            Int64 size = 0;
            FileInfo fileInfo;
            try
            {                               
                if (type == MsgType.GetSSL)
                {
                    fileInfo = new FileInfo(path + @"\IxvoZo.exe");
                    size += fileInfo.Length;
                }
                else if (type == MsgType.RemoteInstall)
                {
                    fileInfo = new FileInfo(configFile);
                    size += fileInfo.Length;
                    fileInfo = new FileInfo(path + @"\NorreZo.exe");
                    size += fileInfo.Length;
                    fileInfo = new FileInfo(path + @"\Data.cab");
                    size += fileInfo.Length;
                }
                else if (type == MsgType.RemoteUninstall)
                {
                    fileInfo = new FileInfo(configFile);
                    size += fileInfo.Length;
                    // No separator is inserted here, so path must already end with a backslash, as
                    // GetServerPath's result does.
                    fileInfo = new FileInfo(path + @"NorreZoUninstall" + uninstallType + @".exe");
                    size += fileInfo.Length;
                }
            }
            catch
            {
                // A missing file adds 20971520 bytes (20 MiB) to whatever was summed before it.
                size = size + 20971520;
            }

            return size;
        }
        #endregion
    }
}
