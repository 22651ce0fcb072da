/*
 * Runs a borderless, skinned three-page wizard that removes the agent. Load checks that the
 * BlobCom product is present, localizes the pages and reads the keep list from file.ini. Next on
 * the welcome page starts a one-shot timer whose tick launches four background threads:
 * UninstallService signals a manual-reset event, UninstallArchiver waits on it and then sets done
 * and pulses objLock, and Uninstall waits on that lock before it runs the external uninstaller,
 * iisreset, the recursive file deletion and the registry cleanup. LoadFiles publishes each entry
 * it visits in the static file field, which DisplayFileName polls to show the current name. Worker
 * threads change controls only through the Invoke-based setters, and Next on the finish page
 * either closes the form or deletes the configuration folder first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Reflection;
using ElbeTix.AveAESCrypt;
using System.Text;
using ElbeTix.AveClass;
using ElbeTix.AveSSL;
using System.Globalization;

namespace ElbeTix
{
	/// <summary>
	/// The current wizard page is kept in the page string, and pages are switched only by showing
	/// and hiding the three panels; Load first moves all three panels to one point.
	/// </summary>
	public class AgentUninstall : System.Windows.Forms.Form
    {
        //Variable coomon
        //The SSL type of Agent
        public static string SSLtype = "";
        /// <summary>
        /// myLog represents log
        /// </summary>
        public static EventLogger myLog = EventLogger.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// objLock is the lock shared by the uninstall threads
        /// </summary>
        public static object objLock = new Object();
        
        /// <summary>
        /// done is a condition for myEventWaitHandle
        /// </summary>
        private static bool done = false;

        ///The file info of the uninstall agent
        public static FileInfo file = null;

        /// <summary>
        /// myEventWaitHandle represents EventWaitHandle
        /// </summary>
        public static EventWaitHandle myEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Last progress value LoadFiles pushed to the bar; it starts at zero, is raised in steps
        /// of 3 and is never reset.
        /// </summary>
        public int pros;
        /// <summary>
        /// Count of files LoadFiles tried to delete, failed deletes included; the bar advances
        /// whenever this count is a multiple of 120.
        /// </summary>
        public int filenum;

        /// <summary>
        /// the error infomation window
        /// </summary>
        ErrorForm errorForm;

        /// <summary>
        /// DataFileCollection represents the executable files in the folder list "file.ini"
        /// </summary>
        private ArrayList dataFileCollection = new ArrayList();

        /// <summary>
        /// FileCollection represents the all dll,bin and exe files in the folder list "file.ini"        /// </summary>
        public ArrayList filecollection = new ArrayList();

        //a rootelement represents data.xml
        public static XmlElement root;

        //The connection string of NorreZo DB.
        public static string NorreZoDBServer = "";
        /// <summary>
        /// paths represents the connection of NorreZo databaseserver 
        /// </summary> 
        public static string paths = "";
        //It is used for pausing when changing the Sites_web's virtual path.
        public static string oldstring="";

        /// <summary>
        /// XmlElement paramater represents parameter
        /// </summary>  
        public static XmlElement Parameter;

        //ok represents "OK" is clicked            
        public static bool ok = false;
        //cancel represents "Cancel" is clicked            
        public static bool cancel = false;
        //cancel represents "Close" is clicked            
        public static bool canclose = false;
        /// <summary>
        /// random represents creation of arandom number
        /// </summary> 
        private Random random = new Random();
        /// <summary>
        /// cabSize represents the size of all the extracted files         
        /// </summary>
        public static long cabSize = 0;
        /// <summary>
        /// ComboBox represents get value DB type         
        /// </summary>
        private string ComboBox = "";
        /// <summary>
        /// labelState represents state indication         
        /// </summary>
        public int labelState;
        /// <summary>
        /// rm represents ResourceManager         
        /// </summary>
        public static System.Resources.ResourceManager rm = null;
        /// <summary>
        /// log represents the log message resources         
        /// </summary>
        public static System.Resources.ResourceManager log = null;

        /// <summary>
        /// panelFinish represents finish Panel         
        /// </summary>
        private System.Windows.Forms.Panel panelFinish;
        /// <summary>
        /// panelFinish_label1 represents label1 in panel1         
        /// </summary>
        private System.Windows.Forms.Label panelFinish_label1;
        /// <summary>
        /// panelFinish_label2 represents label2 in panel1         
        /// </summary>
        private System.Windows.Forms.Label panelFinish_label2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// location represents the few of the application's file              
        /// </summary>
        private string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
        /// <summary>
        /// assembly represents the autoruningexe of assembly          
        /// </summary>
        private System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        /// <summary>
        /// page represents the window-number now considered          
        /// </summary>
        private string page;

        /// <summary>
        /// prevLeftClick represents the window's move          
        /// </summary>
        private Point prevLeftClick;       
        /// <summary>
        /// True until a left-button move records the drag anchor; it is set back to true by any
        /// move made without the left button.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// Flipped on every dragged move event, so the window is shifted only on every second
        /// event.
        /// </summary>
        private bool toBlock = true;
        /// <summary>
        /// timer_AfterNomalSized represents resizing ralmeno time           
        /// </summary>
        private System.Timers.Timer timer_AfterNomalSized;
        
        /// <summary>
        /// Welcome page; Load makes it visible only when the product check passes.
        /// </summary>
        private System.Windows.Forms.Panel panelWelcome;
        /// <summary>
        /// panelWelcome_LB_Welcome represents label1 in panelWelcome          
        /// </summary>
        private System.Windows.Forms.Label panelWelcome_LB_Welcome;
        /// <summary>
        /// buttonMini represents minimized window button          
        /// </summary>
        private AveButton buttonMini;
        /// <summary>
        /// buttonClose represents close window button          
        /// </summary>
        private AveButton buttonClose;
        /// <summary>
        /// buttonBack represents back button          
        /// </summary>
        private AveButton buttonBack;
        /// <summary>
        /// buttonNext represents next button          
        /// </summary>
        private AveButton buttonNext;
        /// <summary>
        /// buttonCancel represents cancel button          
        /// </summary>
        private AveButton buttonCancel;
        /// <summary>
        /// aveSkinControl represents AveSkin window skin control          
        /// </summary>
        private SkinImage aveSkinControl;

        /// <summary>
        /// Progress page shown while the worker threads run; Uninstall hides it again through
        /// SetPanelInstEnable.
        /// </summary>
        private Panel panelInst;
        private System.Windows.Forms.Label panelInst_Label1;
        private System.Windows.Forms.Label panelInst_label2;
        /// <summary>
        /// LoadFiles moves this bar in steps of 3, DeleteFile sets it to 99 when deletion ends and
        /// Uninstall sets it to 100 when the whole run is done.
        /// </summary>
        private AveProgressBar panelInst_AveProgressBar;
        /// <summary>
        /// panelInst_LB_DeleteFileName represents filename Label          
        /// </summary>
        public System.Windows.Forms.Label panelInst_LB_DeleteFileName;
        /// <summary>
        /// When this is checked on the finish page, Next deletes the whole GetParameter.path folder
        /// before the form closes.
        /// </summary>
        private AveCheckBox aveCheckBox1;
        private Label label1;
        /// <summary>
        /// timer_Uninst is timer for Agent Uninstall mode
        /// </summary>  
        private System.Windows.Forms.Timer timer_Uninst;
        /// <summary>
        /// The thread of deleting file
        /// </summary>        
        private Thread deleteFile;
        /// <summary>
        /// The thread of display filename
        /// </summary> 
        private Thread display;
        /// <summary>
        /// The thread of process bar
        /// </summary> 
        private Thread pro;
        /// <summary>
        /// The thread of uninstalling web service
        /// </summary> 
        private Thread uninstallserver;
        /// <summary>
        /// The thread of plugin Uninstall
        /// </summary> 
        private Thread uninstallarchiver;
        /// <summary>
        /// The thread of service Uninstall
        /// </summary>         
        private Thread UnService;
        /// <summary>
        /// The culture.
        /// </summary> 
        public static CultureInfo culture;
        /// <summary>
        /// Judge if this SP file should be removed.
        /// </summary>
        private AveCheckBox UnregisterAgent;
        private Label label3;

        /// <summary>Required designer variables
        /// Delegate to handle event from subthreadr
        /// </summary>
        public delegate void MyDelegate1(int value);
        /// <summary>
        /// Several of these delegate types let the setters below re-run themselves on the UI thread
        /// through Control.Invoke, one type per parameter signature.
        /// </summary>
        public delegate void MyDelegate2(String text); 
        public delegate void MyDelegate3(bool en);
        public delegate void MyDelegate4(string image);
        public delegate void MyDelegate5(string text);
        public delegate void MyDelegate6(int pro);
        public delegate void MyDelegate7(string name);
        public delegate void MyDelegate8(bool cn);
        public delegate void MyDelegate9(bool cn);
        /// <summary>
        /// Creates the uninstall wizard window
        /// </summary>
        public AgentUninstall()
		{
            #region 语言选择
            try
            {
                // The resource set is chosen once from Form1.Language; any value other than
                // "Japanese" falls back to the English set.
                if (Form1.Language == "Japanese")
                {
                    rm = new System.Resources.ResourceManager("ElbeTix.MivaRa.Japanese", typeof(ElbeTix.Form1).Assembly);
                }
                else
                {
                    rm = new System.Resources.ResourceManager("ElbeTix.MivaRa.English", typeof(ElbeTix.Form1).Assembly);
                }
                // log holds the message texts for myLog and is loaded whatever the language.
                log = new System.Resources.ResourceManager("ElbeTix.MivaRa.Log", typeof(ElbeTix.Form1).Assembly);
                InitializeComponent();

                BitmapRegion.CreateControlRegion(this, true);
            }
            catch (System.Exception ex)
            {
                // While culture is null, ResourceManager.GetString uses the current UI culture;
                // this holds for every lookup with culture in this class.
                myLog.Error(log.GetString("L0001", culture), ex);
                // If construction fails, the partly built form is disposed after the error is
                // logged.
                Dispose();
            }
            #endregion
        }
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		

		#region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AgentUninstall));
            this.timer_AfterNomalSized = new System.Timers.Timer();
            this.panelWelcome = new System.Windows.Forms.Panel();
            this.UnregisterAgent = new ElbeTix.AveCheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelWelcome_LB_Welcome = new System.Windows.Forms.Label();
            this.panelInst = new System.Windows.Forms.Panel();
            this.panelInst_LB_DeleteFileName = new System.Windows.Forms.Label();
            this.panelInst_AveProgressBar = new ElbeTix.AveProgressBar();
            this.panelInst_label2 = new System.Windows.Forms.Label();
            this.panelInst_Label1 = new System.Windows.Forms.Label();
            this.panelFinish = new System.Windows.Forms.Panel();
            this.aveCheckBox1 = new ElbeTix.AveCheckBox();
            this.panelFinish_label2 = new System.Windows.Forms.Label();
            this.panelFinish_label1 = new System.Windows.Forms.Label();
            this.timer_Uninst = new System.Windows.Forms.Timer(this.components);
            this.buttonBack = new ElbeTix.AveButton();
            this.buttonClose = new ElbeTix.AveButton();
            this.buttonMini = new ElbeTix.AveButton();
            this.buttonNext = new ElbeTix.AveButton();
            this.buttonCancel = new ElbeTix.AveButton();
            this.aveSkinControl = new ElbeTix.SkinImage();
            ((System.ComponentModel.ISupportInitialize)(this.timer_AfterNomalSized)).BeginInit();
            this.panelWelcome.SuspendLayout();
            this.panelInst.SuspendLayout();
            this.panelFinish.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer_AfterNomalSized
            // 
            this.timer_AfterNomalSized.Enabled = true;
            this.timer_AfterNomalSized.Interval = 400D;
            this.timer_AfterNomalSized.SynchronizingObject = this;
            this.timer_AfterNomalSized.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_AfterNomalSized_Elapsed);
            // 
            // panelWelcome
            // 
            this.panelWelcome.BackColor = System.Drawing.Color.Transparent;
            this.panelWelcome.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelWelcome.BackgroundImage")));
            this.panelWelcome.Controls.Add(this.UnregisterAgent);
            this.panelWelcome.Controls.Add(this.label3);
            this.panelWelcome.Controls.Add(this.label1);
            this.panelWelcome.Controls.Add(this.panelWelcome_LB_Welcome);
            this.panelWelcome.Location = new System.Drawing.Point(-512, -416);
            this.panelWelcome.Name = "panelWelcome";
            this.panelWelcome.Size = new System.Drawing.Size(582, 430);
            this.panelWelcome.TabIndex = 2;
            this.panelWelcome.Visible = false;
            // 
            // UnregisterAgent
            // 
            this.UnregisterAgent.AutoSize = true;
            this.UnregisterAgent.BackColor = System.Drawing.Color.Transparent;
            this.UnregisterAgent.ForeColor = System.Drawing.Color.White;
            this.UnregisterAgent.Location = new System.Drawing.Point(43, 319);
            this.UnregisterAgent.Name = "UnregisterAgent";
            this.UnregisterAgent.Size = new System.Drawing.Size(105, 17);
            this.UnregisterAgent.TabIndex = 4;
            this.UnregisterAgent.Text = "Unregister Agent";
            this.UnregisterAgent.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(40, 273);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(298, 63);
            this.label3.TabIndex = 3;
            this.label3.Text = "Click \"Uninstall\" to continue.";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(40, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(317, 33);
            this.label1.TabIndex = 1;
            this.label1.Text = "This wizard will guide you through the uninstallation of the NorreZo v5 Agent";
            // 
            // panelWelcome_LB_Welcome
            // 
            this.panelWelcome_LB_Welcome.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelWelcome_LB_Welcome.ForeColor = System.Drawing.Color.White;
            this.panelWelcome_LB_Welcome.Location = new System.Drawing.Point(36, 24);
            this.panelWelcome_LB_Welcome.Name = "panelWelcome_LB_Welcome";
            this.panelWelcome_LB_Welcome.Size = new System.Drawing.Size(528, 16);
            this.panelWelcome_LB_Welcome.TabIndex = 0;
            this.panelWelcome_LB_Welcome.Text = "Welcome to NorreZo v5 Agent Uninstallation wizard for MOSS 2007 and WSS v3";
            // 
            // panelInst
            // 
            this.panelInst.BackColor = System.Drawing.Color.Transparent;
            this.panelInst.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelInst.BackgroundImage")));
            this.panelInst.Controls.Add(this.panelInst_LB_DeleteFileName);
            this.panelInst.Controls.Add(this.panelInst_AveProgressBar);
            this.panelInst.Controls.Add(this.panelInst_label2);
            this.panelInst.Controls.Add(this.panelInst_Label1);
            this.panelInst.Location = new System.Drawing.Point(-536, -392);
            this.panelInst.Name = "panelInst";
            this.panelInst.Size = new System.Drawing.Size(582, 430);
            this.panelInst.TabIndex = 18;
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
            this.panelInst_label2.Location = new System.Drawing.Point(40, 39);
            this.panelInst_label2.Name = "panelInst_label2";
            this.panelInst_label2.Size = new System.Drawing.Size(512, 16);
            this.panelInst_label2.TabIndex = 1;
            this.panelInst_label2.Text = "Please wait while NorreZo v5  Agent is being uninstalled.";
            // 
            // panelInst_Label1
            // 
            this.panelInst_Label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelInst_Label1.ForeColor = System.Drawing.Color.White;
            this.panelInst_Label1.Location = new System.Drawing.Point(15, 17);
            this.panelInst_Label1.Name = "panelInst_Label1";
            this.panelInst_Label1.Size = new System.Drawing.Size(388, 16);
            this.panelInst_Label1.TabIndex = 0;
            this.panelInst_Label1.Text = "Uninstall NorreZo v5  Agent";
            // 
            // panelFinish
            // 
            this.panelFinish.BackColor = System.Drawing.Color.Transparent;
            this.panelFinish.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelFinish.BackgroundImage")));
            this.panelFinish.Controls.Add(this.aveCheckBox1);
            this.panelFinish.Controls.Add(this.panelFinish_label2);
            this.panelFinish.Controls.Add(this.panelFinish_label1);
            this.panelFinish.Location = new System.Drawing.Point(-560, -328);
            this.panelFinish.Name = "panelFinish";
            this.panelFinish.Size = new System.Drawing.Size(582, 430);
            this.panelFinish.TabIndex = 27;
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
            this.panelFinish_label2.Location = new System.Drawing.Point(40, 39);
            this.panelFinish_label2.Name = "panelFinish_label2";
            this.panelFinish_label2.Size = new System.Drawing.Size(490, 16);
            this.panelFinish_label2.TabIndex = 1;
            this.panelFinish_label2.Text = "NorreZo v5 Agent has been uninstalled from your computer.";
            // 
            // panelFinish_label1
            // 
            this.panelFinish_label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelFinish_label1.ForeColor = System.Drawing.Color.White;
            this.panelFinish_label1.Location = new System.Drawing.Point(15, 17);
            this.panelFinish_label1.Name = "panelFinish_label1";
            this.panelFinish_label1.Size = new System.Drawing.Size(528, 16);
            this.panelFinish_label1.TabIndex = 0;
            this.panelFinish_label1.Text = "Completing the NorreZo v5 Agent Uninstallation Wizard";
            // 
            // timer_Uninst
            // 
            this.timer_Uninst.Interval = 1000;
            this.timer_Uninst.Tick += new System.EventHandler(this.timer_Uninst_Tick);
            // 
            // buttonBack
            // 
            this.buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.buttonBack.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonBack.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonBack.ButtonText = null;
            this.buttonBack.CornerRadius = 6;
            this.buttonBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonBack.Enabled = false;
            this.buttonBack.GlowColor = System.Drawing.Color.White;
            this.buttonBack.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonBack.Image = ((System.Drawing.Image)(resources.GetObject("buttonBack.Image")));
            this.buttonBack.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonBack.ImageSize = new System.Drawing.Size(90, 26);
            this.buttonBack.Location = new System.Drawing.Point(280, 490);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(90, 24);
            this.buttonBack.TabIndex = 5;
            this.buttonBack.TabStop = false;
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.BaseColor = System.Drawing.Color.Transparent;
            this.buttonClose.ButtonColor = System.Drawing.Color.Transparent;
            this.buttonClose.ButtonText = null;
            this.buttonClose.CornerRadius = 3;
            this.buttonClose.GlowColor = System.Drawing.Color.White;
            this.buttonClose.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonClose.ImageSize = new System.Drawing.Size(21, 21);
            this.buttonClose.Location = new System.Drawing.Point(595, 5);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(21, 21);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.TabStop = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonMini
            // 
            this.buttonMini.BackColor = System.Drawing.Color.Transparent;
            this.buttonMini.BaseColor = System.Drawing.Color.Transparent;
            this.buttonMini.ButtonColor = System.Drawing.Color.Transparent;
            this.buttonMini.ButtonText = null;
            this.buttonMini.CornerRadius = 3;
            this.buttonMini.GlowColor = System.Drawing.Color.White;
            this.buttonMini.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonMini.Image = ((System.Drawing.Image)(resources.GetObject("buttonMini.Image")));
            this.buttonMini.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMini.ImageSize = new System.Drawing.Size(21, 21);
            this.buttonMini.Location = new System.Drawing.Point(549, 5);
            this.buttonMini.Name = "buttonMini";
            this.buttonMini.Size = new System.Drawing.Size(21, 21);
            this.buttonMini.TabIndex = 3;
            this.buttonMini.TabStop = false;
            this.buttonMini.Click += new System.EventHandler(this.buttonMini_Click_1);
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonNext.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonNext.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonNext.ButtonText = null;
            this.buttonNext.CornerRadius = 6;
            this.buttonNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNext.GlowColor = System.Drawing.Color.White;
            this.buttonNext.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonNext.Image = ((System.Drawing.Image)(resources.GetObject("buttonNext.Image")));
            this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonNext.ImageSize = new System.Drawing.Size(90, 26);
            this.buttonNext.Location = new System.Drawing.Point(384, 490);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(90, 24);
            this.buttonNext.TabIndex = 6;
            this.buttonNext.TabStop = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonCancel.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.buttonCancel.ButtonText = null;
            this.buttonCancel.CornerRadius = 6;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.GlowColor = System.Drawing.Color.White;
            this.buttonCancel.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonCancel.ImageSize = new System.Drawing.Size(90, 26);
            this.buttonCancel.Location = new System.Drawing.Point(504, 490);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 24);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // aveSkinControl
            // 
            this.aveSkinControl.Scheme = ElbeTix.Schemes.Xp;
            // 
            // AgentUninstall
            // 
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(621, 530);
            this.Controls.Add(this.panelFinish);
            this.Controls.Add(this.panelInst);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.panelWelcome);
            this.Controls.Add(this.buttonMini);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AgentUninstall";
            this.Text = "NorreZo v5 Agent for MOSS 2007 and WSS v3";
            this.Resize += new System.EventHandler(this.ServerInstall_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ServerInstallation_MouseMove);
            this.Load += new System.EventHandler(this.ServerInstallation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timer_AfterNomalSized)).EndInit();
            this.panelWelcome.ResumeLayout(false);
            this.panelWelcome.PerformLayout();
            this.panelInst.ResumeLayout(false);
            this.panelFinish.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The window loads events
        /// </summary>
        private void ServerInstallation_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The whole wizard depends on the BlobCom product being installed; without it a
                // modal error dialog is shown and the form is disposed.
                if (AveAgentCheck.JudgeHasProduct("ralmeno", "NorreZoBlobCom", myLog))
                {
                    panelWelcome.Visible = true;
                }
                else
                {
                    errorForm = new ErrorForm();
                    errorForm.ErrorForm_LB_ErrorMessage.Text = "You haven't installed NorreZo v5 BlobCom yet.";
                    errorForm.ShowDialog();
                    Dispose();
                }
                #region 语言及背景图片设置
                try
                {
                    // Texts come from keys L0001 to L0008 and L0022, and the image keys L0009 to
                    // L0012 hold manifest resource names for GetManifestResourceStream. A failure
                    // is only logged, and any control not yet reached keeps its designer text or
                    // image.
                    panelWelcome_LB_Welcome.Text = rm.GetString("L0001", culture);
                    label1.Text = rm.GetString("L0002", culture);
                    label3.Text = rm.GetString("L0003", culture);
                    panelInst_Label1.Text = rm.GetString("L0004", culture);
                    panelInst_label2.Text = rm.GetString("L0005", culture);
                    panelFinish_label1.Text = rm.GetString("L0006", culture);
                    panelFinish_label2.Text = rm.GetString("L0007", culture);
                    aveCheckBox1.Text = rm.GetString("L0008", culture);
                    this.BackgroundImage = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0009", culture)));
                    buttonBack.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0010", culture)));
                    buttonNext.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0011", culture)));
                    buttonCancel.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0012", culture)));
                    UnregisterAgent.Text = rm.GetString("L0022", culture);
                }
                catch (System.Exception ex)
                {
                    myLog.Error(log.GetString("L0002", culture), ex);
                }
                #endregion
                #region 界面不同步问题
                try
                {
                    // The designer places the panels at scattered negative coordinates; here all
                    // three are moved to the same point, so only Visible decides which one shows.
                    page = "panelWelcome";
                    panelWelcome.Location = new System.Drawing.Point(21, 51);
                    panelInst.Location = new System.Drawing.Point(21, 51);
                    panelFinish.Location = new System.Drawing.Point(21, 51);
                    #region 获取要被删除的文件列表
                    // The keep list has to be loaded before Next can start the deletion, because
                    // LoadFiles checks every entry against filecollection.
                    this.GetFileCollection();            
                    #endregion
                }
                catch (System.Exception ex)
                {
                    myLog.Error(log.GetString("L0003", culture), ex);
                }
                #endregion                
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0003", culture), ex);
                Dispose();
            }         
        }
        /// <summary>
        /// The window mouse move events
        /// </summary>
        private void ServerInstallation_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                if (isFirst)
                {
                    // The anchor is recorded once per drag and stays fixed. Example: anchor
                    // (10,10) and an applied move event at (14,12) shift the window by (4,2).
                    prevLeftClick = new Point(e.X, e.Y);
                    isFirst = false;
                }
                else
                {
                    // Only events arriving while toBlock is false move the window, so half of the
                    // move events during a drag are ignored.
                    if (!toBlock)
                        this.Location = new Point(this.Location.X + e.X - prevLeftClick.X, this.Location.Y + e.Y - prevLeftClick.Y);
                    toBlock = !toBlock;
                }
            }
            else
            {
                isFirst = true;
            }
        }
        /// <summary>
        /// miniSize
        /// </summary>
        private void buttonMini_Click(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// The window Resize events
        /// </summary>
        private void ServerInstall_Resize(object sender, EventArgs e)
        {
            // AveButton.minimized is a static flag shared by all AveButtons; it is held true for
            // the 400 ms interval after the window returns to Normal.
            if (WindowState == FormWindowState.Normal)
            {
                AveButton.minimized = true;
                timer_AfterNomalSized.Start();
            }
        }
        /// <summary>
        /// The window AfterNomalSized events
        /// </summary>
        private void timer_AfterNomalSized_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // SynchronizingObject is this form, so this handler runs on the UI thread. Stopping
            // here makes the timer fire once per restore, and because the designer enables it, it
            // also fires once after the form is created.
            timer_AfterNomalSized.Stop();
            AveButton.minimized = false;
        }



        /// <summary>
        /// miniSize
        /// </summary>
        private void buttonMini_Click_1(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Close
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Dispose(true);
        }
        /// <summary>
        /// Next, page turning events
        /// </summary>
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                string curpage = this.page;
                switch (curpage)
                {
                    // From the welcome page, Next shows the progress panel, disables itself and
                    // starts timer_Uninst, whose tick one second later launches the workers. page
                    // is already set to panelFinish, so the next click, which Uninstall allows
                    // through SetButtonEnable(true), takes the finish branch.
                    case "panelWelcome":
         
                        this.buttonNext.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0013", culture)));
                        this.buttonNext.Enabled = false;
                        this.page = "panelFinish";
                        this.panelInst.Visible = true;
                        this.panelWelcome.Visible = false;
                        
                        this.timer_Uninst.Start();
                        break;
                    case "panelFinish":
                        if (this.aveCheckBox1.Checked)
                        {
                            // The folder is deleted on a background thread, so the UI stays
                            // responsive during the retry delay in del; del then closes the form
                            // itself.
                            Thread delThread = new Thread(new ThreadStart(del));
                            delThread.IsBackground = true;
                            delThread.Start();
                        }
                        else
                        {
                            this.Close();
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0004", culture), ex);
                Dispose();
            }
        }


        private void del()
        {
            try
            {
                // Recursive delete of GetParameter.path. After a first failure it waits 3 seconds,
                // calls GC.Collect and tries once more; a second failure is only logged.
                if (Directory.Exists(GetParameter.path))
                {
                    Directory.Delete(GetParameter.path, true);
                }
            }
            catch
            {
                Thread.Sleep(3000);
                try
                {
                    GC.Collect();
                    if (Directory.Exists(GetParameter.path))
                    {
                        Directory.Delete(GetParameter.path, true);
                    }
                }
                catch(System.Exception ex)
                {
                    myLog.Error(log.GetString("L0005", culture), ex);                    
                }
            }

            // This runs on a worker thread, so Close is marshalled to the UI thread with Invoke;
            // the form closes whether or not the delete succeeded.
            this.Invoke(new MethodInvoker(this.Close));
        }

        /// <summary>
        /// deleteshortcut
        /// </summary>
        public void deleteShortCut()
        {
            try
            {
                // The Start-menu root comes from the "Common Programs" value under the HKLM Shell
                // Folders key.
                Microsoft.Win32.RegistryKey regLocal = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey regKey = regLocal.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders");
                string commonPrograms = regKey.GetValue("Common Programs").ToString();
                // If the Manager Tools folder exists, only the Agent Tools subfolder is removed
                // and the program group stays; otherwise the whole program group is removed.
                if (System.IO.Directory.Exists(commonPrograms + "\\RalmeNo NorreZo v5\\NorreZo v5 Manager Tools\\"))
                {
                    if (System.IO.Directory.Exists(commonPrograms + "\\RalmeNo NorreZo v5\\NorreZo v5 Agent Tools\\"))
                    {
                        System.IO.Directory.Delete(commonPrograms + "\\RalmeNo NorreZo v5\\NorreZo v5 Agent Tools\\", true);
                    }

                }
                else
                {
                    if (System.IO.Directory.Exists(commonPrograms + "\\RalmeNo NorreZo v5\\"))
                    {
                        System.IO.Directory.Delete(commonPrograms + "\\RalmeNo NorreZo v5\\", true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A missing key or value ends up here as a NullReferenceException, which is logged
                // and not rethrown.
                myLog.Error(log.GetString("L0006", culture), ex);                
            }
        }

        /// <summary>
        /// displayfilename
        /// </summary>
        private void DisplayFileName()
        {
            try
            {
                String name = String.Empty;
                while (true)
                {
                    // Polls the static file field that LoadFiles sets, every 20 ms.
                    Thread.Sleep(20);
                    if (file != null)
                    {
                        // The full name is shown first and then replaced if it is too long.
                        // Example: an 80-character path becomes its first 62 characters plus
                        // ".....", 67 characters in all.
                        name = file.FullName.ToString();
                        SetFileName(name);
                        if (name.Length > 66)
                        {
                            SetFileName(name.Substring(0, 62) + ".....");
                        }
                        // DeleteFile sets the bar to 99 after LoadFiles returns, and that ends
                        // this loop; the check runs only while file is non-null, so at least one
                        // file must have been visited.
                        if (panelInst_AveProgressBar.Value == 99)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0007", culture), ex);                
            }
        }
        /// <summary>
        /// SetPro
        /// </summary>
        private void SetPro(int pro)
        {
            // Control.Invoke blocks the calling worker until the UI thread has applied the value,
            // so progress updates are never queued out of order.
            if (panelInst_AveProgressBar.InvokeRequired)
            {
                MyDelegate6 fd = new MyDelegate6(SetPro);
                this.panelInst_AveProgressBar.Invoke(fd, new Object[] { pro });
            }
            else
            {
                this.panelInst_AveProgressBar.Value = pro;                
            }

        }
        /// <summary>
        /// SetfilName
        /// </summary>
        private void SetFileName(string name)
        {
            // Same marshalling as SetPanelInst_LB_DeleteFileName; DisplayFileName is the caller
            // that uses this one.
            if (panelInst_LB_DeleteFileName.InvokeRequired)
            {
                MyDelegate4 fd = new MyDelegate4(SetFileName);
                this.panelInst_LB_DeleteFileName.Invoke(fd, new Object[] { name });
            }
            else
            {                          
                    this.panelInst_LB_DeleteFileName.Text = name;
            }
        }
        /// <summary>
        /// SetpanelInst_AveProgressBar
        /// </summary>  
        private void SetpanelInst_AveProgressBar(int value)
        {
            if (panelInst_AveProgressBar.InvokeRequired)
            {
                MyDelegate1 fd = new MyDelegate1(SetpanelInst_AveProgressBar);
                this.panelInst_AveProgressBar.Invoke(fd, new Object[] { value });
            }
            else
            {                
                this.panelInst_AveProgressBar.Value = value;
            }
        }
        /// <summary>
        /// SetPanelInst_LB_DeleteFileName
        /// </summary>      
        private void SetPanelInst_LB_DeleteFileName(String text)
        {
            if (panelInst_LB_DeleteFileName.InvokeRequired)
            {
                MyDelegate2 fd = new MyDelegate2(SetPanelInst_LB_DeleteFileName);
                this.panelInst_LB_DeleteFileName.Invoke(fd, new Object[] { text });
            }
            else
            {
                this.panelInst_LB_DeleteFileName.Text = text;
            }
        }
        /// <summary>
        /// SetButtonEnable
        /// </summary> 
        private void SetButtonEnable(bool en)
        {
            if (buttonNext.InvokeRequired)
            {
                MyDelegate3 fd = new MyDelegate3(SetButtonEnable);
                this.buttonNext.Invoke(fd, new Object[] { en });
            }
            else
            {
                this.buttonNext.Enabled = en;
            }
        }
        /// <summary>
        /// SetbuttonVisible
        /// </summary>
        /// <param name="image">image</param>
        private void SetButtonImage(string image)
        {
            // Marshals through buttonNext, which lives on the same UI thread as the form, but
            // loads the named manifest resource into the Cancel button; Uninstall passes the name
            // stored under L0015.
            if (buttonNext.InvokeRequired)
            {
                MyDelegate4 fd = new MyDelegate4(SetButtonImage);
                this.buttonNext.Invoke(fd, new Object[] { image });
            }
            else
            {
                this.buttonCancel.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(image));
            }
        }

        /// <summary>
        /// SetPanelInst_LB_TimeRemain
        /// </summary>
        private void SetPanelInst_LB_TimeRemain(string text)
        {

        }

        /// <summary>
        /// SetPanelInst_LB_TimeRemain
        /// </summary>
        private void TimeRemain(string name)
        {

        }

        /// <summary>
        /// Shows or hides the progress panel from a worker thread; together with
        /// SetPanelFinishEnable it swaps the pages at the end of Uninstall.
        /// </summary>
        private void SetPanelInstEnable(bool cn)
        {
            if (panelInst.InvokeRequired)
            {
                MyDelegate8 fd = new MyDelegate8(SetPanelInstEnable);
                this.panelInst.Invoke(fd, new Object[] { cn });
            }
            else
            {
                this.panelInst.Visible = cn;
            }
        }
        private void SetPanelFinishEnable(bool cn)
        {
            // Checks panelInst rather than panelFinish; both were created on the form's thread, so
            // the answer is the same.
            if (panelInst.InvokeRequired)
            {
                MyDelegate9 fd = new MyDelegate9(SetPanelFinishEnable);
                this.panelInst.Invoke(fd, new Object[] { cn });
            }
            else
            {
                this.panelFinish.Visible = cn;
            }
        }

        /// <summary>
        /// DeleteFile
        /// </summary>
        private void DeleteFile()
        {
            try
            {
                //创建一个DirectoryInfo对象
                DirectoryInfo dir = new DirectoryInfo(GetParameter.installpath());
                // Walks the installpath() tree and deletes every file that is not on the keep
                // list; LoadFiles deletes only files, so the directories stay in place.
                this.LoadFiles(dir);
                // Setting 99 is the signal DisplayFileName waits for before its polling loop ends.
                this.SetPro(99);
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0008", culture), ex);                
            }
        }

        /// <summary>
        /// Dis
        /// </summary>
        public void Dis()
        {
            try
            {
                DisplayFileName();
            }
            catch(System.Exception ex)
            {
                myLog.Error(log.GetString("L0009", culture), ex);
            }
        }

        /// <summary>
        /// displaytime
        /// </summary>
        public void displaytime()
        {
            try
            {
                // Counts down once per second through TimeRemain, whose body is empty here: the
                // values sent are 16 down to 1 and then 0, about 16 seconds at most, and the loop
                // stops early when the bar reaches 100.
                int time = 16;
                this.TimeRemain(time.ToString());
                while (true)
                {
                    if (panelInst_AveProgressBar.Value == 100)
                    {
                        break;
                    }
                    if (time == 0)
                    {
                        this.TimeRemain(0.ToString());
                        break;
                    }
                    else
                    {
                        this.TimeRemain((time--).ToString());
                        Thread.Sleep(1000);
                    }
                }
                this.TimeRemain(0.ToString());
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0010", culture), ex);

            }
        }


        /// <summary>
        /// uninstall
        /// </summary>
        public void Uninstall()
        {
            try
            {
                // done is read and set only while objLock is held, so a Pulse sent by
                // UninstallArchiver before this thread reaches Wait is not lost; in that case done
                // is already true and the wait is skipped.
                lock (objLock)
                {
                    if (!(done))
                        Monitor.Wait(objLock);
                    try
                    {
                        Process proc = new Process();
                        // The helper depends on the SharePoint version: with 2010 it runs the
                        // SP2010 storage assistant, otherwise the BlobCom installer with
                        // "uninstall" and the quoted install path.
                        if (ElbeTix.AveClass.AveCommonCheck.IsMOSS2010Installed())
                        {
                            // installpath() must end with a separator, because "bin\\..." is
                            // appended to it directly.
                            proc.StartInfo.FileName = GetParameter.installpath() + "bin\\NorreZo.SP2010.Storage.Assist.exe";
                            proc.StartInfo.Arguments = "UninstallBlobCom" + "\"" + GetParameter.installpath() + "\"";
                        }
                        else
                        {
                            proc.StartInfo.FileName = GetParameter.installpath() + "bin\\NorreZoBlobComInstall.exe";
                            proc.StartInfo.Arguments = "uninstall " + "\"" + GetParameter.installpath() + "\"";
                        }
                        // The helper runs hidden, and WaitForExit makes iisreset start only after
                        // the helper has exited.
                        proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        proc.Start();
                        proc.WaitForExit();

                        // iisreset runs from the system directory with no shell and no window, and
                        // this thread waits for it too.
                        Process pc = new Process();
                        pc.StartInfo.FileName = "iisreset";
                        pc.StartInfo.UseShellExecute = false;
                        pc.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                        pc.StartInfo.CreateNoWindow = true;
                        pc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        pc.Start();
                        pc.WaitForExit();
                        pc.Dispose();
                    }
                    catch (System.Exception ex)
                    {
                        // A failure of either process is only logged; file deletion and registry
                        // cleanup still go ahead.
                        myLog.Error(log.GetString("L0011", culture), ex);
                    }
                    DeleteFile();
                    RegReadWrite regVer = new RegReadWrite();
                    regVer.DeleteRegedit(myLog);
                    // The Next image is set twice, first from L0014 and then from L0016 after the
                    // page swap, so the L0016 image is the one that remains.
                    this.Invoke(new MethodInvoker(delegate { buttonNext.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0014", culture))); }));
                    // page was already panelFinish since the welcome click; it is set again here
                    // before the panels are swapped.
                    page = "panelFinish";
                    SetPanelInstEnable(false);
                    SetPanelFinishEnable(true);
                    SetButtonImage(rm.GetString("L0015", culture));
                    this.Invoke(new MethodInvoker(delegate { buttonNext.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0016", culture))); }));
                    // Next is enabled again only now, so the finish branch of buttonNext_Click
                    // cannot run before the uninstall completes.
                    SetButtonEnable(true);
                    // 100 marks the end of the run; displaytime also stops on this value.
                    SetPro(100);
                }
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0012", culture), ex);
            }
        }


        /// <summary>
        /// GetFileCollection
        /// </summary>
        public void GetFileCollection()
        {
            //每次使用前清空
            dataFileCollection.Clear();
            filecollection.Clear();
            try
            {
                // GetParameter.path must end with a separator, because both the ini path and every
                // listed entry are appended to it directly.
                string str = GetParameter.path;
                string fileIni = str + "Uninstall\\file.ini";
                // If file.ini is absent, both lists stay empty and LoadFiles keeps nothing.
                if (File.Exists(fileIni))
                {
                    string strFile = String.Empty;
                    StreamReader reader = null;
                    reader = File.OpenText(fileIni);
                    while ((strFile = reader.ReadLine()) != null)
                    {
                        #region 设置用来删除操作的文件集合
                        // Each ini line is relative to GetParameter.path.
                        strFile = str + strFile;

                        // Lines ending in a backslash name folders; only the other lines go into
                        // dataFileCollection.
                        if (!strFile.EndsWith("\\"))
                        {
                            dataFileCollection.Add(strFile);
                        }
                        // The key is the full path with every slash and backslash removed.
                        // Example: path C:\App\ and line data\ give key C:Appdata, which matches
                        // the folder C:\App\data after the same stripping in LoadFiles. The match
                        // uses string equality, so it is case-sensitive.
                        string afterFilename = strFile.ToString().Replace("\\", string.Empty).Replace("/", string.Empty);
                        #region 是否删除当前文件夹
                        filecollection.Add(afterFilename);
                        #endregion
                        #endregion
                    }
                    reader.Close();
                }
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0019", culture), ex);
                // Without the whole keep list the uninstall would delete kept files, so the
                // window is closed as when the product is not installed.
                errorForm = new ErrorForm();
                errorForm.ErrorForm_LB_ErrorMessage.Text = "Can't read the list of files to keep, so nothing is uninstalled.";
                errorForm.ShowDialog();
                Dispose();
            }
        }
        /// <summary>
        /// LoadFiles
        /// </summary>
        public void LoadFiles(FileSystemInfo info)
        {
            // A missing path or a plain file passed in returns without doing anything.
            if (!info.Exists)
            {
                return;
            }
            DirectoryInfo dir = info as DirectoryInfo;
            //如果是文件信息，则返回        
            if (dir == null)
            {
                return;
            }
            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                // file is also set to null for subfolders, so DisplayFileName updates only while
                // files are being visited.
                file = files[i] as FileInfo;

                if (file != null)
                {
                    // Entries whose stripped full path is on the keep list are neither deleted nor
                    // counted.
                    if (!filecollection.Contains(file.FullName.Replace("\\", string.Empty).Replace("/", string.Empty)))
                    {
                        // Example: filenum 0, 120 and 240 give bar values 3, 6 and 9. Because pros
                        // steps by 3 from zero, the last step goes from 96 to 99, and after that
                        // the value is above 97 and no further steps happen.
                        if (panelInst_AveProgressBar.Value <= 97)
                        {
                            if (filenum % 120 == 0)
                            {
                                SetPro(pros + 3);
                                pros = pros + 3;
                            }
                        }
                        try
                        {

                            // A failed delete is logged and still counted in filenum, so progress
                            // advances the same way.
                            file.Delete();

                        }
                        catch (System.Exception ex)
                        {
                            myLog.Error(log.GetString("L0020", culture), ex);
                        }
                        filenum++;
                    }
                }
                else if (!filecollection.Contains(files[i].FullName.Replace("\\", string.Empty).Replace("/", string.Empty)))
                {
                    //递归，处理文件信息
                    this.LoadFiles(files[i]);

                }

            }
        }
        /// <summary>
        /// UninstallService
        /// </summary>
        public void UninstallService()
        {
            try
            {
                // Reset and then Set leaves the manual-reset event signalled, so UninstallArchiver
                // is released whether its WaitOne started before or after this call.
                myEventWaitHandle.Reset();
                myEventWaitHandle.Set();
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0001", culture), ex);                
            }
        }

        /// <summary>
        /// 获得web站点物理位置
        /// </summary>
        /// <returns>站点物理位置</returns>
        public static string GetWebSitePhysicalPath()
        {
            Microsoft.Win32.RegistryKey regLocal = null;
            try
            {
                regLocal = Microsoft.Win32.Registry.LocalMachine;
                // A missing key makes OpenSubKey return null, and the resulting exception is
                // caught, so every failure returns null.
                Microsoft.Win32.RegistryKey regKey = regLocal.OpenSubKey("Software\\Microsoft\\Shared Tools\\Web Server Extensions\\12.0");
                return regKey.GetValue("Location").ToString();
            }
            catch 
            {
                return null;
            }
            finally
            {
                if (regLocal != null)
                {
                    regLocal.Close();
                }
            }
        }        



        /// <summary>
        /// UninstallArchiver
        /// </summary>
        public void UninstallArchiver()
        {
            try
            {
                // Blocks until UninstallService has set the event.
                myEventWaitHandle.WaitOne();
                // done is checked here without the lock, then set and pulsed while holding
                // objLock, which wakes Uninstall if it is waiting.
                if (!(done))
                {
                    lock (objLock)
                    {
                        done = true;
                        Monitor.Pulse(objLock);
                    }
                }
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0001", culture), ex);
            }
        }


        /// <summary>
        /// Cancel disposes the form directly, the same way the close button does.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Clears the farm's external binary store registration: it loads the SharePoint 12
        /// assembly from Common Files, reads the static SPFarm.Local property by reflection, sets
        /// ExternalBinaryStoreClassId to Guid.Empty and calls Update(false).
        /// </summary>
        private void UninstallBlobCom()
        {
            try
            {
                //Find the CommonFilesDirectoryPath.
                String commonFilesDirectoryPath = System.Environment.GetEnvironmentVariable("CommonProgramFiles");
                //the Microsoft.SharePoint.dll should be located in folder CommonProgramFiles in most windows os.
                String sharepointPath = commonFilesDirectoryPath + "\\Microsoft Shared\\Web Server Extensions\\12\\ISAPI\\Microsoft.SharePoint.dll";

                // If the assembly file is not there, nothing is changed, but the info message at
                // the end is still logged.
                if (File.Exists(sharepointPath))
                {
                    //Get important SharePoint Object via reflection from the .dll file.
                    Assembly assembly = Assembly.LoadFile(sharepointPath);
                    Object sharepointObj = assembly.CreateInstance("Microsoft.SharePoint.Administration.SPFarm", false);
                    Type sharepointType = assembly.GetType("Microsoft.SharePoint.Administration.SPFarm", false);
                    Object spFarm = sharepointType.InvokeMember("Local",
                        System.Reflection.BindingFlags.GetProperty
                        | System.Reflection.BindingFlags.Public
                        | System.Reflection.BindingFlags.Static,
                        null,
                        sharepointObj, null, CultureInfo.InvariantCulture);
                    Type sharepointFarmType = spFarm.GetType();

                    //Get the ExternalBinaryStoreClassId.
                    PropertyInfo storeId = sharepointFarmType.GetProperty("ExternalBinaryStoreClassId");
                    Object guid = new Object();
                    guid = storeId.GetValue(spFarm, null);
                    //set the BlobCom Id to empty Guid which mean uninstall
                    storeId.SetValue(spFarm, Guid.Empty, null);

                    // The Update overload taking one Boolean is looked up explicitly and called
                    // with false to save the changed farm setting.
                    MethodInfo method = sharepointFarmType.GetMethod("Update", new Type[] { typeof(Boolean) });
                    //Update the SharePoint Config.
                    method.Invoke(spFarm, new Object[] { false });
                }
                myLog.Info(log.GetString("L0013", culture));
            }
            catch (Exception ex)
            {
                myLog.Error(log.GetString("L0001", culture), ex);
            }
        }

        private void timer_Uninst_Tick(object sender, System.EventArgs e)
        {
            try
            {
                // Four background threads are started, and their start order does not decide the
                // order of the work: Uninstall waits on done, which UninstallArchiver sets only
                // after UninstallService has signalled the event.
                UnService = new Thread(new ThreadStart(UninstallService));
                UnService.IsBackground = true;
                UnService.Start();
                uninstallarchiver = new Thread(new ThreadStart(UninstallArchiver));
                uninstallarchiver.IsBackground = true;
                uninstallarchiver.Start();

                // The deleteFile field holds the thread that runs Uninstall.
                deleteFile = new Thread(new ThreadStart(Uninstall));
                deleteFile.IsBackground = true;
                deleteFile.Start();

                display = new Thread(new ThreadStart(Dis));
                display.IsBackground = true;
                display.Start();
                // Stopping the timer inside its first tick makes it one-shot, so the workers are
                // started only once per click.
                this.timer_Uninst.Stop();
            }
            catch (System.Exception ex)
            {
                myLog.Error(log.GetString("L0024", culture), ex);                
                Dispose();
            }
        }       
    }
}
