/*
 * Runs a three-page uninstall wizard (welcome, progress, finish) on one form, with all three
 * panels stacked at the same spot and only their visibility switched. Clicking Next on the welcome
 * page starts two background threads. One removes the service and, when the extra check passes,
 * other components, then signals a shared manual-reset handle. The other thread waits on that
 * handle, deletes files under the install path, clears the registry entries and shortcuts, and
 * finally calls the Next handler itself to show the finish page. Worker threads change the
 * controls through the Set* helpers, which move the call onto the UI thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.ServiceProcess;

namespace ElbeTix
{
    public class Demo : Form
    {
        /// <summary>
        /// Name of the current page, which selects the branch taken in buttonNext_Click.
        /// </summary>
        private string page;
        /// <summary>
        /// Counts the files LoadFiles has tried to delete. It sets how often the progress bar
        /// advances.
        /// </summary>
        private int filenum = 0;
        /// <summary>
        /// Progress value written by LoadFiles, raised 3 points at a time.
        /// </summary>
        private int pros;

        private Assembly assembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// Shared with the service-removal steps, which write their log entries through it.
        /// </summary>
        public static EventLog mylog = new EventLog("Ralmeno", ".", "AgentUninstall");
        /// <summary>
        /// Created unsignaled, so Uninstall blocks even if its thread runs before UninstallService.
        /// Because it is manual-reset, it stays open once set.
        /// </summary>
        public static EventWaitHandle myEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        ArrayList dataFileCollection = new ArrayList();
        public ArrayList filecollection = new ArrayList();
        /// <summary>
        /// Holds the entry LoadFiles is currently looking at during the directory walk.
        /// </summary>
        public static FileInfo file = null;

        public delegate void SetTextBox(string text, TextBox tb);
        public delegate void LabelSetText(string text, Label l);
        public delegate void ButtonSetEn(bool en, AveButton button);
        public delegate void buttonSetPic(Image image, AveButton button);
        public delegate void PanelSetVisible(bool en, Panel p);
        public delegate void PictureSetVisible(bool en, PictureBox pb);
        public delegate void ProcessSetValue(int value, AveProgressBar apb);

        private IContainer components;
        private Panel panelFinish;
        private Label panelFinish_label2;
        private Label panelFinish_label1;
        private Panel panelInst;
        public Label panelInst_LB_DeleteFileName;
        private AveProgressBar panelInst_AveProgressBar;
        private Label panelInst_label2;
        private Label panelInst_Label1;
        private Panel panelWelcome;
        private Label label3;
        private Label label1;
        private Label panelWelcome_LB_Welcome;
        private AveButton buttonBack;
        private AveButton buttonNext;
        private AveButton buttonCancel;
        private AveCheckBox aveCheckBox1;

        public Demo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves all three panels to one point so they overlay each other. Page changes then only
        /// need Visible toggled.
        /// </summary>
        private void Demo_Load(object sender, EventArgs e)
        {
            page = "panelWelcome";
            panelWelcome.Location = new Point(21, 51);
            panelInst.Location = new Point(21, 51);
            panelFinish.Location = new Point(21, 51);
        }

        #region 设置窗体各方法

        /// <summary>
        /// Each helper calls itself again through the control's thread when called from a worker,
        /// then sets the property. The Invoke versions wait for the UI thread, and the BeginInvoke
        /// versions only queue the call and return.
        /// </summary>
        void SetText(string text, TextBox tb)
        {
            if (tb.InvokeRequired)
            {
                tb.Invoke(new SetTextBox(SetText), new object[] { text, tb });
            }
            else
            {
                tb.Text = text;
            }
        }

        void SetLabel(string text, Label l)
        {
            if (l.InvokeRequired)
            {
                l.BeginInvoke(new LabelSetText(SetLabel), new object[] { text, l });
            }
            else
            {
                l.Text = text;
            }
        }

        void SetPanelVisible(bool en, Panel p)
        {
            if (p.InvokeRequired)
            {
                p.Invoke(new PanelSetVisible(SetPanelVisible), new object[] { en, p });
            }
            else
            {
                p.Visible = en;
            }
        }

        void SetPictureVisible(bool en, PictureBox p)
        {
            if (p.InvokeRequired)
            {
                p.BeginInvoke(new PictureSetVisible(SetPictureVisible), new object[] { en, p });
            }
            else
            {
                p.Visible = en;
            }
        }

        void SetButtonEn(bool en, AveButton ab)
        {
            if (ab.InvokeRequired)
            {
                ab.BeginInvoke(new ButtonSetEn(SetButtonEn), new object[] { en, ab });
            }
            else
            {
                ab.Enabled = en;
            }
        }

        void SetbuttonPic(Image image, AveButton ab)
        {
            if (ab.InvokeRequired)
            {
                ab.Invoke(new buttonSetPic(SetbuttonPic), new object[] { image, ab });
            }
            else
            {
                ab.Image = image;
            }
        }

        void SetProcessValue(int value, AveProgressBar apb)
        {
            if (apb.InvokeRequired)
            {
                apb.BeginInvoke(new ProcessSetValue(SetProcessValue), new object[] { value, apb });
            }
            else
            {
                apb.Value = value;
            }
        }
        #endregion

        #region Messagelist
        /// <summary>
        /// Builds the list of paths to keep from temp\file.ini under GetParameter.path, one
        /// relative path per line. LoadFiles consults that list, so this must run before LoadFiles
        /// for anything to be kept.
        /// </summary>
        public void GetFileCollection()
        {
            dataFileCollection.Clear();
            filecollection.Clear();
            try
            {
                string path = GetParameter.path;
                string filepath = path + "temp\\file.ini";
                if (File.Exists(filepath))
                {
                    string line = string.Empty;
                    StreamReader stdreader = null;
                    stdreader = File.OpenText(filepath);
                    while ((line = stdreader.ReadLine()) != null)
                    {
                        // Each line is made absolute by prefixing the base path. For example
                        // "C:\App\" plus "temp\a.txt" gives "C:\App\temp\a.txt".
                        line = path + line;

                        // Lines ending in a backslash name directories. They go only into the
                        // exclusion list and not into the data file list.
                        if (!line.EndsWith(@"\"))
                        {
                            dataFileCollection.Add(line);
                        }

                        // The key strips every slash and backslash, so "C:\App\temp\a.txt" becomes
                        // "C:Apptempa.txt". LoadFiles builds its keys the same way.
                        string f = line.ToString().Replace("\\", "").Replace("/", "");
                        filecollection.Add(f);
                    }
                    stdreader.Close();
                }
            }
            catch (Exception ex)
            {
            }
        }



        /// <summary>
        /// Walks a directory recursively and deletes each file whose key is not in filecollection.
        /// Listed directories are skipped whole. It returns quietly for a missing path or a plain
        /// file.
        /// </summary>
        public void LoadFiles(FileSystemInfo info)
        {
            if (!info.Exists)
                return;
            DirectoryInfo dir = info as DirectoryInfo;
            //不是目录  
            if (dir == null)
            {
                return;
            }
            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                file = files[i] as FileInfo;

                //是文件  
                if (file != null)
                {
                    if (!filecollection.Contains(file.FullName.Replace("\\", "").Replace("/", "")))
                    {
                        // Progress rises 3 points on filenum 0, 120, 240 and so on, and only while
                        // the bar is at 97 or lower. For example, the first file takes it from 0
                        // to 3.
                        if (panelInst_AveProgressBar.Value <= 97 && filenum % 120 == 0)
                        {
                            SetProcessValue(pros + 3, panelInst_AveProgressBar);
                            pros += 3;
                        }

                        // A failed delete is ignored and the walk goes on. filenum still counts
                        // the attempt.
                        try
                        {
                            DisplayFileName(file.FullName);
                            file.Delete();
                        }
                        catch
                        {
                        }
                        filenum++;
                    }
                }
                else
                {
                    //文件夹

                    if (!filecollection.Contains(files[i].FullName.Replace("\\", "").Replace("/", "")))
                    {
                        LoadFiles(files[i]);
                    }
                }
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// page chooses the step. The welcome branch disables Next, shows the progress panel and
        /// starts the work. Uninstall later sets page to "panelInst" and calls this handler, which
        /// reaches the finish branch.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            switch (page)
            {
                case "panelWelcome":
                    buttonNext.Enabled = false;
                    page = "panelFinish";
                    panelInst.Visible = true;
                    panelWelcome.Visible = false;
                    uninstall();
                    break;

                case "panelInst":
                    SetbuttonPic(Image.FromStream(assembly.GetManifestResourceStream("ElbeTix.Pics.cancel_dis.png")), buttonCancel);
                    SetButtonEn(true, buttonNext);
                    page = "panelFinish";
                    SetPanelVisible(false, panelInst);
                    SetPanelVisible(true, panelFinish);
                    break;

                case "panelFinish":
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Both threads are background threads, so they do not keep the process alive after the
        /// form closes. Their order is enforced by the wait handle, not by the order they start in.
        /// </summary>
        private void uninstall()
        {
            Thread t2 = new Thread(new ThreadStart(UninstallService));
            t2.IsBackground = true;
            t2.Start();
            Thread t3 = new Thread(new ThreadStart(Uninstall));
            t3.IsBackground = true;
            t3.Start();
        }

        /// <summary>
        /// Empty names are not shown. Names longer than 66 characters become their first 62
        /// characters plus five dots, 67 in all.
        /// </summary>
        void DisplayFileName(string name)
        {
            if (name != "")
            {
                if (name.Length > 66)
                {
                    string name2 = name.Substring(0, 62) + ".....";
                    SetLabel(name2, panelInst_LB_DeleteFileName);
                }
                else
                {
                    SetLabel(name, panelInst_LB_DeleteFileName);
                }
            }
        }


        public void Uninstall()
        {
            // Blocks until UninstallService signals, so files are deleted only after the service
            // and processes are stopped.
            myEventWaitHandle.WaitOne();

            DeleteFile();

            new RegReadWrite().DeleteRegedit(AgentUninstall.myLog);
            new RegReadWrite().deleteShortCut(AgentUninstall.myLog);

            buttonNext.Image = Image.FromStream(assembly.GetManifestResourceStream("ElbeTix.Pics.next.png"));

            // Set just before the direct handler call below, so that call takes the finish-page
            // branch.
            page = "panelInst";

            SetProcessValue(100, panelInst_AveProgressBar);

            // Leaves the bar at 100 for two seconds before the wizard moves on.
            Thread.Sleep(2000);

            // Runs on this worker thread. The branch it reaches changes the controls only through
            // the marshalling helpers.
            buttonNext_Click(buttonNext, new EventArgs());
        }





        /// <summary>
        /// Starts the walk at GetParameter.installpath(). Afterwards the bar is set to 99, whatever
        /// value LoadFiles reached.
        /// </summary>
        private void DeleteFile()
        {
            DirectoryInfo di = new DirectoryInfo(GetParameter.installpath());
            LoadFiles(di);
            SetProcessValue(99, panelInst_AveProgressBar);
        }

        void UninstallService()
        {
            myEventWaitHandle.Reset();
            SetLabel("Uninstall Service", panelInst_LB_DeleteFileName);
            AveService asc = new AveService();
            asc.UninstallService("APVCService.exe", mylog);
            new Config().killprocess(mylog);

            // The archiver-related steps run only when HasSharepoint returns "sp07" and an
            // archiver is present. Either way the handle is set afterwards.
            if (AveAgentCheck.HasSharepoint(mylog) == "sp07" && GetParameter.HasArchiver())
            {
                SetLabel("Uninstall Archiver...", panelInst_LB_DeleteFileName);
                Config.savedociconxml(mylog);
                SetLabel("Uninstall WebPart...", panelInst_LB_DeleteFileName);
                Config.uninstallwebpart(mylog);
                SetLabel("Uninstall BlobCom...", panelInst_LB_DeleteFileName);
                Config.UninstallBlobCom(mylog);
                SetLabel("Uninstall Feature...", panelInst_LB_DeleteFileName);
                Config.UninstallFeature(mylog);

                SetLabel("Restart IIS...", panelInst_LB_DeleteFileName);
                Config.RestartIIS(mylog);
                SetLabel("Restart Timer Service...", panelInst_LB_DeleteFileName);
                Config.RestartTimerService(mylog);
            }

            // Releases the Uninstall thread.
            myEventWaitHandle.Set();
        }

        #endregion


        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Disposes the designer's component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Demo));
            this.panelFinish = new System.Windows.Forms.Panel();
            this.aveCheckBox1 = new ElbeTix.AveCheckBox();
            this.panelFinish_label2 = new System.Windows.Forms.Label();
            this.panelFinish_label1 = new System.Windows.Forms.Label();
            this.panelInst = new System.Windows.Forms.Panel();
            this.panelInst_LB_DeleteFileName = new System.Windows.Forms.Label();
            this.panelInst_AveProgressBar = new ElbeTix.AveProgressBar();
            this.panelInst_label2 = new System.Windows.Forms.Label();
            this.panelInst_Label1 = new System.Windows.Forms.Label();
            this.panelWelcome = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelWelcome_LB_Welcome = new System.Windows.Forms.Label();
            this.buttonBack = new ElbeTix.AveButton();
            this.buttonNext = new ElbeTix.AveButton();
            this.buttonCancel = new ElbeTix.AveButton();
            this.panelFinish.SuspendLayout();
            this.panelInst.SuspendLayout();
            this.panelWelcome.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFinish
            // 
            this.panelFinish.BackColor = System.Drawing.Color.Transparent;
            this.panelFinish.Controls.Add(this.aveCheckBox1);
            this.panelFinish.Controls.Add(this.panelFinish_label2);
            this.panelFinish.Controls.Add(this.panelFinish_label1);
            this.panelFinish.Location = new System.Drawing.Point(575, 297);
            this.panelFinish.Name = "panelFinish";
            this.panelFinish.Size = new System.Drawing.Size(582, 430);
            this.panelFinish.TabIndex = 30;
            this.panelFinish.Visible = false;
            // 
            // aveCheckBox1
            // 
            this.aveCheckBox1.BackColor = System.Drawing.Color.Transparent;
            this.aveCheckBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aveCheckBox1.ForeColor = System.Drawing.Color.White;
            this.aveCheckBox1.Location = new System.Drawing.Point(40, 376);
            this.aveCheckBox1.Name = "aveCheckBox1";
            this.aveCheckBox1.Size = new System.Drawing.Size(184, 24);
            this.aveCheckBox1.TabIndex = 3;
            this.aveCheckBox1.Text = "Remove configuration data.";
            this.aveCheckBox1.UseVisualStyleBackColor = false;
            // 
            // panelFinish_label2
            // 
            this.panelFinish_label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelFinish_label2.ForeColor = System.Drawing.Color.White;
            this.panelFinish_label2.Location = new System.Drawing.Point(32, 48);
            this.panelFinish_label2.Name = "panelFinish_label2";
            this.panelFinish_label2.Size = new System.Drawing.Size(344, 16);
            this.panelFinish_label2.TabIndex = 1;
            this.panelFinish_label2.Text = "NorreZo v5 Agent has been uninstalled from your computer.";
            // 
            // panelFinish_label1
            // 
            this.panelFinish_label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelFinish_label1.ForeColor = System.Drawing.Color.White;
            this.panelFinish_label1.Location = new System.Drawing.Point(24, 16);
            this.panelFinish_label1.Name = "panelFinish_label1";
            this.panelFinish_label1.Size = new System.Drawing.Size(415, 16);
            this.panelFinish_label1.TabIndex = 0;
            this.panelFinish_label1.Text = "Completing the NorreZo v5 Agent Uninstallation Wizard";
            // 
            // panelInst
            // 
            this.panelInst.BackColor = System.Drawing.Color.Transparent;
            this.panelInst.Controls.Add(this.panelInst_LB_DeleteFileName);
            this.panelInst.Controls.Add(this.panelInst_AveProgressBar);
            this.panelInst.Controls.Add(this.panelInst_label2);
            this.panelInst.Controls.Add(this.panelInst_Label1);
            this.panelInst.Location = new System.Drawing.Point(588, 267);
            this.panelInst.Name = "panelInst";
            this.panelInst.Size = new System.Drawing.Size(582, 430);
            this.panelInst.TabIndex = 29;
            this.panelInst.Visible = false;
            // 
            // panelInst_LB_DeleteFileName
            // 
            this.panelInst_LB_DeleteFileName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInst_LB_DeleteFileName.ForeColor = System.Drawing.Color.White;
            this.panelInst_LB_DeleteFileName.Location = new System.Drawing.Point(64, 80);
            this.panelInst_LB_DeleteFileName.Name = "panelInst_LB_DeleteFileName";
            this.panelInst_LB_DeleteFileName.Size = new System.Drawing.Size(448, 16);
            this.panelInst_LB_DeleteFileName.TabIndex = 4;
            // 
            // panelInst_AveProgressBar
            // 
            this.panelInst_AveProgressBar.BackColor = System.Drawing.Color.Transparent;
            this.panelInst_AveProgressBar.BackgroundColor = System.Drawing.Color.Transparent;
            this.panelInst_AveProgressBar.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(126)))), ((int)(((byte)(2)))));
            this.panelInst_AveProgressBar.Location = new System.Drawing.Point(64, 112);
            this.panelInst_AveProgressBar.Name = "panelInst_AveProgressBar";
            this.panelInst_AveProgressBar.Size = new System.Drawing.Size(448, 14);
            this.panelInst_AveProgressBar.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(126)))), ((int)(((byte)(2)))));
            this.panelInst_AveProgressBar.TabIndex = 2;
            // 
            // panelInst_label2
            // 
            this.panelInst_label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInst_label2.ForeColor = System.Drawing.Color.White;
            this.panelInst_label2.Location = new System.Drawing.Point(48, 40);
            this.panelInst_label2.Name = "panelInst_label2";
            this.panelInst_label2.Size = new System.Drawing.Size(344, 16);
            this.panelInst_label2.TabIndex = 1;
            this.panelInst_label2.Text = "Please wait while NorreZo v5  Agent is being uninstalled.";
            // 
            // panelInst_Label1
            // 
            this.panelInst_Label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInst_Label1.ForeColor = System.Drawing.Color.White;
            this.panelInst_Label1.Location = new System.Drawing.Point(16, 8);
            this.panelInst_Label1.Name = "panelInst_Label1";
            this.panelInst_Label1.Size = new System.Drawing.Size(224, 16);
            this.panelInst_Label1.TabIndex = 0;
            this.panelInst_Label1.Text = "Uninstall NorreZo v5  Agent";
            // 
            // panelWelcome
            // 
            this.panelWelcome.BackColor = System.Drawing.Color.Transparent;
            this.panelWelcome.Controls.Add(this.label3);
            this.panelWelcome.Controls.Add(this.label1);
            this.panelWelcome.Controls.Add(this.panelWelcome_LB_Welcome);
            this.panelWelcome.Location = new System.Drawing.Point(602, 237);
            this.panelWelcome.Name = "panelWelcome";
            this.panelWelcome.Size = new System.Drawing.Size(582, 430);
            this.panelWelcome.TabIndex = 28;
            this.panelWelcome.Visible = true;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(24, 320);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(176, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Click \"Uninstall\" to continue.";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(27, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(317, 33);
            this.label1.TabIndex = 1;
            this.label1.Text = "This wizard will guide you through the uninstallation of the NorreZo v5 Agent";
            // 
            // panelWelcome_LB_Welcome
            // 
            this.panelWelcome_LB_Welcome.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelWelcome_LB_Welcome.ForeColor = System.Drawing.Color.White;
            this.panelWelcome_LB_Welcome.Location = new System.Drawing.Point(40, 24);
            this.panelWelcome_LB_Welcome.Name = "panelWelcome_LB_Welcome";
            this.panelWelcome_LB_Welcome.Size = new System.Drawing.Size(528, 16);
            this.panelWelcome_LB_Welcome.TabIndex = 0;
            this.panelWelcome_LB_Welcome.Text = "Welcome to NorreZo v5 Agent Uninstallation wizard for MOSS 2007 and WSS v3";
            // 
            // buttonBack
            // 
            this.buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.buttonBack.BaseColor = System.Drawing.Color.White;
            this.buttonBack.ButtonColor = System.Drawing.Color.White;
            this.buttonBack.ButtonText = null;
            this.buttonBack.CornerRadius = 6;
            this.buttonBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonBack.Enabled = false;
            this.buttonBack.GlowColor = System.Drawing.Color.White;
            this.buttonBack.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonBack.Image = ((System.Drawing.Image)(resources.GetObject("buttonBack.Image")));
            this.buttonBack.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonBack.ImageSize = new System.Drawing.Size(90, 26);
            this.buttonBack.Location = new System.Drawing.Point(266, 467);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(90, 24);
            this.buttonBack.TabIndex = 31;
            this.buttonBack.TabStop = false;
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonNext.BaseColor = System.Drawing.Color.White;
            this.buttonNext.ButtonColor = System.Drawing.Color.White;
            this.buttonNext.ButtonText = null;
            this.buttonNext.CornerRadius = 6;
            this.buttonNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNext.GlowColor = System.Drawing.Color.White;
            this.buttonNext.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonNext.Image = ((System.Drawing.Image)(resources.GetObject("buttonNext.Image")));
            this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonNext.ImageSize = new System.Drawing.Size(90, 26);
            this.buttonNext.Location = new System.Drawing.Point(370, 467);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(90, 24);
            this.buttonNext.TabIndex = 32;
            this.buttonNext.TabStop = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BaseColor = System.Drawing.Color.White;
            this.buttonCancel.ButtonColor = System.Drawing.Color.White;
            this.buttonCancel.ButtonText = null;
            this.buttonCancel.CornerRadius = 6;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.GlowColor = System.Drawing.Color.White;
            this.buttonCancel.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonCancel.ImageSize = new System.Drawing.Size(90, 26);
            this.buttonCancel.Location = new System.Drawing.Point(490, 467);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 24);
            this.buttonCancel.TabIndex = 33;
            this.buttonCancel.TabStop = false;
            // 
            // Demo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 503);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelFinish);
            this.Controls.Add(this.panelInst);
            this.Controls.Add(this.panelWelcome);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Demo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Demo";
            this.Load += new System.EventHandler(this.Demo_Load);
            this.panelFinish.ResumeLayout(false);
            this.panelInst.ResumeLayout(false);
            this.panelWelcome.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
