/*
 * Value type bundling an integer level, a parcount and a message string.
 */
using System.Windows.Forms;
using System.ServiceProcess;

namespace StartService
{
    struct LogStruct
    {
        public int level;
        public int parcount;
        /// <summary>
        /// Defaults to null until assigned.
        /// </summary>
        public string message;
    }
}
