using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using ElbeTix;

namespace restart_services
{
    /// <summary>
    /// Restarts the installed NorreZo services one after another (stop, wait until stopped, start, wait until
    /// running), showing a row with the state of each. A service that is not installed is skipped; one that fails
    /// is shown failed and logged. OK closes the window once every row is done.
    /// </summary>
    public class restartService : System.Windows.Forms.Form
    {
        /// <summary>
        /// "Japanese" when the system culture is Japanese, as the other NorreZo forms choose their texts.
        /// </summary>
        public static string Language = CultureLanguage();
        /// <summary>
        /// The services in the order they are restarted.
        /// </summary>
        public static readonly string[] ServiceNames = { "NorreZoControl", "NorreZoAuditor", "NorreZoMedia", "NorreZoWeb", "NorreZoSearch", "NorreZoReport", "NorreZoReportDB" };
        private static readonly TimeSpan WaitTime = TimeSpan.FromMinutes(3);

        private ResourceManager rm;
        private EventLogger log = EventLogger.GetInstance(typeof(restartService));
        private Label restartService_LB_Title;
        private Label[] serviceLabels = new Label[ServiceNames.Length];
        private Label[] stateLabels = new Label[ServiceNames.Length];
        private AveProgressBar[] progressBars = new AveProgressBar[ServiceNames.Length];
        private AveButton buttonOK;
        private AveButton buttonClose;
        private Thread worker;
        private Point prevLeftClick;
        private bool isFirst = true;

        public restartService()
        {
            if (Language == "Japanese")
            {
                rm = new ResourceManager("restart_services.MivaRa.Japanese", typeof(restartService).Assembly);
            }
            else
            {
                rm = new ResourceManager("restart_services.MivaRa.English", typeof(restartService).Assembly);
            }
            InitializeComponent();
            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(new Rectangle(5, 0, 471, 1));
            gp.AddRectangle(new Rectangle(3, 1, 475, 1));
            gp.AddRectangle(new Rectangle(2, 2, 477, 1));
            gp.AddRectangle(new Rectangle(1, 3, 479, 1));
            gp.AddRectangle(new Rectangle(1, 4, 479, 1));
            gp.AddRectangle(new Rectangle(0, 5, 481, 440));
            this.Region = new Region(gp);
        }

        private static string CultureLanguage()
        {
            try
            {
                string cultureName = System.Globalization.CultureInfo.CurrentCulture.DisplayName;
                if (cultureName == "Japanese (Japan)" || cultureName == "日本語 (日本)")
                {
                    return "Japanese";
                }
            }
            catch (Exception)
            {
            }
            return "English";
        }

