using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LogonUserW
{
    public class WindowsLogon
    {
        [DllImportAttribute("advapi32.dll", SetLastError=true, ExactSpelling=false, EntryPoint="LogonUser", PreserveSig=true, CallingConvention=CallingConvention.Winapi), MethodImpl(MethodImplOptions.NoInlining)]
        public static extern int LogonUser(
            string lpszUsername,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            out IntPtr phToken);

		private static EventLog elog;

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Logs "DOMAIN\user" on with the password (args[0], args[1]); prints true or false and exits with 0 or 1.
        /// </summary>
        static int Main(string[] args)
        {
            elog = new EventLog("RalmeNo", ".", "LogonUserW");
            string[] user = args[0].Split('\\');
            IntPtr token;
            bool result = LogonUser(user[1], user[0], args[1], 2, 0, out token) != 0;
            if (result)
            {
                CloseHandle(token);
                elog.WriteEntry("LogonUser " + args[0] + " succeeded");
            }
            else
            {
                elog.WriteEntry("LogonUser " + args[0] + " failed: error=" + Marshal.GetLastWin32Error(), EventLogEntryType.Warning);
            }
            Console.WriteLine(result.ToString().ToLower());
            return result ? 0 : 1;
        }
    }
}
