/*
 * Builds an LDAP search for computer accounts from a request XML file and a domain string, then
 * runs it with the supplied credentials and hands the hits back as XML. The constructor calls
 * InitADQuery, which reads and deletes the file and stores two fields: a filter that
 * GetQueryString makes from condition elements, and a connection path that GetOUConnectionStr
 * makes from OU elements and the domain labels. LoadGroup reads both fields, so it depends on
 * construction having completed. GetLocalDomainController stands apart and writes a resolved
 * controller address into mIpAddress. Progress and errors go to the shared static event log, not
 * to callers.
 */
using System;
using Alvovio.NorreZo.AgentLessDiscovery.SharePoint.TrustHandler;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Text;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using Alvovio.NorreZo.Common.AgentLessDiscovery.Utils;
using System.Net;

namespace AgentLessFarmDiscovery
{
    internal class DomainGroupInfo
    {
        /// <summary>
        /// Stores the credentials and addresses, then calls InitADQuery last, so mQueryString and
        /// mLDAPConnectionStr are set before LoadGroup can use them. The file at xmlQueryFilePath
        /// must exist and have a root element; otherwise InitADQuery throws and no object is
        /// created.
        /// </summary>
        public DomainGroupInfo(string userName, string password,string ipAddress,string localIp, string domainQueryStr, string xmlQueryFilePath)
        {
            this.mLocalIp = localIp;
            this.mIpAddress = ipAddress;
            this.mUserName = userName;
            this.mPassword = password;
            this.mDomainQueryStr = domainQueryStr;
            this.InitADQuery(xmlQueryFilePath, domainQueryStr);
        }

        #region field
        /// <summary>
        /// Static, so every instance writes to the same log; the steps below record progress and
        /// failures here instead of returning them.
        /// </summary>
        public static System.Diagnostics.EventLog mLog = new System.Diagnostics.EventLog("RalmeNo", ".", "RalmeNo AgentLessFarmDiscovery");
        /// <summary>
        /// 0x80000002 is the Win32 predefined value for HKEY_LOCAL_MACHINE, the root key that WMI
        /// registry calls take as hDefKey.
        /// </summary>
        private const uint mLOCAL_MACHINE = 0x80000002;
        private string mLocalIp;
        private string mIpAddress;
        private string mLDAPConnectionStr = string.Empty;//Full ldap domain connection string
        /// <summary>
        /// LDAP filter built by GetQueryString during InitADQuery and set as the searcher's Filter
        /// in LoadGroup.
        /// </summary>
        private string mQueryString = string.Empty;
        private string mUserName;
        private string mPassword;
        private string mDomainQueryStr;
        #endregion field
        /// <summary>
        /// Query xml like this:
        /// <DomainConditions type="2">
        /// <DomainCondition type="3" condition="4" value="corp.example" />
        /// <DomainCondition type="0" condition="0" value="New" />
        /// <DomainCondition type="1" condition="3" value="he" />
        /// <DomainCondition type="5" condition="4" value="com" />
        /// <DomainCondition type="7" condition="1" value="3278946" />
        /// </DomainConditions>
        /// </summary>
        /// <param name="queryXmlPath"></param>
        /// <param name="domainQueryStr"></param>
        public void InitADQuery(string queryXmlPath, string domainQueryStr)
        {
            string domainName = string.Empty;
            XmlDocument xDoc = new XmlDocument();
            try
            {
                domainName = domainQueryStr.ToUpper();
                domainName = domainName.Replace("GC://", string.Empty);
                domainName = domainName.Replace("LDAP://", string.Empty);
            }
            catch (Exception ex)
            {
                // A null domainQueryStr ends up here. It is logged and rethrown, but the finally
                // block below still runs first and consumes the XML file.
                mLog.WriteEntry("Error when get domain" + ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw ex;
            }
            finally
            {
                // The request file is read once and then deleted. A failed delete is only logged
                // at Information level and does not stop the query from being built.
                if (File.Exists(queryXmlPath))
                {
                    xDoc.Load(queryXmlPath);
                    try
                    {
                        File.Delete(queryXmlPath);
                    }
                    catch (Exception ex)
                    {
                        mLog.WriteEntry("Failed to delete request xml." + ex.ToString(), System.Diagnostics.EventLogEntryType.Information);
                    }
                }
            }
            // Root type "1" or "3" means the child elements are attribute conditions. "2", or any
            // other or missing value through the default of true, means the children name OUs that
            // narrow the search base instead.
            XmlElement xe = xDoc.DocumentElement as XmlElement;
            string type = xe.GetAttribute("type");
            bool isOUSearch = true;
            switch (type)
            {
                case "1":
                case "3":
                    isOUSearch = false;
                    break;
                case "2":
                    isOUSearch = true;
                    break;
            }
            mQueryString = GetQueryString(xe, isOUSearch);
            if (!domainQueryStr.StartsWith("ldap://", StringComparison.OrdinalIgnoreCase) && !domainQueryStr.StartsWith("gc://", StringComparison.OrdinalIgnoreCase))
            {
                string dc = domainQueryStr.ToUpper();
                dc = dc.Replace("GC://", string.Empty);
                domainQueryStr = "LDAP://" + dc;
            }
            mLDAPConnectionStr = domainQueryStr.ToUpper() + GetOUConnectionStr(xe, domainName, isOUSearch);
            mLog.WriteEntry("QueryString=" + mQueryString, EventLogEntryType.Information);
            mLog.WriteEntry("ConnectionString=" + mLDAPConnectionStr, EventLogEntryType.Information);
        }

        /// <summary>
        /// Builds the distinguished-name suffix: OU parts in child order, then one DC part per
        /// dot-separated domain label, with a leading "/" and no trailing comma. With no OU values
        /// and an empty domain name it returns an empty string, leaving the connection string as
        /// just the server. Every child node must be an element, because the foreach casts each one
        /// to XmlElement.
        /// </summary>
        private string GetOUConnectionStr(XmlElement rootElement, string domainName, bool isOUSearch)
        {
            StringBuilder sbOULelf = new StringBuilder();
            if (isOUSearch)
            {
                foreach (XmlElement xe in rootElement.ChildNodes)
                {
                    string ouValue = xe.GetAttribute("value");
                    sbOULelf.Append("OU=");
                    sbOULelf.Append(ouValue);
                    sbOULelf.Append(",");
                }
            }

            // RemoveEmptyEntries drops empty labels, so "CORP..EXAMPLE" or a trailing dot still
            // yields only DC=CORP,DC=EXAMPLE.
            string[] mDomainNames = domainName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string domainSingle in mDomainNames)
            {
                sbOULelf.Append("DC=");
                sbOULelf.Append(domainSingle);
                sbOULelf.Append(",");
            }

            if (sbOULelf.Length != 0)
            {
                // The slash is inserted only when something was appended, so an empty result stays
                // empty rather than becoming a lone "/".
                sbOULelf.Insert(0, "/");
            }
            return sbOULelf.ToString().TrimEnd(new char[] { ',' });
        }
        #region used for LDAP search string

