/*
 * Shows the window where the data, log and report folder locations are reviewed and changed before
 * a modal restart dialog is opened. The constructor picks the resource set from Form1.Language.
 * The Load handler then reads the current paths, shows them in read-only text boxes and seeds the
 * destination paths with the same values. Browse buttons write a chosen folder into a text box,
 * and each TextChanged handler copies it into the matching public static destination path and lets
 * ConfirmCheck decide whether the confirm button is enabled. The public static paths, flags and
 * service controllers are shared state that other classes can reach.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.ServiceProcess;
using System.Xml;
using System.Globalization;

namespace ChangeDatabaseLocation
{
    public partial class ChangeDatabase : Form
    {
        public ChangeDatabase()
        {
            // rm must be set before the form loads, because the Load handler, ConfirmEnable and
            // ConfirmDisable all fetch images and text through it; any language other than
            // Japanese gets the English set.
            if (Form1.Language == "Japanese")
            {
                rm = new ResourceManager("ChangeDatabaseLocation.MivaRa.Japanese", typeof(Form1).Assembly);
            }
            else
            {
                rm = new ResourceManager("ChangeDatabaseLocation.MivaRa.English", typeof(Form1).Assembly);
            }
            this.InitializeComponent();
            // Clips the borderless window to the outline BitmapRegion builds for this key.
            BitmapRegion.CreateControlRegion(this, "ChangeDatabase");
        }

        /// <summary>
        /// Source paths hold the locations read at load; destination paths start equal to them and
        /// then follow the text boxes.
        /// </summary>
        public static string managerPath = "";
        public static string dataSourcePath = "";
        public static string logSourcePath = "";
        public static string reportSourcePath = "";

        public static string dataDesPath = "";
        public static string logDesPath = "";
        public static string reportDesPath = "";

        public static bool isDataChange = false;
        public static bool isLogChange = false;
        public static bool isReportChange = false;

        /// <summary>
        /// Created once, when the class is first used, from the service names passed to
        /// GetParameter.getservice.
        /// </summary>
        public static ServiceController RalmeNoJob = GetParameter.getservice("NorreZoControl");
        public static ServiceController RalmeNoWeb = GetParameter.getservice("NorreZoWeb");
        public static ServiceController RalmeNoMedia = GetParameter.getservice("NorreZoMedia");
        public static ServiceController RalmeNoSearch = GetParameter.getservice("NorreZoSearch");
        public static ServiceController RalmeNoAudit = GetParameter.getservice("NorreZoAuditor");
        public static ServiceController RalmeNoReport = GetParameter.getservice("NorreZoReport");
        public static ServiceController RalmeNoReportDB = GetParameter.getservice("NorreZoReportDB");

        /// <summary>
        /// Drag state for ChangeDatabase_MouseMove: the grab point inside the form, whether the
        /// next left-button move is the first one, and whether the next move is skipped.
        /// </summary>
        Point prevLeftClick;
        bool isFirst = true;
        bool toBlock = true;
        Assembly assembly = Assembly.GetExecutingAssembly();

        public static ResourceManager rm = null;
        /// <summary>
        /// Left null, so each GetString call falls back to the current UI culture.
        /// </summary>
        System.Globalization.CultureInfo culture = null;


        private void ChangeDatabase_Load(object sender, EventArgs e)
        {
            //Load general image
            try
            {
                // Any failure while loading these images or texts is swallowed, leaving whatever
                // the designer or earlier lines already set.
                this.BackgroundImage = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0001",culture)));
                abtn_browser_data.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0002", culture)));
                abtn_browser_log.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0002", culture)));
                abtn_browser_report.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0002", culture)));
                abtn_confirm.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0003", culture)));
                abtn_cancel.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0004", culture)));

                label_control_service.Text = rm.GetString("L0005", culture);
                label_report_service.Text = rm.GetString("L0006", culture);
                label_data.Text = rm.GetString("L0007", culture);
                label_log.Text = rm.GetString("L0008", culture);
                label_report.Text = rm.GetString("L0007", culture);
            }
            catch (Exception)
            {
            }

            managerPath = GetString.GetManagerPath();
            dataSourcePath = GetString.GetPropertyFile(managerPath, "data").Trim();
            logSourcePath = GetString.GetPropertyFile(managerPath, "log").Trim();
            reportSourcePath = GetString.GetPropertyFile(managerPath, "report").Trim();
            // Setting each Text raises its TextChanged handler, which may already update the
            // matching destination path and enable the confirm button; the lines below then trim
            // the destination paths from the boxes.
            tb_data.Text = dataSourcePath;
            tb_log.Text = logSourcePath;
            tb_report.Text = reportSourcePath;
            dataDesPath = tb_data.Text.Trim();
            logDesPath = tb_log.Text.Trim();
            reportDesPath = tb_report.Text.Trim();

            try
            {
                // If no Parameter element exists, param is null and the attribute access throws;
                // any exception in this block exits the application.
                XmlElement xmlRoot = (XmlElement)(GetParameter.Readdocave());
                XmlElement param = (XmlElement)(xmlRoot.GetElementsByTagName("Parameter")[0]);

                // Forces confirm back to disabled after the text assignments above may have
                // enabled it, so it stays off until a later text change passes ConfirmCheck.
                abtn_confirm.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
                abtn_confirm.Enabled = false;

                if (param.Attributes["JobService"] != null)
                {
                    // JobService "0" locks all three browse buttons; any other value locks only
                    // the data browse button, and only when the datatype property is SQLSERVER.
                    if (param.Attributes["JobService"].Value == "0")
                    {
                        abtn_browser_data.Image = System.Drawing.Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0101", this.culture)));
                        abtn_browser_data.Enabled = false;
                        abtn_browser_log.Image = System.Drawing.Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0101", this.culture)));
                        abtn_browser_log.Enabled = false;
                        abtn_browser_report.Image = System.Drawing.Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0101", this.culture)));
                        abtn_browser_report.Enabled = false;
                    }
                    else if (GetString.GetPropertyFile(managerPath, "datatype").Trim() == "SQLSERVER")
                    {
                        abtn_browser_data.Image = System.Drawing.Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0101", this.culture)));
                        abtn_browser_data.Enabled = false;
                    }
                }

                if (param.Attributes["ReportDB"] != null)
                {
                    // The report browse button stays usable only when ReportDB is present and
                    // equals "2"; a missing attribute also locks it, even if the JobService check
                    // left it enabled.
                    if (param.Attributes["ReportDB"].Value != "2")
                    {
                        abtn_browser_report.Image = System.Drawing.Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0101", this.culture)));
                        abtn_browser_report.Enabled = false;
                    }
                }
                else
                {
                    abtn_browser_report.Image = System.Drawing.Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0101", this.culture)));
                    abtn_browser_report.Enabled = false;
                }
            }
            catch (Exception)
            {
                Application.Exit();
            }
        }

        private void abtn_browser_data_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the text box and the destination path unchanged.
            if (this.fbDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Paths of three characters or fewer, such as the drive root C:\, are ignored; D:\db
            // becomes D:/db, and the new text raises tb_data_TextChanged.
            if (fbDialog.SelectedPath != "" && fbDialog.SelectedPath.Length > 3)
            {
                tb_data.Text = fbDialog.SelectedPath.Replace("\\", "/");
            }
        }

        private void abtn_browser_log_Click(object sender, EventArgs e)
        {
            if (this.fbDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Same rule as the data button: short paths are ignored and backslashes become forward
            // slashes.
            if (fbDialog.SelectedPath != "" && fbDialog.SelectedPath.Length > 3)
            {
                tb_log.Text = fbDialog.SelectedPath.Replace("\\", "/");
            }
        }

        private void abtn_browser_report_Click(object sender, EventArgs e)
        {
            if (this.fbDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (fbDialog.SelectedPath != "" && fbDialog.SelectedPath.Length > 3)
            {
                tb_report.Text = fbDialog.SelectedPath.Replace("\\", "/");
            }
        }


        private void tb_data_TextChanged(object sender, EventArgs e)
        {
            // Text of three characters or fewer leaves dataDesPath and the confirm state as they
            // were; otherwise ConfirmCheck.Check with "data" decides the button state.
            if (tb_data.Text.Length > 3)
            {
                dataDesPath = tb_data.Text.Trim();

                if (ConfirmCheck.Check("data"))
                {
                    ConfirmEnable();
                }
                else
                {
                    ConfirmDisable();
                }
            }
        }

        private void tb_log_TextChanged(object sender, EventArgs e)
        {
            // Same pattern as tb_data_TextChanged, applied to the log path with the "log" check.
            if (tb_log.Text.Length > 3)
            {
                logDesPath = tb_log.Text.Trim();

                if (ConfirmCheck.Check("log"))
                {
                    ConfirmEnable();
                }
                else
                {
                    ConfirmDisable();
                }
            }

        }

        private void tb_report_TextChanged(object sender, EventArgs e)
        {
            // Same pattern as tb_data_TextChanged, applied to the report path with the "report"
            // check.
            if (tb_report.Text.Length > 3)
            {
                reportDesPath = tb_report.Text.Trim();

                if (ConfirmCheck.Check("report"))
                {
                    ConfirmEnable();
                }
                else
                {
                    ConfirmDisable();
                }
            }

        }

        private void abtn_confirm_Click(object sender, EventArgs e)
        {
            // Blocks until the restart dialog closes, while this form stays open behind it.
            new restartService().ShowDialog();
        }

        private void buttonMini_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes this form, then stops this thread's message loop and asks every message loop
            // in the application to end.
            Close();
            System.Windows.Forms.Application.ExitThread();
            System.Windows.Forms.Application.Exit();
        }

        private void abtn_cancel_Click(object sender, EventArgs e)
        {
            // Cancel drops the chosen paths by shutting down the same way as the close button.
            Close();
            System.Windows.Forms.Application.ExitThread();
            System.Windows.Forms.Application.Exit();
        }

        private void ChangeDatabase_MouseMove(object sender, MouseEventArgs e)
        {
            //当按下左键时,执行
            if (e.Button == MouseButtons.Left)
            {
                // The first left-button move only records the grab point; later moves alternate
                // between moving the window and being skipped.
                if (this.isFirst)//如果是第一次执行
                {
                    this.prevLeftClick = new Point(e.X, e.Y);
                    this.isFirst = false;
                }
                else
                {
                    if (!this.toBlock)//process the mouse move
                    {
                        // The event coordinates are relative to the form, so the window shifts by
                        // the pointer's offset from the grab point: grabbed at (10,10), a move to
                        // (15,12) shifts Location by (5,2).
                        this.Location = new Point(this.Location.X + e.X - this.prevLeftClick.X, this.Location.Y + e.Y - this.prevLeftClick.Y);
                    }
                    this.toBlock = !this.toBlock;
                }
            }
            else
            {
                // Any move without the left button resets the grab, so the next drag records a
                // fresh point.
                this.isFirst = true;
            }
        }

        private void ConfirmEnable()
        {
            // Swaps the confirm image along with the enabled state; ConfirmDisable does the
            // reverse with a different resource image.
            abtn_confirm.Image = Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0003", culture)));
            abtn_confirm.Enabled = true;
        }

        private void ConfirmDisable()
        {
            abtn_confirm.Image = System.Drawing.Image.FromStream(this.assembly.GetManifestResourceStream(rm.GetString("L0020", this.culture)));
            abtn_confirm.Enabled = false;
        }
    }
}
