using System;
using System.Management;
using System.Text.RegularExpressions;

namespace SylaRa
{
    internal sealed class RemoteInstaller
    {
        /// <summary>
        /// Starts "ExePath remote" on the target through WMI Win32_Process.Create and returns its
        /// ReturnValue as text, where "0" means the process was created; "-1" marks an exception
        /// here rather than a WMI code.
        /// </summary>
        internal static string RemoteInstall(ref RIUIArg arg)
        {
            // Drops a zone index from a literal-net name for the local check and the log, e.g.
            // "fe80--1%4.ipv6-literal.net" becomes "fe80--1.ipv6-literal.net".
            String removeIPv6Index = Regex.Replace(arg.RemoteIP, @"%.*?\.", ".");
            try
            {
                ManagementClass managementClass = new ManagementClass();

                ConnectionOptions connection = null;

                // WMI refuses user credentials on local connections, so this machine's own
                // addresses use the local namespace with no ConnectionOptions.
                if (GlobalEnv.LocalIP.Contains(removeIPv6Index))
                {
                    managementClass.Path = new ManagementPath("\\\\.\\root\\CIMV2:Win32_Process");
                }
                else
                {
                    connection = new ConnectionOptions();
                    connection.Username = (string.IsNullOrEmpty(arg.RemoteDomain) ? "." : arg.RemoteDomain) + "\\" + arg.UserName;
                    connection.Password = arg.Password;

                    managementClass.Path = new ManagementPath("Win32_Process");
                    managementClass.Scope = new ManagementScope("\\\\" + arg.RemoteIP + "\\root\\CIMV2", connection);
                }

                ManagementBaseObject inParams = managementClass.GetMethodParameters("Create");
                inParams["CommandLine"] = arg.ExePath + " remote";

                ManagementBaseObject outParams = managementClass.InvokeMethod("Create", inParams, null);
                return outParams["ReturnValue"].ToString();
            }
            catch (Exception ex)
            {
                Logger.Error("Installing agent on computer [" + arg.RemoteDNS + "] with ip [" + removeIPv6Index + "] error. Reason : " + ex.ToString());
                return "-1";
            }
        }
    }
}
