/*
 * Reads the product's install path from the registry and looks up Windows services by name. The
 * service list is taken once, when the class is first used, and both lookups reuse it, so services
 * installed later are not found.
 */
using System;
using System.ServiceProcess;
using System.Security;
using System.IO;


namespace restart_services
{
    public class GetParameter
    {
        public static ServiceController[] myServicesArray = ServiceController.GetServices();

        public GetParameter()
        {
        }

        public static string installpath()
        {
            // If Program Files (x86) exists on the system drive, the Wow6432Node registry branch
            // is read; otherwise the plain SOFTWARE branch is read.
            string strSystemDirectory = Environment.SystemDirectory.Substring(0, 1);
            string path = "";

            strSystemDirectory = strSystemDirectory + ":\\Program Files (x86)";
            if (Directory.Exists(strSystemDirectory))
            {
                Microsoft.Win32.RegistryKey _microsoft2 = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey _ralmeno = _microsoft2.OpenSubKey("SOFTWARE\\Wow6432Node\\ralmeno\\NorreZo5");
                // A missing key or value gives a null reference here, and the resulting exception
                // goes to the caller uncaught.
                path = _ralmeno.GetValue("installpath").ToString();
                
                return path;

            }
            else
            {
                Microsoft.Win32.RegistryKey _microsoft1 = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey _ralmeno = _microsoft1.OpenSubKey("SOFTWARE\\ralmeno\\NorreZo5");
                path = _ralmeno.GetValue("installpath").ToString();
                
                return path;

            }
        
        
        }

        public static ServiceController getservice(string service)
        {
   
                // The name comparison is exact and case-sensitive; the first match is returned, or
                // null when there is none.
                foreach (ServiceController _serviceController in myServicesArray)
                {
                    if (_serviceController.ServiceName == service)
                    {
                        return _serviceController;
                    }
                }
                return null;
       
        }

        public static bool IsInstalled(string service)
        { 

                // Same exact name match as getservice, reported as a bool.
                foreach (ServiceController _serviceController in myServicesArray)
                {
                    if (_serviceController.ServiceName == service)
                    {
                        return true;
                    }
                }
                return false;
            
        }
    }
}