        /// <summary>
        /// The first "(&amp;" wraps everything. The second opens the fixed computer clause and is
        /// left unclosed here, so each condition lands inside it and is ANDed with the computer
        /// tests; the final "))" closes both. With one condition of type 0, condition 0 and value
        /// "New", the filter ends "(objectClass=computer)(description=New*)))". For an OU search
        /// the children are ignored here and only the fixed clause remains.
        /// </summary>
        private string GetQueryString(XmlElement rootElement, bool isOUSearch)
        {
            StringBuilder sbCondition = new StringBuilder();

            sbCondition.Append("(&");
            sbCondition.Append("(&(sAMAccountType=805306369)(objectCategory=computer)(objectClass=computer)");

            string searchField = string.Empty;
            string searchCondition = string.Empty;
            string searchValue = string.Empty;
            if (!isOUSearch)
            {
                foreach (XmlElement xe in rootElement.ChildNodes)
                {
                    searchField = xe.GetAttribute("type");
                    searchCondition = xe.GetAttribute("condition");
                    searchValue = xe.GetAttribute("value");
                    // Values are escaped before the condition code adds its own wildcards. A "*"
                    // in the value therefore matches literally, while the "*" added for
                    // starts-with or ends-with stays a wildcard.
                    searchValue = ParseQueryString(searchValue);
                    sbCondition.Append(GetSearchConditionString(searchField, searchCondition, searchValue));
                }
            }
            sbCondition.Append("))");
            return sbCondition.ToString();
        }

