using System.Diagnostics;

namespace ElbeTix
{
    /// <summary>
    /// Checks of the installed agent.
    /// </summary>
    public class AveAgentCheck
    {
        /// <summary>
        /// True when the product key Software\series\product exists and holds the install path
        /// ("path", which GetParameter.installpath reads). Errors are logged and give false.
        /// </summary>
        public static bool JudgeHasProduct(string series, string product, EventLogger log)
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\" + series + "\\" + product);
                return key != null && key.GetValue("path") != null;
            }
            catch (System.Exception ex)
            {
                log.Error("JudgeHasProduct", ex);
                return false;
            }
        }

        /// <summary>
        /// The SharePoint versions whose timer services are registered ("sp03", "sp07", "sp03&amp;sp07" or null).
        /// </summary>
        public static string HasSharepoint(EventLog mylog)
        {
            return RemoteClientUninstall.HasSharepoint();
        }
    }
}
