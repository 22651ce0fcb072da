/*
 * Declares fields for an event log and a text buffer, with no methods.
 */
using System.Diagnostics;
using System.Text;

namespace FenvoVik
{
    class AveServerEventLog
    {
        private EventLog mLog;
        private StringBuilder versionLog=new StringBuilder();   
    }
}
