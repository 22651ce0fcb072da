/*
 * Finds one user in Active Directory by account name and writes the groups from its memberOf
 * attribute to groups.txt, separated by "|". Main reads the domain and the user name from the
 * arguments and calls GetADUserGroups. Each step is logged through the shared event-log wrapper,
 * and the group count is printed to the console. Failures are logged rather than rethrown, and a
 * failed search also sets the exit code to 1.
 */
using System;
using System.DirectoryServices;
using System.IO;
namespace GetUserGroup
{
    class Program
    {
        public static AveServerEventLog mLog = new AveServerEventLog("RalmeNo");

        /// <summary>
        /// Replaces filter metacharacters with backslash-hex escapes so a user name cannot change
        /// the filter's structure, e.g. "a*b" becomes "a\2ab"; null or empty input is returned
        /// unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            System.Text.StringBuilder escaped = new System.Text.StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        public static void GetADUserGroups(string userName, string domain)
        {
            try
            {
                mLog.WriteLog("Entry GetADUserGroup ");
                string destinationName = "LDAP://" + domain;
                DirectoryEntry root = new DirectoryEntry(destinationName);

                DirectorySearcher search = new DirectorySearcher(root);
                search.Filter = string.Format("(samaccountname={0})", EscapeLdapFilterValue(userName));
                // Only memberOf is loaded; FindOne returns the first match, or null when no
                // account matches.
                search.PropertiesToLoad.Add("memberOf");
                System.Text.StringBuilder groupNames = new System.Text.StringBuilder();
                mLog.WriteLog(userName);
                SearchResult resul = null;
                try
                {
                    resul = search.FindOne();
                }
                catch (System.Exception e)
                {
                    // After a failed search resul stays null, so the code goes on as if the user
                    // had no groups and groups.txt is deleted.
                    mLog.WriteLog("ERROR");
                    mLog.WriteLog(e.ToString());
                    Environment.ExitCode = 1;
                }
                if (resul != null)
                {
                    int groupCount = resul.Properties["memberOf"].Count;
                    Console.WriteLine(groupCount);
                    for (int counter = 0; counter < groupCount; counter++)
                    {
                        groupNames.Append((string)resul.Properties["memberOf"][counter]);
                        groupNames.Append("|");
                        mLog.WriteLog((string)resul.Properties["memberOf"][counter]);
                    }
                }

                #region 去除最后一个符号

                if (groupNames.Length > 0)
                {
                    // Drops the trailing "|", e.g. "A|B|" becomes "A|B". With no groups nothing is
                    // written and an earlier groups.txt is removed.
                    groupNames.Length -= 1;
                    // The relative path resolves against the working directory, and any existing
                    // file there is overwritten.
                    StreamWriter sw1 = new StreamWriter("groups.txt");
                    sw1.WriteLine(groupNames.ToString());
                    sw1.Close();
                }
                else
                {
                    File.Delete("groups.txt");
                }
                #endregion

                mLog.WriteLog("End GetADUserGroups");
            }
            catch (System.Exception e)
            {
                // Other exceptions, such as a failure writing or deleting groups.txt, are only
                // logged and leave the exit code unchanged.
                mLog.WriteLog("Error in GetADUserGroups:" + e.ToString());
            }
        }

        static void Main(string[] args)
        {
            // args[0] is the domain and args[1] the user name; with fewer than two arguments this
            // throws before anything is logged.
            string userName=args[1];
            string domain = args[0];

            mLog.WriteLog(domain + "  " + userName);
            GetADUserGroups(userName,domain);
            return;
        }
    }
}
