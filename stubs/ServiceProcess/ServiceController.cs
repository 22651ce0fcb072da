// Stand-in for System.ServiceProcess.ServiceController: the Windows service manager is not on this machine. A service is a
// key under HKLM\SYSTEM\CurrentControlSet\Services with a DisplayName (and its name's spelling in the value "ServiceName",
// as Mono's registry keeps key names in lower case); the stand-in keeps its state in the value "Status"
// (a ServiceControllerStatus number) and appends each change to the value "Transitions". A service whose "Start" value is
// 4 (disabled) cannot be started, as on Windows.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7,
    }

    public class ServiceController
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services";

        public string ServiceName { get; private set; }
        public string DisplayName { get; private set; }

        /// <summary>Opens the service with this service name or display name.</summary>
        public ServiceController(string name)
        {
            foreach (ServiceController service in GetServices())
            {
                if (string.Equals(service.ServiceName, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(service.DisplayName, name, StringComparison.OrdinalIgnoreCase))
                {
                    ServiceName = service.ServiceName;
                    DisplayName = service.DisplayName;
                    return;
                }
            }
            throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
        }

        private ServiceController(string serviceName, string displayName)
        {
            ServiceName = serviceName;
            DisplayName = displayName;
        }

        public static ServiceController[] GetServices()
        {
            var services = new List<ServiceController>();
            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(ServicesKey))
            {
                if (root == null) return services.ToArray();
                foreach (string name in root.GetSubKeyNames())
                {
                    using (RegistryKey key = root.OpenSubKey(name))
                    {
                        object display = key.GetValue("DisplayName");
                        if (display != null) services.Add(new ServiceController(key.GetValue("ServiceName", name).ToString(), display.ToString()));
                    }
                }
            }
            return services.ToArray();
        }

        public ServiceControllerStatus Status
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + ServiceName))
                {
                    if (key == null) throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                    return (ServiceControllerStatus)Convert.ToInt32(key.GetValue("Status", (int)ServiceControllerStatus.Stopped));
                }
            }
        }

        public void Start()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + ServiceName, true))
            {
                if (Status == ServiceControllerStatus.Running)
                    throw new InvalidOperationException("An instance of the service " + ServiceName + " is already running.");
                if (Convert.ToInt32(key.GetValue("Start", 3)) == 4)
                    throw new InvalidOperationException("Cannot start service " + ServiceName + " on computer '.': the service is disabled.");
                SetStatus(key, ServiceControllerStatus.Running);
            }
        }

        public void Stop()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + ServiceName, true))
            {
                if (Status == ServiceControllerStatus.Stopped)
                    throw new InvalidOperationException("Cannot stop " + ServiceName + " service on computer '.': the service has not been started.");
                SetStatus(key, ServiceControllerStatus.Stopped);
            }
        }

        private static void SetStatus(RegistryKey key, ServiceControllerStatus status)
        {
            key.SetValue("Status", (int)status);
            string transitions = (string)key.GetValue("Transitions", "");
            key.SetValue("Transitions", transitions + (transitions.Length > 0 ? "," : "") + status);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            while (Status != desiredStatus) Thread.Sleep(250);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now >= end) throw new System.TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }

        /// <summary>The state is read from the table on every use, so there is nothing cached to refresh.</summary>
        public void Refresh()
        {
        }

        public void Close()
        {
        }
    }
}
