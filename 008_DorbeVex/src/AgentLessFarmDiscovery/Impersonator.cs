using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace AgentLessFarmDiscovery
{
    /// <summary>
    /// Runs the discovery as another account: Impersonate logs the account on and impersonates it
    /// until Undo; SetupNetShare connects a share of a remote machine with that account.
    /// </summary>
    public class Impersonator
    {
        public const int LOGON32_LOGON_INTERACTIVE = 2;
        public const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        public const int LOGON32_PROVIDER_DEFAULT = 0;
        public const int LOGON32_PROVIDER_WINNT50 = 3;
        private const int SecurityImpersonation = 2;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LogonUser(string user, string domain, string password, int logonType, int logonProvider, ref IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DuplicateToken(IntPtr token, int impersonationLevel, ref IntPtr duplicate);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2W([MarshalAs(UnmanagedType.LPArray)] NETRESOURCEW[] resource, [MarshalAs(UnmanagedType.LPWStr)] string password, [MarshalAs(UnmanagedType.LPWStr)] string userName, int flags);

        private readonly string mUserName, mDomain, mPassword;
        private readonly int mLogonType, mLogonProvider;
        private WindowsImpersonationContext mContext;

        public Impersonator(string userName, string domain, string password, int logonType, int logonProvider)
        {
            mUserName = userName;
            mDomain = domain;
            mPassword = password;
            mLogonType = logonType;
            mLogonProvider = logonProvider;
        }

        /// <summary>Logs the account on and impersonates it; a failed logon throws with the Win32 error.</summary>
        public void Impersonate()
        {
            IntPtr token = IntPtr.Zero, duplicate = IntPtr.Zero;
            try
            {
                if (!LogonUser(mUserName, mDomain, mPassword, mLogonType, mLogonProvider, ref token)
                    || !DuplicateToken(token, SecurityImpersonation, ref duplicate))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                mContext = new WindowsIdentity(duplicate).Impersonate();
            }
            finally
            {
                if (token != IntPtr.Zero) CloseHandle(token);
            }
        }

        /// <summary>Ends the impersonation.</summary>
        public void Undo()
        {
            if (mContext != null)
            {
                mContext.Undo();
                mContext = null;
            }
        }

        /// <summary>Connects the share (\\host or \\host\share) with DOMAIN\user; 0 on success, else the Win32 error.</summary>
        public static int SetupNetShare(string remotePath, string domainUser, string password)
        {
            NETRESOURCEW[] resource = { new NETRESOURCEW() };
            // RESOURCETYPE_DISK, without a local drive letter; CONNECT_UPDATE_PROFILE.
            resource[0].dwType = 1;
            resource[0].lpRemoteName = remotePath;
            return WNetAddConnection2W(resource, password, domainUser, 1);
        }
    }
}
