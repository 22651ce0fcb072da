using System;

namespace SylaRa
{
    internal sealed class MsgType
    {
        public const String LoadComputer = "0";
        public const String LoadComuterInfo = "1";
        public const String RemoteInstall = "2";
        public const String RemoteUninstall = "3";
        /// <summary>
        /// Codes are compared as strings; "4" is also hard-coded in Utility.CheckLocalIP.
        /// </summary>
        public const String TestPort = "4";
        public const String GetSSL = "5";
    }
}
