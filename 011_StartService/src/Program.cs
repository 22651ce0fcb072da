using System;
using System.Windows.Forms;

namespace StartService
{
    static class Program
    {
        /// <summary>
        /// Starts the NorreZo services (FrmMain); with the argument "IBM", the TSMSP services (FrmIBM).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "IBM")
            {
                Application.Run(new FrmIBM());
            }
            else
            {
                Application.Run(new FrmMain());
            }
        }
    }
}
