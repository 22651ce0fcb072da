/*
 * Carries target and credential details to the registry handlers. IsWm selects remote WMI using
 * Domain\Username and Password; otherwise the local machine is used. RemoteIISAndRegistry sets
 * only the first five values, while Connection and LocalIp are filled only by Main's mode-1 path.
 */
namespace DorbeVex.RequestHandler
{
    public class Request
    {
        private bool isWm;

        public bool IsWm
        {
            get { return isWm; }
            set { isWm = value; }
        }
        private string domain;

        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }
        private string userName;

        public string Username
        {
            get { return userName; }
            set { userName = value; }
        }
        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        private string dnsName;

        public string Dnsname
        {
            get { return dnsName; }
            set { dnsName = value; }
        }
        private string connection;

        public string Connection
        {
            get { return connection; }
            set { connection = value; }
        }
        private string localIp;

        public string LocalIp
        {
            get { return localIp; }
            set { localIp = value; }
        }
    }
}
