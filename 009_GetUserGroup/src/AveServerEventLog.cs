/*
 * Writes messages to a Windows event log and appends to each one a line with the running
 * executable's file version. The constructor reads that version once from the process's main
 * module and stores it as a fixed suffix. Both WriteLog overloads add that suffix; one also lets
 * the caller set the entry type.
 */
using System.Text;
using System.Diagnostics;

namespace GetUserGroup
{
    public class AveServerEventLog
    {
        private EventLog mLog;

        public AveServerEventLog(string logName)
        {
            // Entries go to the named log on the local machine, under the source GetUserGroup.
            mLog = new EventLog(logName, ".", "GetUserGroup");
            string assemblyFile = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

            string fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(assemblyFile).FileVersion;
            versionLog = new StringBuilder();
            versionLog.AppendLine();
            versionLog.Append(@"[AveCheckUnNorreZoUser FileVersion = """);
            versionLog.Append(fileVersion);
            versionLog.AppendLine(@"""]");
        }

        public void WriteLog(string msg)
        {
            mLog.WriteEntry(msg + versionLog.ToString());
        }

        private StringBuilder versionLog;

        public void WriteLog(string msg, EventLogEntryType type)
        {
            mLog.WriteEntry(msg + versionLog.ToString(), type);
        }
    }
}
