using Microsoft.Win32;

namespace ElbeTix.AveClass
{
    /// <summary>
    /// Checks of the SharePoint server the agent is installed on.
    /// </summary>
    public class AveCommonCheck
    {
        /// <summary>
        /// True when SharePoint Server 2010 is installed: its Uninstall entry Office14.OSERVER names
        /// it in DisplayName.
        /// </summary>
        public static bool IsMOSS2010Installed()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Office14.OSERVER");
            if (key == null)
            {
                return false;
            }
            object name = key.GetValue("DisplayName");
            key.Close();
            return name != null && name.ToString().Contains("Microsoft SharePoint Server 2010");
        }
    }
}
