/*
 * Holds the configuration database connection string and the farm ID that the SP handlers read
 * from a target's ConfigDB registry key.
 */
namespace DorbeVex.RequestHandler
{
    public class ConnectionInfo
    {
        private string connection;

        public string Connection
        {
            get { return connection; }
            set { connection = value; }
        }
        private string farmId;

        public string FarmId
        {
            get { return farmId; }
            set { farmId = value; }
        }
    }
}
