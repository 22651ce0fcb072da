using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Diagnostics;

namespace UPProcProxy
{
    class Program
    {
        #region API callings

        /// <summary>
        /// CreateProcessAsUserW fills this with the new process and thread handles and ids, so the
        /// field order must match the Win32 layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public uint dwProcessId;
            public uint dwThreadId;
        }

        /// <summary>
        /// Only cb is set below. Every other field stays zero or null, so dwFlags is 0 and no
        /// optional field is marked as used.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct STARTUPINFO
        {
            public Int32 cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public uint dwX;
            public uint dwY;
            public uint dwXSize;
            public uint dwYSize;
            public uint dwXCountChars;
            public uint dwYCountChars;
            public uint dwFillAttribute;
            public uint dwFlags;
            public Int16 wShowWindow;
            public Int16 cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_ATTRIBUTES
        {
            public Int32 nLength;
            public IntPtr lpSecurityDescriptor;
            public Boolean bInheritHandle;
        }

        private const Int32 CREATE_NEW_CONSOLE = 0x00000010;
        private const Int32 CREATE_NO_WINDOW = 0x08000000;
        private const Int32 LOGON32_LOGON_INTERACTIVE = 2;
        private const Int32 LOGON32_PROVIDER_WINNT50 = 3;

        [DllImport("advapi32.dll",
            SetLastError = true,
            CharSet = CharSet.Unicode,
            CallingConvention = CallingConvention.StdCall)]
        private extern static Boolean LogonUserW(
            String lpszUsername,
            String lpszDomain,
            String lpszPassword,
            Int32 dwLogonType,
            Int32 dwLogonProvider,
            ref IntPtr phToken
        );

        [DllImport("advapi32.dll",
            SetLastError = true,
            CharSet = CharSet.Unicode,
            CallingConvention = CallingConvention.StdCall)]
        private extern static Boolean CreateProcessAsUserW(
            IntPtr hToken,
            String lpApplicationName,
            String lpCommandLine,
            ref SECURITY_ATTRIBUTES lpProcessAttributes,
            ref SECURITY_ATTRIBUTES lpThreadAttributes,
            Boolean bInheritHandles,
            Int32 dwCreationFlags,
            IntPtr lpEnvironment,
            String lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            ref PROCESS_INFORMATION lpProcessInformation
        );

        [DllImport("kernel32.dll",
            SetLastError = true,
            CharSet = CharSet.Unicode,
            CallingConvention = CallingConvention.StdCall)]
        private extern static Boolean CloseHandle(
            IntPtr hObject
        );

        #endregion

        /// <summary>
        /// All messages and errors from this launcher go to the "RalmeNo" event log.
        /// </summary>
        public static AveServerEventLog mLog = new AveServerEventLog("RalmeNo");
        public static string UserName = String.Empty;
        public static string Password = String.Empty;
        public static string Domain = String.Empty;
        public static string ProxyPath = String.Empty;
        public static string WorkingDir = String.Empty;

        static Process StartWithWin32(string sFile, string sArgs)
        {
            IntPtr hToken = IntPtr.Zero;
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
            try
            {
                // An interactive logon returns a primary token, which is the kind
                // CreateProcessAsUserW needs. The finally block closes the token.
                if (!LogonUserW(UserName, Domain, Password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_WINNT50, ref hToken))
                {
                    // The error code can be read here because the import declares SetLastError =
                    // true, and it is read before any other call can overwrite it.
                    throw new Exception(String.Format("LogonUserW() failed: error={0}", Marshal.GetLastWin32Error()));
                }

                SECURITY_ATTRIBUTES saAttribute = new SECURITY_ATTRIBUTES();
                // Both size fields are filled from the marshalled struct size before the call,
                // because the API reads them.
                saAttribute.nLength = Marshal.SizeOf(saAttribute);
                STARTUPINFO stInfo = new STARTUPINFO();
                stInfo.cb = Marshal.SizeOf(stInfo);

                // Only the file name is quoted. The arguments are appended as they are, e.g.
                // "NorreZoGetUserGroup", "S P" gives "\"NorreZoGetUserGroup\" S P".
                string cmd = String.Format("\"{0}\" {1}", sFile, sArgs);

                // With a null application name, Windows takes the executable from the first token
                // of cmd, which is why the file name is quoted. One default SECURITY_ATTRIBUTES
                // serves both process and thread, and handles are not inherited. The null
                // environment and null directory make the child use the caller's environment and
                // current directory.
                if (!CreateProcessAsUserW(
                        hToken,
                        null,
                        cmd,
                        ref saAttribute,
                        ref saAttribute,
                        false,
                        CREATE_NEW_CONSOLE,
                        IntPtr.Zero,
                        null,
                        ref stInfo,
                        ref pi
                        ))
                {
                    throw new Exception(String.Format("CreateProcessAsUserW() failed: error={0}", Marshal.GetLastWin32Error()));
                }
                // The Process object is found by id and does not depend on pi.hProcess, which the
                // finally block closes.
                return Process.GetProcessById((int)pi.dwProcessId);
            }
            finally
            {
                // The finally block runs on success and on each thrown failure. Each handle is
                // closed only if it was set, so a failed logon closes only what exists.
                if (pi.hThread != IntPtr.Zero)
                {
                    CloseHandle(pi.hThread);
                }
                if (pi.hProcess != IntPtr.Zero)
                {
                    CloseHandle(pi.hProcess);
                }
                if (hToken != IntPtr.Zero)
                {
                    CloseHandle(hToken);
                }
            }
        }

        static void Main(string[] args)
        {
            try
            {
                mLog.WriteLog("start UPProcProxy");
                string userIden = args[0];
                string[] u = userIden.Split('\\');
                UserName = u[1];
                Password = args[1];
                Domain = u[0];
                ProxyPath = String.Empty;
                WorkingDir = String.Empty;
                string param = args[2];
                string symbol = args[3];
                string processPath = "NorreZoGetUserGroup";
                // The order is reversed from the command line: args[3] comes before args[2],
                // separated by one space.
                string paramString = symbol + " " + param;
                StartWithWin32(processPath, paramString);
            }
            catch (System.Exception ex)
            {
                // ex.ToString() includes the exception type, message and stack trace. After
                // logging, Main returns normally.
                mLog.WriteLog("Error: " + ex.ToString());
            }
        }
    }
}
