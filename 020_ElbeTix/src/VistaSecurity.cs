using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace ElbeTix
{
    /// <summary>
    /// The administrator check the configuration needs before it writes the installation.
    /// </summary>
    public class VistaSecurity
    {
        /// <summary>
        /// True when the process runs as an administrator (under Mono: as root).
        /// </summary>
        public static bool IsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Starts this program again with the administrator's rights (the "runas" verb).
        /// </summary>
        public static void RestartElevated()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(Application.ExecutablePath);
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            Process.Start(startInfo);
        }
    }
}
