using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ElbeTix
{
    /// <summary>
    /// The agent's Windows services.
    /// </summary>
    public class AveService
    {
        /// <summary>
        /// Uninstalls the service program bin\NorreZo&lt;exe&gt; of the agent with installutil /u, as
        /// RemoteClientUninstall does for the APVC service, waiting at most 20 seconds.
        /// </summary>
        public void UninstallService(string exe, EventLog mylog)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "installutil.exe";
                process.StartInfo.Arguments = "/u \"" + GetParameter.installpath() + "bin\\NorreZo" + exe + "\"";
                process.StartInfo.WorkingDirectory = RuntimeEnvironment.GetRuntimeDirectory();
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                process.WaitForExit(20000);
                process.Dispose();
            }
            catch (Exception e)
            {
                mylog.WriteEntry("Failed to uninstall " + exe + " service" + e.Message, EventLogEntryType.Error);
            }
        }
    }
}
