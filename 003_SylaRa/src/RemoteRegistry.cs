using System;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;
namespace SylaRa
{
    /// <summary>
    /// Remote Registry class 
    /// </summary>
    internal sealed class RemoteRegistry
    {
        /// <summary>
        /// WQL for enabled adapters, skipping those whose ServiceName is VMnetAdapter, msloop or
        /// NdisIP; GetLocalIP and GetRemoteIP both use it.
        /// </summary>
        private const string GET_IP = "SELECT IPAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled=TRUE and ServiceName != 'VMnetAdapter' and ServiceName != 'msloop' and ServiceName != 'NdisIP'";
        /// <summary>
        /// get remote environment
        /// </summary>
        /// <param name="env">running environment context</param>
        /// <param name="arg">running argument</param>
        public static void GetEnvironment(ref RIEnv env, RIArg arg)
        {
            Logger.Info("Start to get environment for computer : [" + arg.RemoteDNS + "] with ip : [" + arg.RemoteIP + "].");
            ManagementBaseObject inParams = null;
            ManagementBaseObject outParams = null;
            ManagementClass mClass = new ManagementClass();

            ConnectionOptions options = new ConnectionOptions();
            // Removes text from a '%' up to the next '.', so "a%b.c" becomes "a.c". This cleaned
            // form is used only for the local-address check and the logs, while the scope path
            // still uses arg.RemoteIP unchanged.
            string IP = Regex.Replace(arg.RemoteIP, "%.*?\\.", ".");
            try
            {
                // A target found in GlobalEnv.LocalIP is queried through the local scope without
                // credentials; otherwise the credentials go in ConnectionOptions, with "."
                // standing in for a missing domain, as in ".\admin".
                if (!GlobalEnv.LocalIP.Contains(IP))
                {
                    options.Username = (string.IsNullOrEmpty(arg.RemoteDomain) ? "." : arg.RemoteDomain) + "\\" + arg.UserName;
                    options.Password = arg.Password;
                    // TimeSpan.MaxValue puts no finite limit on WMI operations over this remote
                    // connection.
                    options.Timeout = TimeSpan.MaxValue;
                    mClass.Scope = new ManagementScope("//" + arg.RemoteIP + "/root/default", options);
                }
                else
                {
                    mClass.Scope = new ManagementScope("//./root/default");
                }
                mClass.Path = new ManagementPath("StdRegProv");
                // StdRegProv lives in root\default. The input object returned here is reused by
                // every GetRegestryKeyValue call below, and its hDefKey is set once to 0x80000002,
                // HKEY_LOCAL_MACHINE.
                inParams = mClass.GetMethodParameters("GetStringValue");

                //prepare parameters
                inParams["hDefKey"] = 0x80000002;
            }
            catch (Exception e)
            {
                // Without a working registry class no check can run, so the environment is flagged
                // and its product fields are left unset.
                env.HasError = true;
                Logger.Error("Error occured while preparing WMI environment for computer [" + arg.RemoteDNS + "] with ip [" + IP + "] and local ip is [" + GlobalEnv.LocalIP[0] + "]. Message : " + e.ToString());
                return;
            }

            #region Check for BlobCom
            // Each check passes the key path, the value name, the substring to look for, whether
            // to try a second key, and that second key path.
            env.HasBlobCom =
            GetRegestryKeyValue(mClass, inParams, outParams,
            "SOFTWARE\\ralmeno\\NorreZoBlobCom",
            "path",
            "Agent",
            false,
            "");
            #endregion

            #region Check for MOSS2010
            // check64Bit is false here, so the second path argument is not consulted.
            env.HasSP2010 =
            GetRegestryKeyValue(mClass, inParams, outParams,
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Office14.OSERVER",
            "DisplayName",
            "Microsoft SharePoint Server 2010",
            false,
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Office14.OSERVER");
            #endregion

            #region Check for MOSS2007
            // If the first key lacks the text, the Wow6432Node copy of the key is tried; that is
            // where 32-bit installers register on a 64-bit system.
            env.HasMoss2007 =
            GetRegestryKeyValue(mClass, inParams, outParams,
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\OSERVER",
            "DisplayName",
            "Microsoft Office SharePoint Server 2007",
            true,
            @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\OSERVER");
            #endregion

            #region Check for SQL2005
            env.HasSql2005 =
            GetRegestryKeyValue(mClass, inParams, outParams,
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft SQL Server 2005",
            "DisplayName",
            "Microsoft SQL Server 2005",
            true,
            @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft SQL Server 2005");
            #endregion

            #region Check for SharePoint 2003
            // This check reads a service key under SYSTEM rather than an Uninstall entry.
            env.HasShare2003 =
            GetRegestryKeyValue(mClass, inParams, outParams,
            @"SYSTEM\CurrentControlSet\Services\SPSAdmin",
            "DisplayName",
            "SharePoint Portal Administration",
            false,
            "");
            #endregion

            #region Check for SQL2000
            env.HasSql2000 =
            GetRegestryKeyValue(mClass, inParams, outParams,
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft SQL Server 2000",
            "DisplayName",
            "Microsoft SQL Server 2000",
            true,
            @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft SQL Server 2000");
            #endregion

            #region Check for NorreZo Client
            env.HasNorrezoClient =
                GetRegestryKeyValue(mClass, inParams, outParams,
                @"SOFTWARE\ralmeno\NorreZo5",
                "path",
                "Agent",
                false,
                "");
            #endregion

            #region Check for System Type
            // Bitness comes from a separate CIMV2 query, not from the registry provider, so it has
            // its own connection and error handling.
            env.Is64BitSystem = GetSystemType(arg);
            #endregion

            Logger.Info("Environment for computer [" + arg.RemoteDNS + "] with ip : [" + arg.RemoteIP + "] is : \n" + env.ToString());
        }

        /// <summary>
        /// get machine system type is 64 bit or 32 bit
        /// </summary>
        /// <param name="arg">running arguments</param>
        /// <returns>true if the machine is a 64 bit system</returns>
        private static bool GetSystemType(RIArg arg)
        {
            // The same '%' cleanup as in GetEnvironment decides between the local and the remote
            // scope.
            string IP = Regex.Replace(arg.RemoteIP, "%.*?\\.", ".");
            try
            {
                using (ManagementObjectSearcher st = new ManagementObjectSearcher())
                {
                    if (!GlobalEnv.LocalIP.Contains(IP))
                    {
                        ConnectionOptions opt = new ConnectionOptions();
                        opt.Username = (string.IsNullOrEmpty(arg.RemoteDomain) ? "." : arg.RemoteDomain) + "\\" + arg.UserName;
                        opt.Password = arg.Password;
                        st.Scope = new ManagementScope("\\\\" + arg.RemoteIP + "\\root\\CIMV2", opt);
                    }
                    else
                    {
                        st.Scope = new ManagementScope("\\\\.\\root\\CIMV2");
                    }

                    st.Query = new ObjectQuery("SELECT * from Win32_ComputerSystem");
                    // Only the first Win32_ComputerSystem instance matters. A SystemType like
                    // "x64-based PC" upper-cases to start with "X64" and gives true, "X86-based
                    // PC" gives false, and no instances also give false.
                    foreach (ManagementObject mo in st.Get())
                    {
                        return mo.GetPropertyValue("SystemType").ToString().ToUpper().StartsWith("X64");
                    }
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error occured in when getting system type for computer [" + arg.RemoteDNS + "] with ip [" + IP + "]. Message:" + e.Message);
                // Any WMI or access failure is logged and treated as a 32-bit system.
                return false;
            }
        }

        /// <summary>
        /// Get Registry information
        /// </summary>
        /// <param name="mClass">registry provider class</param>
        /// <param name="inParams">input parameter</param>
        /// <param name="outParams">out parameter</param>
        /// <param name="pathName">key name</param>
        /// <param name="valueName">value name</param>
        /// <param name="checkStr">value reference</param>
        /// <param name="check64Bit">whether to check the 64 bit key name as well</param>
        /// <param name="pathName64Bit">if has 64 bit(normally means user did not modify space) the key name</param>
        /// <returns>true if the value contains the reference</returns>
        private static bool GetRegestryKeyValue(ManagementClass mClass, ManagementBaseObject inParams, ManagementBaseObject outParams,
        string pathName, string valueName, string checkStr, bool check64Bit, string pathName64Bit)
        {
            try
            {
                // The shared inParams is overwritten on each call, so only the subkey and value
                // name change between checks while the hive set in GetEnvironment stays.
                inParams["sSubKeyName"] = pathName;
                inParams["sValueName"] = valueName;
                outParams = mClass.InvokeMethod("GetStringValue", inParams, null);
                // sValue is null when the key or value is absent. Contains is case-sensitive, so
                // "Microsoft SQL Server 2005" must appear with exactly that casing.
                if (outParams["sValue"] != null && outParams["sValue"].ToString().Contains(checkStr))
                {
                    return true;
                }
                // The second attempt keeps sValueName from the first and changes only the subkey.
                if (check64Bit)
                {
                    inParams["sSubKeyName"] = pathName64Bit;
                    outParams = mClass.InvokeMethod("GetStringValue", inParams, null);
                    return outParams["sValue"] != null && outParams["sValue"].ToString().Contains(checkStr);
                }
                return false;
            }
            catch
            {
                // Any failure, such as a lost connection, counts as not installed.
                return false;
            }
        }
        /// <summary>
        /// Get local ip
        /// </summary>
        /// <returns>local ip array</returns>
        internal static List<string> GetLocalIP()
        {
            List<string> ips = new List<string>();
            using (ManagementObjectSearcher st = new ManagementObjectSearcher())
            {
                try
                {
                    st.Scope = new ManagementScope("//./root/cimv2");
                    st.Query = new ObjectQuery(GET_IP);

                    // IPAddress is a string array per adapter that can hold both IPv4 and IPv6
                    // entries, so one adapter can add several addresses.
                    foreach (ManagementObject mo in st.Get())
                    {
                        foreach (string ip in ((string[])mo.GetPropertyValue("IPAddress")))
                        {
                            ips.Add(ip);
                        }
                    }
                }
                catch (Exception e)
                {
                    // The error is logged and whatever was collected before it is returned,
                    // possibly an empty list.
                    Logger.Error("[GetLocalIP]Error occured in GetLocalIP. Message:" + e.Message);
                }
            }
            return ips;
        }

        /// <summary>
        /// Get Remote machine IP
        /// </summary>
        /// <param name="dnsName">computer DNS name</param>
        /// <param name="domainName">node domain name</param>
        /// <param name="username">node user name</param>
        /// <param name="password">node password</param>
        /// <returns>computer's ip</returns>
        internal static string GetRemoteIP(string dnsName, string domainName, string username, string password)
        {
            // Starts as the DNS name, which is returned unchanged if the query fails or finds no
            // adapter.
            string result = dnsName;
            ConnectionOptions opt = new ConnectionOptions();
            using (ManagementObjectSearcher st = new ManagementObjectSearcher())
            {
                try
                {
                    opt.Username = (string.IsNullOrEmpty(domainName) ? "." : domainName) + "\\" + username;
                    opt.Password = password;
                    st.Scope = new ManagementScope("\\\\" + dnsName + "\\root\\CIMV2", opt);
                    st.Query = new ObjectQuery(GET_IP);

                    foreach (ManagementObject mo in st.Get())
                    {
                        // Only the first address of the first adapter WMI returns is used; the
                        // order of the array decides which address that is.
                        return ((string[])mo.GetPropertyValue("IPAddress"))[0];
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Error occured while getting IP for computer [" + dnsName + "]. Message:" + e.ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Get remote logical disk name
        /// </summary>
        /// <param name="remoteIP">node ip</param>
        /// <param name="domainName">node domain name</param>
        /// <param name="userName">node credentials</param>
        /// <param name="password">node password</param>
        /// <param name="totalSize">install file size</param>
        /// <returns>list of logcial disk</returns>
        internal static List<string> GetRemoteLogicalDisk(string remoteIP, string domainName, string userName, string password, long totalSize)
        {
            List<string> result = new List<string>();
            ConnectionOptions opt = new ConnectionOptions();
            using (ManagementObjectSearcher st = new ManagementObjectSearcher())
            {
                try
                {
                    opt.Username = (string.IsNullOrEmpty(domainName) ? "." : domainName) + "\\" + userName;
                    opt.Password = password;
                    st.Scope = new ManagementScope("\\\\" + remoteIP + "\\root\\CIMV2", opt);
                    // drivetype=3 selects local fixed disks, leaving out removable, network and
                    // optical drives.
                    st.Query = new ObjectQuery("select * from win32_logicaldisk where drivetype=3");

                    foreach (ManagementObject mo in st.Get())
                    {
                        // A totalSize of 0 keeps every fixed disk; otherwise free space must
                        // exceed the size plus 5 MiB, so 100 MiB needs more than 110,100,480
                        // bytes.
                        if (totalSize != 0)
                        {
                            if (long.Parse(mo["FreeSpace"].ToString()) > (totalSize + 5 * 1024 * 1024))
                            {
                                result.Add(mo["Name"].ToString());
                            }
                        }
                        else
                        {
                            result.Add(mo["Name"].ToString());
                        }
                    }
                }
                catch (Exception) { result.Add(@"C:"); }
            }
            // On any failure, even partway through the enumeration, the catch appends "C:" to the
            // disks already added, so an error never yields an empty list.
            return result;
        }

        /// <summary>
        /// Get Local logical disk name
        /// </summary>
        /// <returns>list of logcial disk</returns>
        internal static List<string> GetLocalLogicalDisk(long totalSize)
        {
            List<string> result = new List<string>();
            using (ManagementObjectSearcher st = new ManagementObjectSearcher())
            {
                try
                {
                    // Mirrors GetRemoteLogicalDisk against the local namespace, with no
                    // credentials and the same 5 MiB headroom and "C:" fallback.
                    st.Scope = new ManagementScope("\\\\.\\root\\CIMV2");
                    st.Query = new ObjectQuery("select * from win32_logicaldisk where drivetype=3");

                    foreach (ManagementObject mo in st.Get())
                    {
                        if (totalSize != 0)
                        {
                            // FreeSpace is parsed from its string form; a value that fails to
                            // parse lands in the catch and adds "C:".
                            if (long.Parse(mo["FreeSpace"].ToString()) > (totalSize + 5 * 1024 * 1024))
                            {
                                result.Add(mo["Name"].ToString());
                            }
                        }
                        else
                        {
                            result.Add(mo["Name"].ToString());
                        }
                    }
                }
                catch (Exception) { result.Add(@"C:"); }
            }
            return result;
        }
    }
}
