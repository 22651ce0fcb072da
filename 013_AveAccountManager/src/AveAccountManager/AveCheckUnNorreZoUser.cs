using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

namespace AveAccountManager
{
    internal class AveCheckUnNorreZoUser
    {
        private static GetUserGroup.AveServerEventLog mLog;	// for event log
        private static string mFindDomain;      // which domain to start search
        private static string mFindUser;        // to find which user	
        private static string mServerName;      // NorreZo server name
		private static string mAccountFile;		// NorreZo server account file path
        private static string mAveaccountFile;  // NorreZo sql server system account dat file path
		// for Ldap search string
		private static string sLdap;
		// user to login the network, when export to a file, we must take care of this
		private static string mUser;
		private static string mPass;
		// export to file
		private static Boolean mToFile;
		private static string mExportFile;
		// union domain and DirectorySearch object
		private static Domain mDomain;
		private static DirectorySearcher mSearcher;
		// for data to return
		private static string mUserName, mUserDomain, mUserPassword;
		// whole xml document to return data
		private static XmlDocument mDoc;
		private static XmlElement mXmlReturn;  // xml content to return
        /// <summary>
        /// Returns nonzero on success; a handle placed in phToken must be closed by the caller.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern int LogonUser(string lpszUsername,
								string lpszDomain,
								string lpszPassword,
								int dwLogonType,
								int dwLogonProvider,
								out IntPtr phToken);
        // group type enum
        public enum ADGROUP_TYPE
        {
            GLOBALSECURITY = -2147483646,
            /// <summary>
            /// Security group values are the distribution flag plus the high bit 0x80000000, so
            /// they are negative as int; e.g. 0x80000004 is -2147483644.
            /// </summary>
            LOCALSECURITY = -2147483644,
            BUILTINSECURITY = -2147483643,
            UNIVERSALSECURITY = -2147483640,
            GLOBALDISTRIBUTION = 2,
            LOCALDISTRIBUTION = 4,
            UNIVERSALDISTRIBUTION = 8,
        }
        // sid name use type
        enum SID_NAME_USE
        {
            SidTypeAlias = 4,
            SidTypeComputer = 9,
            SidTypeDeletedAccount = 6,
            SidTypeDomain = 3,
            SidTypeGroup = 2,
            SidTypeInvalid = 7,
            SidTypeUnknown = 8,
            SidTypeUser = 1,
            SidTypeWellKnownGroup = 5,
        }
        /// <summary>
        /// cbName and cbDomainName pass in buffer sizes in characters; if a buffer is too small the
        /// call fails and they return the size needed.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool LookupAccountSid(string SystemName, byte[] bSid, StringBuilder Name,
								ref int cbName, StringBuilder DomainName, ref int cbDomainName, ref SID_NAME_USE peUse);

        /// <summary>
        /// args: the domain to search (LDAP://domain) and the account name. Prints
        /// &lt;AveCheckUnNorreZoUser found userName userDomain groupType accountFile/&gt; on stdout.
        /// </summary>
        static void Main(string[] args)
        {
            mLog = new GetUserGroup.AveServerEventLog("RalmeNo");
            mDoc = new XmlDocument();
            mXmlReturn = mDoc.CreateElement("AveCheckUnNorreZoUser");
            mDoc.AppendChild(mXmlReturn);
            try
            {
                mFindDomain = args[0];
                mFindUser = args[1];
                mAveaccountFile = AveAccountFilePath;
                mXmlReturn.SetAttribute("accountFile", mAveaccountFile);
                sLdap = "LDAP://" + mFindDomain;
                mSearcher = new DirectorySearcher(new DirectoryEntry(sLdap));
                mSearcher.Filter = "(sAMAccountName=" + mFindUser + ")";
                SearchResult result = mSearcher.FindOne();
                mXmlReturn.SetAttribute("found", (result != null).ToString().ToLower());
                if (result != null)
                {
                    mUserName = result.Properties["sAMAccountName"][0].ToString();
                    // The account's domain is the first dc= part of its DN.
                    foreach (string part in result.Path.Substring(sLdap.Length + 1).Split(','))
                    {
                        if (part.Trim().StartsWith("dc=", StringComparison.OrdinalIgnoreCase))
                        {
                            mUserDomain = part.Trim().Substring(3).ToUpper();
                            break;
                        }
                    }
                    mXmlReturn.SetAttribute("userName", mUserName);
                    mXmlReturn.SetAttribute("userDomain", mUserDomain);
                    if (result.Properties.Contains("groupType"))
                    {
                        mXmlReturn.SetAttribute("groupType", ((ADGROUP_TYPE)Convert.ToInt32(result.Properties["groupType"][0])).ToString());
                    }
                }
                mLog.WriteLog("Find " + mFindUser + " in " + mFindDomain + ": " + mXmlReturn.OuterXml);
            }
            catch (Exception ex)
            {
                mXmlReturn.SetAttribute("error", ex.Message);
                mLog.WriteLog("Error: " + ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
            Console.WriteLine(mDoc.OuterXml);
        }

        // get AveAccount file full path
        private static string AveAccountFilePath
        {
            get
            {
                string FullPath;
                string ScriptPath;

                // get script path
                ReadConf rconf = new ReadConf(null,'|');
                ScriptPath = rconf.GetAveConfigValue("ApplicationDirectory");
                rconf = null;

                // With no configured directory, the path depends on the process working directory.
                if (ScriptPath == "")
                {
                    ScriptPath = System.IO.Directory.GetCurrentDirectory() + "\\Other\\Usage";
                }
                else
                {
                    ScriptPath = ScriptPath + "\\Other\\Usage";
                }

                // For "C:\App" this gives "C:\App\Other\Usage\NorreZo_System.dat"; a missing file
                // is created empty, so callers may get a zero-length file, and a missing Usage
                // folder makes the create throw.
                FullPath = ScriptPath + "\\NorreZo_System.dat";

                // if file not exist
                if (!System.IO.File.Exists(FullPath))
                {
                    // create the file
                    System.IO.File.Create(FullPath).Close();
                }

                // return the file path
                return FullPath;
            }
        }
    }
}
