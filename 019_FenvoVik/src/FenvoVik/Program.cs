using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace FenvoVik
{
    class Program
    {
        private static AveServerEventLog mLog;
        private static XmlDocument mDoc;
        private static XmlElement mXmlReturn;
        private static string userDomain;
        private static string userName;
        private static string userPassword;
        
        /// <summary>
        /// LogonUser returns nonzero on success, and the token handed back in phToken must be
        /// closed with CloseHandle.
        /// </summary>
        [DllImport("advapi32.dll")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static extern int LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);
    }
}
