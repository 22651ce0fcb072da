using System;

namespace SylaRa
{
    internal struct RIArg
    {
        public Boolean HasError;
        public String RemoteIP;
        public String UserName;
        public String Password;
        public String RemoteDomain;
        #region Host name and DNS
        public String HostName;
        public String RemoteDNS;
        #endregion
        /// <summary>
        /// Lists every field except HasError and Password.
        /// </summary>
        public override string ToString()
        {
            return "RemoteIP : " + RemoteIP + 
                "\nRemoteDomain : " + RemoteDomain +
                "\nRemoteDNS : " + RemoteDNS +
                "\nHostName : " + HostName + 
                "\nUserName : " + UserName;
        }
    }
}
