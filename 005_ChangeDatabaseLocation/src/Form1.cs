using System;
using System.Windows.Forms;

namespace ChangeDatabaseLocation
{
    /// <summary>
    /// Holds the start and the language the forms choose their texts by.
    /// </summary>
    public class Form1
    {
        public static string Language = "English";

        [STAThread]
        private static void Main()
        {
            try
            {
                // DisplayName is localized, so both the English and Japanese spellings are matched.
                string cultureName = System.Globalization.CultureInfo.CurrentCulture.DisplayName;
                if (cultureName == "Japanese (Japan)" || cultureName == "日本語 (日本)")
                {
                    Language = "Japanese";
                }
            }
            catch (Exception)
            {
            }
            Application.Run(new ChangeDatabase());
        }
    }
}