        [STAThread]
        private static void Main()
        {
            Application.Run(new restartService());
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(restartService));
            this.restartService_LB_Title = new Label();
            this.buttonOK = new AveButton();
            this.buttonClose = new AveButton();
            this.SuspendLayout();
            this.restartService_LB_Title.BackColor = Color.Transparent;
            this.restartService_LB_Title.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.restartService_LB_Title.ForeColor = Color.White;
            this.restartService_LB_Title.Location = new Point(20, 15);
            this.restartService_LB_Title.Size = new Size(400, 24);
            this.restartService_LB_Title.Text = rm.GetString("L0001");
            this.Controls.Add(this.restartService_LB_Title);
            for (int i = 0; i < ServiceNames.Length; i++)
            {
                int top = 60 + i * 46;
                serviceLabels[i] = new Label();
                serviceLabels[i].BackColor = Color.Transparent;
                serviceLabels[i].Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                serviceLabels[i].Location = new Point(20, top);
                serviceLabels[i].Size = new Size(200, 18);
                serviceLabels[i].Text = rm.GetString("L" + (i + 2).ToString("0000"));
                stateLabels[i] = new Label();
                stateLabels[i].BackColor = Color.Transparent;
                stateLabels[i].Font = serviceLabels[i].Font;
                stateLabels[i].Location = new Point(240, top);
                stateLabels[i].Size = new Size(220, 18);
                stateLabels[i].Text = rm.GetString("L0009");
                progressBars[i] = new AveProgressBar();
                progressBars[i].BackColor = Color.Transparent;
                progressBars[i].BackgroundColor = Color.White;
                progressBars[i].StartColor = Color.FromArgb(119, 161, 228);
                progressBars[i].EndColor = Color.FromArgb(40, 80, 160);
                progressBars[i].HighlightColor = Color.Silver;
                progressBars[i].Location = new Point(20, top + 20);
                progressBars[i].Size = new Size(440, 12);
                this.Controls.Add(serviceLabels[i]);
                this.Controls.Add(stateLabels[i]);
                this.Controls.Add(progressBars[i]);
            }
            this.buttonOK.BackColor = Color.Transparent;
            this.buttonOK.BaseColor = Color.FromArgb(119, 161, 228);
            this.buttonOK.ButtonColor = Color.FromArgb(119, 161, 228);
            this.buttonOK.ButtonText = "";
            this.buttonOK.CornerRadius = 5;
            this.buttonOK.Cursor = Cursors.Hand;
            this.buttonOK.Enabled = false;
            this.buttonOK.GlowColor = Color.White;
            this.buttonOK.HighlightColor = Color.Transparent;
            this.buttonOK.Image = ((Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonOK.ImageSize = new Size(74, 22);
            this.buttonOK.Location = new Point(380, 400);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 24);
            this.buttonOK.TabStop = false;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonClose.BackColor = Color.Transparent;
            this.buttonClose.Cursor = Cursors.Hand;
            this.buttonClose.Enabled = false;
            this.buttonClose.Image = ((Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonClose.ImageSize = new Size(16, 16);
            this.buttonClose.Location = new Point(452, 10);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(18, 18);
            this.buttonClose.TabStop = false;
            this.buttonClose.Click += new EventHandler(this.buttonOK_Click);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackColor = Color.FromArgb(214, 227, 247);
            this.ClientSize = new Size(481, 445);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "restartService";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "restartService";
            this.Shown += new EventHandler(this.restartService_Shown);
            this.MouseMove += new MouseEventHandler(this.restartService_MouseMove);
            this.ResumeLayout(false);
        }

        private void restartService_Shown(object sender, EventArgs e)
        {
            worker = new Thread(RestartAll);
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Runs on the worker thread; each row is updated on the UI thread.
        /// </summary>
        private void RestartAll()
        {
            log.Info("Restart NorreZo services");
            for (int i = 0; i < ServiceNames.Length; i++)
            {
                if (!GetParameter.IsInstalled(ServiceNames[i]))
                {
                    ShowState(i, "L0014", 100);
                    log.Info(ServiceNames[i] + " is not installed");
                    continue;
                }
                ServiceController service = GetParameter.getservice(ServiceNames[i]);
                try
                {
                    if (service.Status != ServiceControllerStatus.Stopped)
                    {
                        ShowState(i, "L0010", 10);
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, WaitTime);
                    }
                    ShowState(i, "L0011", 50);
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, WaitTime);
                    ShowState(i, "L0012", 100);
                    log.Info(ServiceNames[i] + " restarted");
                }
                catch (Exception ex)
                {
                    ShowState(i, "L0013", 100);
                    log.Error(ServiceNames[i] + " failed to restart", ex);
                }
                finally
                {
                    service.Close();
                }
            }
            log.Info("Restart NorreZo services finished");
            this.BeginInvoke(new MethodInvoker(delegate
            {
                restartService_LB_Title.Text = rm.GetString("L0015");
                buttonOK.Enabled = true;
                buttonClose.Enabled = true;
            }));
        }

        private void ShowState(int row, string key, int value)
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                stateLabels[row].Text = rm.GetString(key);
                progressBars[row].Value = value;
            }));
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Drags the borderless window with the left button.
        /// </summary>
        private void restartService_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (isFirst)
                {
                    this.prevLeftClick = new Point(e.X, e.Y);
                    this.isFirst = false;
                }
                else
                {
                    this.Location = new Point(this.Location.X + e.X - this.prevLeftClick.X, this.Location.Y + e.Y - this.prevLeftClick.Y);
                }
            }
            else
            {
                this.isFirst = true;
            }
        }
    }
}
