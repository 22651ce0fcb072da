/*
 * Discovers farms on target servers, writes the findings to an XML file, and prints one
 * DiscoveryFarm line to standard output with the error flag and the file path. The first argument
 * picks the mode. Mode 0 loads a domain group through DomainGroupInfo. Modes 1 and 2 read a
 * DiscoveryScan list from the XML file named in the second argument, then probe each server over a
 * mapped share and through WMI registry reads via RemoteIISAndRegistry. Mode 1 asks
 * GetFarmTopology for each farm's layout, while mode 2 records only the configuration database,
 * the server and whether a NorreZo5 agent is present. Servers that report the same farm ID are
 * merged into one DiscoveryFarm element, and failures go to the RalmeNo event log.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Xml;
using System.Text.RegularExpressions;
using AgentLessFarmDiscovery;
using DorbeVex.RequestHandler;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.DirectoryServices.ActiveDirectory;
using System.Threading;
using LogonUserW;

namespace AgentLessFarmDiscovery
{
    class FarmDiscoveryMain
    {
        /// <summary>
        /// Builds the output folder from the InstallPath value under HKLM
        /// SOFTWARE\ralmeno\NorreZo5, appends ZeusData\tmp\ and creates the folder if it is absent.
        /// Callers invoke it once to save and again to print the path, so the registry is read on
        /// each call.
        /// </summary>
        public static string Path()
        {
            string path = "";
            RegistryKey LocalMachine = Registry.LocalMachine;
            RegistryKey productKey = LocalMachine.OpenSubKey("SOFTWARE\\ralmeno\\NorreZo5");
            // No separator is inserted, so InstallPath must end in one: 'C:\Prog\' gives
            // 'C:\Prog\ZeusData\tmp\'.
            path = productKey.GetValue("InstallPath") + @"ZeusData\tmp\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Shared writer for progress and error entries; RemoteIISAndRegistry keeps its own
        /// instance with the same log name and source.
        /// </summary>
        public static EventLog mLog = new EventLog("RalmeNo", ".", "RalmeNo AgentLessFarmDiscovery");

        static void Main(string[] args)
        {
            // Start-up is held while the marker file exists, checking every three seconds;
            // removing the file lets the run begin.
            while (File.Exists("c://FarmDiscovery.sleep"))
            {
                System.Threading.Thread.Sleep(3000);
            }
            string localIpAddress;
            try
            {
                mLog.WriteEntry("Process start...");
                // The first address the host name resolves to stands for this machine.
                // RemoteIISAndRegistry compares it with each target's resolved address to choose
                // local or remote WMI access.
                localIpAddress = System.Net.Dns.GetHostAddresses(Environment.MachineName.ToString())[0].ToString();
                XmlDocument XmlDoconfi = new XmlDocument();
                // A missing or non-numeric args[0] throws here and ends in the outer catch, so
                // nothing is printed to standard output.
                int installType = Convert.ToInt32(args[0].ToString());

                string curDomainName = string.Empty;
                try
                {
                    // The lookup fails on a machine outside a domain. curDomainName then stays
                    // empty, and the '.' placeholders below resolve to an empty string.
                    Domain currDomain = Domain.GetCurrentDomain();
                    curDomainName = currDomain.Name;
                }
                catch (Exception)
                {
                    mLog.WriteEntry("Get domain name error in main", EventLogEntryType.Error);
                }
                //is domain mode
                if (installType == 0)
                {
                    bool error = false;
                    Guid fileName = Guid.NewGuid();
                    mLog.WriteEntry("Domain mode discovery start...");
                    string path = string.Empty;
                    // Domain mode expects args[1] as the DNS name, args[2] as DOMAIN\Group,
                    // args[3] as the user and args[4] as the password.
                    string dnsName = args[1].ToString();
                    string groupName = args[2].ToString();
                    // Example: 'CORP\Farm Admins' gives domainName 'CORP' and groupName1 'Farm
                    // Admins'. A value without a backslash makes the [1] index throw, and the
                    // outer catch logs it with no output line.
                    string domainName = groupName.Split('\\')[0];
                    string groupName1 = groupName.Split('\\')[1];
                    string userName = args[3].ToString();
                    string password = args[4].ToString();

                    if (domainName == ".")
                    {
                        domainName = curDomainName;
                    }

                    XmlElement DiscoveryFarm = null;
                    DomainGroupInfo dGInfo = new DomainGroupInfo(userName, password, domainName, localIpAddress, dnsName, groupName1);
                    dGInfo.LoadGroup(ref error, dnsName, domainName, ref DiscoveryFarm);
                    // LoadGroup fills DiscoveryFarm only through the ref. Its XML is reparsed into
                    // XmlDoconfi so it can be saved as a document of its own under a fresh GUID
                    // file name.
                    if (!error)
                    {
                        XmlDoconfi.LoadXml(DiscoveryFarm.OuterXml);
                        XmlDoconfi.Save(Path() + fileName.ToString() + ".xml");
                        Console.WriteLine("<DiscoveryFarm error='" + error.ToString().ToLower() + "' path='" + Path() + fileName.ToString() + ".xml'/>");
                    }
                    else
                    {
                        Console.WriteLine("<DiscoveryFarm error='" + error.ToString().ToLower() + "'/>");
                    }
                }
                else if (installType == 1 || installType == 2)
                {
                    CyvaZa crypt = new CyvaZa();
                    ArrayList connectionStrings = new ArrayList();
                    XmlElement DiscoveryFarms = XmlDoconfi.CreateElement("DiscoveryFarms");
                    mLog.WriteEntry("Farm discovery start...");
                    Guid fileName = Guid.NewGuid();
                    ArrayList DiscoveryScan = new ArrayList();
                    bool loadError = false;
                    // The scan list file is deleted right after a successful read and also after a
                    // failed load, so each input file is used only once.
                    string loadPath = args[1].ToString();
                    try
                    {
                        XmlDoconfi.Load(loadPath);
                        File.Delete(loadPath);
                        XmlNodeList nodeList = XmlDoconfi.GetElementsByTagName("DiscoveryScan");
                        foreach (XmlNode item in nodeList)
                        {
                            XmlElement discoveryScan = (XmlElement)item;
                            DiscoveryScan.Add(discoveryScan);
                        }
                    }
                    catch (Exception e)
                    {
                        if (File.Exists(loadPath))
                        {
                            File.Delete(loadPath);
                        }
                        loadError = true;
                        mLog.WriteEntry("Load xml error. " + e.ToString(), EventLogEntryType.Error);
                    }

                    if (!loadError)
                    {
                        foreach (XmlElement item in DiscoveryScan)
                        {
                            XmlElement DiscoveryFarm = XmlDoconfi.CreateElement("DiscoveryFarm");
                            bool otherDomain = false;
                            bool netShareError = false;
                            bool hasMOSS2007 = false;
                            bool connectError = false;
                            string dnsName = item.GetAttribute("dnsName");
                            string comName = item.GetAttribute("dnsName");
                            string userName = item.GetAttribute("userName");
                            // Passwords arrive encrypted in the passwd attribute and are decrypted
                            // here for logon; mode 2 writes the still-encrypted attribute value
                            // into its output.
                            string passwd = crypt.Decrypt(item.GetAttribute("passwd"));
                            string domainName = item.GetAttribute("domainName");
                            // An empty domainName is treated as '.', which the next check maps to
                            // the current domain.
                            if (domainName.Equals(string.Empty))
                            {
                                domainName = ".";
                            }
                            if (domainName.Equals("."))
                            {
                                domainName = curDomainName;
                            }
                            // Impersonation wraps only the share setup and is undone right after.
                            // Any exception from creating or starting it is ignored, and the share
                            // is attempted anyway.
                            Impersonator impersonator = null;
                            try
                            {
                                impersonator = new Impersonator(userName, domainName, passwd, 9, 3);
                                impersonator.Impersonate();
                            }
                            catch
                            { }
                            try
                            {
                                // A nonzero return sets netShareError and skips all further
                                // probing of this server. An exception is only logged and leaves
                                // netShareError false, so probing continues.
                                int nRel = Impersonator.SetupNetShare(@"\\" + dnsName, domainName + "\\" + userName, passwd);
                                if (nRel != 0)
                                {
                                    netShareError = true;
                                }
                            }
                            catch (Exception e)
                            {
                                mLog.WriteEntry(dnsName + " Can not logon." + e.ToString(), EventLogEntryType.Error);
                            }
                            if (impersonator != null)
                            {
                                try
                                {
                                    impersonator.Undo();
                                }
                                catch
                                { }
                            }
                            // Apart from the mode-2 skip below, every path from here appends
                            // DiscoveryFarm to DiscoveryFarms with its status flags as attributes.
                            if (!netShareError)
                            {
                                connectError = false;
                                string tempDomainName = string.Empty;
                                string readString = string.Empty;
                                string farmId = string.Empty;
                                bool isWm = false;

                                RemoteIISAndRegistry remoteGet = new RemoteIISAndRegistry(userName, passwd, dnsName, comName, localIpAddress, domainName);
                                // GetEnvironment sets isWm when the target's address differs from
                                // the local one, and sets hasMOSS2007 when the registry chain
                                // reports any environment other than None.
                                remoteGet.GetEnvironment(ref hasMOSS2007, ref connectError, ref isWm);
                                if (!connectError && hasMOSS2007)
                                {
                                    remoteGet.GetConnectionString(ref readString, ref farmId);
                                    // connectionStrings holds farm IDs already written. A repeated
                                    // ID swaps DiscoveryFarm for the existing element, so this
                                    // server joins that farm; appending that element again only
                                    // moves it within DiscoveryFarms.
                                    if (connectionStrings.Contains(farmId))
                                    {
                                        DiscoveryFarm = (XmlElement)DiscoveryFarms.SelectSingleNode("//DiscoveryFarm[@farmID='"+farmId+"']");
                                    }
                                    if (installType == 2)
                                    {
                                        if (!string.IsNullOrEmpty(readString))
                                        {
                                            // Example: 'Data Source=SQL1;Initial
                                            // Catalog=Config;Integrated Security=True;' yields
                                            // configDbName 'Config' and serverName 'SQL1'. Each
                                            // pattern needs a semicolon after the value, otherwise
                                            // the match is empty.
                                            string configDbName = Regex.Match(readString , "(?<=Catalog=)[^;]*(?=;)").Value ;
                                            string serverName = Regex.Match(readString , "(?<=Source=)[^;]*(?=;)").Value ;
                                            mLog.WriteEntry("ConfigDB Name=" + configDbName);
                                            mLog.WriteEntry("Server Name=" + serverName);
                                            XmlElement server=XmlDoconfi.CreateElement("DiscoveryServer");
                                            server.SetAttribute("serverName",dnsName);
                                            server.SetAttribute("password",item.GetAttribute("passwd"));
                                            server.SetAttribute("username",userName);
                                            server.SetAttribute("domainName",domainName);
                                            bool hasNorrezoClient = false;
                                            try
                                            {
                                                mLog.WriteEntry(DateTime.Now.ToString());
                                                // This call may set connectError, which then sends
                                                // the farm to the error branch below; the server
                                                // element itself always carries connectError
                                                // 'false'.
                                                RemoteIISAndRegistry.HasNorrezoClient(ref hasNorrezoClient, dnsName, domainName, userName, passwd, isWm, ref connectError);
                                            }
                                            catch (Exception e)
                                            {
                                                mLog.WriteEntry(DateTime.Now.ToString());
                                                mLog.WriteEntry(dnsName + " can not logon for get docaveclient." + e.ToString(), EventLogEntryType.Warning);
                                            }
                                            server.SetAttribute("connectError", "false");
                                            server.SetAttribute("hasNorrezoClient", hasNorrezoClient.ToString().ToLower());
                                            DiscoveryFarm.SetAttribute("farmName",configDbName);
                                            DiscoveryFarm.AppendChild(server);
                                        }
                                        else
                                        {
                                            // In mode 2, a server whose connection string came
                                            // back empty is left out of the output entirely.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // Reads the target's Tcpip Domain value. A value that
                                        // differs from curDomainName marks the farm as
                                        // cross-domain, and an empty result from a failed read
                                        // also counts as another domain unless curDomainName is
                                        // empty too.
                                        tempDomainName = remoteGet.GetDomainName();
                                        if (!tempDomainName.Equals(curDomainName))
                                        {
                                            otherDomain = true;
                                        }
                                        Request request = new Request() { Dnsname = dnsName, Username = userName, 
                                            Domain = tempDomainName, Password = passwd, 
                                            IsWm = isWm, LocalIp = localIpAddress,
                                            Connection=readString};
                                        // The Request carries the domain read from the target,
                                        // while GetFarmTopology is given the logon domain.
                                        // FarmTopology fills DiscoveryFarm in place, may set
                                        // connectError, and receives the resolved target address
                                        // remoteGet.mComIp.
                                        GetFarmTopology getFarm = new GetFarmTopology(readString, userName, passwd, domainName,
                                                           otherDomain, localIpAddress);
                                        getFarm.FarmTopology(ref DiscoveryFarm, ref XmlDoconfi, ref connectError, remoteGet.mComIp, request);
                                    }
                                    // Only a farm without a connection error gets its farmID
                                    // attribute and is remembered for merging later servers.
                                    if (!connectError)
                                    {
                                        DiscoveryFarm.SetAttribute("netShareError", netShareError.ToString().ToLower());
                                        DiscoveryFarm.SetAttribute("connectError", connectError.ToString().ToLower());
                                        DiscoveryFarm.SetAttribute("hasMOSS2007", hasMOSS2007.ToString().ToLower());
                                        DiscoveryFarm.SetAttribute("farmID", farmId);
                                        DiscoveryFarms.AppendChild(DiscoveryFarm);
                                        connectionStrings.Add(farmId);
                                    }
                                    else
                                    {
                                        DiscoveryFarm.SetAttribute("netShareError", netShareError.ToString().ToLower());
                                        DiscoveryFarm.SetAttribute("connectError", connectError.ToString().ToLower());
                                        DiscoveryFarm.SetAttribute("hasMOSS2007", hasMOSS2007.ToString().ToLower());
                                        DiscoveryFarms.AppendChild(DiscoveryFarm);
                                    }
                                }
                                else
                                {
                                    DiscoveryFarm.SetAttribute("netShareError", netShareError.ToString().ToLower());
                                    DiscoveryFarm.SetAttribute("connectError", connectError.ToString().ToLower());
                                    DiscoveryFarm.SetAttribute("hasMOSS2007", hasMOSS2007.ToString().ToLower());
                                    DiscoveryFarms.AppendChild(DiscoveryFarm);
                                }
                            }
                            else
                            {
                                DiscoveryFarm.SetAttribute("netShareError", netShareError.ToString().ToLower());
                                DiscoveryFarms.AppendChild(DiscoveryFarm);
                            }
                        }

                        // Reparsing the root's XML makes DiscoveryFarms the document element,
                        // replacing the loaded scan list before the save.
                        XmlDoconfi.LoadXml(DiscoveryFarms.OuterXml);
                        XmlDoconfi.Save(Path() + fileName.ToString() + ".xml");
                        Console.WriteLine("<DiscoveryFarm error='false' path='" + Path() + fileName.ToString() + ".xml'/>");
                    }
                    else
                    {
                        Console.WriteLine("<DiscoveryFarm error='true'/>");
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure not caught earlier ends here with only a log entry, and the caller
                // receives no line on standard output.
                mLog.WriteEntry("An unknown error happened : " + e.ToString(), EventLogEntryType.Error);
            }
        }
    }
}
