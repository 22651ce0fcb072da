using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using ElbeTix;

namespace ChangeDatabaseLocation
{
    /// <summary>
    /// Applies the locations chosen in ChangeDatabase: stops the installed services, moves each changed location from
    /// its source to its destination, writes the new value where ChangeDatabase read it, and starts the services again,
    /// showing a row with the state of each service. OK closes the window once it is done.
    /// </summary>
    public class restartService : System.Windows.Forms.Form
    {
        private static readonly TimeSpan WaitTime = TimeSpan.FromMinutes(3);
        private static EventLog log = new EventLog("RalmeNo", ".", "ChangeDatabaseLocation");

        private ResourceManager rm = ChangeDatabase.rm;
        private ServiceController[] services = { ChangeDatabase.RalmeNoJob, ChangeDatabase.RalmeNoWeb, ChangeDatabase.RalmeNoMedia,
            ChangeDatabase.RalmeNoSearch, ChangeDatabase.RalmeNoAudit, ChangeDatabase.RalmeNoReport, ChangeDatabase.RalmeNoReportDB };
        private Label restartService_LB_Title;
        private Label[] serviceLabels = new Label[7];
        private Label[] stateLabels = new Label[7];
        private AveProgressBar[] progressBars = new AveProgressBar[7];
        private AveButton buttonOK;

        public restartService()
        {
            InitializeComponent();
            BitmapRegion.CreateControlRegion(this, "restartService");
        }

        /// <summary>
        /// The texts of row i are the four keys of its group: L00(i+2)1 its name, then stopping, starting and running.
        /// </summary>
        private string RowText(int row, int item)
        {
            return rm.GetString("L00" + (row + 2) + item);
        }

        private void InitializeComponent()
        {
            this.restartService_LB_Title = new Label();
            this.buttonOK = new AveButton();
            this.SuspendLayout();
            this.restartService_LB_Title.BackColor = Color.Transparent;
            this.restartService_LB_Title.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.restartService_LB_Title.Location = new Point(20, 15);
            this.restartService_LB_Title.Size = new Size(420, 24);
            this.restartService_LB_Title.Text = rm.GetString("L0009");
            this.Controls.Add(this.restartService_LB_Title);
            for (int i = 0; i < services.Length; i++)
            {
                int top = 60 + i * 46;
                serviceLabels[i] = new Label();
                serviceLabels[i].BackColor = Color.Transparent;
                serviceLabels[i].Location = new Point(20, top);
                serviceLabels[i].Size = new Size(200, 18);
                serviceLabels[i].Text = RowText(i, 1);
                stateLabels[i] = new Label();
                stateLabels[i].BackColor = Color.Transparent;
                stateLabels[i].Location = new Point(240, top);
                stateLabels[i].Size = new Size(220, 18);
                stateLabels[i].Text = services[i] == null ? rm.GetString("L0010") : "";
                progressBars[i] = new AveProgressBar();
                progressBars[i].BackColor = Color.Transparent;
                progressBars[i].Location = new Point(20, top + 20);
                progressBars[i].Size = new Size(440, 12);
                this.Controls.Add(serviceLabels[i]);
                this.Controls.Add(stateLabels[i]);
                this.Controls.Add(progressBars[i]);
            }
            this.buttonOK.BackColor = Color.Transparent;
            this.buttonOK.ButtonColor = Color.FromArgb(119, 161, 228);
            this.buttonOK.ButtonText = rm.GetString("L0012");
            this.buttonOK.CornerRadius = 5;
            this.buttonOK.Cursor = Cursors.Hand;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new Point(380, 400);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 24);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.Controls.Add(this.buttonOK);
            this.BackColor = Color.FromArgb(214, 227, 247);
            this.ClientSize = new Size(481, 445);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "restartService";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "restartService";
            this.Shown += new EventHandler(this.restartService_Shown);
            this.ResumeLayout(false);
        }

        private void restartService_Shown(object sender, EventArgs e)
        {
            Thread worker = new Thread(Apply);
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Runs on the worker thread; each row is updated on the UI thread.
        /// </summary>
        private void Apply()
        {
            for (int i = 0; i < services.Length; i++)
            {
                if (services[i] == null)
                {
                    continue;
                }
                try
                {
                    ShowState(i, RowText(i, 2), 25);
                    if (services[i].Status != ServiceControllerStatus.Stopped)
                    {
                        services[i].Stop();
                        services[i].WaitForStatus(ServiceControllerStatus.Stopped, WaitTime);
                    }
                }
                catch (Exception ex)
                {
                    log.WriteEntry(services[i].ServiceName + " stop error: " + ex.Message, EventLogEntryType.Error);
                }
            }
            string jobProperties = ChangeDatabase.managerPath + @"ZeusJob\etc\zeus-job.properties";
            try
            {
                if (ChangeDatabase.isDataChange)
                {
                    MoveLocation(ChangeDatabase.dataSourcePath, ChangeDatabase.dataDesPath);
                    SetProperty(jobProperties, "Zeus.DBLocation.Data", ChangeDatabase.dataDesPath);
                }
                if (ChangeDatabase.isLogChange)
                {
                    MoveLocation(ChangeDatabase.logSourcePath, ChangeDatabase.logDesPath);
                    SetProperty(jobProperties, "Zeus.DBLocation.LogDB", ChangeDatabase.logDesPath);
                }
                if (ChangeDatabase.isReportChange)
                {
                    MoveLocation(ChangeDatabase.reportSourcePath, ChangeDatabase.reportDesPath);
                    SetProperty(ChangeDatabase.managerPath + @"ZeusReportDB\etc\zeus-reportDB.properties", "derby.system.home", ChangeDatabase.reportDesPath);
                }
                log.WriteEntry("Database locations changed", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                log.WriteEntry("Change database location error: " + ex.Message, EventLogEntryType.Error);
            }
            for (int i = 0; i < services.Length; i++)
            {
                if (services[i] == null)
                {
                    continue;
                }
                try
                {
                    ShowState(i, RowText(i, 3), 50);
                    services[i].Start();
                    services[i].WaitForStatus(ServiceControllerStatus.Running, WaitTime);
                    ShowState(i, RowText(i, 4), 100);
                }
                catch (Exception ex)
                {
                    ShowState(i, rm.GetString("L0011"), 100);
                    log.WriteEntry(services[i].ServiceName + " start error: " + ex.Message, EventLogEntryType.Error);
                }
            }
            this.BeginInvoke(new MethodInvoker(delegate { buttonOK.Enabled = true; }));
        }

        /// <summary>
        /// Moves everything in the source folder into the destination folder (made when missing).
        /// </summary>
        private static void MoveLocation(string source, string destination)
        {
            Directory.CreateDirectory(destination);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Move(file, Path.Combine(destination, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                Directory.Move(folder, Path.Combine(destination, Path.GetFileName(folder)));
            }
        }

        /// <summary>
        /// Sets the key's value in a properties file, escaped as the file holds it ("D\:\\Data"); the read in
        /// GetString.GetPropertyFile undoes that escaping.
        /// </summary>
        private static void SetProperty(string file, string key, string value)
        {
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Split('=')[0].Trim() == key)
                {
                    lines[i] = key + "=" + value.Replace(@"\", @"\\").Replace(":", @"\:");
                }
            }
            File.WriteAllLines(file, lines);
        }

        private void ShowState(int row, string text, int value)
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                stateLabels[row].Text = text;
                progressBars[row].Value = value;
            }));
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