        /// <summary>
        /// Turns one field code and one condition code into a single filter term. Field codes
        /// select the attribute. Condition codes are 0 starts with, 1 ends with, 2 equals, 3 not
        /// equal, 4 attribute present and 5 attribute absent; codes 4 and 5 ignore the value.
        /// </summary>
        private string GetSearchConditionString(string searchField, string searchCondition, string searchValue)
        {
            StringBuilder strCondition = new StringBuilder();
            switch (searchField)
            {
                case "0":
                    strCondition.Append("(description");
                    break;
                case "1":
                    strCondition.Append("(managedBy");
                    break;
                case "2":
                    strCondition.Append("(operatingSystem");
                    break;
                case "3":
                    strCondition.Append("(operatingSystemVersion");
                    break;
                case "4":
                    strCondition.Append("(name");
                    break;
                case "6":
                    strCondition.Append("(samAccountName");
                    break;
                case "7":
                    strCondition.Append("(cn");
                    break;
            }
            strCondition.Append("=");
            switch (searchCondition)
            {
                case "0":
                    {
                        strCondition.Append(searchValue);
                        strCondition.Append("*");
                    }
                    break;
                case "1":
                    {
                        strCondition.Append("*");
                        strCondition.Append(searchValue);
                        // A computer account's samAccountName ends with "$", so ends-with and
                        // equals on field 6 append it. Condition 2 with "web" gives
                        // "(samAccountName=web$)".
                        if (searchField.Equals("6"))
                        {
                            strCondition.Append("$");
                        }
                    }
                    break;
                case "2":
                    {
                        strCondition.Append(searchValue);
                        if (searchField.Equals("6"))
                        {
                            strCondition.Append("$");
                        }
                    }
                    break;
                // NotEqual condition
                case "3":
                    {
                        // Inserting at index 1 turns "(cn=" into "(!(cn=". The ")" appended below
                        // closes the inner term and the final ")" closes the negation, so field 7
                        // with "x" yields "(!(cn=x))".
                        strCondition.Insert(1, "!(");
                        strCondition.Append(searchValue);
                        if (searchField.Equals("6"))
                        {
                            // Excludes the name with and without "$": value "web" gives
                            // "(!(samAccountName=web))(!(samAccountName=web$))".
                            strCondition.Append("))(!(samAccountName=" + searchValue + "$");
                        }
                        strCondition.Append(")");
                    }
                    break;
                case "4":
                    {
                        strCondition.Append("*");
                    }
                    break;
                case "5":
                    {
                        // The same negation applied to presence: field 2 goes from
                        // "(operatingSystem=" to "(!(operatingSystem=*)" and, after the final ")",
                        // to "(!(operatingSystem=*))".
                        strCondition.Insert(1, "!(");
                        strCondition.Append("*)");
                    }
                    break;
                default:
                    break;
            }
            strCondition.Append(")");
            return strCondition.ToString();
        }

        /// <summary>
        /// Applies LDAP filter escaping. The backslash is replaced first so that the backslashes
        /// added by the later replacements are not escaped again; "a*(b)" becomes "a\2a\28b\29".
        /// </summary>
        public string ParseQueryString(string queryString)
        {
            queryString = queryString.Replace("\\", "\\5c");
            queryString = queryString.Replace("(", "\\28");
            queryString = queryString.Replace(")", "\\29");
            queryString = queryString.Replace("*", "\\2a");
            queryString = queryString.Replace("NUL", "\\00");
            return queryString;
        }
        #endregion
        /// <summary>
        /// Get computer by domain name
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns></returns>
        public string GetLocalDomainController(string domainName)
        {
            DomainController dc = null;
            try
            {
                DirectoryContext context = new DirectoryContext(DirectoryContextType.Domain, domainName, mUserName, mPassword);
                dc = DomainController.FindOne(context);// if domain query's dns host
                mIpAddress = dc.IPAddress.ToString();
            }
            catch (Exception ex)
            {
                mIpAddress = domainName;// if domain query's netbois
                mLog.WriteEntry("Get local domain controller error in function GetLocalDomainController in domain : " + domainName + " : " + ex.Message, EventLogEntryType.Information);
            }
            finally
            {
                // The controller is disposed on both paths; dc stays null when FindOne throws.
                if (dc != null)
                    dc.Dispose();
            }

            return mIpAddress;
        }

