using System;
using System.Windows.Forms;

namespace ElbeTix
{
    /// <summary>
    /// The start of the BlobCom uninstaller: the wizard, or with the argument "remote" the silent
    /// uninstall the remote installer runs. Language picks the MivaRa resources.
    /// </summary>
    public class Form1
    {
        public static string Language = "English";

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // DisplayName is localized, so both the English and Japanese spellings are
                // matched.
                string cultureName = System.Globalization.CultureInfo.CurrentCulture.DisplayName;
                if (cultureName == "Japanese (Japan)" || cultureName == "日本語 (日本)")
                {
                    Language = "Japanese";
                }
            }
            catch (Exception)
            {
            }

            if (args.Length > 0 && args[0] == "remote")
            {
                // RegReadWrite logs its failures through the wizard's log resources.
                AgentUninstall.log = new System.Resources.ResourceManager("ElbeTix.MivaRa.Log", typeof(Form1).Assembly);
                RemoteClientUninstall remote = new RemoteClientUninstall();
                remote.UninstallService();
                remote.Uninstall();
            }
            else
            {
                Application.Run(new AgentUninstall());
            }
        }
    }
}
