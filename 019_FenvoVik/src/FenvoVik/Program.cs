/*
 * Checks a Windows account's credentials given on the command line and prints the outcome as one
 * XML element on standard output. Main builds the element before anything can throw. That way the
 * result attribute is still set, to false, and printed when parsing or logon fails. The outcome or
 * the exception text also goes to mLog.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace FenvoVik
{
    class Program
    {
        private static GetUserGroup.AveServerEventLog mLog;
        private static XmlDocument mDoc;
        private static XmlElement mXmlReturn;
        private static string userDomain;
        private static string userName;
        private static string userPassword;
        
        [DllImport("advapi32.dll")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static extern int LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Checks the account "DOMAIN\user" with the password (args[0], args[1]) by an interactive logon and prints
        /// &lt;FenvoVik userDomain userName result="true|false"/&gt; on stdout.
        /// </summary>
        static void Main(string[] args)
        {
            mLog = new GetUserGroup.AveServerEventLog("RalmeNo");
            mDoc = new XmlDocument();
            mXmlReturn = mDoc.CreateElement("FenvoVik");
            mDoc.AppendChild(mXmlReturn);
            bool result = false;
            try
            {
                string[] user = args[0].Split('\\');
                userDomain = user[0];
                userName = user[1];
                userPassword = args[1];
                mXmlReturn.SetAttribute("userDomain", userDomain);
                mXmlReturn.SetAttribute("userName", userName);
                IntPtr token;
                // Logon type 2 is an interactive logon. A nonzero return means the credentials
                // were accepted and token holds a handle.
                result = LogonUser(userName, userDomain, userPassword, 2, 0, out token) != 0;
                if (result)
                {
                    // The token is only needed to show success, so it is closed at once.
                    CloseHandle(token);
                }
                mLog.WriteLog("LogonUser " + args[0] + ": " + result);
            }
            catch (Exception ex)
            {
                mLog.WriteLog("Error: " + ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
            // ToLower turns True or False into true or false, giving output such as <FenvoVik
            // userDomain="DOM" userName="usr" result="true" />.
            mXmlReturn.SetAttribute("result", result.ToString().ToLower());
            Console.WriteLine(mDoc.OuterXml);
        }
    }
}
