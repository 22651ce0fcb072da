/*
 * Runs install.bat from the bin subfolder of the given folder and waits for it to finish. It then
 * returns true only if a service with the given display name is found running. Progress and
 * exceptions go to the supplied event log, and any exception returns false.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace ChangeDatabaseLocation
{
    class AveManagerService
    {
        public bool InstallStartService(string PathFloderServiceName, string ServiceName,EventLog el)
        {
            try
            {
                el.WriteEntry("begin install " + ServiceName, EventLogEntryType.Information);
                Process p = new Process();
                p.StartInfo.FileName = "install.bat";
                // The batch file is found relative to this working directory, so the folder must
                // contain bin\install.bat.
                p.StartInfo.WorkingDirectory = PathFloderServiceName + "\\bin";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                // Waits at most 200 seconds; if the script is still running after that, the check
                // below runs anyway.
                p.WaitForExit(200000);

                p.Dispose();
                bool ServiceStart = false;
                ServiceController[] service_list = ServiceController.GetServices();
                foreach(ServiceController service in service_list)
                {
                    // Matches on display name and requires Running, so a service that is installed
                    // but stopped counts as failure.
                    if (service.DisplayName == ServiceName && service.Status == ServiceControllerStatus.Running)
                    {
                        ServiceStart=true;
                    }
                }
                if (ServiceStart == true)
                {
                    el.WriteEntry(ServiceName + " was installed", EventLogEntryType.Information);
                    return true;
                }
                else
                {
                    // Unlike the success and exception paths, this path writes no log entry.
                    return false;
                }
            }
            catch (Exception ex)
            {
                el.WriteEntry(ServiceName + " error information: " + ex.Message.ToString(), EventLogEntryType.Error);
                return false;
            }
        }
    }
}