        /// <summary>
        /// Runs the filter from InitADQuery against mLDAPConnectionStr and returns, through xe, a
        /// new DiscoveryFarmDomain element that replaces whatever xe referenced. The element holds
        /// one DiscoveryFarmComputer child per readable result, each tagged with remoteDomain.
        /// inputError is only ever set to true, so the caller must start it at false. After a
        /// failure xe is still returned, with no children if the search itself failed.
        /// </summary>
        public void LoadGroup(ref bool inputError, string ip, string remoteDomain, ref XmlElement xe)
        {

            XmlDocument xDoc = new XmlDocument();
            xe = xDoc.CreateElement("DiscoveryFarmDomain");
            string path = mLDAPConnectionStr;
            SearchResultCollection result = null;
            DirectoryEntry container = null;
            DirectorySearcher search = null;
            Impersonator impersonator = null;
            try
            {
                container = new DirectoryEntry(path, mUserName, mPassword);
                mLog.WriteEntry("initial ok");
                try
                {
                    // The new-credentials logon type applies the given account, in remoteDomain,
                    // only to outbound network access. A failure to impersonate is only logged,
                    // and the search then runs under the current identity.
                    impersonator = new Impersonator(mUserName, remoteDomain, mPassword, (int)ImpersonationLogonType.Logon32LogonNewCredentials, (int)ImpersonationLogonProvider.Logon32ProviderWinnt50);
                    impersonator.Impersonate();
                }
                catch (Exception ex)
                {
                    DomainGroupInfo.mLog.WriteEntry("Impersonate. " + ex.ToString(), EventLogEntryType.Warning);
                }
                search = new DirectorySearcher(container);
                mLog.WriteEntry("search ok");
                search.Filter = mQueryString;
                // Setting PageSize makes the search paged, so result sets larger than the server's
                // per-query limit still arrive, in pages of 1000. The server may spend up to 30
                // minutes in all and 5 minutes on each page.
                search.ServerTimeLimit = new TimeSpan(0, 30, 0);
                search.PageSize = 1000;
                search.ServerPageTimeLimit = new TimeSpan(0, 5, 0);
                result = search.FindAll();
                mLog.WriteEntry("find ok");
                // Impersonation ends right after the search. Setting impersonator to null keeps
                // the finally block from undoing it a second time.
                if (impersonator != null)
                {
                    try
                    {
                        impersonator.Undo();
                    }
                    catch
                    {
                        DomainGroupInfo.mLog.WriteEntry("Undo", System.Diagnostics.EventLogEntryType.Warning);
                    }
                    impersonator = null;
                }

                for (int i = 0; i < result.Count; i++)
                {
                    try
                    {
                        SearchResult sr = result[i];
                        // Each attribute is optional: a missing one becomes an empty string, and
                        // only its first value is taken.
                        string computerName = sr.Properties.Contains("CN") ? sr.Properties["CN"][0].ToString() : string.Empty;
                        string computerDnsHostName = sr.Properties.Contains("dNSHostName") ? sr.Properties["dNSHostName"][0].ToString() : string.Empty;
                        string computerOperatingsystem = sr.Properties.Contains("operatingsystem") ? sr.Properties["operatingsystem"][0].ToString() : string.Empty;
                        string computerOperatingsystemservicepack = sr.Properties.Contains("operatingsystemservicepack") ? sr.Properties["operatingsystemservicepack"][0].ToString() : string.Empty;
                        string computerOperatingsystemversion = sr.Properties.Contains("operatingsystemversion") ? sr.Properties["operatingsystemversion"][0].ToString() : string.Empty;
                        mLog.WriteEntry(computerName, EventLogEntryType.Information);
                        XmlElement xe1 = xDoc.CreateElement("DiscoveryFarmComputer");
                        xe1.SetAttribute("name", computerName);
                        xe1.SetAttribute("dnsName", computerDnsHostName);
                        xe1.SetAttribute("OS", computerOperatingsystem);
                        xe1.SetAttribute("servicePack", computerOperatingsystemservicepack);
                        xe1.SetAttribute("systemVersion", computerOperatingsystemversion);
                        xe1.SetAttribute("domainName", remoteDomain);
                        xe.AppendChild(xe1);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one result is logged and that computer is skipped; the loop
                        // continues with the rest.
                        mLog.WriteEntry(remoteDomain + " has an broken computer." + ex.ToString(), System.Diagnostics.EventLogEntryType.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                inputError = true;
                mLog.WriteEntry("Load group error in function LoadGroup : " + ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                if (impersonator != null)
                {
                    try
                    {
                        impersonator.Undo();
                    }
                    catch
                    {
                        DomainGroupInfo.mLog.WriteEntry("Undo", System.Diagnostics.EventLogEntryType.Warning);
                    }
                }
                // Results, entry and searcher are disposed whether or not the search succeeded.
                // The null checks cover failures that happen before each of them was created.
                if (result != null)
                {
                    result.Dispose();
                }
                if (container != null)
                {
                    container.Dispose();
                }
                if (search != null)
                {
                    search.Dispose();
                }
            }
        }
    }
}
