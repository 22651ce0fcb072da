using System;
using System.ServiceProcess;
using restart_services;

namespace StartService
{
    class AveManagerService
    {
        /// <summary>
        /// Starts the service with this display name and waits until it runs. True when it is running; a missing
        /// service or a failed start is logged and gives false.
        /// </summary>
        public bool StartService(string displayName, EventLogger log)
        {
            try
            {
                foreach (ServiceController service in ServiceController.GetServices())
                {
                    if (service.DisplayName == displayName)
                    {
                        log.Info("Start " + displayName);
                        if (service.Status != ServiceControllerStatus.Running)
                        {
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(3));
                        }
                        service.Close();
                        return true;
                    }
                }
                log.Error(displayName + " is not installed");
            }
            catch (Exception ex)
            {
                log.Error(displayName + " failed to start", ex);
            }
            return false;
        }
    }
}
