/*
 * Reads a target machine's registry through WMI StdRegProv, locally or remotely with domain
 * credentials, and passes environment and connection-string lookups to the RegistryHandlerContext
 * chain. The constructor resolves the target address once. Later calls compare that address with
 * the local one to decide whether to connect remotely. Most failures are logged and reported
 * through ref flags or empty results rather than rethrown.
 */
using System;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using DorbeVex.RequestHandler;
using System.Diagnostics;

namespace AgentLessFarmDiscovery
{
    class RemoteIISAndRegistry
    {
        /// <summary>
        /// HKEY_LOCAL_MACHINE root handle value, in the form StdRegProv expects for hDefKey.
        /// </summary>
        private const uint mLOCAL_MACHINE = 2147483650;
        public static EventLog mLog = new EventLog("RalmeNo", ".", "RalmeNo AgentLessFarmDiscovery");
        public int TimeOut = 1200000;

        string mLocalIp;
        string mUserName;
        string mPassword;
        /// <summary>
        /// Target address, found by resolving dnsName and then resolving that address again. It
        /// stays null if resolution throws, and every comparison with a set mLocalIp then treats
        /// the target as remote.
        /// </summary>
        public string mComIp;
        string mDnsName;
        string mDomainName = string.Empty;
        string mComName = string.Empty;
        public RemoteIISAndRegistry(string userName, string password, string dnsName, string comName ,string localIp,string domain)
        {
            mLocalIp = localIp;
            mUserName = userName;
            mPassword = password;
            try
            {
                // Only the first entry of each address list is used. The second lookup runs on the
                // address string, so the final value is the first address that lookup returns.
                mComIp = Dns.GetHostEntry(dnsName).AddressList[0].ToString();
                mComIp = Dns.GetHostEntry(mComIp).AddressList[0].ToString();
            }
            catch (Exception e)
            {
                mLog.WriteEntry("Init get ip error. " + e.ToString(), EventLogEntryType.Information);
            }
            mDnsName = dnsName;
            mComName = comName;
            mDomainName = domain;
        }

        /// <summary>
        /// Sets hasNorrezoClient when the "path" value under SOFTWARE\ralmeno\NorreZo5 contains
        /// "Agent". A failed read is only logged; connectError is set only when the scope, class or
        /// parameters cannot be obtained.
        /// </summary>
        public static void HasNorrezoClient(ref bool hasNorrezoClient,string dnsName,string domain,string userName,
            string password,bool wm,ref bool connectError)
        {
            mLog.WriteEntry(DateTime.Now.ToString());
            ManagementClass registry = null;
            ManagementScope mScope = null;
            ManagementBaseObject result = null;
            ManagementBaseObject outParam = null;
            try
            {
                if (wm)
                {
                    ConnectionOptions oConnection = new ConnectionOptions();
                    oConnection.Username = domain + "\\" + userName;
                    oConnection.Password = password;
                    oConnection.Timeout = TimeSpan.MaxValue;
                    mScope = new ManagementScope(@"//" + dnsName + "/root/default", oConnection);
                }
                else
                {
                    mScope = new ManagementScope("//./root/default");
                }
                registry = new ManagementClass(mScope, new ManagementPath("StdRegProv"), null);
                outParam = registry.GetMethodParameters("GetStringValue");
                try
                {
                    outParam["sSubKeyName"] = @"SOFTWARE\ralmeno\NorreZo5";
                    outParam["sValueName"] = "path";
                    outParam["hDefKey"] = mLOCAL_MACHINE;
                    result = registry.InvokeMethod("GetStringValue", outParam, null);
                    // When the value is absent, sValue is null and ToString throws into the inner
                    // catch, leaving hasNorrezoClient unchanged.
                    if (result["sValue"].ToString().Contains("Agent"))
                    {
                        hasNorrezoClient = true;
                    }
                }
                catch (Exception e)
                {
                    mLog.WriteEntry("No Norrezo client in " + dnsName + " : " + e.Message, EventLogEntryType.Information);
                }
            }
            catch (Exception e)
            {
                connectError = true;
                mLog.WriteEntry("An WMI error happened in function HasNorrezoClient in " + dnsName + " : " + e.Message, EventLogEntryType.Information);
            }
            finally
            {
                // Releases the WMI objects whichever branch ran, including after a failure partway
                // through.
                if (registry != null)
                {
                    registry.Dispose();
                }
                if (outParam != null)
                {
                    outParam.Dispose();
                }
                if (result != null)
                {
                    result.Dispose();
                }
            }
            mLog.WriteEntry(DateTime.Now.ToString());
        }

