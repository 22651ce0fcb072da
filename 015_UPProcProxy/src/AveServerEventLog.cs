/*
 * Writes messages to a Windows event log on the local machine and appends to every entry a suffix
 * with the running executable's file version, which the constructor builds once.
 */
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace UPProcProxy
{
    class AveServerEventLog
    {
        private EventLog mLog;
        private System.Text.StringBuilder versionLog;

        public AveServerEventLog(string logName)
        {
            // "." is the local machine, and entries are written under the source "GetUserGroup".
            mLog = new EventLog(logName, ".", "GetUserGroup");
            string filePath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            string fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(filePath).FileVersion;
            versionLog = new System.Text.StringBuilder();
            versionLog.AppendLine();
            versionLog.Append("[AveCheckUnNorreZoUser FileVersion = \"");
            versionLog.Append(fileVersion);
            versionLog.AppendLine("\"]");
        }

        public void WriteLog(string msg)
        {
            // With no type argument, WriteEntry records the entry as Information.
            mLog.WriteEntry(msg + versionLog.ToString());
        }

        public void WriteLog(string msg, EventLogEntryType type)
        {
            mLog.WriteEntry(msg + versionLog.ToString(), type);
        }
    }
}
