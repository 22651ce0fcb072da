/*
 * A borderless, skinned wizard form that removes chosen server services and their files, or hands
 * a copied setup package to a new process for modify and repair. Load reads saved service flags
 * from an XML parameter document and uses the constructor's state string to pick the first page;
 * the page string then drives what Next and Back do. Checkbox handlers turn the user's choices
 * into static flags. On the service page, Next starts a one-shot timer that launches two
 * background threads. UninstallService calls GetParameter.UnInstallService for each chosen
 * service, ends processes, notifies the control host and clears the XML flags, then sets a shared
 * wait handle. Uninstall waits on that handle before it deletes files, shortcuts and registry data
 * and then shows the finish page, changing controls only through setters that marshal onto the UI
 * thread.
 */
extern alias BlobCom;
namespace ServerUninstall
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Management;
	using System.Resources;
	using System.ServiceProcess;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml;
	using System.Timers;
	using System.Security.AccessControl;
	using System.DirectoryServices;
	using ElbeTix;
	using BitmapRegion = BlobCom::ElbeTix.BitmapRegion;

	/// <summary>
	/// Static fields are shared by the UI thread and both worker threads. The choice flags are
	/// written on the UI thread before the timer starts the workers, and only read by the workers
	/// after that. filenum and pros are changed only on the file-deleting thread.
	/// </summary>
	public class ServerInstallation : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays null, so every rm and log lookup uses the thread's current UI culture.
		/// </summary>
		public static System.Globalization.CultureInfo culture = null;
		/// <summary>
		/// A single logger for the class, keyed by this type through reflection on the field
		/// initializer's declaring type.
		/// </summary>
		public static EventLogger mylog =
			EventLogger.GetInstance(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Created unsignalled and manual-reset. The Uninstall thread blocks on it until
		/// UninstallService calls Set on its success path or its failure path. Because the handle
		/// starts unsignalled, it does not matter which of the two threads the timer starts first.
		/// </summary>
		public static EventWaitHandle myEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
		/// <summary>
		/// Holds the UI strings and the names of the embedded images. The constructor loads it from
		/// the Japanese or the English resource set.
		/// </summary>
		public static ResourceManager rm = null;
		/// <summary>
		/// Holds only the text of log messages; every catch block in this form reads its message
		/// from here.
		/// </summary>
		public static ResourceManager log = null;
		/// <summary>
		/// Folder that should contain the setup package. Modify and Repair run only when this is
		/// non-empty after the path dialog closes, and both build the package path from it.
		/// </summary>
		public static string InstallSource = "";
		/// <summary>
		/// Count of files deleted so far by LoadFiles; the progress bar is bumped each time it is a
		/// multiple of 120.
		/// </summary>
		public int filenum;
		/// <summary>
		/// Progress value that LoadFiles has reached so far. It is kept apart from the bar's Value
		/// and grows by 3 at each bump.
		/// </summary>
		public int pros;
		private ErrorForm errorForm;
		public static System.Xml.XmlElement root = null;
		public static string NorreZoDBServer = "";
		public static System.Xml.XmlElement Parameter = null;
		public int labelState = 0;
		/// <summary>
		/// Read in a loop by DisplayFileName, which shows the file's full path while it is
		/// non-null.
		/// </summary>
		public static FileInfo file = null;
		/// <summary>
		/// Set to the install path by UninstallService before each properties file is checked.
		/// </summary>
		public static string paths = "";
		/// <summary>
		/// Captured once, when the type is initialised, so UninstallService matches against the
		/// services that existed at that moment, not at uninstall time.
		/// </summary>
		public static ServiceController[] aveServiceArray = ServiceController.GetServices();
		public static string oldstring = "";
		public static bool ok = false, cancel = false;
		/// <summary>
		/// The choice flags below record which services the user wants removed. InstalledService
		/// and the checkbox handlers set them; UninstallService, LoadFiles and SaveServiceDocument
		/// read them.
		/// </summary>
		public static bool JobServiceChoose = false;
		public static bool WebServiceChoose = false;
		public static bool MediaServiceChoose = false;
		public static bool SearchServiceChoose = false;
		public static bool AuditServiceChoose = false;
		public static bool ReportServiceChoose = false;
		public static bool DataBaseServiceChoose = false;
		/// <summary>
		/// Worker threads: UnService runs UninstallService and deleteFile runs Uninstall. Both are
		/// started by timer_Uninst_Tick as background threads, so they do not keep the process
		/// alive after the window goes away.
		/// </summary>
		private Thread deleteFile, display, pro, UnService;
		public static bool canclose = false;
		public static long cabSize = 0;
		/// <summary>
		/// Full paths from file.ini that do not end in a backslash, so file entries only.
		/// </summary>
		private ArrayList dataFileCollection = new ArrayList();
		/// <summary>
		/// Keys built from file.ini entries by prefixing the install path and stripping every
		/// backslash and slash. LoadFiles skips any file or folder whose stripped path is in this
		/// list.
		/// </summary>
		public ArrayList filecollection = new ArrayList();
		private System.Windows.Forms.Panel panelFinish;
		private System.Windows.Forms.Label panelFinish_label1;
		private System.Windows.Forms.Label panelFinish_label2;
		private ElbeTix.AveCheckBox aveCheckBox1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Current wizard page. Only the literals panelWelcome, panelChooseUninstallSevice and
		/// panelFinish have meaning, and the same spelling must be used in Load, buttonNext_Click
		/// and buttonBack_Click.
		/// </summary>
		string page = "";
		string location = Assembly.GetExecutingAssembly().Location;
		/// <summary>
		/// Source of every embedded image loaded with GetManifestResourceStream, using a name
		/// looked up in rm.
		/// </summary>
		Assembly assembly = Assembly.GetExecutingAssembly();

		/// <summary>
		/// state selects the first page in Load: empty opens the Modify/Repair/Remove choice, and
		/// "Remove" goes straight to the service list. If setup here throws, the error is logged
		/// and the form disposes itself.
		/// </summary>
		public ServerInstallation(string state)
		{
            // Sets up the logger before the try block, so that a failure below can still be
            // written through mylog.
            mylog.SetLogSize(4096); CheckInstall.SetEventLog("Ralmeno");
			try
			{
				this.state = state;
				// Compared with the exact string "Japanese"; any other language value falls
				// through to the English resources.
				if (Program.Language == "Japanese")
				{
					rm = new ResourceManager("ServerUninstall.MivaRa.Japanese", typeof(Form1).Assembly);
				}
				else
				{
					rm = new ResourceManager("ServerUninstall.MivaRa.English", typeof(Form1).Assembly);
				}
				// Must be loaded before any catch below runs, because every catch looks up its log
				// text through this manager.
				log = new ResourceManager("ServerUninstall.MivaRa.Log", typeof(Form1).Assembly);
				InitializeComponent();
				BitmapRegion.CreateControlRegion(this, true);
			}
			catch (Exception e)
			{
				mylog.Error(log.GetString("L001", culture), e);
				this.Dispose();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Enabled in the designer, so it first fires 400 ms after construction.
		/// SynchronizingObject makes Elapsed run on the UI thread.
		/// </summary>
		private System.Timers.Timer timer_AfterNomalSized;
		private ElbeTix.AveButton buttonMini;
		private ElbeTix.AveButton buttonClose;
		private ElbeTix.AveButton buttonBack;
		private ElbeTix.AveButton buttonNext;
		private ElbeTix.AveButton buttonCancel;
		private ElbeTix.SkinImage aveSkinControl;
		/// <summary>
		/// Ticks every 1000 ms once started. Its tick handler stops it at once, so it is used only
		/// as a one-shot delay.
		/// </summary>
		private System.Windows.Forms.Timer timer_Uninst;
		private System.Windows.Forms.Panel panelInst;
		public System.Windows.Forms.Label panelInst_LB_DeleteFileName;
		private ElbeTix.AveProgressBar panelInst_AveProgressBar;
		private System.Windows.Forms.Label panelInst_label2;
		private System.Windows.Forms.Label panelInst_Label1;
		private System.Windows.Forms.Panel panelChooseUninstallService;
		private ElbeTix.AveCheckBox panelDBServMedia_CB_AuditorServer;
		private ElbeTix.AveCheckBox panelDBServMedia_CB_JobServer;
		private ElbeTix.AveCheckBox panelDBServMedia_CB_MediaServer;
		private ElbeTix.AveCheckBox panelDBServMedia_CB_Server;
		private ElbeTix.AveCheckBox panelDBServMedia_CB_SearchServer;
		private ElbeTix.AveCheckBox aveCheckBox2;
		private ElbeTix.AveCheckBox panelDBServMedia_CB_ReportingServer;
		private ElbeTix.AveCheckBox panelDBServMedia_CB_DatabaseServer;

		#region Windows Form Designer generated code
		/// <summary>
		/// All four page panels are 582 by 430 and hidden, and the designer places them at
		/// scattered positions. Load moves each one to (21, 51), so which page shows depends only
		/// on Visible.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerInstallation));
			this.timer_AfterNomalSized = new System.Timers.Timer();
			this.panelFinish = new System.Windows.Forms.Panel();
			this.aveCheckBox1 = new ElbeTix.AveCheckBox();
			this.panelFinish_label2 = new System.Windows.Forms.Label();
			this.panelFinish_label1 = new System.Windows.Forms.Label();
			this.timer_Uninst = new System.Windows.Forms.Timer(this.components);
			this.panelInst_Label1 = new System.Windows.Forms.Label();
			this.panelInst_label2 = new System.Windows.Forms.Label();
			this.panelInst = new System.Windows.Forms.Panel();
			this.panelInst_LB_DeleteFileName = new System.Windows.Forms.Label();
			this.panelInst_AveProgressBar = new ElbeTix.AveProgressBar();
			this.panelChooseUninstallService = new System.Windows.Forms.Panel();
			this.panelDBServMedia_CB_DatabaseServer = new ElbeTix.AveCheckBox();
			this.panelDBServMedia_CB_ReportingServer = new ElbeTix.AveCheckBox();
			this.aveCheckBox2 = new ElbeTix.AveCheckBox();
			this.panelDBServMedia_CB_SearchServer = new ElbeTix.AveCheckBox();
			this.panelDBServMedia_CB_Server = new ElbeTix.AveCheckBox();
			this.panelDBServMedia_CB_AuditorServer = new ElbeTix.AveCheckBox();
			this.panelDBServMedia_CB_JobServer = new ElbeTix.AveCheckBox();
			this.panelDBServMedia_CB_MediaServer = new ElbeTix.AveCheckBox();
			this.panelWelcome = new System.Windows.Forms.Panel();
			this.lblRemove = new System.Windows.Forms.Label();
			this.lblRepair = new System.Windows.Forms.Label();
			this.lblModify = new System.Windows.Forms.Label();
			this.picRemove = new System.Windows.Forms.PictureBox();
			this.picRepair = new System.Windows.Forms.PictureBox();
			this.picModify = new System.Windows.Forms.PictureBox();
			this.ARBRemove = new ElbeTix.AveRadioButton();
			this.ARBRepair = new ElbeTix.AveRadioButton();
			this.ARBModify = new ElbeTix.AveRadioButton();
			this.buttonBack = new ElbeTix.AveButton();
			this.buttonClose = new ElbeTix.AveButton();
			this.buttonMini = new ElbeTix.AveButton();
			this.buttonNext = new ElbeTix.AveButton();
			this.buttonCancel = new ElbeTix.AveButton();
			this.aveSkinControl = new ElbeTix.SkinImage();
			(
			(
			System.ComponentModel.ISupportInitialize)(this.timer_AfterNomalSized)).BeginInit();
			this.panelFinish.SuspendLayout();
			this.panelInst.SuspendLayout();
			this.panelChooseUninstallService.SuspendLayout();
			this.panelWelcome.SuspendLayout();
			(
			(
			System.ComponentModel.ISupportInitialize)(this.picRemove)).BeginInit();
			(
			(
			System.ComponentModel.ISupportInitialize)(this.picRepair)).BeginInit();
			(
			(
			System.ComponentModel.ISupportInitialize)(this.picModify)).BeginInit();
			this.SuspendLayout();
			this.timer_AfterNomalSized.Enabled = true;
			this.timer_AfterNomalSized.Interval = 400D;
			this.timer_AfterNomalSized.SynchronizingObject = this;
			this.timer_AfterNomalSized.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_AfterNomalSized_Elapsed);
			this.panelFinish.BackColor = System.Drawing.Color.Transparent;
			this.panelFinish.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("panelFinish.BackgroundImage")));
			this.panelFinish.Controls.Add(this.aveCheckBox1);
			this.panelFinish.Controls.Add(this.panelFinish_label2);
			this.panelFinish.Controls.Add(this.panelFinish_label1);
			this.panelFinish.Location = new System.Drawing.Point(-543 , -374);
			this.panelFinish.Name = "panelFinish";
			this.panelFinish.Size = new System.Drawing.Size(582 , 430);
			this.panelFinish.TabIndex = 27;
			this.panelFinish.Visible = false;
			this.aveCheckBox1.BackColor = System.Drawing.Color.Transparent;
			this.aveCheckBox1.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.aveCheckBox1.ForeColor = System.Drawing.Color.White;
			this.aveCheckBox1.Location = new System.Drawing.Point(40 , 376);
			this.aveCheckBox1.Name = "aveCheckBox1";
			this.aveCheckBox1.Size = new System.Drawing.Size(184 , 24);
			this.aveCheckBox1.TabIndex = 3;
			this.aveCheckBox1.Text = "Remove configuration data.";
			this.aveCheckBox1.UseVisualStyleBackColor = false;
			this.panelFinish_label2.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelFinish_label2.ForeColor = System.Drawing.Color.White;
			this.panelFinish_label2.Location = new System.Drawing.Point(40 , 39);
			this.panelFinish_label2.Name = "panelFinish_label2";
			this.panelFinish_label2.Size = new System.Drawing.Size(503 , 16);
			this.panelFinish_label2.TabIndex = 1;
			this.panelFinish_label2.Text = "NorreZo v5 Manager has been uninstalled from your computer.";
			this.panelFinish_label1.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelFinish_label1.ForeColor = System.Drawing.Color.White;
			this.panelFinish_label1.Location = new System.Drawing.Point(15 , 17);
			this.panelFinish_label1.Name = "panelFinish_label1";
			this.panelFinish_label1.Size = new System.Drawing.Size(546 , 16);
			this.panelFinish_label1.TabIndex = 0;
			this.panelFinish_label1.Text = "NorreZo v5 Manager Uninstall Wizard Completed";
			this.timer_Uninst.Interval = 1000;
			this.timer_Uninst.Tick += new System.EventHandler(this.timer_Uninst_Tick);
			this.panelInst_Label1.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelInst_Label1.ForeColor = System.Drawing.Color.White;
			this.panelInst_Label1.Location = new System.Drawing.Point(15 , 17);
			this.panelInst_Label1.Name = "panelInst_Label1";
			this.panelInst_Label1.Size = new System.Drawing.Size(367 , 16);
			this.panelInst_Label1.TabIndex = 0;
			this.panelInst_Label1.Text = "Uninstall NorreZo v5 Manager";
			this.panelInst_label2.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelInst_label2.ForeColor = System.Drawing.Color.White;
			this.panelInst_label2.Location = new System.Drawing.Point(40 , 39);
			this.panelInst_label2.Name = "panelInst_label2";
			this.panelInst_label2.Size = new System.Drawing.Size(499 , 16);
			this.panelInst_label2.TabIndex = 1;
			this.panelInst_label2.Text = "Please wait while NorreZo v5 Manager is being uninstalled.";
			this.panelInst.BackColor = System.Drawing.Color.Transparent;
			this.panelInst.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("panelInst.BackgroundImage")));
			this.panelInst.Controls.Add(this.panelInst_LB_DeleteFileName);
			this.panelInst.Controls.Add(this.panelInst_AveProgressBar);
			this.panelInst.Controls.Add(this.panelInst_label2);
			this.panelInst.Controls.Add(this.panelInst_Label1);
			this.panelInst.Location = new System.Drawing.Point(-523 , -392);
			this.panelInst.Name = "panelInst";
			this.panelInst.Size = new System.Drawing.Size(582 , 430);
			this.panelInst.TabIndex = 18;
			this.panelInst.Visible = false;
			this.panelInst_LB_DeleteFileName.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelInst_LB_DeleteFileName.ForeColor = System.Drawing.Color.White;
			this.panelInst_LB_DeleteFileName.Location = new System.Drawing.Point(64 , 80);
			this.panelInst_LB_DeleteFileName.Name = "panelInst_LB_DeleteFileName";
			this.panelInst_LB_DeleteFileName.Size = new System.Drawing.Size(448 , 22);
			this.panelInst_LB_DeleteFileName.TabIndex = 5;
			this.panelInst_LB_DeleteFileName.Text = "Delete file:";
			this.panelInst_AveProgressBar.BackColor = System.Drawing.Color.Transparent;
			this.panelInst_AveProgressBar.BackgroundColor = System.Drawing.Color.Transparent;
			this.panelInst_AveProgressBar.EndColor = System.Drawing.Color.FromArgb(( (int)(250) ) , ( (int)(126) ) , ( (int)(2) ));
			this.panelInst_AveProgressBar.Location = new System.Drawing.Point(64 , 112);
			this.panelInst_AveProgressBar.Name = "panelInst_AveProgressBar";
			this.panelInst_AveProgressBar.Size = new System.Drawing.Size(448 , 14);
			this.panelInst_AveProgressBar.StartColor = System.Drawing.Color.FromArgb(( (int)(250) ) , ( (int)(126) ) , ( (int)(2) ));
			this.panelInst_AveProgressBar.TabIndex = 2;
			this.panelChooseUninstallService.BackColor = System.Drawing.Color.Transparent;
			this.panelChooseUninstallService.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("panelChooseUninstallService.BackgroundImage")));
			this.panelChooseUninstallService.Controls.Add(this.panelDBServMedia_CB_DatabaseServer);
			this.panelChooseUninstallService.Controls.Add(this.panelDBServMedia_CB_ReportingServer);
			this.panelChooseUninstallService.Controls.Add(this.aveCheckBox2);
			this.panelChooseUninstallService.Controls.Add(this.panelDBServMedia_CB_SearchServer);
			this.panelChooseUninstallService.Controls.Add(this.panelDBServMedia_CB_Server);
			this.panelChooseUninstallService.Controls.Add(this.panelDBServMedia_CB_AuditorServer);
			this.panelChooseUninstallService.Controls.Add(this.panelDBServMedia_CB_JobServer);
			this.panelChooseUninstallService.Controls.Add(this.panelDBServMedia_CB_MediaServer);
			this.panelChooseUninstallService.Location = new System.Drawing.Point(569 , 456);
			this.panelChooseUninstallService.Name = "panelChooseUninstallService";
			this.panelChooseUninstallService.Size = new System.Drawing.Size(582 , 430);
			this.panelChooseUninstallService.TabIndex = 28;
			this.panelChooseUninstallService.Visible = false;
			this.panelDBServMedia_CB_DatabaseServer.BackColor = System.Drawing.Color.Transparent;
			this.panelDBServMedia_CB_DatabaseServer.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelDBServMedia_CB_DatabaseServer.ForeColor = System.Drawing.Color.White;
			this.panelDBServMedia_CB_DatabaseServer.Location = new System.Drawing.Point(83 , 220);
			this.panelDBServMedia_CB_DatabaseServer.Name = "panelDBServMedia_CB_DatabaseServer";
			this.panelDBServMedia_CB_DatabaseServer.Size = new System.Drawing.Size(468 , 24);
			this.panelDBServMedia_CB_DatabaseServer.TabIndex = 22;
			this.panelDBServMedia_CB_DatabaseServer.Text = "Database Service: Manages the application database for high availability mode";
			this.panelDBServMedia_CB_DatabaseServer.UseVisualStyleBackColor = false;
			this.panelDBServMedia_CB_DatabaseServer.Visible = false;
			this.panelDBServMedia_CB_DatabaseServer.CheckedChanged += new System.EventHandler(this.panelDBServMedia_CB_DatabaseServer_CheckedChanged);
			this.panelDBServMedia_CB_ReportingServer.BackColor = System.Drawing.Color.Transparent;
			this.panelDBServMedia_CB_ReportingServer.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelDBServMedia_CB_ReportingServer.ForeColor = System.Drawing.Color.White;
			this.panelDBServMedia_CB_ReportingServer.Location = new System.Drawing.Point(83 , 187);
			this.panelDBServMedia_CB_ReportingServer.Name = "panelDBServMedia_CB_ReportingServer";
			this.panelDBServMedia_CB_ReportingServer.Size = new System.Drawing.Size(451 , 24);
			this.panelDBServMedia_CB_ReportingServer.TabIndex = 20;
			this.panelDBServMedia_CB_ReportingServer.Text = "Reporting Service: Manages all data for the NorreZo Report Center";
			this.panelDBServMedia_CB_ReportingServer.UseVisualStyleBackColor = false;
			this.panelDBServMedia_CB_ReportingServer.CheckedChanged += new System.EventHandler(this.panelDBServMedia_CB_ReportingServer_CheckedChanged);
			this.aveCheckBox2.AutoSize = true;
			this.aveCheckBox2.BackColor = System.Drawing.Color.Transparent;
			this.aveCheckBox2.Location = new System.Drawing.Point(-15 , -15);
			this.aveCheckBox2.Name = "aveCheckBox2";
			this.aveCheckBox2.Size = new System.Drawing.Size(99 , 17);
			this.aveCheckBox2.TabIndex = 19;
			this.aveCheckBox2.Text = "aveCheckBox2";
			this.aveCheckBox2.UseVisualStyleBackColor = true;
			this.panelDBServMedia_CB_SearchServer.BackColor = System.Drawing.Color.Transparent;
			this.panelDBServMedia_CB_SearchServer.Font = new System.Drawing.Font("Arial" , 9F);
			this.panelDBServMedia_CB_SearchServer.ForeColor = System.Drawing.Color.White;
			this.panelDBServMedia_CB_SearchServer.Location = new System.Drawing.Point(83 , 153);
			this.panelDBServMedia_CB_SearchServer.Name = "panelDBServMedia_CB_SearchServer";
			this.panelDBServMedia_CB_SearchServer.Size = new System.Drawing.Size(362 , 28);
			this.panelDBServMedia_CB_SearchServer.TabIndex = 18;
			this.panelDBServMedia_CB_SearchServer.Text = "Search Service: Generates full text index and performs search";
			this.panelDBServMedia_CB_SearchServer.UseVisualStyleBackColor = true;
			this.panelDBServMedia_CB_SearchServer.CheckedChanged += new System.EventHandler(this.panelDBServMedia_CB_SearchServer_CheckedChanged);
			this.panelDBServMedia_CB_Server.BackColor = System.Drawing.Color.Transparent;
			this.panelDBServMedia_CB_Server.Font = new System.Drawing.Font("Arial" , 9F);
			this.panelDBServMedia_CB_Server.ForeColor = System.Drawing.Color.White;
			this.panelDBServMedia_CB_Server.Location = new System.Drawing.Point(83 , 120);
			this.panelDBServMedia_CB_Server.Name = "panelDBServMedia_CB_Server";
			this.panelDBServMedia_CB_Server.Size = new System.Drawing.Size(300 , 30);
			this.panelDBServMedia_CB_Server.TabIndex = 17;
			this.panelDBServMedia_CB_Server.Text = "Web Service: Used to access the NorreZo interface";
			this.panelDBServMedia_CB_Server.UseVisualStyleBackColor = true;
			this.panelDBServMedia_CB_Server.CheckedChanged += new System.EventHandler(this.panelDBServMedia_CB_Server_CheckedChanged_1);
			this.panelDBServMedia_CB_AuditorServer.BackColor = System.Drawing.Color.Transparent;
			this.panelDBServMedia_CB_AuditorServer.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelDBServMedia_CB_AuditorServer.ForeColor = System.Drawing.Color.White;
			this.panelDBServMedia_CB_AuditorServer.Location = new System.Drawing.Point(83 , 57);
			this.panelDBServMedia_CB_AuditorServer.Name = "panelDBServMedia_CB_AuditorServer";
			this.panelDBServMedia_CB_AuditorServer.Size = new System.Drawing.Size(481 , 24);
			this.panelDBServMedia_CB_AuditorServer.TabIndex = 14;
			this.panelDBServMedia_CB_AuditorServer.Text = "Audit Service: Tracks SharePoint data and information";
			this.panelDBServMedia_CB_AuditorServer.UseVisualStyleBackColor = false;
			this.panelDBServMedia_CB_AuditorServer.CheckedChanged += new System.EventHandler(this.panelDBServMedia_CB_AuditorServer_CheckedChanged);
			this.panelDBServMedia_CB_JobServer.BackColor = System.Drawing.Color.Transparent;
			this.panelDBServMedia_CB_JobServer.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelDBServMedia_CB_JobServer.ForeColor = System.Drawing.Color.White;
			this.panelDBServMedia_CB_JobServer.Location = new System.Drawing.Point(83 , 24);
			this.panelDBServMedia_CB_JobServer.Name = "panelDBServMedia_CB_JobServer";
			this.panelDBServMedia_CB_JobServer.Size = new System.Drawing.Size(490 , 24);
			this.panelDBServMedia_CB_JobServer.TabIndex = 13;
			this.panelDBServMedia_CB_JobServer.Text = "Control Service:Logic and Communication Service";
			this.panelDBServMedia_CB_JobServer.UseVisualStyleBackColor = false;
			this.panelDBServMedia_CB_JobServer.CheckedChanged += new System.EventHandler(this.panelDBServMedia_CB_JobServer_CheckedChanged);
			this.panelDBServMedia_CB_MediaServer.BackColor = System.Drawing.Color.Transparent;
			this.panelDBServMedia_CB_MediaServer.Font = new System.Drawing.Font("Arial" , 9F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Point , ( (byte)(0) ));
			this.panelDBServMedia_CB_MediaServer.ForeColor = System.Drawing.Color.White;
			this.panelDBServMedia_CB_MediaServer.Location = new System.Drawing.Point(83 , 90);
			this.panelDBServMedia_CB_MediaServer.Name = "panelDBServMedia_CB_MediaServer";
			this.panelDBServMedia_CB_MediaServer.Size = new System.Drawing.Size(481 , 24);
			this.panelDBServMedia_CB_MediaServer.TabIndex = 11;
			this.panelDBServMedia_CB_MediaServer.Text = "Media Service: Manages and coordinates storage devices";
			this.panelDBServMedia_CB_MediaServer.UseVisualStyleBackColor = false;
			this.panelDBServMedia_CB_MediaServer.CheckedChanged += new System.EventHandler(this.panelDBServMedia_CB_MediaServer_CheckedChanged);
			this.panelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.panelWelcome.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("panelWelcome.BackgroundImage")));
			this.panelWelcome.Controls.Add(this.lblRemove);
			this.panelWelcome.Controls.Add(this.lblRepair);
			this.panelWelcome.Controls.Add(this.lblModify);
			this.panelWelcome.Controls.Add(this.picRemove);
			this.panelWelcome.Controls.Add(this.picRepair);
			this.panelWelcome.Controls.Add(this.picModify);
			this.panelWelcome.Controls.Add(this.ARBRemove);
			this.panelWelcome.Controls.Add(this.ARBRepair);
			this.panelWelcome.Controls.Add(this.ARBModify);
			this.panelWelcome.Location = new System.Drawing.Point(-504 , -416);
			this.panelWelcome.Name = "panelWelcome";
			this.panelWelcome.Size = new System.Drawing.Size(582 , 430);
			this.panelWelcome.TabIndex = 29;
			this.panelWelcome.Visible = false;
			this.lblRemove.Font = new System.Drawing.Font("Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(134) ));
			this.lblRemove.Location = new System.Drawing.Point(124 , 373);
			this.lblRemove.Name = "lblRemove";
			this.lblRemove.Size = new System.Drawing.Size(326 , 32);
			this.lblRemove.TabIndex = 14;
			this.lblRemove.Text = "Remove NorreZo5 Manager from your computer.";
			this.lblRepair.Font = new System.Drawing.Font("Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(134) ));
			this.lblRepair.Location = new System.Drawing.Point(124 , 298);
			this.lblRepair.Name = "lblRepair";
			this.lblRepair.Size = new System.Drawing.Size(341 , 42);
			this.lblRepair.TabIndex = 13;
			this.lblRepair.Text = "Repair installation errors in the program. This option fixes missing or corrupt f" +
				"iles, shortcuts, and registry entries.";
			this.lblModify.Font = new System.Drawing.Font("Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(134) ));
			this.lblModify.Location = new System.Drawing.Point(124 , 223);
			this.lblModify.Name = "lblModify";
			this.lblModify.Size = new System.Drawing.Size(341 , 40);
			this.lblModify.TabIndex = 12;
			this.lblModify.Text = "Change which program features are installed. This option displays the Custom Sele" +
				"ction dialog in which you can change the way features are installed.";
			this.picRemove.Image = ( (System.Drawing.Image)(resources.GetObject("picRemove.Image")));
			this.picRemove.Location = new System.Drawing.Point(53 , 373);
			this.picRemove.Name = "picRemove";
			this.picRemove.Size = new System.Drawing.Size(41 , 32);
			this.picRemove.TabIndex = 11;
			this.picRemove.TabStop = false;
			this.picRepair.Image = ( (System.Drawing.Image)(resources.GetObject("picRepair.Image")));
			this.picRepair.InitialImage = ( (System.Drawing.Image)(resources.GetObject("picRepair.InitialImage")));
			this.picRepair.Location = new System.Drawing.Point(53 , 298);
			this.picRepair.Name = "picRepair";
			this.picRepair.Size = new System.Drawing.Size(41 , 32);
			this.picRepair.TabIndex = 10;
			this.picRepair.TabStop = false;
			this.picModify.Image = ( (System.Drawing.Image)(resources.GetObject("picModify.Image")));
			this.picModify.InitialImage = ( (System.Drawing.Image)(resources.GetObject("picModify.InitialImage")));
			this.picModify.Location = new System.Drawing.Point(53 , 223);
			this.picModify.Name = "picModify";
			this.picModify.Size = new System.Drawing.Size(41 , 32);
			this.picModify.TabIndex = 9;
			this.picModify.TabStop = false;
			this.ARBRemove.AutoSize = true;
			this.ARBRemove.BackColor = System.Drawing.Color.Transparent;
			this.ARBRemove.Font = new System.Drawing.Font("Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(134) ));
			this.ARBRemove.Location = new System.Drawing.Point(43 , 343);
			this.ARBRemove.Name = "ARBRemove";
			this.ARBRemove.Size = new System.Drawing.Size(71 , 17);
			this.ARBRemove.TabIndex = 8;
			this.ARBRemove.Text = "Remove";
			this.ARBRemove.UseVisualStyleBackColor = true;
			this.ARBRemove.CheckedChanged += new System.EventHandler(this.ARBRemove_CheckedChanged);
			this.ARBRepair.AutoSize = true;
			this.ARBRepair.BackColor = System.Drawing.Color.Transparent;
			this.ARBRepair.Font = new System.Drawing.Font("Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(134) ));
			this.ARBRepair.Location = new System.Drawing.Point(43 , 269);
			this.ARBRepair.Name = "ARBRepair";
			this.ARBRepair.Size = new System.Drawing.Size(62 , 17);
			this.ARBRepair.TabIndex = 7;
			this.ARBRepair.Text = "Repair";
			this.ARBRepair.UseVisualStyleBackColor = true;
			this.ARBRepair.CheckedChanged += new System.EventHandler(this.ARBRepair_CheckedChanged);
			this.ARBModify.AutoSize = true;
			this.ARBModify.BackColor = System.Drawing.Color.Transparent;
			this.ARBModify.Checked = true;
			this.ARBModify.Font = new System.Drawing.Font("Microsoft Sans Serif" , 8.25F , System.Drawing.FontStyle.Bold , System.Drawing.GraphicsUnit.Point , ( (byte)(134) ));
			this.ARBModify.Location = new System.Drawing.Point(43 , 198);
			this.ARBModify.Name = "ARBModify";
			this.ARBModify.Size = new System.Drawing.Size(62 , 17);
			this.ARBModify.TabIndex = 6;
			this.ARBModify.TabStop = true;
			this.ARBModify.Text = "Modify";
			this.ARBModify.UseVisualStyleBackColor = true;
			this.ARBModify.CheckedChanged += new System.EventHandler(this.ARBModify_CheckedChanged);
			this.buttonBack.BackColor = System.Drawing.Color.Transparent;
			this.buttonBack.BaseColor = System.Drawing.Color.FromArgb(( (int)(119) ) , ( (int)(161) ) , ( (int)(228) ));
			this.buttonBack.ButtonColor = System.Drawing.Color.FromArgb(( (int)(119) ) , ( (int)(161) ) , ( (int)(228) ));
			this.buttonBack.ButtonText = null;
			this.buttonBack.CornerRadius = 6;
			this.buttonBack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonBack.Enabled = false;
			this.buttonBack.GlowColor = System.Drawing.Color.White;
			this.buttonBack.HighlightColor = System.Drawing.Color.Transparent;
			this.buttonBack.Image = ( (System.Drawing.Image)(resources.GetObject("buttonBack.Image")));
			this.buttonBack.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonBack.ImageSize = new System.Drawing.Size(90 , 26);
			this.buttonBack.Location = new System.Drawing.Point(280 , 490);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(90 , 24);
			this.buttonBack.TabIndex = 5;
			this.buttonBack.TabStop = false;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			this.buttonClose.BackColor = System.Drawing.Color.Transparent;
			this.buttonClose.BaseColor = System.Drawing.Color.Transparent;
			this.buttonClose.ButtonColor = System.Drawing.Color.Transparent;
			this.buttonClose.ButtonText = null;
			this.buttonClose.CornerRadius = 3;
			this.buttonClose.GlowColor = System.Drawing.Color.White;
			this.buttonClose.HighlightColor = System.Drawing.Color.Transparent;
			this.buttonClose.Image = ( (System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
			this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonClose.ImageSize = new System.Drawing.Size(21 , 21);
			this.buttonClose.Location = new System.Drawing.Point(595 , 5);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(21 , 21);
			this.buttonClose.TabIndex = 4;
			this.buttonClose.TabStop = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.buttonMini.BackColor = System.Drawing.Color.Transparent;
			this.buttonMini.BaseColor = System.Drawing.Color.Transparent;
			this.buttonMini.ButtonColor = System.Drawing.Color.Transparent;
			this.buttonMini.ButtonText = null;
			this.buttonMini.CornerRadius = 3;
			this.buttonMini.GlowColor = System.Drawing.Color.White;
			this.buttonMini.HighlightColor = System.Drawing.Color.Transparent;
			this.buttonMini.Image = ( (System.Drawing.Image)(resources.GetObject("buttonMini.Image")));
			this.buttonMini.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonMini.ImageSize = new System.Drawing.Size(21 , 21);
			this.buttonMini.Location = new System.Drawing.Point(549 , 5);
			this.buttonMini.Name = "buttonMini";
			this.buttonMini.Size = new System.Drawing.Size(21 , 21);
			this.buttonMini.TabIndex = 3;
			this.buttonMini.TabStop = false;
			this.buttonMini.Click += new System.EventHandler(this.buttonMini_Click_1);
			this.buttonNext.BackColor = System.Drawing.Color.Transparent;
			this.buttonNext.BaseColor = System.Drawing.Color.FromArgb(( (int)(119) ) , ( (int)(161) ) , ( (int)(228) ));
			this.buttonNext.ButtonColor = System.Drawing.Color.FromArgb(( (int)(119) ) , ( (int)(161) ) , ( (int)(228) ));
			this.buttonNext.ButtonText = null;
			this.buttonNext.CornerRadius = 6;
			this.buttonNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonNext.GlowColor = System.Drawing.Color.White;
			this.buttonNext.HighlightColor = System.Drawing.Color.Transparent;
			this.buttonNext.Image = ( (System.Drawing.Image)(resources.GetObject("buttonNext.Image")));
			this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonNext.ImageSize = new System.Drawing.Size(90 , 26);
			this.buttonNext.Location = new System.Drawing.Point(394 , 490);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(90 , 24);
			this.buttonNext.TabIndex = 6;
			this.buttonNext.TabStop = false;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.buttonCancel.BaseColor = System.Drawing.Color.FromArgb(( (int)(119) ) , ( (int)(161) ) , ( (int)(228) ));
			this.buttonCancel.ButtonColor = System.Drawing.Color.FromArgb(( (int)(119) ) , ( (int)(161) ) , ( (int)(228) ));
			this.buttonCancel.ButtonText = null;
			this.buttonCancel.CornerRadius = 6;
			this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonCancel.GlowColor = System.Drawing.Color.White;
			this.buttonCancel.HighlightColor = System.Drawing.Color.Transparent;
			this.buttonCancel.Image = ( (System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
			this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonCancel.ImageSize = new System.Drawing.Size(90 , 26);
			this.buttonCancel.Location = new System.Drawing.Point(504 , 490);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90 , 24);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.TabStop = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.aveSkinControl.Scheme = ElbeTix.Schemes.Xp;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(621 , 530);
			this.Controls.Add(this.panelWelcome);
			this.Controls.Add(this.panelChooseUninstallService);
			this.Controls.Add(this.panelFinish);
			this.Controls.Add(this.panelInst);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonMini);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ( (System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ServerInstallation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NorreZo v5 Manager  for MOSS 2007 and WSS v3";
			this.Load += new System.EventHandler(this.ServerInstallation_Load);
			this.Resize += new System.EventHandler(this.ServerInstall_Resize);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ServerInstallation_MouseMove);
			(
			(
			System.ComponentModel.ISupportInitialize)(this.timer_AfterNomalSized)).EndInit();
			this.panelFinish.ResumeLayout(false);
			this.panelInst.ResumeLayout(false);
			this.panelChooseUninstallService.ResumeLayout(false);
			this.panelChooseUninstallService.PerformLayout();
			this.panelWelcome.ResumeLayout(false);
			this.panelWelcome.PerformLayout();
			(
			(
			System.ComponentModel.ISupportInitialize)(this.picRemove)).EndInit();
			(
			(
			System.ComponentModel.ISupportInitialize)(this.picRepair)).EndInit();
			(
			(
			System.ComponentModel.ISupportInitialize)(this.picModify)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Cleans up the temp folder, makes sure the product is installed, puts localized text and
		/// images on the controls, opens the first page and builds the keep-list of files. Any
		/// failure after the cleanup logs L004 and ends the application.
		/// </summary>
		private void ServerInstallation_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The folder deleted below is the one Modify and Repair copy the setup package
				// into, so leftovers from an earlier run are removed here.
				string userTempPath = CheckInstall.GetUserTempPath();
				if (System.IO.Directory.Exists(userTempPath))
				{
					if (System.IO.Directory.Exists(userTempPath + @"\NorreZoTemp"))
					{
						System.IO.Directory.Delete(userTempPath + @"\NorreZoTemp", true);
					}
				}
			}
			catch (Exception ex)
			{
				// A failed cleanup is only logged; loading goes on.
				mylog.Error(log.GetString("L002", culture), ex);
			}
			#region 加载默认值
			try
			{
				// If the check fails, an error dialog is shown and the form disposes itself. The
				// statements after this if-else still run.
				if(CheckInstall.JudgeHasProduct("ralmeno", "NorreZo5", mylog))
				{
					panelWelcome.Visible = true;
				}
				else
				{
					errorForm = new ErrorForm();
					errorForm.ErrorForm_LB_ErrorMessage.Text =
						"You haven't installed NorreZo v5 Manager yet.";
					errorForm.ShowDialog();
					this.Dispose();
				}
				// Replaces the designer's English text with strings from rm for the chosen
				// language.
				panelDBServMedia_CB_JobServer.Text = rm.GetString("L0004", culture);
				panelDBServMedia_CB_AuditorServer.Text = rm.GetString("L0005", culture);
				panelDBServMedia_CB_MediaServer.Text = rm.GetString("L0006", culture);
				panelDBServMedia_CB_Server.Text = rm.GetString("L0007", culture);
				panelDBServMedia_CB_SearchServer.Text = rm.GetString("L0008", culture);
				panelDBServMedia_CB_ReportingServer.Text = rm.GetString("L0044", culture);
				panelDBServMedia_CB_DatabaseServer.Text = rm.GetString("L0046", culture);
				panelInst_Label1.Text = rm.GetString("L0009", culture);
				panelInst_label2.Text = rm.GetString("L0010", culture);
				panelInst_LB_DeleteFileName.Text = rm.GetString("L0011", culture);
				panelFinish_label1.Text = rm.GetString("L0012", culture);
				panelFinish_label2.Text = rm.GetString("L0013", culture);
				aveCheckBox1.Text = rm.GetString("L0014", culture);
				// Each image is found by a manifest resource name stored in rm, so a language can
				// point to different embedded images.
				this.BackgroundImage = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0015", culture)));
				buttonBack.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0016", culture)));
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0017", culture)));
				buttonCancel.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0018", culture)));

				this.Text = rm.GetString("L0049", culture);
				ARBModify.Text = rm.GetString("L0035", culture);
				lblModify.Text = rm.GetString("L0036", culture);
				ARBRepair.Text = rm.GetString("L0037", culture);
				lblRepair.Text = rm.GetString("L0038", culture);
				ARBRemove.Text = rm.GetString("L0039", culture);
				lblRemove.Text = rm.GetString("L0040", culture);
				// Puts all four pages at the same spot inside the skin.
				panelWelcome.Location = new Point(21, 51);
				panelInst.Location = new Point(21, 51);
				panelFinish.Location = new Point(21, 51);
				panelChooseUninstallService.Location = new Point(21, 51);
				// For any state other than "" and "Remove", page stays empty and the switch in
				// buttonNext_Click does nothing.
				if (state == "")
				{
					page = "panelWelcome";
					// true lets BinderService switch the welcome page to Remove-only or
					// Repair-and-Remove mode.
					BinderService(true);
				}
				else if (state == "Remove")
				{
					buttonNext.Image = System.Drawing.Image.FromStream
						(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
					// Skips the welcome page. The service list is filled from the services that
					// are actually installed, not from the XML flags.
					page = "panelChooseUninstallSevice";
					InstalledService();
					panelChooseUninstallService.Visible = true;
					panelWelcome.Visible = false;
				}
				// Must run before the uninstall threads start, because LoadFiles decides what to
				// keep from filecollection.
				GetFileCollection();
			}
			catch (Exception ex)
			{
				// Any missing resource, missing XML attribute or failure to read file.ini ends the
				// application here.
				mylog.Error(log.GetString("L004", culture), ex);
				Application.Exit();
			}
			#endregion
		}

		/// <summary>
		/// Adds HAMode="0" when the attribute is missing, so callers can read it without a null
		/// check. With isSave true, GetParameter.docsave is also called; with false, the change
		/// stays in the element passed in.
		/// </summary>
		private void IsNoHAMode(XmlElement Parameter, bool isSave)
		{
			try
			{
				if (!Parameter.HasAttribute("HAMode"))
				{
					if (isSave)
					{
						Parameter.SetAttribute("HAMode", "0");
						GetParameter.docsave();
					}
					else
					{
						Parameter.SetAttribute("HAMode", "0");
					}
				}
			}
			catch (Exception e)
			{
				mylog.Error(log.GetString("L005", culture), e);
			}
		}

		/// <summary>
		/// Ticks the checkboxes for the services that the XML marks as "1" and counts them. When
		/// HAMode is not "0", Modify and Repair are both disabled. When every recorded service is
		/// ticked and flag is true, Modify alone is disabled and Remove is selected.
		/// </summary>
		private void BinderService(bool flag)
		{
			XmlElement root = (System.Xml.XmlElement) (GetParameter.Readdocave());
			// Uses the first Parameter element; if there is none, the indexer returns null and the
			// attribute reads below throw.
			XmlElement Parameter = (System.Xml.XmlElement) (root.GetElementsByTagName("Parameter")[0]);
			int number = 0;
			// false means HAMode is added only in memory, so the next line can read it even on
			// documents that never had it.
			IsNoHAMode(Parameter, false);
			if (Parameter.Attributes["HAMode"].Value == "0")
			{
				// JobService, AuditorService, MediaService, WFEService and SearchService must
				// exist: Attributes[name] returns null for a missing attribute and .Value then
				// throws.
				if (Parameter.Attributes["JobService"].Value == "1")
				{
					panelDBServMedia_CB_JobServer.Checked = true;
					number += 1;
				}
				if (Parameter.Attributes["AuditorService"].Value == "1")
				{
					panelDBServMedia_CB_AuditorServer.Checked = true;
					number += 1;
				}
				if (Parameter.Attributes["MediaService"].Value == "1")
				{
					panelDBServMedia_CB_MediaServer.Checked = true;
					number += 1;
				}
				if (Parameter.Attributes["WFEService"].Value == "1")
				{
					panelDBServMedia_CB_Server.Checked = true;
					number += 1;
				}
				if (Parameter.Attributes["SearchService"].Value == "1")
				{
					panelDBServMedia_CB_SearchServer.Checked = true;
					number += 1;
				}
				// DataBaseService and ReportService are optional. A DataBaseService that is
				// present but not "1" keeps its checkbox hidden.
				if (Parameter.HasAttribute("DataBaseService"))
				{
					if (Parameter.Attributes["DataBaseService"].Value == "1")
					{
						panelDBServMedia_CB_DatabaseServer.Checked = true;
						number += 1;
					}
					else
					{
						panelDBServMedia_CB_DatabaseServer.Visible = false;
					}
				}
                if (Parameter.HasAttribute("ReportService"))
                {
                    if (Parameter.Attributes["ReportService"].Value == "1")
                    {
                        panelDBServMedia_CB_ReportingServer.Checked = true;
                        number += 1;
                    }
                }
                // Three combinations count as every service ticked. With ReportService present, 7
                // are needed. Without it, 5 are needed. Without DataBaseService, 6 are needed.
                // Because && binds tighter than ||, the last clause reads (no DataBaseService) and
                // number == 6. For example, no ReportService and 5 base flags at "1" gives number
                // 5, so the second clause matches.
                if ((Parameter.HasAttribute("ReportService") && number == 7) ||
                    (!Parameter.HasAttribute("ReportService") && number == 5) ||
                    (!Parameter.HasAttribute("DataBaseService")) && number == 6)
				{
					if(flag)
					{
						ModeSelect(false);
					}
				}
			}
			else
			{
				// HAMode is anything but "0": the checkboxes are left as they are, and only Remove
				// stays available.
				ModeSelect(true);
			}
		}

		/// <summary>
		/// Always disables Modify and selects Remove. isMode true also disables Repair. The
		/// if-chain then sets the three pictures for whichever radio button is checked at that
		/// point.
		/// </summary>
		private void ModeSelect(bool isMode)
		{
			ARBModify.Enabled = false;
			if (isMode)
			{
				ARBRepair.Enabled = false;
			}
			else
			{
				ARBRepair.Enabled = true;
			}
			// Setting Checked here runs ARBRemove_CheckedChanged, which sets the same pictures
			// that the chain below sets.
			ARBRemove.Checked = true;
			// Each picture has two images. Modify uses L0023 when selected and L0024 when not,
			// Repair uses L0025 and L0026, and Remove uses L0027 and L0028.
			if (ARBModify.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0023", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRepair.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0025", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRemove.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0027", culture)));
			}
		}
		/// <summary>
		/// Saved by the constructor and read once in Load.
		/// </summary>
		private string state = "";
		/// <summary>
		/// Drag state for the borderless window: prevLeftClick is the grab point in client
		/// coordinates, isFirst marks a new drag, and toBlock alternates so that only every other
		/// move event shifts the form.
		/// </summary>
		private System.Drawing.Point prevLeftClick;
		private bool isFirst = true;
		private bool toBlock = true;
		/// <summary>
		/// Host, port and socket mode, read from the chosen services' properties files and passed
		/// to GetParameter.SendMessageForControl.
		/// </summary>
		public string SearchService = "";
		public string AuditService = "";
		public string socketModeLoad = "";
		public string controlname = "";
		public string controlport = "";
		public string ControlServiceName = "";
		public string ControlServicePort = "";
		/// <summary>
		/// Initial socket mode, used when no properties file sets Zeus.SocketMode.
		/// </summary>
		public string SSLtype = "NorreZo";
		/// <summary>
		/// Moves the form by the cursor's offset from the grab point. For example, a grab at (10,
		/// 10) and a move event at (15, 12) shift the form by (5, 2). Releasing the left button
		/// resets the grab point for the next drag.
		/// </summary>
		private void ServerInstallation_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (isFirst)
				{
					prevLeftClick = new Point(e.X, e.Y);
					isFirst = false;
				}
				else
				{
					if (!toBlock)
					{
						Location = new Point(Location.X + e.X - prevLeftClick.X,
							Location.Y + e.Y - prevLeftClick.Y);
					}
					// Moves happen on alternate events only: the first event after the grab is
					// skipped and the next one moves the form.
					toBlock = !toBlock;
				}
			}
			else
			{
				isFirst = true;
			}
		}

		private void buttonMini_Click(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// When the window returns to Normal, sets the shared AveButton.minimized flag and starts
		/// the 400 ms timer, whose handler clears it again.
		/// </summary>
		private void ServerInstall_Resize(object sender, System.EventArgs e)
		{
			if (this.WindowState == FormWindowState.Normal)
			{
				ElbeTix.AveButton.minimized = true;
				timer_AfterNomalSized.Start();
			}
		}

		/// <summary>
		/// Runs on the UI thread through SynchronizingObject. Stopping first makes each Start give
		/// a single Elapsed.
		/// </summary>
		private void timer_AfterNomalSized_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			timer_AfterNomalSized.Stop();
			ElbeTix.AveButton.minimized = false;
		}

		private void buttonMini_Click_1(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}
		/// <summary>
		/// Disposes the form at once. The same happens in buttonCancel_Click. Next disables both
		/// buttons before the uninstall starts, so they cannot interrupt it.
		/// </summary>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Dispose(true);
		}

		#region modify
		/// <summary>
		/// Copies the setup package into the temp folder as an exe, starts it with "Uninstall|"
		/// followed by the Jre value, and disposes this form. The Modify choice therefore passes
		/// Uninstall as the mode.
		/// </summary>
		private void Modify()
		{
			// Path of the .dat package inside the folder the user chose.
			string setuppath = InstallSource + @"\NorreZo.dat";
			XmlElement root = (System.Xml.XmlElement) (GetParameter.Readdocave());
			XmlElement Parameter = (System.Xml.XmlElement) (root.GetElementsByTagName("Parameter")[0]);
			// Read before the file check, so a Parameter element without a Jre attribute throws
			// here even when the package is missing. buttonNext_Click then logs the error and ends
			// the application.
			string jre = Parameter.Attributes["Jre"].Value;
			if (File.Exists(setuppath))
			{
				string temppath = CheckInstall.GetUserTempPath();
				// The NorreZoTemp folder is created only when the user temp folder itself exists;
				// Load deletes this same folder on the next start.
				if (Directory.Exists(temppath))
				{
					if (!Directory.Exists(temppath + @"\NorreZoTemp"))
					{
						Directory.CreateDirectory(temppath + @"\NorreZoTemp");
					}
				}
				// Overwrite is true, so a copy left from an earlier run is replaced.
				File.Copy(setuppath, temppath + @"\NorreZoTemp\NorreZoManagerInstaller.exe", true);
				System.Diagnostics.ProcessStartInfo prinfo =
					new System.Diagnostics.ProcessStartInfo();
				prinfo.UseShellExecute = true;
				prinfo.FileName = temppath + @"\NorreZoTemp\NorreZoManagerInstaller.exe";
				// Mode and Jre value are joined with a pipe into a single argument string, for
				// example "Uninstall|1.5" when Jre is "1.5".
				prinfo.Arguments = "Uninstall" + "|" + jre;
				System.Diagnostics.Process.Start(prinfo);
				Dispose();
			}
			else
			{
				// Yes calls this method again with the same InstallSource, so the retry succeeds
				// only after the user copies the package into that folder; No returns without
				// doing anything.
				if(MessageBox.Show("Cannot find the installation files. " +
					"Please copy the installation files to " +
					GetParameter.InstallSource()
					,"Message",MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)== DialogResult.Yes)
				{
					Modify();
				}
			}
		}
		#endregion

		#region Repair
		/// <summary>
		/// Same steps as Modify, but the copied package is started with "Repair|" followed by the
		/// Jre value.
		/// </summary>
		private void Repair()
		{
			string setuppath = InstallSource + @"\NorreZo.dat";
			XmlElement root = (System.Xml.XmlElement) (GetParameter.Readdocave());
			XmlElement Parameter = (System.Xml.XmlElement) (root.GetElementsByTagName("Parameter")[0]);
			string jre = Parameter.Attributes["Jre"].Value;
			if (File.Exists(setuppath))
			{
				//使用临时文件复制一份安装包进行修复
				string temppath = CheckInstall.GetUserTempPath();
				if (Directory.Exists(temppath))
				{
					if (!Directory.Exists(temppath + @"\NorreZoTemp"))
					{
						Directory.CreateDirectory(temppath + @"\NorreZoTemp");
					}
				}
				File.Copy(setuppath, temppath + @"\NorreZoTemp\NorreZoManagerInstaller.exe", true);
				System.Diagnostics.ProcessStartInfo prinfo =
					new System.Diagnostics.ProcessStartInfo();
				prinfo.UseShellExecute = true;
				prinfo.FileName = temppath + @"\NorreZoTemp\NorreZoManagerInstaller.exe";
				prinfo.Arguments = "Repair" + "|" + jre;
				System.Diagnostics.Process.Start(prinfo);
				Dispose();
			}
			else
			{
				if(MessageBox.Show("Cannot find the installation files. Please copy" +
					" the installation files to " + GetParameter.InstallSource()
					,"Message",MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)== DialogResult.Yes)
				{
					Repair();
				}
			}
		}
		#endregion
		/// <summary>
		/// Moves the wizard forward based on page. Any exception logs L006 and ends the
		/// application, so a failed Modify or Repair handoff also ends the wizard.
		/// </summary>
		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				switch (page)
				{
					case "panelWelcome":
						// The three checks are separate ifs; the form relies on only one radio
						// button being checked at a time.
						if (ARBModify.Checked)
						{
							SelectPath sp = new SelectPath();
							sp.ShowDialog();

							// A Cancel in the path dialog is expected to leave InstallSource
							// empty, in which case the wizard stays on this page.
							if (InstallSource != "")
							{
								Modify();
							}
						}
						if (ARBRemove.Checked)
						{
							buttonNext.Image = System.Drawing.Image.FromStream
								(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
							page = "panelChooseUninstallSevice";
							// Ticks and enables only the services that are installed. Unticking
							// the others runs their handlers, which may disable Next.
							InstalledService();
							// When all six main services are disabled, none is installed, but Next
							// is still enabled so the user can go on. The Database checkbox is not
							// part of this test.
							if (!panelDBServMedia_CB_JobServer.Enabled
								&& !panelDBServMedia_CB_MediaServer.Enabled
								&& !panelDBServMedia_CB_Server.Enabled
								&& !panelDBServMedia_CB_SearchServer.Enabled
								&& !panelDBServMedia_CB_AuditorServer.Enabled
								&& !panelDBServMedia_CB_ReportingServer.Enabled)
							{
								buttonNext.Image = System.Drawing.Image.FromStream
									(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
								buttonNext.Enabled = true;
							}
							panelChooseUninstallService.Visible = true;
							panelWelcome.Visible = false;
						}
						if (ARBRepair.Checked)
						{
							SelectPath sp = new SelectPath();
							sp.ShowDialog();

							if (InstallSource != "")
							{
								Repair();
							}
						}
						break;
					case "panelChooseUninstallSevice":
						// From here on Next, Back, Cancel and Close are all disabled. Only
						// Uninstall enables Next again, once the file work is done.
						buttonNext.Image = System.Drawing.Image.FromStream
							(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
						buttonNext.Enabled = false;
						buttonBack.Image = System.Drawing.Image.FromStream
							(assembly.GetManifestResourceStream(rm.GetString("L0016", culture)));
						buttonBack.Enabled = false;
						buttonCancel.Image = System.Drawing.Image.FromStream
							(assembly.GetManifestResourceStream(rm.GetString("L0022", culture)));
						buttonCancel.Enabled = false;
						buttonClose.Enabled = false;
						// Set early so that the click on the re-enabled Next at the end falls into
						// the panelFinish case and closes the form.
						page = "panelFinish";
						panelInst.Visible = true;
						panelChooseUninstallService.Visible = false;
						// The tick handler starts the worker threads about a second later, after
						// the progress page has had a chance to paint.
						timer_Uninst.Start();
						break;
					case "panelFinish":
						Close();
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				mylog.Error(log.GetString("L006", culture), ex);
				Application.Exit();
			}
		}

		/// <summary>
		/// 选择卸载的模式 
		/// </summary>
		private void InstalledService()
		{
            // Uses GetParameter.IsInstalled for each service. An installed service is ticked and
            // flagged; one that is not installed is unticked, disabled and unflagged. Each Checked
            // change also runs that checkbox's handler, which recomputes Next.
            if (GetParameter.IsInstalled("NorreZoControl"))
            {
                panelDBServMedia_CB_JobServer.Checked = true;
                JobServiceChoose = true;
            }
            else
            {
                panelDBServMedia_CB_JobServer.Checked = false;
                // Disabled boxes are not enabled again by this form, so going Back and then Next
                // again keeps them disabled.
                panelDBServMedia_CB_JobServer.Enabled = false;
                JobServiceChoose = false;
            }

            if (GetParameter.IsInstalled("NorreZoWeb"))
            {
                panelDBServMedia_CB_Server.Checked = true;
                WebServiceChoose = true;
            }
            else
            {
                panelDBServMedia_CB_Server.Checked = false;
                panelDBServMedia_CB_Server.Enabled = false;
                WebServiceChoose = false;
            }

            if (GetParameter.IsInstalled("NorreZoMedia"))
            {
                panelDBServMedia_CB_MediaServer.Checked = true;
                MediaServiceChoose = true;
            }
            else
            {
                panelDBServMedia_CB_MediaServer.Checked = false;
                panelDBServMedia_CB_MediaServer.Enabled = false;
                MediaServiceChoose = false;
            }

            if (GetParameter.IsInstalled("NorreZoSearch"))
            {
                panelDBServMedia_CB_SearchServer.Checked = true;
                SearchServiceChoose = true;
            }
            else
            {
                panelDBServMedia_CB_SearchServer.Checked = false;
                panelDBServMedia_CB_SearchServer.Enabled = false;
                SearchServiceChoose = false;
            }

            if (GetParameter.IsInstalled("NorreZoAuditor"))
            {
                panelDBServMedia_CB_AuditorServer.Checked = true;
                AuditServiceChoose = true;
            }
            else
            {
                panelDBServMedia_CB_AuditorServer.Checked = false;
                panelDBServMedia_CB_AuditorServer.Enabled = false;
                AuditServiceChoose = false;
            }

            if (GetParameter.IsInstalled("NorreZoReport"))
            {
                panelDBServMedia_CB_ReportingServer.Checked = true;
                ReportServiceChoose = true;
            }
            else
            {
                panelDBServMedia_CB_ReportingServer.Checked = false;
                panelDBServMedia_CB_ReportingServer.Enabled = false;
                ReportServiceChoose = false;
            }
            

            // The Database flag is set here, but the Database checkbox is not part of the test
            // that enables Next in the checkbox handlers.
            if (GetParameter.IsInstalled("NorreZoDatabase"))
            {
                panelDBServMedia_CB_DatabaseServer.Checked = true;
                DataBaseServiceChoose = true;
            }
            else
            {
                panelDBServMedia_CB_DatabaseServer.Checked = false;
                panelDBServMedia_CB_DatabaseServer.Enabled = false;
                DataBaseServiceChoose = false;
            }
		}

        ////////////////////////////////////////////////////////////
        //第三方调用窗体之间控件值得相互设置问题委托处理
        public delegate void MyDelegate1(int value);

        /// <summary>
        /// Each setter in this block has the same shape: when called from a worker thread, it
        /// re-invokes itself synchronously on the UI thread through Control.Invoke; otherwise it
        /// changes the control directly.
        /// </summary>
        private void SetpanelInst_AveProgressBar(int value)
        {
            if (panelInst_AveProgressBar.InvokeRequired)
            {
                MyDelegate1 hand = new MyDelegate1(SetpanelInst_AveProgressBar);
                panelInst_AveProgressBar.Invoke(hand, new object[] { value });
            }
            else
            {
                panelInst_AveProgressBar.Value = value;

            }
        }

        public delegate void MyDelegate2(string text);
        private void SetPanelInst_LB_DeleteFileName(string text)
        {
            if (panelInst_LB_DeleteFileName.InvokeRequired)
            {
                MyDelegate2 hand = new MyDelegate2(SetPanelInst_LB_DeleteFileName);
                panelInst_LB_DeleteFileName.Invoke(hand, new object[] { text });
            }
            else
            {
                panelInst_LB_DeleteFileName.Text = text;

            }
        }

        public delegate void MyDelegate3(bool en);
        private void SetButtonEnable(bool en)
        {
            if (buttonNext.InvokeRequired)
            {
                MyDelegate3 hand = new MyDelegate3(SetButtonEnable);
                buttonNext.Invoke(hand, new object[] { en });
            }
            else
            {
                buttonNext.Enabled = en;
            }
        }

        public delegate void MyDelegate12(bool an);
        private void SetPanelInstEnable(bool an)
        {
            if (panelInst.InvokeRequired)
            {
                MyDelegate12 hand = new MyDelegate12(SetPanelInstEnable);
                panelInst.Invoke(hand, new object[] { an });
            }
            else
            {
                panelInst.Visible = an;
            }
        }
        public delegate void MyDelegate13(bool cn);
        /// <summary>
        /// Checks InvokeRequired on panelInst but changes panelFinish. Both belong to the same form
        /// thread, so either control gives the same answer.
        /// </summary>
        private void SetPanelFinishEnable(bool cn)
        {
            if (panelInst.InvokeRequired)
            {
                MyDelegate13 hand = new MyDelegate13(SetPanelFinishEnable);
                panelInst.Invoke(hand, new object[] { cn });
            }
            else
            {
                panelFinish.Visible = cn;
            }
        }

        public delegate void MyDelegate4(string image);
        /// <summary>
        /// Loads the embedded image with the given resource name and puts it on the Cancel button,
        /// marshalling through buttonNext.
        /// </summary>
        private void SetButtonImage(string image)
        {
            if (buttonNext.InvokeRequired)
            {
                MyDelegate4 hand = new MyDelegate4(SetButtonImage);
                buttonNext.Invoke(hand, new object[] { image });
            }
            else
            {
                buttonCancel.Image = System.Drawing.Image.FromStream
                    (assembly.GetManifestResourceStream(image));
            }
        }

        ////////////////////////////////////////////////////////////
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Dispose(true);
        }

        /// <summary>
        /// Polls once a second and returns when the progress bar reads 100.
        /// </summary>
        public void displaytime() {
            int i = 6;
            while (true)
            {
                #region  进度条显示时间
                if (panelInst_AveProgressBar.Value == 100)
                {
                    return;
                }
                else if (i == 0)
                {
                    return;
                }
                else
                {
                    Thread.Sleep(1000);
                }
                #endregion
            }
        }

        /// <summary>
        /// Thread entry that runs DisplayFileName.
        /// </summary>
        public void Dis()
        {
            DisplayFileName();
        }
        //卸载线程
        public void Uninstall()
        {
            // Runs on deleteFile after the tick starts it. It waits for the service thread to
            // signal, then deletes TSM files, the install folder's contents and shortcuts, each
            // with its own error logging. It then removes the registry key and switches the UI to
            // the finish page.
            try
            {
                // Blocks until UninstallService has stopped services and saved the XML, so files
                // are not deleted while the services may still hold them.
                myEventWaitHandle.WaitOne();
                try
                {
                    RegEditDelete.deleteTsmFiles(mylog);
                }
                catch (Exception ex)
                {
                    mylog.Error(log.GetString("L014", culture), ex);
                }

                // Not wrapped in its own try block: an exception from the file walk skips the
                // shortcut step and lands in the outer catch, which logs L017 and disposes the
                // form.
                DeleteFile();
                try
                {
                    RegEditDelete.deleteShortCut(mylog);
                }
                catch (Exception ex)
                {
                    mylog.Error(log.GetString("L015", culture), ex);
                }
            
            }
            catch (Exception ex)
            {
                mylog.Error(log.GetString("L017", culture), ex);
                this.Dispose();
            }
            //删除注册表等
            RegEditDelete.DeleteRegedit("ralmeno\\NorreZo5", "NorreZo5Manager",mylog);
            
            // The registry delete just before this runs whether the steps above failed or not.
            // This block then marks completion: Cancel gets the L0022 image, the progress panel is
            // swapped for the finish panel, Next gets the L0021 image and is enabled, and the bar
            // is set to 100.
            try
            {
                SetbuttonNext(System.Drawing.Image.FromStream
                    (assembly.GetManifestResourceStream(rm.GetString("L0019", culture))));
                SetbuttonCancel(System.Drawing.Image.FromStream
                    (assembly.GetManifestResourceStream(rm.GetString("L0022", culture))));
                SetButtonEnable(false);
                SetPanelInstEnable(false);
                SetPanelFinishEnable(true);
                SetbuttonNext(System.Drawing.Image.FromStream
                    (assembly.GetManifestResourceStream(rm.GetString("L0021", culture))));
                SetButtonEnable(true);
                SetPro(100);
            }
            catch (Exception ex)
            {
                mylog.Error(log.GetString("L017", culture), ex);
                this.Dispose();
            }
        }

        /// <summary>
        /// Reads Uninstall\file.ini under the install path line by line and builds two lists: full
        /// file paths in dataFileCollection, and path keys with all separators removed in
        /// filecollection. Any exception, including a read failure, goes back to the caller.
        /// </summary>
        public void GetFileCollection()
        {
            filecollection.Clear();
            try
            {
                string filepath = GetParameter.installpath();
                string filedat = filepath + "Uninstall\\file.ini";
                // If file.ini is missing, the list stays empty. Then nothing under the install
                // path is kept except files named file.ini. A read failure goes to the caller.
                if (File.Exists(filedat))
                {
                    string message = string.Empty;
                    System.IO.StreamReader reader = null;
                    reader = File.OpenText(filedat);
                    while ((message = reader.ReadLine()) != null)
                    {
                        // Each line is relative to the install path returned by
                        // GetParameter.installpath, which the code joins directly with no
                        // separator added.
                        message = filepath + message;
                        // A line ending in a backslash names a folder. It goes only into the key
                        // list, so LoadFiles skips that whole folder.
                        if (!message.EndsWith(@"\"))
                        {
                            dataFileCollection.Add(message);
                        }
                        // Removing both separator kinds lets LoadFiles match paths regardless of
                        // which slash was used. For example, an install path C:\App\ and the line
                        // bin/a.dll give the key C:Appbina.dll.
                        string ms = message.ToString().Replace(@"\", string.Empty)
                            .Replace("/", string.Empty);
                        filecollection.Add(ms);
                        
                        
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes every file in info whose stripped path is not in filecollection, except files
        /// named file.ini. It then recurses only into subfolders that are not kept and whose path
        /// holds the folder pattern of a service flag that is set. Folders for other services, and
        /// for Report and Database, are left as they are.
        /// </summary>
        public void LoadFiles(string info)
        {
            // The files are listed once at the start, so a file created during the walk is not
            // deleted.
            string[] Files = Directory.GetFiles(info);
            foreach (string N in Files)
            {
                if (!filecollection.Contains(N.Replace(@"\", string.Empty)
                    .Replace("/", string.Empty)))
                {
                    // The bump is checked before filenum is incremented, so the first deleted file
                    // already adds 3. With 250 deletions, bumps happen at counts 0, 120 and 240,
                    // and the bar reaches 9. The Value <= 97 test caps the bar at 100.
                    if (panelInst_AveProgressBar.Value <= 97 && filenum % 120 == 0)
                    {

                        SetPro(pros + 3);

                        pros = pros + 3;
                    }
                    // file.ini is never deleted and does not raise filenum, so several file.ini
                    // files in a row at a multiple of 120 each add another bump.
                    if (Path.GetFileName(N) != "file.ini")
                    {
                        // The 15 ms pause per file, together with the BeginInvoke in SetFileName,
                        // gives the UI thread time to show each name.
                        Thread.Sleep(15);
                        SetFileName(N);
                        try
                        {
                            // A file that cannot be deleted is logged and the walk goes on;
                            // filenum still counts it.
                            File.Delete(N);
                        }
                        catch (Exception ex) { mylog.Error(log.GetString("L020", culture), ex); }
                        filenum++;
                    }
                }
            }
           
            string[] Dir = Directory.GetDirectories(info);
            foreach (string D in Dir)
            {
                // A kept folder is skipped completely, along with everything under it.
                if(!filecollection.Contains(D.Replace(@"\",string.Empty)
                    .Replace("/",string.Empty)))
                {
                    // IndexOf must be greater than 0, so the pattern has to occur after the first
                    // character of the path, which is always true for full paths. The separators
                    // are normalised to backslashes first.
                    if (D.Replace('/', '\\').IndexOf(@"NorreZo5\Manager\ZeusJob") > 0&&JobServiceChoose)
                    {
                        LoadFiles(D);
                    }
                    if (D.Replace('/', '\\').IndexOf(@"NorreZo5\Manager\ZeusMedia") > 0&&MediaServiceChoose)
                    {
                        LoadFiles(D);
                    }
                    if (D.Replace('/', '\\').IndexOf(@"NorreZo5\Manager\ZeusSearch") > 0&&SearchServiceChoose)
                    {
                        LoadFiles(D);
                    }
                    if (D.Replace('/', '\\').IndexOf(@"NorreZo5\Manager\WasCE") > 0&&WebServiceChoose)
                    {
                        LoadFiles(D);
                    }
                    if (D.Replace('/', '\\').IndexOf(@"NorreZo5\Manager\ZeusAudit") > 0&&AuditServiceChoose)
                    {
                        LoadFiles(D);
                    }
                }
            }
            
        }
        //重新卸载线程
        //停止服务，数据文件的删除
        public void UninstallService()
        {
            // Thread entry for UnService. For each chosen service found in the service snapshot by
            // display name, it shows a status line, waits 1.1 s and calls
            // GetParameter.UnInstallService. It then ends the related processes and reads host,
            // port and socket mode from the chosen services' properties files. After that it
            // notifies the control host, clears the XML flags and signals the file thread.
            try
            {
                // Resets the handle so that Uninstall keeps waiting even if the handle was
                // signalled earlier.
                myEventWaitHandle.Reset();
                ArrayList sNameArray = new ArrayList();
                foreach (ServiceController aveSe in aveServiceArray)
                {
                    // The checks are independent ifs, so a single ServiceController can match only
                    // its own display name. Each match adds that service's process name to
                    // sNameArray.
                    if (aveSe.DisplayName == "NorreZo Control Service" && JobServiceChoose)
                    {
                        SetPanelInst_LB_DeleteFileName(rm.GetString("L0030", culture));
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("ZeusJob");
                        sNameArray.Add("NorreZoControl");
                    }
                    if (aveSe.DisplayName == "NorreZo Media Service" && MediaServiceChoose)
                    {
                        SetPanelInst_LB_DeleteFileName(rm.GetString("L0031", culture));
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("ZeusMedia");
                        sNameArray.Add("NorreZoMedia");
                    }
                    if (aveSe.DisplayName == "NorreZo Search Service" && SearchServiceChoose)
                    {
                        SetPanelInst_LB_DeleteFileName(rm.GetString("L0032", culture));
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("ZeusSearch");
                        sNameArray.Add("NorreZoSearch");
                    }
                    if (aveSe.DisplayName == "NorreZo Web Service" && WebServiceChoose)
                    {
                        SetPanelInst_LB_DeleteFileName(rm.GetString("L0033", culture));
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("WasCE");
                        sNameArray.Add("NorreZoWeb");
                    }
                    if (aveSe.DisplayName == "NorreZo Audit Service" && AuditServiceChoose)
                    {
                        SetPanelInst_LB_DeleteFileName(rm.GetString("L0034", culture));
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("ZeusAudit");
                        sNameArray.Add("NorreZoAuditor"); 
                    }
                    // The Report choice adds two process names and also controls the Report DB
                    // service below, which has no status line of its own.
                    if (aveSe.DisplayName == "NorreZo Report Service" && ReportServiceChoose)
                    {
                        SetPanelInst_LB_DeleteFileName(rm.GetString("L0045", culture));
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("ZeusReport");
                        sNameArray.Add("NorreZoReportor");
                        sNameArray.Add("ReportingServicesService");
                    }
                    if (aveSe.DisplayName == "NorreZo Report DB Service" && ReportServiceChoose)
                    {
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("ZeusReportDB");
                        sNameArray.Add("NorreZoReportorDB");
                    }
                    if (aveSe.DisplayName == "NorreZo Database Service" && DataBaseServiceChoose)
                    {
                        SetPanelInst_LB_DeleteFileName(rm.GetString("L0046", culture));
                        Thread.Sleep(1100);
                        GetParameter.UnInstallService("ZeusDatabase");
                        sNameArray.Add("NorreZoDatabase");
                    }
                }

                // These four process names are always added, whichever services were chosen.
                sNameArray.Add("NorreZoAdDiagnosticTool");
                sNameArray.Add("NorreZoConfigServer");
                sNameArray.Add("NorreZoConfigServerHA");
                sNameArray.Add("NorreZoRestartServices");


                GetParameter.KillProcess(sNameArray);
                // Fixed 8 s wait after GetParameter.KillProcess before the properties files are
                // read.
                Thread.Sleep(8000);
                #region send message to control
                // The five blocks below read the same three keys, one file per chosen service, in
                // the order Audit, Search, Report, Media, Web. A later file overwrites values from
                // an earlier one, so the Web file wins when several set the same key.
                if (AuditServiceChoose)
                {
                    paths = GetParameter.installpath();
                    if (File.Exists(paths + @"\ZeusAudit\etc\zeus-audit.properties"))
                    {
                        string messages = "";
                        System.IO.StreamReader reader = File.OpenText
                            (paths + @"\ZeusAudit\etc\zeus-audit.properties");
                        ArrayList dataCollection = new ArrayList();
                        try
                        {
                            while ((messages = reader.ReadLine()) != null)
                            {
                                // Splits on every '=', so Zeus.JobPort=8080 gives the value 8080,
                                // while a value that itself contains '=' keeps only the part
                                // before its second '='. A line equal to a key with no '=' throws
                                // on keyArray[1]; the catch closes the reader, logs L021 and moves
                                // on to the next file.
                                string[] keyArray = messages.Split('=');
                                if (keyArray[0] == "Zeus.JobHost")
                                {
                                    ControlServiceName = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.JobPort")
                                {
                                    ControlServicePort = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.SocketMode")
                                {
                                    SSLtype = keyArray[1];
                                }
                            }
                            reader.Close();
                        }
                        catch (Exception ex) 
                        {
                            reader.Close();
                            mylog.Error(log.GetString("L021", culture), ex); 
                        }
                    }
                }
                if (SearchServiceChoose)
                {
                    paths = GetParameter.installpath();
                    if (File.Exists(paths + @"\ZeusSearch\etc\zeus-search.properties"))
                    {
                        string messages = "";
                        System.IO.StreamReader reader = File.OpenText
                            (paths + @"\ZeusSearch\etc\zeus-search.properties");
                        ArrayList dataCollection = new ArrayList();
                        try
                        {
                            while ((messages = reader.ReadLine()) != null)
                            {
                                string[] keyArray = messages.Split('=');
                                if (keyArray[0] == "Zeus.JobHost")
                                {
                                    ControlServiceName = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.JobPort")
                                {
                                    ControlServicePort = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.SocketMode")
                                {
                                    SSLtype = keyArray[1];
                                }
                            }
                            reader.Close();
                        }
                        catch (Exception ex) 
                        {
                            reader.Close();
                            mylog.Error(log.GetString("L021", culture), ex); 
                        }
                    }
                }
                if (ReportServiceChoose)
                {
                    paths = GetParameter.installpath();
                    if (File.Exists(paths + @"\ZeusReport\etc\zeus-report.properties"))
                    {
                        string messages = "";
                        System.IO.StreamReader reader = File.OpenText
                            (paths + @"\ZeusReport\etc\zeus-report.properties");
                        ArrayList dataCollection = new ArrayList();
                        try
                        {
                            while ((messages = reader.ReadLine()) != null)
                            {
                                string[] keyArray = messages.Split('=');
                                if (keyArray[0] == "Zeus.JobHost")
                                {
                                    ControlServiceName = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.JobPort")
                                {
                                    ControlServicePort = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.SocketMode")
                                {
                                    SSLtype = keyArray[1];
                                }
                            }
                            reader.Close();
                        }
                        catch (Exception ex) 
                        {
                            reader.Close();
                            mylog.Error(log.GetString("L021", culture), ex); 
                        }
                    }
                }
                if (MediaServiceChoose)
                {
                    paths = GetParameter.installpath();
                    if (File.Exists(paths + @"\ZeusMedia\etc\zeus-media.properties"))
                    {
                        string messages = "";
                        System.IO.StreamReader reader = File.OpenText
                            (paths + @"\ZeusMedia\etc\zeus-media.properties");
                        ArrayList dataCollection = new ArrayList();
                        try
                        {
                            while ((messages = reader.ReadLine()) != null)
                            {
                                string[] keyArray = messages.Split('=');
                                if (keyArray[0] == "Zeus.JobHost")
                                {
                                    ControlServiceName = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.JobPort")
                                {
                                    ControlServicePort = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.SocketMode")
                                {
                                    SSLtype = keyArray[1];
                                }
                            }
                            reader.Close();
                        }
                        catch (Exception ex) 
                        {
                            reader.Close();
                            mylog.Error(log.GetString("L021", culture), ex); 
                        }
                    }

                }
                if (WebServiceChoose)
                {
                    paths = GetParameter.installpath();
                    if (File.Exists(paths + @"\WasCE\repository\ralmeno\zeus\1.0\zeus-1.0.war\WEB-INF\zeus-web.properties"))
                    {
                        string messages = "";
                        System.IO.StreamReader reader = File.OpenText
                            (paths + @"\WasCE\repository\ralmeno\zeus\1.0\zeus-1.0.war\WEB-INF\zeus-web.properties");
                        ArrayList dataCollection = new ArrayList();
                        try
                        {
                            while ((messages = reader.ReadLine()) != null)
                            {
                                string[] keyArray = messages.Split('=');
                                if (keyArray[0] == "Zeus.JobHost")
                                {
                                    ControlServiceName = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.JobPort")
                                {
                                    ControlServicePort = keyArray[1];
                                }
                                if (keyArray[0] == "Zeus.SocketMode")
                                {
                                    SSLtype = keyArray[1];
                                }
                            }
                            reader.Close();
                        }
                        catch (Exception ex) 
                        {
                            reader.Close();
                            mylog.Error(log.GetString("L021", culture), ex); 
                        }
                    }
                }
                // Values are trimmed before sending, and any failure is ignored, so the uninstall
                // goes on even if the control host cannot be reached.
                try
                {
                    GetParameter.SendMessageForControl(ControlServiceName.Trim(), ControlServicePort.Trim(),
                    SSLtype.Trim(), SearchServiceChoose, MediaServiceChoose,
                    WebServiceChoose, AuditServiceChoose, ReportServiceChoose, mylog);
                }
                catch { }
                #endregion

                SetPanelInst_LB_DeleteFileName("waiting....");
                // SaveServiceDocument throws if a chosen service's attribute is missing; in that
                // case the catch below still calls Set, so the file thread is not left waiting.
                SaveServiceDocument();
                // Releases the Uninstall thread that is blocked in WaitOne.
                myEventWaitHandle.Set();
            }
            catch (Exception ex)
            {
                mylog.Error(log.GetString("L026", culture), ex);
                myEventWaitHandle.Set();
            }
        }

        /// <summary>
        /// 保存服务文档
        /// </summary>
        public void SaveServiceDocument()
        {
            // Reloads the parameter document into the static root and Parameter fields, sets each
            // chosen service's flag attribute to "0", and saves it through GetParameter.docsave.
            // Attributes[name] returns null for a missing attribute, so the Value assignment then
            // throws.
            root = (System.Xml.XmlElement)(GetParameter.Readdocave());
            Parameter = (System.Xml.XmlElement)(root.GetElementsByTagName("Parameter")[0]);
            if (JobServiceChoose)
            {
                Parameter.Attributes["JobService"].Value = "0";
            }
            if (AuditServiceChoose)
            {
                Parameter.Attributes["AuditorService"].Value = "0";
            }
            if (MediaServiceChoose)
            {
                Parameter.Attributes["MediaService"].Value = "0";
            }
            if (WebServiceChoose)
            {
                Parameter.Attributes["WFEService"].Value = "0";
            }
            if (SearchServiceChoose)
            {
                Parameter.Attributes["SearchService"].Value = "0";
            }
            if (DataBaseServiceChoose)
            {
                Parameter.Attributes["DataBaseService"].Value = "0";
            }
            // The Report choice clears both ReportService and ReportDB, matching the two Report
            // services that were uninstalled.
            if (ReportServiceChoose)
            {
                Parameter.Attributes["ReportService"].Value = "0";
                Parameter.Attributes["ReportDB"].Value = "0";
            }
            // NorreZoOtherDBServer is cleared only when both Job and Audit were chosen.
            if (JobServiceChoose && AuditServiceChoose)
            {
                Parameter.Attributes["NorreZoOtherDBServer"].Value = "0";
            }
            GetParameter.docsave();
        }


        /// <summary>
        /// Walks the install folder with LoadFiles and then sets the bar to 99 whatever value the
        /// walk reached.
        /// </summary>
        private void DeleteFile()
        {
            DirectoryInfo DelFiles = new DirectoryInfo(GetParameter.installpath());
            LoadFiles(DelFiles.ToString());
            SetPro(99);
        }

        /// <summary>
        /// Keeps showing the name of the static file field while it is non-null, and stops once the
        /// bar reads 99. If file stays null, the loop never checks the bar.
        /// </summary>
        private void DisplayFileName()
        {
            string fileName = string.Empty;
            while (true)
            {
                if (file != null)
                {
                    fileName = file.FullName.ToString();

                    SetFileName(fileName);
                    if (fileName.Length > 66)
                    {
                        fileName = fileName.Substring(0, 62) + ".....";
                        SetFileName(fileName);
                    }
                    if (panelInst_AveProgressBar.Value == 99)
                    {
                        break;
                    }
                }
            }
        }

        //卸载线程中的Delegate
        public delegate void MyDelegate5(string text);
        /// <summary>
        /// Signatures used by the setters below to call themselves again on the UI thread.
        /// </summary>
        public delegate void MyDelegate6(int pro);
        public delegate void MyDelegate7(Image a);
        public delegate void MyDelegate8(Image a);
        public delegate void MyDelegate9(bool b);
        public delegate void MyDelegate10(bool b);
        public delegate void MyDelegate11(string name);

        /// <summary>
        /// Called from the file thread both through LoadFiles and directly; Invoke waits until the
        /// UI thread has set the value.
        /// </summary>
        private void SetPro(int pro)
        {
            if (panelInst_AveProgressBar.InvokeRequired)
            {
                MyDelegate6 name = new MyDelegate6(SetPro);
                panelInst_AveProgressBar.Invoke(name, new object[] { pro });
            }
            else
            {
                panelInst_AveProgressBar.Value = pro;
            }
        }
        private void SetbuttonNext(Image name)
        {
            if (buttonNext.InvokeRequired)
            {
                MyDelegate7 hand = new MyDelegate7(SetbuttonNext);
                buttonNext.Invoke(hand, new object[] { name });
            }
            else
            {
                buttonNext.Image = name;
            }
        }
        private void SetbuttonCancel(Image name)
        {
            if (buttonCancel.InvokeRequired)
            {
                MyDelegate8 hand = new MyDelegate8(SetbuttonCancel);
                buttonCancel.Invoke(hand, new object[] { name });
            }
            else
            {
                buttonCancel.Image = name;
            }
        }
        /// <summary>
        /// Sets the Enabled state of Next, marshalling to the UI thread when needed.
        /// </summary>
        private void buttonNextEn(bool name)
        {
            if (buttonNext.InvokeRequired)
            {
                MyDelegate9 hand = new MyDelegate9(buttonNextEn);
                buttonNext.Invoke(hand, new object[] { name });
            }
            else
            {
                buttonNext.Enabled = name;
            }
        }
        private void buttonCancelEn(bool name)
        {
            if (buttonCancel.InvokeRequired)
            {
                MyDelegate10 hand = new MyDelegate10(buttonCancelEn);
                buttonCancel.Invoke(hand, new object[] { name });
            }
            else
            {
                buttonCancel.Enabled = name;
            }
        }
        /// <summary>
        /// Shortens a path longer than 66 characters to its first 62 characters followed by five
        /// dots, for example a 70-character path becomes 67 characters. Unlike the other setters,
        /// it posts with BeginInvoke, so the file thread does not wait for the label to repaint.
        /// </summary>
        private void SetFileName(string name)
        {
            if (name.Length > 66)
            {
                name = name.Substring(0, 62) + ".....";

            }
            if (panelInst_LB_DeleteFileName.InvokeRequired)
            {
                panelInst_LB_DeleteFileName.BeginInvoke(new MyDelegate4(SetFileName), new object[] { name });
                
            }
            else
            {
                panelInst_LB_DeleteFileName.Text = name;
            }
        }

        /// <summary>
        /// Starts the service thread and the file thread, then stops the timer so it cannot fire
        /// again. The file thread waits on the handle, so only the service thread does work at
        /// first.
        /// </summary>
        private void timer_Uninst_Tick(object sender, System.EventArgs e)
        {
            UnService = new Thread(new ThreadStart(UninstallService));
            UnService.IsBackground = true;
            UnService.Start();
            deleteFile = new Thread(new ThreadStart(Uninstall));
            deleteFile.IsBackground = true;
            deleteFile.Start();
            timer_Uninst.Stop();
        }

		/// <summary>
		/// Each service checkbox handler mirrors its Checked state into its static flag. Next is
		/// enabled with the L0019 image when any of the Job, Media, Web, Search, Audit or Report
		/// boxes is ticked, and disabled with L0020 otherwise.
		/// </summary>
		private void panelDBServMedia_CB_JobServer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (panelDBServMedia_CB_JobServer.Checked)
			{
				JobServiceChoose = true;
			}
			else
			{
				JobServiceChoose = false;
			}
			// The Database checkbox is not part of this test, so ticking only Database leaves Next
			// disabled.
			if (panelDBServMedia_CB_JobServer.Checked || panelDBServMedia_CB_MediaServer.Checked
				|| panelDBServMedia_CB_Server.Checked || panelDBServMedia_CB_SearchServer.Checked
				|| panelDBServMedia_CB_AuditorServer.Checked ||
				panelDBServMedia_CB_ReportingServer.Checked)
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
				buttonNext.Enabled = false;
			}
		}

		/// <summary>
		/// Same pattern as the Job handler, for MediaServiceChoose.
		/// </summary>
		private void panelDBServMedia_CB_MediaServer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (panelDBServMedia_CB_MediaServer.Checked)
			{
				MediaServiceChoose = true;
			}
			else
			{
				MediaServiceChoose = false;
			}
			if (panelDBServMedia_CB_JobServer.Checked || panelDBServMedia_CB_MediaServer.Checked
				|| panelDBServMedia_CB_Server.Checked || panelDBServMedia_CB_SearchServer.Checked
				|| panelDBServMedia_CB_AuditorServer.Checked ||
				panelDBServMedia_CB_ReportingServer.Checked)
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
				buttonNext.Enabled = false;
			}
		}

		/// <summary>
		/// Same pattern, for WebServiceChoose.
		/// </summary>
		private void panelDBServMedia_CB_Server_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if (panelDBServMedia_CB_Server.Checked)
			{
				WebServiceChoose = true;
			}
			else if(!panelDBServMedia_CB_Server.Checked)
			{
				WebServiceChoose = false;
			}
			if (panelDBServMedia_CB_JobServer.Checked || panelDBServMedia_CB_MediaServer.Checked
				|| panelDBServMedia_CB_Server.Checked || panelDBServMedia_CB_SearchServer.Checked
				|| panelDBServMedia_CB_AuditorServer.Checked ||
				panelDBServMedia_CB_ReportingServer.Checked)
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
				buttonNext.Enabled = false;
			}
		}

		/// <summary>
		/// Same pattern, for SearchServiceChoose.
		/// </summary>
		private void panelDBServMedia_CB_SearchServer_CheckedChanged
			(object sender, System.EventArgs e)
		{
			if (panelDBServMedia_CB_SearchServer.Checked)
			{
				SearchServiceChoose = true;
			}
			else if(!panelDBServMedia_CB_SearchServer.Checked)
			{
				SearchServiceChoose = false;
			}
			if (panelDBServMedia_CB_JobServer.Checked || panelDBServMedia_CB_MediaServer.Checked
				|| panelDBServMedia_CB_Server.Checked || panelDBServMedia_CB_SearchServer.Checked
				|| panelDBServMedia_CB_AuditorServer.Checked ||
				panelDBServMedia_CB_ReportingServer.Checked)
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
				buttonNext.Enabled = false;
			}
		}

		/// <summary>
		/// Same pattern, for AuditServiceChoose.
		/// </summary>
		private void panelDBServMedia_CB_AuditorServer_CheckedChanged
			(object sender, System.EventArgs e)
		{
			if (panelDBServMedia_CB_AuditorServer.Checked)
			{
				AuditServiceChoose = true;
			}
			else if (!panelDBServMedia_CB_AuditorServer.Checked)
			{
				AuditServiceChoose = false;
			}
			if (panelDBServMedia_CB_JobServer.Checked || panelDBServMedia_CB_MediaServer.Checked
				|| panelDBServMedia_CB_Server.Checked || panelDBServMedia_CB_SearchServer.Checked
				|| panelDBServMedia_CB_AuditorServer.Checked ||
				panelDBServMedia_CB_ReportingServer.Checked)
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
				buttonNext.Enabled = false;
			}
		}

		/// <summary>
		/// Welcome-page controls: three radio buttons choose Modify, Repair or Remove, and each has
		/// a picture and a description label.
		/// </summary>
		private System.Windows.Forms.Panel panelWelcome;
		private System.Windows.Forms.PictureBox picRemove;
		private System.Windows.Forms.PictureBox picRepair;
		private System.Windows.Forms.PictureBox picModify;
		private ElbeTix.AveRadioButton ARBRemove;
		private ElbeTix.AveRadioButton ARBRepair;
		private ElbeTix.AveRadioButton ARBModify;
		private System.Windows.Forms.Label lblRemove;
		private System.Windows.Forms.Label lblRepair;
		private System.Windows.Forms.Label lblModify;

		/// <summary>
		/// The three radio handlers share one body, so the pictures are right whichever button
		/// raised the event. The chain checks Modify, then Repair, then Remove, and applies the
		/// two-image-per-picture rule described in ModeSelect.
		/// </summary>
		private void ARBModify_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ARBModify.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0023", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRepair.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0025", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRemove.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0027", culture)));
			}
		}

		/// <summary>
		/// Same body as ARBModify_CheckedChanged.
		/// </summary>
		private void ARBRepair_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ARBModify.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0023", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRepair.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0025", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRemove.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0027", culture)));
			}
		}

		/// <summary>
		/// Same body as ARBModify_CheckedChanged.
		/// </summary>
		private void ARBRemove_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ARBModify.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0023", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRepair.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0025", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0028", culture)));
			}
			else if (ARBRemove.Checked)
			{
				picModify.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0024", culture)));
				picRepair.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0026", culture)));
				picRemove.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0027", culture)));
			}
		}

		/// <summary>
		/// Back works only from the service list: it returns to the welcome page, disables Back and
		/// enables Next with the L0019 image. Any other page ignores the click, and a failure is
		/// only logged.
		/// </summary>
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				switch (page)
				{
					case "panelChooseUninstallSevice":
						page = "panelWelcome";
						panelChooseUninstallService.Visible = false;
						panelWelcome.Visible = true;
						buttonBack.Image = System.Drawing.Image.FromStream
							(assembly.GetManifestResourceStream(rm.GetString("L0016", culture)));
						buttonBack.Enabled = false;
						buttonNext.Image = System.Drawing.Image.FromStream
							(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
						buttonNext.Enabled = true;
						break;
				}
			}
			catch (Exception ex)
			{
				mylog.Error(log.GetString("L026", culture), ex);
			}
		}

		/// <summary>
		/// Same pattern as the other service handlers, for ReportServiceChoose.
		/// </summary>
		private void panelDBServMedia_CB_ReportingServer_CheckedChanged
			(object sender, System.EventArgs e)
		{
			if (panelDBServMedia_CB_ReportingServer.Checked)
			{
				ReportServiceChoose = true;
			}
			else if(!panelDBServMedia_CB_ReportingServer.Checked)
			{
				ReportServiceChoose = false;
			}
			if (panelDBServMedia_CB_JobServer.Checked || panelDBServMedia_CB_MediaServer.Checked
				|| panelDBServMedia_CB_Server.Checked || panelDBServMedia_CB_SearchServer.Checked
				|| panelDBServMedia_CB_AuditorServer.Checked ||
				panelDBServMedia_CB_ReportingServer.Checked)
			{
				buttonNext.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream
					(rm.GetString("L0019", culture)));
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
				buttonNext.Enabled = false;
			}
		}

		/// <summary>
		/// Sets DataBaseServiceChoose like the other handlers, but this box's own state does not
		/// count toward enabling Next.
		/// </summary>
		private void panelDBServMedia_CB_DatabaseServer_CheckedChanged
			(object sender, System.EventArgs e)
		{
			if (panelDBServMedia_CB_DatabaseServer.Checked)
			{
				DataBaseServiceChoose = true;
			}
			else if (!panelDBServMedia_CB_DatabaseServer.Checked)
			{
				DataBaseServiceChoose = false;
			}
			if (panelDBServMedia_CB_JobServer.Checked || panelDBServMedia_CB_MediaServer.Checked
				|| panelDBServMedia_CB_Server.Checked || panelDBServMedia_CB_SearchServer.Checked
				|| panelDBServMedia_CB_AuditorServer.Checked ||
				panelDBServMedia_CB_ReportingServer.Checked)
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0019", culture)));
				buttonNext.Enabled = true;
			}
			else
			{
				buttonNext.Image = System.Drawing.Image.FromStream
					(assembly.GetManifestResourceStream(rm.GetString("L0020", culture)));
				buttonNext.Enabled = false;
			}
		}
	}
}
