using System;
using System.Windows.Forms;

namespace ServerUninstall
{
    /// <summary>
    /// The start of the manager's maintenance wizard: the first argument "Remove" opens the service
    /// selection, none the welcome page. Language picks the MivaRa resources.
    /// </summary>
    static class Program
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

            Application.Run(new ServerInstallation(args.Length > 0 ? args[0] : ""));
        }
    }

    /// <summary>
    /// Names the assembly that holds the wizard's resources.
    /// </summary>
    class Form1
    {
    }
}
