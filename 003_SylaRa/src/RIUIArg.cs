using System.Collections.Generic;
namespace SylaRa
{
    /// <summary>
    /// Struct copies share the same SourceFiles and DestFiles list objects, because List is a
    /// reference type.
    /// </summary>
    internal struct RIUIArg
    {
        /// <summary>
        /// Source Files
        /// </summary>
        public List<string> SourceFiles;
        /// <summary>
        /// Dest Files
        /// </summary>
        public List<string> DestFiles;
        /// <summary>
        ///  IP Address
        /// </summary>
        public string RemoteIP;
        /// <summary>
        /// DNS name
        /// </summary>
        public string RemoteDNS;
        /// <summary>
        ///  Username
        /// </summary>
        public string UserName;
        /// <summary>
        /// Password
        /// </summary> 
        public string Password;
        /// <summary>
        /// Domain Name
        /// </summary>
        public string RemoteDomain;
        /// <summary>
        /// Installation path
        /// </summary>
        public string RemotePath;
        /// <summary>
        /// Executable name to be executed after install
        /// </summary>
        public string ExePath;

        /// <summary>
        /// Result XML
        /// </summary>
        public string ResultXML;
                
        /// <summary>
        /// Source Config XML
        /// </summary>
        public string SourceConfigXML;
    }
}
