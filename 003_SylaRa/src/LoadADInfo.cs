using System;
using System.Text;
using System.DirectoryServices;
using System.Management;
using System.Xml;
using System.Text.RegularExpressions;
using System.DirectoryServices.ActiveDirectory;
using System.Net;


namespace SylaRa
{
    /// <summary>
    /// Builds the list of a domain's computers from the directory as XML, one RemoteInstallComputer
    /// element per entry.
    /// </summary>
    class LoadADInfo
    {
        /// <summary>
        /// Load Computers In Domain
        /// </summary>
        public static XmlDocument LoadDomainComputers(ref RIArg arg)
        {
            // A value that is not an IP literal is taken as a domain name and replaced by a domain
            // controller address. An IP literal only passes through CheckPathForIPVersion6. Either
            // way the caller sees the rewritten RemoteIP, since arg is passed by ref.
            IPAddress ipAddr = null;
            if (!IPAddress.TryParse(arg.RemoteIP, out ipAddr))
            {
                arg.RemoteIP = GetDomainControlerIP(arg);
            }
            else
            {
                arg.RemoteIP = Utility.CheckPathForIPVersion6(arg.RemoteIP);
            }
            string path = "LDAP://" + arg.RemoteIP;
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("RemoteInstallDomain"));
            try
            {
                DateTime startTime = DateTime.Now;
                //Load computers
                string userString = (string.IsNullOrEmpty(arg.RemoteDomain) ? "." : arg.RemoteDomain) + "\\" + arg.UserName;
                using (DirectoryEntry entry = new DirectoryEntry(path, userString, arg.Password, AuthenticationTypes.Secure))
                {
                    using (DirectorySearcher mySearcher = new DirectorySearcher(entry))
                    {
                        mySearcher.Filter = "(objectCategory=computer)";
                        mySearcher.SearchScope = SearchScope.Subtree;
                        // A nonzero PageSize makes the search paged, so all computers are read
                        // even when there are more than one server response allows. Each page may
                        // take five minutes, the whole search thirty.
                        mySearcher.PageSize = 1000;
                        mySearcher.ServerPageTimeLimit = new TimeSpan(0, 5, 0);
                        mySearcher.ServerTimeLimit = new TimeSpan(0, 30, 0);
                        foreach (SearchResult resEnt in mySearcher.FindAll())
                        {
                            // An entry that fails, for example one without a CN, is logged and
                            // skipped, and the remaining computers are still listed.
                            try
                            {
                                XmlElement ele = doc.CreateElement("RemoteInstallComputer");
                                ele.SetAttribute("name", resEnt.Properties["CN"][0].ToString());

                                // Without a dNSHostName the CN is used as dnsName, so every
                                // element carries a name.
                                if (resEnt.Properties["dNSHostName"].Count > 0)
                                {
                                    ele.SetAttribute("dnsName", resEnt.Properties["dNSHostName"][0].ToString());
                                }
                                else
                                {
                                    ele.SetAttribute("dnsName", resEnt.Properties["CN"][0].ToString());
                                }
                                // Missing OS attributes are written as empty strings, which keeps
                                // the attribute set the same on every element.
                                if (resEnt.Properties["operatingsystem"].Count > 0)
                                {
                                    ele.SetAttribute("OS", resEnt.Properties["operatingsystem"][0].ToString());
                                }
                                else
                                {
                                    ele.SetAttribute("OS", "");
                                }
                                if (resEnt.Properties["operatingsystemservicepack"].Count > 0)
                                {
                                    ele.SetAttribute("servicePack", resEnt.Properties["operatingsystemservicepack"][0].ToString());
                                }
                                else
                                {
                                    ele.SetAttribute("servicePack", "");
                                }
                                if (resEnt.Properties["operatingsystemversion"].Count > 0)
                                {
                                    ele.SetAttribute("systemVersion", resEnt.Properties["operatingsystemversion"][0].ToString());
                                }
                                else
                                {
                                    ele.SetAttribute("systemVersion", "");
                                }
                                ele.SetAttribute("domainName", arg.RemoteDomain);
                                doc.DocumentElement.AppendChild(ele);
                            }
                            catch (Exception e)
                            {
                                Logger.Warn("Domain [" + arg.RemoteDomain + "] has a broken computer. Msg:" + e.ToString());
                            }
                        }
                    }
                }
                DateTime endTime = DateTime.Now;
                TimeSpan span = endTime - startTime;
                Logger.Info("Load computers in domain [" + arg.RemoteDomain + "] has been completed and total time is " + span.ToString());
            }
            catch (Exception e)
            {
                // On failure the document holds only its root element. Callers must check HasError
                // rather than look for an empty list.
                arg.HasError = true;
                GlobalEnv.ErrResult = Utility.GetString("Load_PC_Error_Detail");
                Logger.Error("Error occured when loading computers in domain [" + arg.RemoteDomain + "] with domain controller's ip : [" + arg.RemoteIP + "] and username : [" + arg.UserName + "]. Please check your domain name(IP recommended), username and password. And make sure that the server has been started up. Error : [" + e.ToString() + "]");
            }
            return doc;
        }

        /// <summary>
        /// Get domain controler's ip
        /// </summary>
        private static string GetDomainControlerIP(RIArg arg)
        {
            try
            {
                string temDomainName = string.Empty;
                try
                {
                    // RemoteIP is used here as the domain name. If no controller is found, the
                    // same name is resolved through GetHostIPByName.
                    temDomainName = Utility.CheckPathForIPVersion6(DomainController.FindOne(new DirectoryContext(DirectoryContextType.Domain, arg.RemoteIP, arg.UserName, arg.Password)).IPAddress.ToString());
                }
                catch
                {
                    Logger.Warn("Cannot find a domain controler for domain : [" + arg.RemoteDomain + "].");
                    temDomainName = Utility.GetHostIPByName(arg.RemoteIP);
                    Logger.Info("Find a domain controler for domain : [" + arg.RemoteDomain + "] using host file. IP : [" + temDomainName + "]");
                }
                // Text from each '%' up to the next '.' is dropped before the comparison, e.g.
                // "a%b.c" becomes "a.c". A controller that is this machine is returned without the
                // remote registry lookup.
                if (GlobalEnv.LocalIP.Contains(Regex.Replace(temDomainName, "%.*?\\.", ".")))
                    return temDomainName;
                return Utility.CheckPathForIPVersion6(RemoteRegistry.GetRemoteIP(temDomainName, arg.RemoteDomain, arg.UserName, arg.Password));
            }
            catch (Exception e)
            {
                Logger.Warn("Error ocurred when looking for a DomainControler for Domain[" + arg.RemoteDomain + "] with Domain Name : [" + arg.RemoteIP + "]. Message : " + e.ToString());
                // Any failure hands back the input unchanged, so the LDAP path is then built from
                // the name as given.
                return arg.RemoteIP;
            }
        }
    }
}
