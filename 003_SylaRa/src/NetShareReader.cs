using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
namespace SylaRa
{

    /// <summary>
    /// Managed counterpart of the native NETRESOURCEW. Its fields keep the native order under the
    /// default sequential layout, and its strings marshal as UTF-16 pointers.
    /// </summary>
    public struct NETRESOURCEW
    {
        public int dwScope;
        public int dwType;
        public int dwDisplayType;
        public int dwUsage;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpLocalName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpRemoteName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpComment;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpProvider;
        public override string ToString()
        {
            return "LocalName: " + this.lpLocalName + " RemoteName: " + this.lpRemoteName +
            " Comment: " + this.lpComment + " lpProvider: " + this.lpProvider;
        }
    }

    public class NetShareReader
    {
        [DllImport("mpr.dll")]
        public static extern int WNetAddConnection2W([MarshalAs(UnmanagedType.LPArray)]NETRESOURCEW[] lpNetResource, [MarshalAs(UnmanagedType.LPWStr)] String lpPassword, [MarshalAs(UnmanagedType.LPWStr)]String UserName, int dwFlags);

        [DllImport("mpr.dll")]
        public static extern int WNetCancelConnection2(string lpName, int dwFlags, bool fForce);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        private WindowsImpersonationContext Context;
        private int mErrorCode;
        public int ErrorCode { get { return mErrorCode; } }

        public int CancleNetShare(string remotepath)
        {
            // Force is true, so the connection is dropped even if files are open on it; the
            // result, 0 on success, is also kept for ErrorCode.
            return mErrorCode = WNetCancelConnection2(remotepath, 0x1, true);
        }

        private string mUserName = string.Empty, mPassword = string.Empty, mDomain = string.Empty;

        public NetShareReader(string userName, string password)
        {
            // A name like "corp\alice" splits into domain "corp" and user "alice"; only the first
            // two segments are used.
            if (userName.Contains(@"\"))
            {
                mUserName = userName.Split('\\')[1];
                mDomain = userName.Split('\\')[0];
            }
            else
            {
                mUserName = userName;
            }
            this.mPassword = password;
        }

        public int SetupNetShare(string path)
        {
            // With no domain, the UNC server name becomes the domain part, so "\\srv\share" turns
            // user "alice" into "srv\alice". The path needs a backslash after the server name;
            // otherwise IndexOf gives -1 and Substring throws.
            if (string.IsNullOrEmpty(mDomain) && path.StartsWith(@"\\"))
            {
                mUserName = path.Substring(2, path.IndexOf('\\', 2) - 2) + @"\" + mUserName;
            }
            NETRESOURCEW[] NR = new NETRESOURCEW[1];
            NR[0] = new NETRESOURCEW();
            // NETWORK DISK
            NR[0].dwType = 0x00000001;
            int flags = 0x00000001;
            NR[0].lpLocalName = null;
            NR[0].lpRemoteName = path;
            // NET_PROVIDER
            NR[0].lpProvider = null;
            this.mErrorCode = WNetAddConnection2W(NR, mPassword, string.IsNullOrEmpty(mDomain) ? mUserName : mDomain + @"\" + mUserName, flags);
            return this.mErrorCode;
        }

        public void Logon()
        {
            IntPtr handle = IntPtr.Zero;
            if (LogonUser(mUserName, mDomain, mPassword, 9, 3, ref handle))
            {
                Context = new WindowsIdentity(handle).Impersonate();
            }
            else
            {
                // Marshal.GetLastWin32Error can report LogonUser's failure code because the import
                // sets SetLastError = true.
                throw new Exception("User log on failed. Code : " + Marshal.GetLastWin32Error());
            }
        }
        public void Logoff()
        {
            if (Context != null)
            {
                // Undo returns the thread to its prior identity; Context is cleared so a second
                // Logoff does nothing.
                Context.Undo();
            }
            Context = null;
        }


    }


}
