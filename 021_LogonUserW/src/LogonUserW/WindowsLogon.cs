using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LogonUserW
{
    class WindowsLogon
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
    }
}
