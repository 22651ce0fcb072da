using Microsoft.Win32;
using System.IO;
namespace CommonOpration
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // The registry value is joined without a separator, so it must end in a backslash.
                string fileName = installpath()+@"data\AdvancedConfiguration.xml";
                string fileNameRC = installpath() + @"data\AdvancedConfigurationRC.xml";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                if (File.Exists(fileNameRC))
                {
                    File.Delete(fileNameRC);
                }
            }
            catch
            {
 
            }
          
        }

        public static string installpath()
        {
            try
            {
                string path1;
                RegistryKey registryKey = Registry.LocalMachine;
                RegistryKey registryKey1 = registryKey.OpenSubKey("Software\\ralmeno\\NorreZo5");
                // If the key is missing, OpenSubKey returns null and this throws, so the empty
                // string below is returned.
                path1 = registryKey1.GetValue("installpath").ToString();
                return path1;
            }
            catch
            {
                return "";

            }
        }
    }
}