        public void GetEnvironment(ref bool hasMoss2007,ref bool connectError,ref bool isWm)
        {
            try
            {
                // A target whose resolved address equals the local one is read through local WMI
                // without credentials.
                isWm = mComIp != mLocalIp;
                Request request = new Request() { Dnsname = mDnsName, Username = mUserName, 
                    Domain = mDomainName, Password = mPassword, IsWm = isWm };
                IHandlerContext context = RegistryHandlerContext.GetInstance();
                FarmEnviroment ret = context.GetEnviroment(request);
                // Any environment the chain returns other than None counts. An exception from the
                // chain sets connectError instead and leaves hasMoss2007 as it was.
                hasMoss2007 = ret != FarmEnviroment.None;
            }
            catch (Exception e)
            {
                connectError = true;
                mLog.WriteEntry("An WMI error happened in function GetEnvironment in " + mDnsName + " : " + e.Message, EventLogEntryType.Information);
            }
        }

        public string GetDomainName()
        {
            string domain = string.Empty;
            ManagementClass registry=null;
            ManagementScope mScope = null;
            // Makes the same remote-versus-local choice as GetEnvironment, but builds the scope
            // here directly instead of through a Request.
            if (mComIp != mLocalIp)
            {
                ConnectionOptions oConnection = new ConnectionOptions();
                oConnection.Username = mDomainName + "\\" + mUserName;
                oConnection.Password= mPassword;
                oConnection.Timeout = TimeSpan.MaxValue;
                mScope = new ManagementScope(@"//" + mDnsName + "/root/default", oConnection);
            }
            else
            {
                mScope = new ManagementScope("//./root/default");
            }

            registry = new ManagementClass(mScope, new ManagementPath("StdRegProv"), null);
            try
            {
                ManagementBaseObject outParam = registry.GetMethodParameters("GetStringValue");
                outParam["sSubKeyName"] = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters";
                outParam["sValueName"] = "Domain";
                outParam["hDefKey"] = mLOCAL_MACHINE;
                ManagementBaseObject result = registry.InvokeMethod("GetStringValue", outParam, null);
                // A failed read leaves domain empty, and the caller then treats the target as
                // being in a different domain unless its own domain is empty.
                domain = result["sValue"].ToString();
            }
            catch (Exception e)
            {
                mLog.WriteEntry("Get domain error " + mDnsName + " : " + e.Message, EventLogEntryType.Information);
            }

            return domain;
        }

        /// <summary>
        /// Fills both refs from the handler chain. On failure they keep the caller's values, which
        /// Main passes in as empty strings.
        /// </summary>
        public void GetConnectionString(ref string connectString,ref string farmId)
        {
            try
            {
                bool wm = mComIp != mLocalIp;
                Request request = new Request()
                {
                    Dnsname = mDnsName,
                    Username = mUserName,
                    Domain = mDomainName,
                    Password = mPassword,
                    IsWm = wm
                };
                IHandlerContext context = RegistryHandlerContext.GetInstance();
                ConnectionInfo info = context.GetConnectionInfo(request);
                connectString = info.Connection;
                farmId = info.FarmId;
            }
            catch (Exception e)
            {
                mLog.WriteEntry("WMI get connectstring Error : " + e.Message, EventLogEntryType.Warning);
            }
        }
    }
}
