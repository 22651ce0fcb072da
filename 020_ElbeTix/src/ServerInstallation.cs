/*
 * Edits the host, port, SSL, HTTPS, IPv6 and database settings of the locally installed services
 * from one borderless form, then writes them back to each service's properties files and the web
 * container's config files and opens a restart dialog. ServerInstallation_Load reads the
 * installed-service flags from the Parameter element returned by GetParameter.Readdocave. It fills
 * the boxes from each service's StaticProperties reader and disables the boxes of services flagged
 * "0". buttonNext_Click validates through Confirm, copies the boxes into public static fields,
 * rewrites database credentials and tests them with batch scripts, restoring the lines it kept
 * when a test fails, and then calls the static per-service save methods, which read only those
 * fields. The certificate radio handlers build keystore files with Java tools, and Next later
 * copies them into each service's etc folder; the port test runs on background threads that
 * marshal back to the UI thread.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.ServiceProcess;
using System.Reflection;
using System.Globalization;
using System.Resources;

using System.Drawing.Drawing2D;

using System.Runtime.InteropServices;

using System.Management;
using LogonUserW;
using restart_services;

namespace ElbeTix
{
    /// <summary>
    /// Most of the form's state lives in public static fields rather than instance fields. Values
    /// set by one instance therefore remain for later instances, and they are what the static save
    /// methods read once Next has copied the text boxes into them.
    /// </summary>
    public class ServerInstallation : System.Windows.Forms.Form
    {
        #region 控件声明
        private SkinImage aveSkinControl;
        private AveButton buttonClose;
        private AveButton buttonMini;
        /// <summary>
        /// Host and port boxes for the Media, Control and web front-end services. Load fills them
        /// from properties files, Confirm validates only the ones left enabled, and Next copies
        /// them into the static fields.
        /// </summary>
        private System.Windows.Forms.TextBox panelManagerConfig_TB_MediaPort;
        private System.Windows.Forms.TextBox panelManagerConfig_TB_MediaHost;
        private System.Windows.Forms.TextBox panelManagerConfig_TB_JobPort;
        private System.Windows.Forms.TextBox panelManagerConfig_TB_JobHost;
        private System.Windows.Forms.TextBox panelManagerConfig_TB_WFEPort;
        private System.Windows.Forms.TextBox panelManagerConfig_TB_WFEHost;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Search host and port boxes. Load disables them when the Search flag is "0", which also
        /// removes them from Confirm's checks.
        /// </summary>
        private System.Windows.Forms.TextBox SearchServiceHostName;
        private System.Windows.Forms.TextBox SearchServicePort;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Certificate choice used when SSL runs with a user-defined certificate. Its SelectedIndex
        /// is saved as the SSLMode value and restored at load through int.Parse, so the order in
        /// which Load adds the three items fixes what each saved number means.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Switches the web server between its HTTP and HTTPS connectors. Toggling it swaps the web
        /// port box between OldHttpsPort and OldWasCEPort and enables or clears the two HTTPS
        /// certificate radios.
        /// </summary>
        private AveCheckBox chkHttps;
        /// <summary>
        /// Success and failure markers for the Control Service port test. TestJob shows exactly one
        /// of the two after each run and hides the spinner in pictureBox3.
        /// </summary>
        private System.Windows.Forms.PictureBox panelAgentConfig07_pictureBox1;
        private System.Windows.Forms.PictureBox panelAgentConfig07_pictureBox2;
        private AveButton panelAgentConfig07_TestNetPort;
        /// <summary>
        /// SSL switch for socket traffic between services. Its CheckedChanged handler enables the
        /// two certificate radios and checks the built-in one, so setting Checked in code has the
        /// same side effects as a click.
        /// </summary>
        private AveCheckBox checkBoxSSL;
        private AveRadioButton radioButtonUserCert;
        private AveRadioButton radioButtonNorreZoCert;
        private AveRadioButton radioButtonUserCertHttps;
        private AveRadioButton radioButtonNorreZoCertHttps;
        private AveButton buttonCancel;
        private AveButton buttonNext;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox AuditServiceHostName;
        private System.Windows.Forms.TextBox AuditServicePort;
        /// <summary>
        /// Designer container released in Dispose. No component in InitializeComponent is added to
        /// it, so it can stay null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox panelManagerConfig_TB_NetworkPort;
        #endregion

        #region 参数配置声明
        /// <summary>
        /// Static XML slots. The report branch of buttonNext_Click declares locals with the same
        /// names, so that branch never writes to these fields.
        /// </summary>
        public static System.Xml.XmlElement root;
        public static string NorreZoDBServer;
        public static System.Xml.XmlElement Parameter;
        /// <summary>
        /// The logger is requested for the type that declares the field initializer, which is this
        /// class. The static save methods and haveJobs log through it as well.
        /// </summary>
        public static EventLogger mylog = EventLogger.GetInstance(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Installed-service flags taken from the Parameter attributes in Load. "1" fills and
        /// enables the matching boxes. For the web, Media, Search, Audit and Report services "0"
        /// disables them; any other value leaves the boxes enabled and empty.
        /// </summary>
        public static string WasCEService = "";
        public static string JobService = "";
        public static string MediaService = "";
        public static string SearchService = "";
        public static string AuditService = "";
        /// <summary>
        /// Set from a separate Parameter attribute. "1" makes Load parse the SQL Server settings of
        /// the Control and Audit properties files, and makes Next save those settings and test them
        /// with the connect scripts.
        /// </summary>
        public static string SQLService = "";
        public static string ReportService = ""; //Report服务
        /// <summary>
        /// Report database mode. "2" reads and writes the Derby-based report database settings. "1"
        /// rewrites the SQL report credentials and runs two connect scripts. "0" with the Control
        /// Service installed lets Next set the mode from ReportConfiguration. A missing attribute
        /// becomes "0".
        /// </summary>
        public static string IsReportDB = ""; //Report数据库服务

        public static string NorreZoOtherDBServer = "0";
        public static string AccoutName = "";
        public static string UserPassWord = "";
        /// <summary>
        /// Control database settings parsed from the job properties file in Load. Next writes the
        /// user and a re-encrypted password back, unless ControlConfiguration.IsLoad says that
        /// dialog supplied its own values.
        /// </summary>
        public static string ControlSQLHostName = "";
        public static string ControlSQLDataName = "";
        public static string ControlSQLDataUser = "";
        public static string ControlSQLDataPassword = "";
        /// <summary>
        /// Audit database settings parsed from the audit properties file in Load. Next writes them
        /// back in the same way, deferring to AuditConfiguration when its IsLoad flag is set.
        /// </summary>
        public static string AuditSQLHostName = "";
        public static string AuditSQLDataName = "";
        public static string AuditSQLDataUser = "";
        public static string AuditSQLDataPassword = "";
        /// <summary>
        /// Copied from the report database port box just before the ReportConfiguration dialog
        /// opens, so that dialog can read the current value.
        /// </summary>
        public static string ReportDatabasePort = ""; //Report服务端口
        /// <summary>
        /// "1" or "0", kept in step with the IPv6 check box by its handler and again by Next. Every
        /// save method writes it under the IPMode key.
        /// </summary>
        public static string UseIPv6 = "0";
        #endregion

        #region Service名称定义
        public int instServiceNumber;
        public static int instServiceProcess = 0;
        public int labelState;
        public static string ApacheTomcat;
        public static string NorreZoNetServer;
        public static string NorreZoMediaServer;
        /// <summary>
        /// Controllers for the service names shown, resolved through GetParameter.getservice when
        /// the type is first initialized.
        /// </summary>
        public static ServiceController RalmeNoJob = GetParameter.getservice("NorreZoControl");
        public static ServiceController RalmeNoWeb = GetParameter.getservice("NorreZoWeb");
        public static ServiceController RalmeNoMedia = GetParameter.getservice("NorreZoMedia");
        public static ServiceController RalmeNoSearch = GetParameter.getservice("NorreZoSearch");
        public static ServiceController RalmeNoAudit = GetParameter.getservice("NorreZoAuditor");
        public static ServiceController RalmeNoReport = GetParameter.getservice("NorreZoReport"); //Report服务
        public static ServiceController RalmeNoReportDB = GetParameter.getservice("NorreZoReportDB"); //Report数据库服务
        #endregion

        /// <summary>
        /// A single ErrorForm reused by TestJob for every failed test. The other paths create a new
        /// ErrorForm each time they report a problem.
        /// </summary>
        private ErrorForm errorForm = new ErrorForm();

        #region 全局变量声明

        /// <summary>
        /// Mode codes chosen in Next and read by every save method. socketMode is "0" without SSL,
        /// "1" for the built-in keystores and "2" for the user keystores plus SSLMode; httpsMode
        /// uses the same 0/1/2 scheme for the web connector.
        /// </summary>
        public static string socketMode = "";
        public static string sslMode = "";
        public static string httpsMode = "";
        /// <summary>
        /// Snapshot of the text boxes taken in Next after Confirm passes. The static save methods
        /// read only these fields, so they must be assigned before jobSave and the other save
        /// methods run.
        /// </summary>
        public static string JobPort = ""; //Job端口
        public static string ManagerWebService_Port = "";

        public static string JobHostName = ""; //Job主机
        public static string SearchPort = ""; //Search端口
        public static string SearchHostName = ""; //Search主机
        public static string AuditPort = ""; //Audit端口
        public static string AuditHostName = ""; //Audit主机
        public static string ReportPort = ""; //Report端口
        public static string ReportHostName = ""; //Report主机
        public static string ReportDBHostName = ""; //Report数据库主机
        public static string ReportDBPort = ""; //Report数据库通信端口
        public static string ReportDBNetPort = ""; //Report数据库Web服务端口

        /// <summary>
        /// The web port and the HTTPS port share one box, so this holds the HTTPS port when HTTPS
        /// is checked and the HTTP port otherwise. webSave pairs it with OldWasCEPort or
        /// OldHttpsPort for the other connector.
        /// </summary>
        public static string WebPort = ""; //WasCE端口
        public static string WebNetworkPort = ""; //Web端口
        public static string WebHostName = ""; //Web主机
        public static string MediaPort = ""; //Media端口
        /// <summary>
        /// Media host copied from its box in Next and written by mediaSave under both the MediaHost
        /// and MediaName keys.
        /// </summary>
        public static string MediaHoseName = ""; //Media主机

        public static string HostName = "";
        public static string AccountName = "";
        public static string PassWord = "";
        /// <summary>
        /// Random 8-character keystore passwords made by the user-certificate handlers. Their
        /// encrypted forms are written with an {encrypted} prefix, and an empty encrypted value
        /// means no user keystore was built while this process ran.
        /// </summary>
        public static string KeyStorePassword = string.Empty;
        public static string EncryptKeyStorePassword = string.Empty;
        public static string KeyStorePasswordHttps = string.Empty;
        public static string EncryptKeyStorePasswordHttps = string.Empty;

        /// <summary>
        /// Set in Load when the Parameter element has no ReportService attribute. The Report and
        /// report database fields then get the local host name and fixed default ports instead of
        /// values read from files.
        /// </summary>
        public static bool isUpdatePath = false;
        public static bool AccountType = false;
        public static bool PassWordType = false;
        /// <summary>
        /// Set from chkHttps in Next and passed to webSave, which uses it to pick the HTTPS or HTTP
        /// write path.
        /// </summary>
        public static bool HttpsType = false;
        public static bool ActiveDirectory = false;
        /// <summary>
        /// One-shot flags. Load sets each one right before it checks a user-certificate radio, so
        /// that radio's CheckedChanged handler clears the flag and returns instead of asking for a
        /// certificate and building keystores again.
        /// </summary>
        public static bool SSLFirstLoad = false;
        public static bool HTTPSFirstLoad = false;
        public static bool IsConfigReportService = false;

        /// <summary>
        /// Port and host values as loaded. Confirm skips the in-use check for a port that still
        /// equals its loaded value, and haveJobs connects to OldJobHostName and OldJobPort. This
        /// class only reads OldWasCEPort and OldHttpsPort: it uses them for the HTTPS toggle and in
        /// webSave.
        /// </summary>
        public static string OldWasCEPort = "";
        public static string OldHttpsPort = "";
        public static string OldJobPort = "";
        public static string OldJobHostName = "";
        public static string OldMediaPort = "";

        public static string webserver = "Tomcat";
        /// <summary>
        /// Install root, captured when the type is initialized. Load and the save methods build
        /// properties paths by appending a backslash and a service folder to it.
        /// </summary>
        public static string paths = GetParameter.installpath();
        public static string oldstring = "";
        public static string packagetype = "Prodemo";
        public static string defaultdb = "MySQL";

        public static bool ok = false;
        public static bool cancel = false;
        /// <summary>
        /// Mirrors the IPv6 check box and is updated by its CheckedChanged handler.
        /// </summary>
        public static bool isIPv6 = false;

        /// <summary>
        /// Alias values read from the properties files in Load. When one is set, its decrypted form
        /// replaces the SQL host name that was built from the JDBC URL.
        /// </summary>
        public static string JobAliasName;
        public static string AuditAliasName;
        /// <summary>
        /// Instance names cut from the JDBC URL. A non-empty one is appended to the host as
        /// host\instance.
        /// </summary>
        public static string JobInstanceName;
        public static string AuditInstanceName;

        public static bool canclose = false;
        public static int ReportConfigDBMethod = -1;
        public static int ReportWarehouseDBMethod = -1;
        /// <summary>
        /// Set from the job properties value for the report service's same-host setting during
        /// Load. Only the exact string "true" makes it true.
        /// </summary>
        public static bool SameComputer = false;

        #endregion

        /// <summary>
        /// Win32 logon import. SetLastError lets a failed call's code be read with
        /// Marshal.GetLastWin32Error, and on success the token handle comes back through phToken.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "LogonUser", SetLastError = true)]
        public static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        /// <summary>
        /// Imports the Netapi32 call that returns a buffer pointer for the requested information
        /// level. The int result is a status code, and zero means success.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetWkstaUserGetInfo(string reserved, int level, out IntPtr bufptr);

        /// <summary>
        /// Sequential Unicode layout mirroring the level-1 workstation user record, so a buffer
        /// returned at level 1 can be read with Marshal.PtrToStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WKSTA_USER_INFO_1
        {
            public String wkui1_username;
            public String wkui1_logon_domain;
            public String wkui1_oth_domains;
            public String wkui1_logon_server;
        };

        /// <summary>
        /// Lines collected as Next reads properties files. arrylistOld1 gets the job file lines
        /// from the SSL pass and the Control database pass, arrylistOld2 the audit file lines, and
        /// arrylistOld3 the job file lines from the report passes. After a failed connect script
        /// the file is rewritten from these lists.
        /// </summary>
        public ArrayList arrylistOld1 = new ArrayList();
        public ArrayList arrylistOld2 = new ArrayList();
        public ArrayList arrylistOld3 = new ArrayList();
        public ArrayList arrylistOld4 = new ArrayList();

        public delegate void CheckBoxVisibleSet(bool en, AveCheckBox ch);
        /// <summary>
        /// Has the same signature as SetPicVisible, so that method can post itself back to a
        /// picture box's UI thread through BeginInvoke.
        /// </summary>
        public delegate void PictureBoxVisibleSet(bool en, PictureBox pb);
        private ArrayList panelCollection = new ArrayList();



        string location = Assembly.GetExecutingAssembly().Location;
        /// <summary>
        /// Source of the manifest resource streams that Load turns into the background and button
        /// images.
        /// </summary>
        Assembly assembly = Assembly.GetExecutingAssembly();

        public static long cabSize = 0;

        /// <summary>
        /// 写入站点配置文件
        /// </summary>
        public static bool writeFile(byte[] pReadByte, string fileName)
        {
            // Creates or truncates fileName and writes the whole array. Any exception, such as a
            // null array or an unwritable path, is swallowed and reported as false, and the
            // finally block closes the stream on both the success and failure paths.
            FileStream pFileStream = null;
            try
            {
                pFileStream = new FileStream(fileName, FileMode.Create);
                pFileStream.Write(pReadByte, 0, pReadByte.Length);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (pFileStream != null)
                    pFileStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Drag state for ServerInstallation_MouseMove. isFirst means the next left-button move
        /// only records the anchor, toBlock lets every second move event shift the form, and
        /// prevLeftClick holds the anchor in client coordinates.
        /// </summary>
        private bool isFirst = true;
        private bool toBlock = true;
        private Point prevLeftClick;

        #region 获取所有Static property
        /// <summary>
        /// One properties reader per service, created with the form. Load checks Hasfile before any
        /// GetValue call, and the IPv6 handler writes the IPMode value through the job reader.
        /// </summary>
        private StaticProperties sp_ZeusJob = StaticProperties.GetZeusJob();
        private StaticProperties sp_ZeusWeb = StaticProperties.GetZeusWeb();
        private StaticProperties sp_ZeusMedia = StaticProperties.GetZeusMedia();
        private StaticProperties sp_ZeusAudit = StaticProperties.GetZeusAudit();
        private StaticProperties sp_ZeusSearch = StaticProperties.GetZeusSearch();
        private StaticProperties sp_ZeusReport = StaticProperties.GetZeusReport();
        private StaticProperties sp_ZeusReportDB = StaticProperties.GetZeusReportDB();
        #endregion

        #region 多语言的全局变量
        /// <summary>
        /// Stays null in this class. ResourceManager.GetString with a null culture resolves against
        /// the thread's current UI culture.
        /// </summary>
        public static CultureInfo culture = null;
        /// <summary>
        /// rm supplies the user-interface texts and resource names in the language chosen in the
        /// constructor; log supplies the messages passed to mylog.
        /// </summary>
        public static ResourceManager rm = null;
        public static ResourceManager log = null;
        private Label label7;
        #endregion

        /// <summary>
        /// Decides which ReportDB value Next writes when ReportConfiguration.IsRCSQL is set: true
        /// writes "2" and false writes "1". Nothing else in this class reads it.
        /// </summary>
        public static bool isRCBuildIn = false;
        private TextBox ReportServicePort;
        private TextBox ReportServiceHostName;
        private Label label23;
        private AveButton ControlDBbutton;
        private AveButton AuditDBbutton;
        private AveButton ReportDBbutton;
        private PictureBox pictureBox3;
        private Label label5;
        private Label label11;
        private Label label3;
        private TextBox ReportServiceDBPort;
        private TextBox ReportServiceDBHostName;
        private TextBox ReportServiceDBNetPort;
        /// <summary>
        /// The IPv6 switch. Changing Checked, including from Load, runs
        /// EnableIPv6Manager_CheckedChanged, which writes the IPMode value straight into the job
        /// properties.
        /// </summary>
        private AveCheckBox EnableIPv6Manager;
        private Label label10;
        /// <summary>
        /// Manager web service port box. freshWebServicePort enables it only when the Control host
        /// names this machine, so Confirm checks it only in that case.
        /// </summary>
        private TextBox ManagerWebServicePort;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ServerInstallation()
        {
            //判断选择语言
            if (Form1.Language == "Japanese")
            {
                // Form1.Language set to "Japanese" picks the Japanese resource set, and any other
                // value falls back to English. rm and log are static, so each new form replaces
                // them for all code that reads these fields.
                rm = new ResourceManager("ElbeTix.MivaRa.Japanese", typeof(Form1).Assembly);
            }
            else
            {
                rm = new ResourceManager("ElbeTix.MivaRa.English", typeof(Form1).Assembly);
            }

            // The log resource set does not depend on the language; it supplies the message texts
            // passed to mylog.
            log = new ResourceManager("ElbeTix.MivaRa.Log", typeof(Form1).Assembly);
            
            
            // Runs before BitmapRegion.CreateControlRegion, so that call is made on a form that
            // already has its designer-set background and controls.
            InitializeComponent();

            //用于界面换肤
            BitmapRegion.CreateControlRegion(this, "Form1");
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose; the finalizer path
            // skips managed objects.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerInstallation));
            this.panelManagerConfig_TB_MediaPort = new System.Windows.Forms.TextBox();
            this.panelManagerConfig_TB_MediaHost = new System.Windows.Forms.TextBox();
            this.panelManagerConfig_TB_JobPort = new System.Windows.Forms.TextBox();
            this.panelManagerConfig_TB_JobHost = new System.Windows.Forms.TextBox();
            this.panelManagerConfig_TB_WFEPort = new System.Windows.Forms.TextBox();
            this.panelManagerConfig_TB_WFEHost = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.SearchServiceHostName = new System.Windows.Forms.TextBox();
            this.SearchServicePort = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonUserCert = new AveRadioButton();
            this.radioButtonNorreZoCert = new AveRadioButton();
            this.checkBoxSSL = new AveCheckBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonUserCertHttps = new AveRadioButton();
            this.radioButtonNorreZoCertHttps = new AveRadioButton();
            this.chkHttps = new AveCheckBox();
            this.panelAgentConfig07_pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelAgentConfig07_pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.AuditServiceHostName = new System.Windows.Forms.TextBox();
            this.AuditServicePort = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelManagerConfig_TB_NetworkPort = new System.Windows.Forms.TextBox();
            this.ReportServicePort = new System.Windows.Forms.TextBox();
            this.ReportServiceHostName = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ReportServiceDBPort = new System.Windows.Forms.TextBox();
            this.ReportServiceDBHostName = new System.Windows.Forms.TextBox();
            this.ReportServiceDBNetPort = new System.Windows.Forms.TextBox();
            this.ReportDBbutton = new AveButton();
            this.AuditDBbutton = new AveButton();
            this.ControlDBbutton = new AveButton();
            this.buttonCancel = new AveButton();
            this.buttonNext = new AveButton();
            this.panelAgentConfig07_TestNetPort = new AveButton();
            this.buttonClose = new AveButton();
            this.buttonMini = new AveButton();
            this.aveSkinControl = new SkinImage();
            this.EnableIPv6Manager = new AveCheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ManagerWebServicePort = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelAgentConfig07_pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAgentConfig07_pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // panelManagerConfig_TB_MediaPort
            // 
            this.panelManagerConfig_TB_MediaPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelManagerConfig_TB_MediaPort.Location = new System.Drawing.Point(402, 184);
            this.panelManagerConfig_TB_MediaPort.Name = "panelManagerConfig_TB_MediaPort";
            this.panelManagerConfig_TB_MediaPort.Size = new System.Drawing.Size(80, 21);
            this.panelManagerConfig_TB_MediaPort.TabIndex = 5;
            // 
            // panelManagerConfig_TB_MediaHost
            // 
            this.panelManagerConfig_TB_MediaHost.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelManagerConfig_TB_MediaHost.Location = new System.Drawing.Point(248, 185);
            this.panelManagerConfig_TB_MediaHost.Name = "panelManagerConfig_TB_MediaHost";
            this.panelManagerConfig_TB_MediaHost.Size = new System.Drawing.Size(148, 21);
            this.panelManagerConfig_TB_MediaHost.TabIndex = 4;
            // 
            // panelManagerConfig_TB_JobPort
            // 
            this.panelManagerConfig_TB_JobPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelManagerConfig_TB_JobPort.Location = new System.Drawing.Point(402, 88);
            this.panelManagerConfig_TB_JobPort.Name = "panelManagerConfig_TB_JobPort";
            this.panelManagerConfig_TB_JobPort.Size = new System.Drawing.Size(80, 21);
            this.panelManagerConfig_TB_JobPort.TabIndex = 1;
            // 
            // panelManagerConfig_TB_JobHost
            // 
            this.panelManagerConfig_TB_JobHost.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelManagerConfig_TB_JobHost.Location = new System.Drawing.Point(248, 88);
            this.panelManagerConfig_TB_JobHost.Name = "panelManagerConfig_TB_JobHost";
            this.panelManagerConfig_TB_JobHost.Size = new System.Drawing.Size(148, 21);
            this.panelManagerConfig_TB_JobHost.TabIndex = 0;
            this.panelManagerConfig_TB_JobHost.TextChanged += new System.EventHandler(this.panelManagerConfig_TB_JobHost_TextChanged);
            // 
            // panelManagerConfig_TB_WFEPort
            // 
            this.panelManagerConfig_TB_WFEPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelManagerConfig_TB_WFEPort.Location = new System.Drawing.Point(402, 216);
            this.panelManagerConfig_TB_WFEPort.Name = "panelManagerConfig_TB_WFEPort";
            this.panelManagerConfig_TB_WFEPort.Size = new System.Drawing.Size(80, 21);
            this.panelManagerConfig_TB_WFEPort.TabIndex = 7;
            // 
            // panelManagerConfig_TB_WFEHost
            // 
            this.panelManagerConfig_TB_WFEHost.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelManagerConfig_TB_WFEHost.Location = new System.Drawing.Point(248, 216);
            this.panelManagerConfig_TB_WFEHost.Name = "panelManagerConfig_TB_WFEHost";
            this.panelManagerConfig_TB_WFEHost.Size = new System.Drawing.Size(148, 21);
            this.panelManagerConfig_TB_WFEHost.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(24, 188);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(192, 16);
            this.label8.TabIndex = 32;
            this.label8.Text = "Media Service:";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(23, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(169, 16);
            this.label4.TabIndex = 30;
            this.label4.Text = "Control Service:";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(25, 219);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(192, 16);
            this.label2.TabIndex = 28;
            this.label2.Text = "Web Server:";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(25, 287);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(192, 16);
            this.label9.TabIndex = 49;
            this.label9.Text = "Search Service:";
            // 
            // SearchServiceHostName
            // 
            this.SearchServiceHostName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchServiceHostName.Location = new System.Drawing.Point(248, 287);
            this.SearchServiceHostName.Name = "SearchServiceHostName";
            this.SearchServiceHostName.Size = new System.Drawing.Size(148, 21);
            this.SearchServiceHostName.TabIndex = 9;
            // 
            // SearchServicePort
            // 
            this.SearchServicePort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchServicePort.Location = new System.Drawing.Point(402, 287);
            this.SearchServicePort.Name = "SearchServicePort";
            this.SearchServicePort.Size = new System.Drawing.Size(80, 21);
            this.SearchServicePort.TabIndex = 10;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.radioButtonUserCert);
            this.groupBox2.Controls.Add(this.radioButtonNorreZoCert);
            this.groupBox2.Controls.Add(this.checkBoxSSL);
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.ForeColor = System.Drawing.Color.Transparent;
            this.groupBox2.Location = new System.Drawing.Point(46, 458);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(272, 78);
            this.groupBox2.TabIndex = 66;
            this.groupBox2.TabStop = false;
            // 
            // radioButtonUserCert
            // 
            this.radioButtonUserCert.AutoSize = true;
            this.radioButtonUserCert.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonUserCert.Enabled = false;
            this.radioButtonUserCert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.radioButtonUserCert.ForeColor = System.Drawing.Color.White;
            this.radioButtonUserCert.Location = new System.Drawing.Point(16, 52);
            this.radioButtonUserCert.Name = "radioButtonUserCert";
            this.radioButtonUserCert.Size = new System.Drawing.Size(135, 17);
            this.radioButtonUserCert.TabIndex = 64;
            this.radioButtonUserCert.TabStop = true;
            this.radioButtonUserCert.Text = "User-defined Certificate";
            this.radioButtonUserCert.UseVisualStyleBackColor = true;
            this.radioButtonUserCert.CheckedChanged += new System.EventHandler(this.radioButtonUserCert_CheckedChanged);
            // 
            // radioButtonNorreZoCert
            // 
            this.radioButtonNorreZoCert.AutoSize = true;
            this.radioButtonNorreZoCert.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonNorreZoCert.Enabled = false;
            this.radioButtonNorreZoCert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.radioButtonNorreZoCert.ForeColor = System.Drawing.Color.White;
            this.radioButtonNorreZoCert.Location = new System.Drawing.Point(16, 30);
            this.radioButtonNorreZoCert.Name = "radioButtonNorreZoCert";
            this.radioButtonNorreZoCert.Size = new System.Drawing.Size(106, 17);
            this.radioButtonNorreZoCert.TabIndex = 63;
            this.radioButtonNorreZoCert.TabStop = true;
            this.radioButtonNorreZoCert.Text = "Built-in Certificate";
            this.radioButtonNorreZoCert.UseVisualStyleBackColor = true;
            // 
            // checkBoxSSL
            // 
            this.checkBoxSSL.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSSL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.checkBoxSSL.ForeColor = System.Drawing.Color.White;
            this.checkBoxSSL.Location = new System.Drawing.Point(6, 5);
            this.checkBoxSSL.Name = "checkBoxSSL";
            this.checkBoxSSL.Size = new System.Drawing.Size(260, 25);
            this.checkBoxSSL.TabIndex = 0;
            this.checkBoxSSL.Text = "Enable SSL Communication";
            this.checkBoxSSL.UseVisualStyleBackColor = false;
            this.checkBoxSSL.CheckedChanged += new System.EventHandler(this.checkBoxSSL_CheckedChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(166, 50);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(86, 19);
            this.comboBox1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.radioButtonUserCertHttps);
            this.groupBox1.Controls.Add(this.radioButtonNorreZoCertHttps);
            this.groupBox1.Controls.Add(this.chkHttps);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.groupBox1.Location = new System.Drawing.Point(331, 457);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(166, 78);
            this.groupBox1.TabIndex = 67;
            this.groupBox1.TabStop = false;
            // 
            // radioButtonUserCertHttps
            // 
            this.radioButtonUserCertHttps.AutoSize = true;
            this.radioButtonUserCertHttps.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonUserCertHttps.Enabled = false;
            this.radioButtonUserCertHttps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.radioButtonUserCertHttps.ForeColor = System.Drawing.Color.White;
            this.radioButtonUserCertHttps.Location = new System.Drawing.Point(19, 52);
            this.radioButtonUserCertHttps.Name = "radioButtonUserCertHttps";
            this.radioButtonUserCertHttps.Size = new System.Drawing.Size(135, 17);
            this.radioButtonUserCertHttps.TabIndex = 67;
            this.radioButtonUserCertHttps.TabStop = true;
            this.radioButtonUserCertHttps.Text = "User-defined Certificate";
            this.radioButtonUserCertHttps.UseVisualStyleBackColor = true;
            this.radioButtonUserCertHttps.CheckedChanged += new System.EventHandler(this.radioButtonUserCertHttps_CheckedChanged);
            // 
            // radioButtonNorreZoCertHttps
            // 
            this.radioButtonNorreZoCertHttps.AutoSize = true;
            this.radioButtonNorreZoCertHttps.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonNorreZoCertHttps.Enabled = false;
            this.radioButtonNorreZoCertHttps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.radioButtonNorreZoCertHttps.ForeColor = System.Drawing.Color.White;
            this.radioButtonNorreZoCertHttps.Location = new System.Drawing.Point(19, 32);
            this.radioButtonNorreZoCertHttps.Name = "radioButtonNorreZoCertHttps";
            this.radioButtonNorreZoCertHttps.Size = new System.Drawing.Size(106, 17);
            this.radioButtonNorreZoCertHttps.TabIndex = 66;
            this.radioButtonNorreZoCertHttps.TabStop = true;
            this.radioButtonNorreZoCertHttps.Text = "Built-in Certificate";
            this.radioButtonNorreZoCertHttps.UseVisualStyleBackColor = true;
            this.radioButtonNorreZoCertHttps.CheckedChanged += new System.EventHandler(this.radioButtonNorreZoCertHttps_CheckedChanged);
            // 
            // chkHttps
            // 
            this.chkHttps.BackColor = System.Drawing.Color.Transparent;
            this.chkHttps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkHttps.ForeColor = System.Drawing.Color.White;
            this.chkHttps.Location = new System.Drawing.Point(7, 10);
            this.chkHttps.Name = "chkHttps";
            this.chkHttps.Size = new System.Drawing.Size(144, 16);
            this.chkHttps.TabIndex = 8;
            this.chkHttps.Text = "Enable HTTPS";
            this.chkHttps.UseVisualStyleBackColor = false;
            this.chkHttps.CheckedChanged += new System.EventHandler(this.chkHttps_CheckedChanged);
            // 
            // panelAgentConfig07_pictureBox1
            // 
            this.panelAgentConfig07_pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.panelAgentConfig07_pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("panelAgentConfig07_pictureBox1.Image")));
            this.panelAgentConfig07_pictureBox1.Location = new System.Drawing.Point(496, 118);
            this.panelAgentConfig07_pictureBox1.Name = "panelAgentConfig07_pictureBox1";
            this.panelAgentConfig07_pictureBox1.Size = new System.Drawing.Size(19, 17);
            this.panelAgentConfig07_pictureBox1.TabIndex = 71;
            this.panelAgentConfig07_pictureBox1.TabStop = false;
            this.panelAgentConfig07_pictureBox1.Visible = false;
            // 
            // panelAgentConfig07_pictureBox2
            // 
            this.panelAgentConfig07_pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.panelAgentConfig07_pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("panelAgentConfig07_pictureBox2.Image")));
            this.panelAgentConfig07_pictureBox2.Location = new System.Drawing.Point(496, 119);
            this.panelAgentConfig07_pictureBox2.Name = "panelAgentConfig07_pictureBox2";
            this.panelAgentConfig07_pictureBox2.Size = new System.Drawing.Size(19, 17);
            this.panelAgentConfig07_pictureBox2.TabIndex = 70;
            this.panelAgentConfig07_pictureBox2.TabStop = false;
            this.panelAgentConfig07_pictureBox2.Visible = false;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(24, 157);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(173, 16);
            this.label6.TabIndex = 208;
            this.label6.Text = "Audit Service:";
            // 
            // AuditServiceHostName
            // 
            this.AuditServiceHostName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditServiceHostName.Location = new System.Drawing.Point(248, 154);
            this.AuditServiceHostName.Name = "AuditServiceHostName";
            this.AuditServiceHostName.Size = new System.Drawing.Size(148, 21);
            this.AuditServiceHostName.TabIndex = 2;
            // 
            // AuditServicePort
            // 
            this.AuditServicePort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditServicePort.Location = new System.Drawing.Point(402, 154);
            this.AuditServicePort.Name = "AuditServicePort";
            this.AuditServicePort.Size = new System.Drawing.Size(80, 21);
            this.AuditServicePort.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(43, 254);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 16);
            this.label1.TabIndex = 211;
            this.label1.Text = "Web Network Port :";
            // 
            // panelManagerConfig_TB_NetworkPort
            // 
            this.panelManagerConfig_TB_NetworkPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelManagerConfig_TB_NetworkPort.Location = new System.Drawing.Point(402, 249);
            this.panelManagerConfig_TB_NetworkPort.Name = "panelManagerConfig_TB_NetworkPort";
            this.panelManagerConfig_TB_NetworkPort.Size = new System.Drawing.Size(80, 21);
            this.panelManagerConfig_TB_NetworkPort.TabIndex = 8;
            // 
            // ReportServicePort
            // 
            this.ReportServicePort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportServicePort.Location = new System.Drawing.Point(402, 322);
            this.ReportServicePort.Name = "ReportServicePort";
            this.ReportServicePort.Size = new System.Drawing.Size(80, 21);
            this.ReportServicePort.TabIndex = 12;
            // 
            // ReportServiceHostName
            // 
            this.ReportServiceHostName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportServiceHostName.Location = new System.Drawing.Point(248, 322);
            this.ReportServiceHostName.Name = "ReportServiceHostName";
            this.ReportServiceHostName.Size = new System.Drawing.Size(148, 21);
            this.ReportServiceHostName.TabIndex = 11;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.Color.White;
            this.label23.Location = new System.Drawing.Point(25, 325);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(173, 16);
            this.label23.TabIndex = 232;
            this.label23.Text = "Report Service:";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.ErrorImage = null;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Location = new System.Drawing.Point(496, 119);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 20);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 237;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Visible = false;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(284, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 16);
            this.label5.TabIndex = 238;
            this.label5.Text = "Host Name";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(422, 61);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 16);
            this.label11.TabIndex = 239;
            this.label11.Text = "Port";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(25, 354);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(224, 16);
            this.label3.TabIndex = 240;
            this.label3.Text = "Report Database Service:";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(43, 385);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(288, 16);
            this.label7.TabIndex = 241;
            this.label7.Text = "Report DB Service Network Port:";
            // 
            // ReportServiceDBPort
            // 
            this.ReportServiceDBPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportServiceDBPort.Location = new System.Drawing.Point(402, 354);
            this.ReportServiceDBPort.Name = "ReportServiceDBPort";
            this.ReportServiceDBPort.Size = new System.Drawing.Size(80, 21);
            this.ReportServiceDBPort.TabIndex = 243;
            // 
            // ReportServiceDBHostName
            // 
            this.ReportServiceDBHostName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportServiceDBHostName.Location = new System.Drawing.Point(248, 354);
            this.ReportServiceDBHostName.Name = "ReportServiceDBHostName";
            this.ReportServiceDBHostName.Size = new System.Drawing.Size(148, 21);
            this.ReportServiceDBHostName.TabIndex = 242;
            // 
            // ReportServiceDBNetPort
            // 
            this.ReportServiceDBNetPort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportServiceDBNetPort.Location = new System.Drawing.Point(402, 385);
            this.ReportServiceDBNetPort.Name = "ReportServiceDBNetPort";
            this.ReportServiceDBNetPort.Size = new System.Drawing.Size(80, 21);
            this.ReportServiceDBNetPort.TabIndex = 244;
            // 
            // ReportDBbutton
            // 
            this.ReportDBbutton.BackColor = System.Drawing.Color.Transparent;
            this.ReportDBbutton.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.ReportDBbutton.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.ReportDBbutton.ButtonText = null;
            this.ReportDBbutton.CornerRadius = 3;
            this.ReportDBbutton.GlowColor = System.Drawing.Color.White;
            this.ReportDBbutton.Image = ((System.Drawing.Image)(resources.GetObject("ReportDBbutton.Image")));
            this.ReportDBbutton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ReportDBbutton.ImageSize = new System.Drawing.Size(106, 22);
            this.ReportDBbutton.Location = new System.Drawing.Point(492, 321);
            this.ReportDBbutton.Name = "ReportDBbutton";
            this.ReportDBbutton.Size = new System.Drawing.Size(106, 22);
            this.ReportDBbutton.TabIndex = 236;
            this.ReportDBbutton.TabStop = false;
            this.ReportDBbutton.Visible = false;
            this.ReportDBbutton.Click += new System.EventHandler(this.ReportDBbutton_Click);
            // 
            // AuditDBbutton
            // 
            this.AuditDBbutton.BackColor = System.Drawing.Color.Transparent;
            this.AuditDBbutton.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.AuditDBbutton.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.AuditDBbutton.ButtonText = null;
            this.AuditDBbutton.CornerRadius = 3;
            this.AuditDBbutton.GlowColor = System.Drawing.Color.White;
            this.AuditDBbutton.Image = ((System.Drawing.Image)(resources.GetObject("AuditDBbutton.Image")));
            this.AuditDBbutton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AuditDBbutton.ImageSize = new System.Drawing.Size(106, 22);
            this.AuditDBbutton.Location = new System.Drawing.Point(492, 154);
            this.AuditDBbutton.Name = "AuditDBbutton";
            this.AuditDBbutton.Size = new System.Drawing.Size(106, 22);
            this.AuditDBbutton.TabIndex = 235;
            this.AuditDBbutton.TabStop = false;
            this.AuditDBbutton.Visible = false;
            this.AuditDBbutton.Click += new System.EventHandler(this.aveButton1_Click_1);
            // 
            // ControlDBbutton
            // 
            this.ControlDBbutton.BackColor = System.Drawing.Color.Transparent;
            this.ControlDBbutton.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.ControlDBbutton.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.ControlDBbutton.ButtonText = null;
            this.ControlDBbutton.CornerRadius = 3;
            this.ControlDBbutton.GlowColor = System.Drawing.Color.White;
            this.ControlDBbutton.Image = ((System.Drawing.Image)(resources.GetObject("ControlDBbutton.Image")));
            this.ControlDBbutton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ControlDBbutton.ImageSize = new System.Drawing.Size(106, 22);
            this.ControlDBbutton.Location = new System.Drawing.Point(492, 87);
            this.ControlDBbutton.Name = "ControlDBbutton";
            this.ControlDBbutton.Size = new System.Drawing.Size(106, 22);
            this.ControlDBbutton.TabIndex = 234;
            this.ControlDBbutton.TabStop = false;
            this.ControlDBbutton.Visible = false;
            this.ControlDBbutton.Click += new System.EventHandler(this.aveButton1_Click);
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
            this.buttonCancel.Location = new System.Drawing.Point(468, 563);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 24);
            this.buttonCancel.TabIndex = 207;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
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
            this.buttonNext.Location = new System.Drawing.Point(277, 563);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(90, 24);
            this.buttonNext.TabIndex = 206;
            this.buttonNext.TabStop = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // panelAgentConfig07_TestNetPort
            // 
            this.panelAgentConfig07_TestNetPort.BackColor = System.Drawing.Color.Transparent;
            this.panelAgentConfig07_TestNetPort.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.panelAgentConfig07_TestNetPort.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(161)))), ((int)(((byte)(228)))));
            this.panelAgentConfig07_TestNetPort.ButtonText = null;
            this.panelAgentConfig07_TestNetPort.CornerRadius = 3;
            this.panelAgentConfig07_TestNetPort.GlowColor = System.Drawing.Color.White;
            this.panelAgentConfig07_TestNetPort.Image = ((System.Drawing.Image)(resources.GetObject("panelAgentConfig07_TestNetPort.Image")));
            this.panelAgentConfig07_TestNetPort.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.panelAgentConfig07_TestNetPort.ImageSize = new System.Drawing.Size(56, 24);
            this.panelAgentConfig07_TestNetPort.Location = new System.Drawing.Point(536, 116);
            this.panelAgentConfig07_TestNetPort.Name = "panelAgentConfig07_TestNetPort";
            this.panelAgentConfig07_TestNetPort.Size = new System.Drawing.Size(56, 24);
            this.panelAgentConfig07_TestNetPort.TabIndex = 12;
            this.panelAgentConfig07_TestNetPort.TabStop = false;
            this.panelAgentConfig07_TestNetPort.Click += new System.EventHandler(this.panelAgentConfig07_TestNetPort_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.BaseColor = System.Drawing.Color.Transparent;
            this.buttonClose.ButtonColor = System.Drawing.Color.Transparent;
            this.buttonClose.ButtonText = null;
            this.buttonClose.CornerRadius = 0;
            this.buttonClose.ForeColor = System.Drawing.Color.Transparent;
            this.buttonClose.GlowColor = System.Drawing.Color.Transparent;
            this.buttonClose.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonClose.ImageSize = new System.Drawing.Size(19, 19);
            this.buttonClose.Location = new System.Drawing.Point(597, 5);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(19, 19);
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
            this.buttonMini.CornerRadius = 0;
            this.buttonMini.ForeColor = System.Drawing.Color.Transparent;
            this.buttonMini.GlowColor = System.Drawing.Color.Transparent;
            this.buttonMini.HighlightColor = System.Drawing.Color.Transparent;
            this.buttonMini.Image = ((System.Drawing.Image)(resources.GetObject("buttonMini.Image")));
            this.buttonMini.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMini.ImageSize = new System.Drawing.Size(19, 19);
            this.buttonMini.Location = new System.Drawing.Point(576, 5);
            this.buttonMini.Name = "buttonMini";
            this.buttonMini.Size = new System.Drawing.Size(18, 18);
            this.buttonMini.TabIndex = 3;
            this.buttonMini.TabStop = false;
            this.buttonMini.Click += new System.EventHandler(this.buttonMini_Click_1);
            // 
            // aveSkinControl
            // 
            this.aveSkinControl.Scheme = Schemes.Xp;
            // 
            // EnableIPv6Manager
            // 
            this.EnableIPv6Manager.BackColor = System.Drawing.Color.Transparent;
            this.EnableIPv6Manager.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EnableIPv6Manager.ForeColor = System.Drawing.Color.White;
            this.EnableIPv6Manager.Location = new System.Drawing.Point(28, 420);
            this.EnableIPv6Manager.Name = "EnableIPv6Manager";
            this.EnableIPv6Manager.Size = new System.Drawing.Size(140, 24);
            this.EnableIPv6Manager.TabIndex = 245;
            this.EnableIPv6Manager.Text = "Enable IPv6";
            this.EnableIPv6Manager.UseVisualStyleBackColor = false;
            this.EnableIPv6Manager.CheckedChanged += new System.EventHandler(this.EnableIPv6Manager_CheckedChanged);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(43, 123);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(173, 16);
            this.label10.TabIndex = 246;
            this.label10.Text = "Manager Web Service:";
            // 
            // ManagerWebServicePort
            // 
            this.ManagerWebServicePort.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ManagerWebServicePort.Location = new System.Drawing.Point(402, 121);
            this.ManagerWebServicePort.Name = "ManagerWebServicePort";
            this.ManagerWebServicePort.Size = new System.Drawing.Size(80, 21);
            this.ManagerWebServicePort.TabIndex = 247;
            // 
            // ServerInstallation
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(622, 600);
            this.Controls.Add(this.ManagerWebServicePort);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.EnableIPv6Manager);
            this.Controls.Add(this.ReportServiceDBNetPort);
            this.Controls.Add(this.ReportServiceDBPort);
            this.Controls.Add(this.ReportServiceDBHostName);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.ReportDBbutton);
            this.Controls.Add(this.AuditDBbutton);
            this.Controls.Add(this.ControlDBbutton);
            this.Controls.Add(this.ReportServicePort);
            this.Controls.Add(this.ReportServiceHostName);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.panelManagerConfig_TB_NetworkPort);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.AuditServicePort);
            this.Controls.Add(this.AuditServiceHostName);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.panelAgentConfig07_pictureBox1);
            this.Controls.Add(this.panelAgentConfig07_pictureBox2);
            this.Controls.Add(this.panelAgentConfig07_TestNetPort);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.SearchServicePort);
            this.Controls.Add(this.SearchServiceHostName);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.panelManagerConfig_TB_MediaPort);
            this.Controls.Add(this.panelManagerConfig_TB_MediaHost);
            this.Controls.Add(this.panelManagerConfig_TB_JobPort);
            this.Controls.Add(this.panelManagerConfig_TB_JobHost);
            this.Controls.Add(this.panelManagerConfig_TB_WFEPort);
            this.Controls.Add(this.panelManagerConfig_TB_WFEHost);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonMini);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ServerInstallation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NorreZo Manager Configuration";
            this.Load += new System.EventHandler(this.ServerInstallation_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ServerInstallation_MouseMove);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelAgentConfig07_pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelAgentConfig07_pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Server 安装 初始化事件
        /// </summary>
        private void ServerInstallation_Load(object sender, System.EventArgs e)
        {
            #region 多语言：

            // Fills the form from the installed configuration. It localizes the texts, reads the
            // installed-service flags, reads each installed service's properties file, applies the
            // socket and HTTPS modes, parses the SQL database settings, and finally sets which
            // database buttons and port boxes are usable. Most reads sit in their own try blocks,
            // so a failed file logs an error and leaves the affected boxes as the designer made
            // them.
            try
            {
                // All texts and images come from the resource set chosen in the constructor.
                // Everything here shares one try block, so a failure, such as a resource name that
                // yields no manifest stream, logs once and leaves every later control in the block
                // with its designer text.
                comboBox1.Items.Clear();
                this.Text = rm.GetString("L0138", culture);
                // The manifest resource name of each image is itself looked up in rm, so a
                // language change can also change the images.
                this.BackgroundImage = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0001", culture))); //Logo图片
                panelAgentConfig07_TestNetPort.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0002", culture)));
                buttonNext.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0003", culture)));
                buttonCancel.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0004", culture)));

                label4.Text = rm.GetString("L0005", culture);
                label5.Text = rm.GetString("L0006", culture);
                label6.Text = rm.GetString("L0007", culture);

                label8.Text = rm.GetString("L0009", culture);

                label2.Text = rm.GetString("L0011", culture);
                label3.Text = rm.GetString("L0012", culture);
                label1.Text = rm.GetString("L0013", culture);
                label9.Text = rm.GetString("L0014", culture);
                label7.Text = rm.GetString("L0015", culture);

                checkBoxSSL.Text = rm.GetString("L0019", culture);
                radioButtonNorreZoCert.Text = rm.GetString("L0020", culture);
                radioButtonUserCert.Text = rm.GetString("L0021", culture);
                chkHttps.Text = rm.GetString("L0022", culture);
                radioButtonNorreZoCertHttps.Text = rm.GetString("L0020", culture);
                radioButtonUserCertHttps.Text = rm.GetString("L0021", culture);
                // The three SSL mode entries. Their positions are the index values saved as
                // SSLMode and restored at load.
                comboBox1.Items.Add(rm.GetString("L0078", culture));
                comboBox1.Items.Add(rm.GetString("L0079", culture));
                comboBox1.Items.Add(rm.GetString("L0080", culture));
                label23.Text = rm.GetString("L0088", culture);
                label5.Text = rm.GetString("L0006", culture);//主机名
                label11.Text = rm.GetString("L0008", culture);//端口
                // These assignments replace the texts given to label3 and label7 a few statements
                // above, and these later values are the ones that stay.
                label3.Text = rm.GetString("L0010", culture);
                label7.Text = rm.GetString("L0012", culture);
                EnableIPv6Manager.Text = rm.GetString("L0115", culture); //使用IPv6地址

                // All three database buttons take their image from the same resource key.
                ControlDBbutton.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0015", culture)));
                AuditDBbutton.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0015", culture)));
                ReportDBbutton.Image = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(rm.GetString("L0015", culture)));

                label10.Text = rm.GetString("L0124", culture); //添加Manager服务的web配置
            }
            catch (Exception ex)
            {
                // Logged with the exception; the form still opens with whatever texts were set
                // before the failure.
                mylog.Error(log.GetString("L005", culture), ex);
            }
            #endregion


            // Relies on the three items added above. If the resource block failed before adding
            // them, setting index 0 on an empty list throws.
            comboBox1.SelectedIndex = 0;

            // Mode values taken from whichever service file is read last below. They are applied
            // to the check boxes and radios only once, after every service has been read.
            string socketMode_temp = string.Empty;
            string sslMode_temp = string.Empty;
            string httpsMode_temp = string.Empty;


            //以下是获取Parameter 节点的参数。
            try
            {
                // Each Parameter attribute marks a component as installed ("1") or not ("0"). A
                // missing service attribute throws on .Value, and the catch leaves the remaining
                // flags at their current values.
                XmlElement rootxml = (XmlElement)GetParameter.Readdocave();
                XmlElement Parameterxml = (XmlElement)(rootxml.GetElementsByTagName("Parameter")[0]);
                WasCEService = Parameterxml.Attributes["WFEService"].Value.ToString();
                JobService = Parameterxml.Attributes["JobService"].Value.ToString();
                MediaService = Parameterxml.Attributes["MediaService"].Value.ToString();
                SearchService = Parameterxml.Attributes["SearchService"].Value.ToString();
                AuditService = Parameterxml.Attributes["AuditorService"].Value.ToString();
                SQLService = Parameterxml.Attributes["NorreZoOtherDBServer"].Value.ToString();

                // if null, the value = "0";
                if(Parameterxml.Attributes["ReportService"] == null)
                {
                    // A missing ReportService attribute is taken as an upgrade: Report stays off,
                    // and the Report fields below get default host and port values instead of
                    // values read from files.
                    isUpdatePath = true;
                    ReportService = "0";
                }
                else
                   ReportService = Parameterxml.Attributes["ReportService"].Value.ToString();

                try
                {
                    // ReportDB may also be absent. The inner catch turns that case into "0"
                    // instead of aborting the outer block.
                    IsReportDB = Parameterxml.Attributes["ReportDB"].Value.ToString();
                }
                catch
                {
                    IsReportDB = "0";
                }
            }
            catch (Exception ex)
            {
                // Logged only. The service flags keep whatever values were read before the
                // failure.
                mylog.Error(log.GetString("L006", culture), ex);
            }

            
            //Job服务的Web配置
            if (JobService == "1")
            {
                // Every installed service's file re-supplies the Control host and port, the socket
                // and SSL modes and the IPv6 flag. The blocks run Job, web, Media, Search, Audit,
                // Report and then the report database, so the last installed service whose file
                // exists decides these values. On a Control Service machine the port test button
                // is hidden.
                panelAgentConfig07_TestNetPort.Visible = false;
                if (sp_ZeusJob.Hasfile)
                {
                    try
                    {
                        // Assigning the host box fires its TextChanged handler, which re-runs
                        // freshWebServicePort for the new host.
                        panelManagerConfig_TB_JobHost.Text = sp_ZeusJob.GetValue("Zeus.JobHost");
                        panelManagerConfig_TB_JobPort.Text = sp_ZeusJob.GetValue("Zeus.JobPort");
                        // Recorded for haveJobs, which connects to the Control Service at the
                        // address loaded here rather than the one being edited.
                        OldJobHostName = panelManagerConfig_TB_JobHost.Text.ToString();
                        socketMode_temp = sp_ZeusJob.GetValue("Zeus.SocketMode");
                        sslMode_temp = sp_ZeusJob.GetValue("Zeus.SSLMode");

                        // Changing Checked here runs the IPv6 handler, which writes the IPMode
                        // value back through the job reader. A value that matches the box's
                        // current state raises no event.
                        if (sp_ZeusJob.GetValue("Zeus.IPMode") == "1")
                        {
                            EnableIPv6Manager.Checked = true;
                        }
                        else
                        {
                            EnableIPv6Manager.Checked = false;
                        }
                        //添加Manager服务的Web配置
                        if (sp_ZeusJob.GetValue("Zeus.Report.SqlReportService.SameHost").Equals("true"))
                        {
                            SameComputer = true;
                        }
                        else
                        {
                            SameComputer = false;
                        }
                        ManagerWebServicePort.Text = sp_ZeusJob.GetValue("Zeus.WebService.Port");
                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L007", culture), ex);
                    }
                }
                // Captured even when the file was missing, in which case it holds whatever text
                // the box had.
                OldJobPort = panelManagerConfig_TB_JobPort.Text.ToString();
            }

            //Web服务的Web配置
            if (WasCEService == "1")
            {
                // ConfigFile supplies whether HTTPS is on, the HTTPS mode, and both connector
                // ports.
                bool IsHttpsChked = ConfigFile.XmlHttps();
                httpsMode_temp = ConfigFile.XmlHttpsMode();
                ConfigFile.HttpsServiceLoad();
                ConfigFile.WFEServiceLoad();

                // Checking chkHttps runs its handler, which writes OldHttpsPort or OldWasCEPort
                // into the port box and toggles the HTTPS radios. The loaded port is assigned
                // after the check so that it is the value that remains.
                if (IsHttpsChked)
                {
                    chkHttps.Checked = true;
                    panelManagerConfig_TB_WFEPort.Text = ConfigFile.HttpsServiceLoad();
                }
                else if (!IsHttpsChked)
                {
                    chkHttps.Checked = false;
                    panelManagerConfig_TB_WFEPort.Text = ConfigFile.WFEServiceLoad();
                }

                if (sp_ZeusWeb.Hasfile)
                {
                    try
                    {
                        // RemoveEscape turns the properties escape "\:" back into ":", so an IPv6
                        // address stored as fe80\:\:1 shows as fe80::1.
                        panelManagerConfig_TB_WFEHost.Text = RemoveEscape(sp_ZeusWeb.GetValue("Zeus.WebHost"));
                        panelManagerConfig_TB_JobHost.Text = sp_ZeusWeb.GetValue("Zeus.JobHost");
                        OldJobHostName = panelManagerConfig_TB_JobHost.Text.ToString();
                        panelManagerConfig_TB_JobPort.Text = sp_ZeusWeb.GetValue("Zeus.JobPort");
                        OldJobPort = panelManagerConfig_TB_JobPort.Text.ToString();
                        // The web network port is filled only from the web service's own file.
                        panelManagerConfig_TB_NetworkPort.Text = sp_ZeusWeb.GetValue("Zeus.WebNetworkPort");
                        socketMode_temp = sp_ZeusWeb.GetValue("Zeus.SocketMode");
                        sslMode_temp = sp_ZeusWeb.GetValue("Zeus.SSLMode");
                        if (sp_ZeusWeb.GetValue("Zeus.IPMode") == "1")
                        {
                            EnableIPv6Manager.Checked = true;
                        }
                        else
                        {
                            EnableIPv6Manager.Checked = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L008", culture), ex);
                    }
                }
            }
            else if (WasCEService == "0")
            {
                // Web front end not installed. Its boxes and the HTTPS switch are disabled, which
                // also removes them from Confirm's checks.
                chkHttps.Enabled = false;
                chkHttps.Checked = false;
                panelManagerConfig_TB_WFEHost.Enabled = false;
                panelManagerConfig_TB_WFEPort.Enabled = false;
                panelManagerConfig_TB_NetworkPort.Enabled = false;
                label2.ForeColor = Color.Gray;
                label1.ForeColor = Color.Gray;
            }
            
            //Media服务的Web配置
            if (MediaService == "1")
            {
                // Media values come only from the Media file. The Control host and port here
                // override any values read from earlier files.
                if (sp_ZeusMedia.Hasfile)
                {
                    try
                    {
                        panelManagerConfig_TB_MediaHost.Text = sp_ZeusMedia.GetValue("Zeus.MediaHost");
                        panelManagerConfig_TB_MediaPort.Text = sp_ZeusMedia.GetValue("Zeus.MediaPort");
                        panelManagerConfig_TB_JobHost.Text = sp_ZeusMedia.GetValue("Zeus.JobHost");
                        OldJobHostName = panelManagerConfig_TB_JobHost.Text.ToString();
                        panelManagerConfig_TB_JobPort.Text = sp_ZeusMedia.GetValue("Zeus.JobPort");
                        OldJobPort = panelManagerConfig_TB_JobPort.Text.ToString();
                        socketMode_temp = sp_ZeusMedia.GetValue("Zeus.SocketMode");
                        sslMode_temp = sp_ZeusMedia.GetValue("Zeus.SSLMode");
                        if (sp_ZeusMedia.GetValue("Zeus.IPMode") == "1")
                        {
                            EnableIPv6Manager.Checked = true;
                        }
                        else
                        {
                            EnableIPv6Manager.Checked = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L009", culture), ex);
                    }
                }
                // Baseline for Confirm's in-use check on the Media port.
                OldMediaPort = panelManagerConfig_TB_MediaPort.Text.ToString();
            }
            else if (MediaService == "0")
            {
                // Media not installed. Disabling the boxes removes them from Confirm's checks.
                panelManagerConfig_TB_MediaHost.Enabled = false;
                panelManagerConfig_TB_MediaPort.Enabled = false;
                label8.ForeColor = Color.Gray;
            }

            //Search服务的Web配置
            if (SearchService == "1")
            {
                if (sp_ZeusSearch.Hasfile)
                {
                    try
                    {
                        // Search host and port, followed by the shared Control and mode values, as
                        // in the blocks above.
                        SearchServiceHostName.Text = sp_ZeusSearch.GetValue("Zeus.SearchHost");
                        SearchServicePort.Text = sp_ZeusSearch.GetValue("Zeus.SearchPort");
                        panelManagerConfig_TB_JobHost.Text = sp_ZeusSearch.GetValue("Zeus.JobHost");
                        OldJobHostName = panelManagerConfig_TB_JobHost.Text.ToString();
                        panelManagerConfig_TB_JobPort.Text = sp_ZeusSearch.GetValue("Zeus.JobPort");
                        OldJobPort = panelManagerConfig_TB_JobPort.Text.ToString();
                        socketMode_temp = sp_ZeusSearch.GetValue("Zeus.SocketMode");
                        sslMode_temp = sp_ZeusSearch.GetValue("Zeus.SSLMode");
                        if (sp_ZeusSearch.GetValue("Zeus.IPMode") == "1")
                        {
                            EnableIPv6Manager.Checked = true;
                        }
                        else
                        {
                            EnableIPv6Manager.Checked = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L010", culture), ex);
                    }
                }
                // Records the Media port box again. The Search, Audit and Report blocks each do
                // this after any Media values have already been loaded.
                OldMediaPort = panelManagerConfig_TB_MediaPort.Text.ToString();
            }
            else if (SearchService == "0")
            {
                // Also greys label7, which belongs to the report database rows.
                SearchServiceHostName.Enabled = false;
                SearchServicePort.Enabled = false;
                label9.ForeColor = Color.Gray;
                label7.ForeColor = Color.Gray;
            }

            //Audit服务的Web配置
            if (AuditService == "1")
            {
                if (sp_ZeusAudit.Hasfile)
                {
                    try
                    {
                        // Audit host and port, followed by the shared Control and mode values.
                        AuditServiceHostName.Text = sp_ZeusAudit.GetValue("Zeus.AuditHost");
                        AuditServicePort.Text = sp_ZeusAudit.GetValue("Zeus.AuditPort");
                        panelManagerConfig_TB_JobHost.Text = sp_ZeusAudit.GetValue("Zeus.JobHost");
                        OldJobHostName = panelManagerConfig_TB_JobHost.Text.ToString();
                        panelManagerConfig_TB_JobPort.Text = sp_ZeusAudit.GetValue("Zeus.JobPort");
                        OldJobPort = panelManagerConfig_TB_JobPort.Text.ToString();
                        socketMode_temp = sp_ZeusAudit.GetValue("Zeus.SocketMode");
                        sslMode_temp = sp_ZeusAudit.GetValue("Zeus.SSLMode");
                        if (sp_ZeusAudit.GetValue("Zeus.IPMode") == "1")
                        {
                            EnableIPv6Manager.Checked = true;
                        }
                        else
                        {
                            EnableIPv6Manager.Checked = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L011", culture), ex);
                    }
                }
                OldMediaPort = panelManagerConfig_TB_MediaPort.Text.ToString();
            }
            else if (AuditService == "0")
            {
                // Audit not installed. Its boxes are disabled, so Confirm skips them and auditSave
                // is not called.
                AuditServiceHostName.Enabled = false;
                AuditServicePort.Enabled = false;
                label6.ForeColor = Color.Gray;
            }

            //Report服务的Web配置
            if (!isUpdatePath)
            {
                // Report values are read from a file only when the Parameter element already had a
                // ReportService attribute.
                if (ReportService == "1")
                {
                    if (sp_ZeusReport.Hasfile)
                    {
                        try
                        {
                            // The Report host box is filled from the ReportName key; ReportSave
                            // later writes the same value under both the ReportName and ReportHost
                            // keys.
                            ReportServiceHostName.Text = sp_ZeusReport.GetValue("Zeus.ReportName");
                            ReportServicePort.Text = sp_ZeusReport.GetValue("Zeus.ReportPort");
                            panelManagerConfig_TB_JobHost.Text = sp_ZeusReport.GetValue("Zeus.JobHost");
                            OldJobHostName = panelManagerConfig_TB_JobHost.Text.ToString();
                            panelManagerConfig_TB_JobPort.Text = sp_ZeusReport.GetValue("Zeus.JobPort");
                            OldJobPort = panelManagerConfig_TB_JobPort.Text.ToString();
                            socketMode_temp = sp_ZeusReport.GetValue("Zeus.SocketMode");
                            sslMode_temp = sp_ZeusReport.GetValue("Zeus.SSLMode");
                            if (sp_ZeusReport.GetValue("Zeus.IPMode") == "1")
                            {
                                EnableIPv6Manager.Checked = true;
                            }
                            else
                            {
                                EnableIPv6Manager.Checked = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            mylog.Error(log.GetString("L012", culture), ex);
                        }
                    }
                    OldMediaPort = panelManagerConfig_TB_MediaPort.Text.ToString();
                }
                else if (ReportService == "0")
                {
                    // Report service not installed. Its boxes are disabled and skipped by Confirm.
                    ReportServiceHostName.Enabled = false;
                    ReportServicePort.Enabled = false;
                    label23.ForeColor = Color.Gray;
                }
            }
            //升级的情况下 获取默认的URL地址跟端口
            else
            {
                //Manager安装在一台机子上
                if (JobService == "1")
                {
                    // Upgrade defaults: the local DNS host name and the fixed port shown. They are
                    // used only when the Control Service runs on this machine.
                    ReportServiceHostName.Text = System.Net.Dns.GetHostName().ToString() ;
                    ReportServicePort.Text = "12005" ;
                }
                else
                {
                    // On an upgrade without the Control Service, the Report boxes are disabled.
                    ReportServiceHostName.Enabled = false;
                    ReportServicePort.Enabled = false;
                    label23.ForeColor = Color.Gray;
                }
            }
            //Report数据库服务
            if (!isUpdatePath)
            {
                // Only report database mode "2" reads the report database properties; every other
                // mode clears and disables those boxes.
                if (IsReportDB == "2")
                {
                    if (sp_ZeusReportDB.Hasfile)
                    {
                        try
                        {
                            // The database's own listening port is stored under the plain "port"
                            // key and the network port under the report database port key.
                            // ReportDBSave writes them back under the same two keys.
                            ReportServiceDBPort.Text = sp_ZeusReportDB.GetValue("port");
                            ReportServiceDBHostName.Text = sp_ZeusReportDB.GetValue("Zeus.ReportDBName");
                            ReportServiceDBNetPort.Text = sp_ZeusReportDB.GetValue("Zeus.ReportDBPort");                          
                            panelManagerConfig_TB_JobHost.Text = sp_ZeusReportDB.GetValue("Zeus.JobHost");
                            OldJobHostName = panelManagerConfig_TB_JobHost.Text.ToString();
                            panelManagerConfig_TB_JobPort.Text = sp_ZeusReportDB.GetValue("Zeus.JobPort");
                            OldJobPort = panelManagerConfig_TB_JobPort.Text.ToString();
                            socketMode_temp = sp_ZeusReportDB.GetValue("Zeus.SocketMode");
                            sslMode_temp = sp_ZeusReportDB.GetValue("Zeus.SSLMode");
                            if (sp_ZeusReportDB.GetValue("Zeus.IPMode") == "1")
                            {
                                EnableIPv6Manager.Checked = true;
                            }
                            else
                            {
                                EnableIPv6Manager.Checked = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            mylog.Error(log.GetString("L013", culture), ex);
                        }
                    }
                }
                else
                {
                    // Clearing the ports as well as disabling them means Next copies empty strings
                    // into the report database fields.
                    ReportServiceDBHostName.Enabled = false;
                    ReportServiceDBPort.Text="";
                    ReportServiceDBNetPort.Text = "";
                    ReportServiceDBPort.Enabled = false;
                    ReportServiceDBNetPort.Enabled = false;
                    label3.ForeColor = Color.Gray;
                    label7.ForeColor = Color.Gray;
                }
            }
            else
            {
                if (JobService == "1")
                {
                    // Upgrade defaults for the report database: the local host name and the two
                    // fixed ports shown.
                    ReportServiceDBHostName.Text = System.Net.Dns.GetHostName().ToString();
                    ReportServiceDBPort.Text = "12006";
                    ReportServiceDBNetPort.Text = "12007";
                }
                else
                {
                    // Same clearing as above, applied on an upgrade without the Control Service.
                    ReportServiceDBHostName.Enabled = false;
                    ReportServiceDBPort.Text = "";
                    ReportServiceDBNetPort.Text = "";
                    ReportServiceDBPort.Enabled = false;
                    ReportServiceDBNetPort.Enabled = false;
                    label3.ForeColor = Color.Gray;
                    label7.ForeColor = Color.Gray;
                }
            }
            

            // Any value other than "1" or "2", including an empty one when no file was read,
            // leaves SSL unchecked as the designer set it; "0" also disables the certificate
            // radios and the combo box explicitly.
            if (socketMode_temp == "0")
            {
                checkBoxSSL.Checked = false;
                radioButtonNorreZoCert.Enabled = false;
                radioButtonUserCert.Enabled = false;
                comboBox1.Enabled = false;
            }
            else if (socketMode_temp == "1")
            {
                // Checking checkBoxSSL already runs its handler, which enables the radios and
                // checks the built-in one; the explicit assignments repeat that work.
                checkBoxSSL.Checked = true;
                radioButtonNorreZoCert.Enabled = true;
                radioButtonNorreZoCert.Checked = true;
                radioButtonUserCert.Enabled = true;
                comboBox1.Enabled = false;
            }
            else if (socketMode_temp == "2")
            {
                // User-certificate mode. SSLFirstLoad is set just before the user radio is
                // checked, so its handler returns at once. That is why the combo box is enabled
                // here, and why sslMode_temp must hold a number from 0 to 2 for int.Parse and the
                // index to succeed.
                checkBoxSSL.Checked = true;
                radioButtonNorreZoCert.Enabled = true;
                radioButtonNorreZoCert.Checked = false;
                radioButtonUserCert.Enabled = true;
                SSLFirstLoad = true;
                radioButtonUserCert.Checked = true;
                comboBox1.Enabled = true;
                comboBox1.SelectedIndex = int.Parse(sslMode_temp);
            }

            // HTTPS mode from the web configuration, using the same 0/1/2 scheme as the socket
            // mode.
            if (httpsMode_temp == "0")
            {
                chkHttps.Checked = false;
                radioButtonNorreZoCertHttps.Enabled = false;
                radioButtonUserCertHttps.Enabled = false;
            }
            else if (httpsMode_temp == "1")
            {
                // Checking the built-in HTTPS radio runs its handler, which starts keytool when
                // the default server keystore file is missing.
                chkHttps.Checked = true;
                radioButtonNorreZoCertHttps.Enabled = true;
                radioButtonUserCertHttps.Enabled = true;
                radioButtonNorreZoCertHttps.Checked = true;
            }
            else if (httpsMode_temp=="2")
            {
                // Checking chkHttps checks the built-in HTTPS radio through its handler first;
                // HTTPSFirstLoad then keeps the user radio's handler from asking for a
                // certificate.
                chkHttps.Checked = true;
                radioButtonNorreZoCertHttps.Enabled = true;
                radioButtonUserCertHttps.Enabled = true;
                HTTPSFirstLoad = true;
                radioButtonUserCertHttps.Checked = true;
            }

            



            //Control数据库和Audit数据库的按钮的加载 
            if (SQLService == "1")
            {
                //这里加载control数据库的配置
                try
                {
                    // Splits each job properties line on '=', so a value that contains '=' spreads
                    // across several fields. The URL parsing below reads the pieces of the
                    // connection string from those fields.
                    string line;
                    line = "";
                    if (File.Exists(paths + "\\ZeusJob\\etc\\zeus-job.properties"))
                    {
                        StreamReader sr = File.OpenText(paths + "\\ZeusJob\\etc\\zeus-job.properties");
                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] linenum = line.Split('=');
                            if (linenum[0] == "Zeus.AliasName")
                            {
                                JobAliasName = linenum[1];
                            }
                            // The Control database button appears only when the main database
                            // driver is the SQL Server JDBC driver class.
                            if (linenum[0] == "Zeus.JdbcDriver.MainDB" &&
                                linenum[1] == "com.microsoft.sqlserver.jdbc.SQLServerDriver")
                            {
                                ControlDBbutton.Visible = true;
                            }
                            if (linenum[0] == "Zeus.JdbcUrl.Config")
                            {
                                try
                                {
                                    if (linenum[2].Split(':').Length > 3)
                                    {
                                        // In the first layout every field shifts by one: the host
                                        // comes from the third field with "\:" unescaped, the
                                        // database from the fourth and the instance from the
                                        // fifth. Each value is cut at its first ';'.
                                        string HostName = linenum[2].Substring(0, linenum[2].IndexOf(";")).Replace("\\:", ":");
                                        JobInstanceName = linenum[4].Substring(0, linenum[4].IndexOf(";"));
                                        if (JobInstanceName != "")
                                        {
                                            ControlSQLHostName = HostName + "\\" + JobInstanceName;
                                        }
                                        else
                                        {
                                            ControlSQLHostName = HostName;
                                        }
                                        ControlSQLDataName = linenum[3].Substring(0, linenum[3].IndexOf(";"));
                                    }
                                    else
                                    {
                                        string DBInformation = linenum[1].Substring(linenum[1].IndexOf("://") + 3);
                                        string HostName = DBInformation.Substring(0, DBInformation.IndexOf(";"));
                                        JobInstanceName = linenum[3].Substring(0, linenum[3].IndexOf(";"));
                                        if (JobInstanceName != "")
                                        {
                                            ControlSQLHostName = HostName + "\\" + JobInstanceName;
                                        }
                                        else
                                        {
                                            ControlSQLHostName = HostName;
                                        }
                                        ControlSQLDataName = linenum[2].Substring(0, linenum[2].IndexOf(";"));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A URL that does not fit either layout throws on IndexOf or
                                    // on the field index. The error is logged, and the host and
                                    // database keep their earlier values.
                                    mylog.Error(log.GetString("L014", culture), ex);
                                }
                            }
                            if (linenum[0] == "Zeus.Jdbc.LoginName")
                            {
                                ControlSQLDataUser = linenum[1];
                            }
                            // The value is taken as everything after the first '=', so '='
                            // characters inside the encrypted text survive. "\=" escapes are then
                            // undone before the text is decrypted.
                            if (linenum[0] == "Zeus.Jdbc.Password" && linenum[1] != "")
                            {
                                string pwd = line.Substring(line.IndexOf("=") + 1);
                                string password = pwd.Replace("\\=", "=");
                                CyvaZa getpassword = new CyvaZa();
                                ControlSQLDataPassword = getpassword.Decrypt(password);
                            }
                        }
                        sr.Close();
                        // A non-empty alias replaces the host built from the URL with the alias's
                        // decrypted form.
                        if (JobAliasName != "")
                        {
                            ControlSQLHostName = CyvaZa.Decrypt(JobAliasName, "<DESKEY>");
                        }
                    }
                }
                catch (Exception ex)
                {
                    mylog.Error(log.GetString("L015", culture), ex);
                }

                //这里加载Audit数据库的配置
                XmlElement Arootxml = (XmlElement)GetParameter.Readdocave();
                // The Parameter element is read again here. The audit file is parsed only when its
                // AuditorService attribute is "1", regardless of the AuditService field.
                XmlElement AParameterxml = (XmlElement)(Arootxml.GetElementsByTagName("Parameter")[0]);
                try
                {
                    if (AParameterxml.Attributes["AuditorService"].Value == "1")
                    {
                        string Aline;
                        Aline = "";
                        if (File.Exists(paths + "\\ZeusAudit\\etc\\zeus-audit.properties"))
                        {
                            // The reader is closed in the finally block, so an exception partway
                            // through the loop still releases the file before the outer catch logs
                            // it.
                            StreamReader sr = File.OpenText(paths + "\\ZeusAudit\\etc\\zeus-audit.properties");
                            try
                            {
                                while ((Aline = sr.ReadLine()) != null)
                                {
                                    string[] Alinenum = Aline.Split('=');
                                    if (Alinenum[0] == "sqlserver.aliasname")
                                    {
                                        AuditAliasName = Alinenum[1];
                                    }
                                    // Any URL other than the embedded Derby config URL shows the
                                    // Audit database button. The host parsing that follows expects
                                    // the same SQL Server layouts as the Control URL, and an
                                    // exception there stops reading the remaining lines.
                                    if (Alinenum[0] == "sqlserver.url")
                                    {
                                        if (Alinenum[1] != "jdbc:derby:config;create")
                                        {
                                            AuditDBbutton.Visible = true;
                                        }
                                        if (Alinenum[2].Split(':').Length > 3)
                                        {
                                            string HostName = Alinenum[2].Substring(0, Alinenum[2].IndexOf(";")).Replace("\\:", ":");
                                            AuditInstanceName = Alinenum[4].Substring(0, Alinenum[4].IndexOf(";"));
                                            if (AuditInstanceName != "")
                                            {
                                                AuditSQLHostName = HostName + "\\" + AuditInstanceName;
                                            }
                                            else
                                            {
                                                AuditSQLHostName = HostName;
                                            }
                                            AuditSQLDataName = Alinenum[3].Substring(0, Alinenum[3].IndexOf(";"));


                                        }
                                        else
                                        {
                                            string DBInformation = Alinenum[1].Substring(Alinenum[1].IndexOf("://") + 3);
                                            string HostName = DBInformation.Substring(0, DBInformation.IndexOf(";"));
                                            AuditInstanceName = Alinenum[3].Substring(0, Alinenum[3].IndexOf(";"));
                                            if (AuditInstanceName != "")
                                            {
                                                AuditSQLHostName = HostName + "\\" + AuditInstanceName;
                                            }
                                            else
                                            {
                                                AuditSQLHostName = HostName;
                                            }
                                            AuditSQLDataName = Alinenum[2].Substring(0, Alinenum[2].IndexOf(";"));
                                        }
                                    }
                                    if (Alinenum[0] == "sqlserver.username")
                                    {
                                        AuditSQLDataUser = Alinenum[1];
                                    }
                                    // Same handling as the Control password: everything after the
                                    // first '=', with "\=" unescaped, then decrypted.
                                    if (Alinenum[0] == "sqlserver.password" && Alinenum[1] != "")
                                    {
                                        string pwd = Aline.Substring(Aline.IndexOf("=") + 1);
                                        string password = pwd.Replace("\\=", "=");
                                        CyvaZa getpassword = new CyvaZa();
                                        AuditSQLDataPassword = getpassword.Decrypt(password);
                                    }
                                }
                            }
                            finally
                            {
                                sr.Close();
                            }
                            // A non-empty audit alias overrides the host built from the URL with
                            // its decrypted form.
                            if (AuditAliasName != "")
                            {
                                AuditSQLHostName = CyvaZa.Decrypt(AuditAliasName, "<DESKEY>");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    mylog.Error(log.GetString("L016", culture), ex);
                }
            }


            //WasCE构建DB时，
            if (IsReportDB == "1" || IsReportDB == "2"  || (JobService == "1" && IsReportDB == "0"))
            {
                // The report database button shows for modes "1" and "2", and for mode "0" on a
                // Control Service machine, where Next may set the mode from ReportConfiguration.
                ReportDBbutton.Visible = true;
            }

            // Called explicitly because the host box raises TextChanged only when its text
            // changes, for example not when no file was read.
            freshWebServicePort();
        }

        /// <summary>
        /// 窗体拖动 事件
        /// </summary>
        private void ServerInstallation_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Drags the borderless form. Example: with the anchor at (10,10), a later move event
            // at (15,12) shifts the form by (5,2). Only every second move is applied, and
            // releasing the button resets the anchor for the next drag.
            if (e.Button == MouseButtons.Left)
            {
                if (isFirst)
                {
                    prevLeftClick = new Point(e.X, e.Y);
                    isFirst = false;
                }
                else
                {
                    if (toBlock == false)
                    {
                        // The anchor stays fixed in client coordinates while the form moves under
                        // the cursor, so each applied step adds only the new offset.
                        Location = new Point(Location.X + e.X - prevLeftClick.X, Location.Y + e.Y - prevLeftClick.Y);
                    }
                    toBlock = !(toBlock);
                }
            }
            else
                isFirst = true;
        }

        /// <summary>
        /// Mini 按钮单击事件
        /// </summary>
        private void buttonMini_Click(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Mini 按钮单击事件
        /// </summary>
        private void buttonMini_Click_1(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Close 按钮单击事件
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Closes without saving anything.
            Close();
        }


        /// <summary>
        /// Next 按钮单击事件
        /// </summary>
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            /*
             * 保存所有的JOB，Web，Media， Search的参数到配置文件中关闭并重新启动服务。
             * 保存数据库的配置到配置文件中
             * 保存报表到参数中
             * 
            */
            try
            {
                // Saves everything and restarts the services. Confirm must pass first, otherwise
                // the click ends in the else branch at the bottom. The whole body sits in a try
                // with an empty catch, so an exception that escapes the inner handlers ends the
                // click silently, with no restart dialog and the form still open.
                if (Confirm())
                {
                    //JOB
                    JobPort = panelManagerConfig_TB_JobPort.Text;
                    // Copies the boxes into the static fields that the save methods read; disabled
                    // boxes contribute their current text, which is often empty.
                    JobHostName = panelManagerConfig_TB_JobHost.Text;
                    ManagerWebService_Port = ManagerWebServicePort.Text;



                    //Web
                    WebPort = panelManagerConfig_TB_WFEPort.Text;
                    WebNetworkPort = panelManagerConfig_TB_NetworkPort.Text;
                    WebHostName = panelManagerConfig_TB_WFEHost.Text;

                    //Media
                    MediaPort = panelManagerConfig_TB_MediaPort.Text;
                    MediaHoseName = panelManagerConfig_TB_MediaHost.Text;


                    //Search
                    SearchHostName = SearchServiceHostName.Text;
                    SearchPort = SearchServicePort.Text;


                    //Audit
                    AuditHostName = AuditServiceHostName.Text;
                    AuditPort = AuditServicePort.Text;

                    //Report
                    ReportHostName = ReportServiceHostName.Text;
                    ReportPort = ReportServicePort.Text;

                    //ReportDB
                    ReportDBHostName = ReportServiceDBHostName.Text;
                    ReportDBPort = ReportServiceDBPort.Text;
                    ReportDBNetPort = ReportServiceDBNetPort.Text;
                    // Set again from the check box so the save methods get the current value even
                    // if the check box handler never ran.
                    UseIPv6 = EnableIPv6Manager.Checked ? "1" : "0";


                    if (chkHttps.Checked == true)
                    {

                        HttpsType = true;
                    }
                    else if (chkHttps.Checked == false)
                    {

                        HttpsType = false;
                    }

                    /*
                     * 0 :不使设置socket通信。 
                     * 1 ：设置SSL通信为DocAve默认证书。
                     * 2 ：设置SSL通信用户自定义证书。
                     * */

                    if (checkBoxSSL.Checked == true)
                    {
                        // Socket mode "1" is the built-in certificate and "2" the user certificate
                        // with the combo index as SSLMode. With SSL checked and neither radio
                        // selected, socketMode keeps its previous value.
                        if (radioButtonNorreZoCert.Checked)
                        {
                            socketMode = "1";
                        }
                        else if (radioButtonUserCert.Checked)
                        {
                            socketMode = "2";
                            int index = comboBox1.SelectedIndex;
                            sslMode = index.ToString();
                        }

                        // Sets the job file's web service protocol key to https. Every other line
                        // is rebuilt from its '=' fields unchanged, for example a=b=c splits into
                        // three fields and joins back to a=b=c. Blank lines and lines without '='
                        // are copied as they are.
                        try
                        {
                            string line;
                            line = "";
                            if (File.Exists(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties"))
                            {
                                StreamReader sr = File.OpenText(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties");

                                ArrayList arrlist = new ArrayList();
                                while ((line = sr.ReadLine()) != null)
                                {
                                    // Each line read is also kept in arrylistOld1 so that the
                                    // Control database test below can write the file back.
                                    arrylistOld1.Add(line);
                                    if (line.Length == 0)
                                    {
                                        arrlist.Add(line);
                                        continue;
                                    }
                                    string[] linenum = line.Split('=');
                                    if (linenum.Length == 1)
                                    {
                                        arrlist.Add(line);
                                        continue;
                                    }

                                    if (linenum[0].Trim() == "Zeus.WebService.Protocol")
                                    {
                                        linenum[1] = "https";
                                    }
                                    line = linenum[0];
                                    for (int i = 1; i < linenum.Length; i++)
                                    {
                                        line = line + "=" + linenum[i];
                                    }
                                    arrlist.Add(line);
                                }
                                sr.Close();
                                // Opened with append set to false, so the file is replaced by the
                                // rebuilt lines.
                                StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                try
                                {
                                    for (int i = 0; i < arrlist.Count; i++)
                                    {
                                        sw.WriteLine(arrlist[i].ToString());
                                    }
                                    sw.Close();
                                }
                                catch (Exception er)
                                {
                                    sw.Close();
                                    mylog.Error(log.GetString("L018", culture), er);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            mylog.Error(log.GetString("L018", culture), ex);
                        }
                    }
                    else if (checkBoxSSL.Checked == false)
                    {
                        // Socket mode "0". The same rewrite sets the web service protocol key to
                        // http.
                        socketMode = "0";
                        try
                        {
                            string line;
                            line = "";
                            if (File.Exists(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties"))
                            {
                                StreamReader sr = File.OpenText(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties");

                                ArrayList arrlist = new ArrayList();
                                while ((line = sr.ReadLine()) != null)
                                {
                                    arrylistOld1.Add(line);
                                    if (line.Length == 0)
                                    {
                                        arrlist.Add(line);
                                        continue;
                                    }
                                    string[] linenum = line.Split('=');
                                    if (linenum.Length == 1)
                                    {
                                        arrlist.Add(line);
                                        continue;
                                    }
                                    if (linenum[0].Trim() == "Zeus.WebService.Protocol")
                                    {
                                        linenum[1] = "http";
                                    }

                                    line = linenum[0];
                                    for (int i = 1; i < linenum.Length; i++)
                                    {
                                        line = line + "=" + linenum[i];
                                    }
                                    arrlist.Add(line);
                                }
                                sr.Close();
                                StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                try
                                {
                                    for (int i = 0; i < arrlist.Count; i++)
                                    {
                                        sw.WriteLine(arrlist[i].ToString());
                                    }
                                    sw.Close();
                                }
                                catch (Exception er)
                                {
                                    sw.Close();
                                    mylog.Error(log.GetString("L018", culture), er);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            mylog.Error(log.GetString("L018", culture), ex);
                        }
                    }

                    //Wascehttps
                    if (chkHttps.Checked == true)
                    {
                        // HTTPS mode "1" is the built-in keystore and "2" the user keystore. With
                        // HTTPS checked and neither radio selected, httpsMode keeps its previous
                        // value.
                        if (radioButtonNorreZoCertHttps.Checked)
                        {
                            httpsMode = "1";
                        }
                        else if (radioButtonUserCertHttps.Checked)
                        {
                            httpsMode = "2";
                        }
                    }
                    else
                    {
                        httpsMode = "0";
                    }

                    /* user defined certificate replace keystore. */

                    try
                    {
                        // Runs only when a user keystore was built while this process ran and the
                        // user radio is still checked. It copies the keystore pair from the data
                        // folder into each component's etc folder that exists, overwriting any old
                        // copy, then deletes the originals and temp.pfx. data/temp.cer is left in
                        // place for the port test.
                        if ((EncryptKeyStorePassword != String.Empty) && (radioButtonUserCert.Checked == true))
                        {
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusJob\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusJob\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusJob\\etc\\trust.keystore", true);
                            }
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusMedia\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusMedia\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusMedia\\etc\\trust.keystore", true);
                            }
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusSearch\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusSearch\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusSearch\\etc\\trust.keystore", true);
                            }
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusAudit\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusAudit\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusAudit\\etc\\trust.keystore", true);
                            }
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusReport\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusReport\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusReport\\etc\\trust.keystore", true);
                            }
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusCLI\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusCLI\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusCLI\\etc\\trust.keystore", true);
                            }
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusTools\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusTools\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusTools\\etc\\trust.keystore", true);
                            }
                            if (Directory.Exists(GetParameter.installpath() + "\\ZeusReportDB\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\ZeusReportDB\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\ZeusReportDB\\etc\\trust.keystore", true);
                            }
                            // The web application keeps its keystores under WEB-INF\etc inside the
                            // deployed war folder.
                            if (Directory.Exists(GetParameter.installpath() + "\\WasCE\\repository\\ralmeno\\zeus\\1.0\\zeus-1.0.war\\WEB-INF\\etc\\"))
                            {
                                File.Copy(GetParameter.installpath() + "/data/server.keystore", GetParameter.installpath() + "\\WasCE\\repository\\ralmeno\\zeus\\1.0\\zeus-1.0.war\\WEB-INF\\etc\\server.keystore", true);
                                File.Copy(GetParameter.installpath() + "/data/trust.keystore", GetParameter.installpath() + "\\WasCE\\repository\\ralmeno\\zeus\\1.0\\zeus-1.0.war\\WEB-INF\\etc\\trust.keystore", true);
                            }
                            File.Delete(GetParameter.installpath() + "/data/server.keystore");
                            File.Delete(GetParameter.installpath() + "/data/trust.keystore");
                            File.Delete(GetParameter.installpath() + "/data/temp.pfx");

                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed copy is logged and the save continues, so the saved modes can
                        // point at keystores that were not copied.
                        mylog.Error(log.GetString("L017", culture), ex);
                    }



                    //支持几种数据库类型事例，目前支持微软的数据库服务。

                    if (SQLService == "1")
                    {
                        // The Control database credentials are written only when Load found the
                        // SQL Server driver and showed the button.
                        if (ControlDBbutton.Visible)
                        {
                            #region Control数据库保存服务配置。
                            try
                            {
                                string line;
                                line = "";
                                if (File.Exists(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties"))
                                {
                                    StreamReader sr = File.OpenText(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties");

                                    ArrayList arrlist = new ArrayList();
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        arrylistOld1.Add(line);
                                        if (line.Length == 0)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        string[] linenum = line.Split('=');
                                        if (linenum.Length == 1)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        // Values from ControlConfiguration take precedence when
                                        // its IsLoad flag is set; otherwise the values parsed in
                                        // Load are written back.
                                        if (linenum[0].Trim() == "Zeus.Jdbc.LoginName")
                                        {
                                            if (ControlConfiguration.IsLoad)
                                            {
                                                linenum[1] = ControlConfiguration.ControlDBUser;
                                            }
                                            else
                                            {
                                                linenum[1] = ControlSQLDataUser;
                                            }
                                        }

                                        // Keys are trimmed when lines are rebuilt in this pass, so
                                        // spaces around a key are dropped from every rewritten
                                        // line.
                                        line = linenum[0].Trim();

                                        // The password value is replaced as a whole with the
                                        // output of GetParameter.EncryptPassword, so '='
                                        // characters in the encrypted text are written as they
                                        // come.
                                        if (line == "Zeus.Jdbc.Password")
                                        {
                                            if (ControlConfiguration.IsLoad)
                                            {
                                                line = line + '=' + GetParameter.EncryptPassword(ControlConfiguration.ControlDBPassword);
                                            }
                                            else
                                            {
                                                line = line + '=' + GetParameter.EncryptPassword(ControlSQLDataPassword);
                                            }
                                            arrlist.Add(line);
                                        }
                                        else
                                        {
                                            for (int i = 1; i < linenum.Length; i++)
                                            {
                                                line = line + "=" + linenum[i];
                                            }
                                            arrlist.Add(line);
                                        }
                                    }
                                    sr.Close();
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                    try
                                    {
                                        for (int i = 0; i < arrlist.Count; i++)
                                        {
                                            sw.WriteLine(arrlist[i].ToString());
                                        }
                                        sw.Close();
                                    }
                                    catch (Exception er)
                                    {
                                        sw.Close();
                                        mylog.Error(log.GetString("L018", culture), er);
                                    }
                                }
                                // Logged as a success even when the file did not exist and nothing
                                // was written.
                                mylog.Info(log.GetString("L019", culture));
                            }
                            catch (Exception ex)
                            {
                                mylog.Error(log.GetString("L020", culture), ex);
                            }
                            #endregion
                        }
                        //Audit数据库保存服务配置。
                        if (AuditDBbutton.Visible)
                        {
                            // Same rewrite for the audit file's username and password keys,
                            // deferring to AuditConfiguration when its IsLoad flag is set.
                            try
                            {
                                string line;
                                line = "";
                                if (File.Exists(GetParameter.path + "\\ZeusAudit\\etc\\zeus-audit.properties"))
                                {
                                    StreamReader sr = File.OpenText(GetParameter.path + "\\ZeusAudit\\etc\\zeus-audit.properties");

                                    ArrayList arrlist = new ArrayList();
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        arrylistOld2.Add(line);
                                        if (line.Length == 0)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        string[] linenum = line.Split('=');
                                        if (linenum.Length == 1)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        if (linenum[0].Trim() == "sqlserver.username")
                                        {
                                            if (AuditConfiguration.IsLoad)
                                            {
                                                linenum[1] = AuditConfiguration.AuditDBUser;
                                            }
                                            else
                                            {
                                                linenum[1] = AuditSQLDataUser;
                                            }
                                        }

                                        line = linenum[0].Trim();
                                        if (line == "sqlserver.password")
                                        {
                                            if (AuditConfiguration.IsLoad)
                                            {
                                                line = line + '=' + GetParameter.EncryptPassword(AuditConfiguration.AuditDBPassword);
                                            }
                                            else
                                            {
                                                line = line + '=' + GetParameter.EncryptPassword(AuditSQLDataPassword);
                                            }
                                            arrlist.Add(line);
                                        }
                                        else
                                        {
                                            for (int i = 1; i < linenum.Length; i++)
                                            {
                                                line = line + "=" + linenum[i];
                                            }
                                            arrlist.Add(line);
                                        }
                                    }
                                    sr.Close();
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusAudit\\etc\\zeus-audit.properties", false);
                                    try
                                    {
                                        for (int i = 0; i < arrlist.Count; i++)
                                        {
                                            sw.WriteLine(arrlist[i].ToString());
                                        }
                                        sw.Close();
                                    }
                                    catch (Exception er)
                                    {
                                        sw.Close();
                                        mylog.Error(log.GetString("L021", culture), er);
                                    }
                                    mylog.Info(log.GetString("L022", culture));
                                }
                            }
                            catch (Exception ex)
                            {
                                mylog.Error(log.GetString("L023", culture), ex);
                            }
                        }
                        #region saveConnection
                        // Runs the connect script that matches the visible buttons: one script for
                        // both databases, or one for each alone. Only stderr is checked: any text
                        // on it counts as a failed connection.
                        if (ControlDBbutton.Visible || AuditDBbutton.Visible)
                        try
                        {
                            string output = "";
                            Process p = new Process();
                            if (ControlDBbutton.Visible == true && AuditDBbutton.Visible == true)
                            {
                                p.StartInfo.FileName = GetParameter.installpath() + "ZeusTools\\bin\\connect_job_audit.bat";
                                p.StartInfo.WorkingDirectory = GetParameter.installpath() + "ZeusTools\\bin\\";
                            }
                            else if (ControlDBbutton.Visible == true)
                            {
                                p.StartInfo.FileName = GetParameter.installpath() + "ZeusTools\\bin\\connect_job.bat";
                                p.StartInfo.WorkingDirectory = GetParameter.installpath() + "ZeusTools\\bin\\";
                            }
                            else if (AuditDBbutton.Visible == true)
                            {
                                p.StartInfo.FileName = GetParameter.installpath() + "ZeusTools\\bin\\connect_audit.bat";
                                p.StartInfo.WorkingDirectory = GetParameter.installpath() + "ZeusTools\\bin\\";
                            }
                            p.StartInfo.UseShellExecute = false;
                            p.StartInfo.RedirectStandardError = true;
                            p.StartInfo.CreateNoWindow = true;
                            p.Start();

                            // Stderr is read to the end before WaitForExit, so a script that
                            // writes a lot to stderr cannot block on a full pipe while this method
                            // waits for it.
                            output = p.StandardError.ReadToEnd();

                            p.WaitForExit();
                            p.Dispose();
                            string errorCause = ",please check the database user account and/or password";
                            // On failure the error is shown and logged, each file that was
                            // rewritten is written back from its saved lines, and the click ends
                            // before any service is saved or restarted.
                            if (output != "")
                            {
                                ErrorForm errorform = new ErrorForm();
                                errorform.ErrorForm_LB_ErrorMessage.Text = "Can't connect to database server"+errorCause;
                                errorform.ShowDialog();
                                mylog.Error(log.GetString("L024", culture) + output);

                                if (ControlDBbutton.Visible)
                                {
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                    for (int i = 0; i < arrylistOld1.Count; i++)
                                    {
                                        sw.WriteLine(arrylistOld1[i].ToString());
                                    }
                                    sw.Close();
                                }
                                if (AuditDBbutton.Visible)
                                {
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusAudit\\etc\\zeus-audit.properties", false);
                                    for (int i = 0; i < arrylistOld2.Count; i++)
                                    {
                                        sw.WriteLine(arrylistOld2[i].ToString());
                                    }
                                    sw.Close();
                                }
                                return;
                            }
                            // Logged only when the script wrote nothing to stderr.
                            mylog.Info(log.GetString("L025", culture));
                        }
                        catch (Exception ex)
                        {
                            // An exception while starting or reading the script also ends the
                            // click without saving the services.
                            mylog.Error(log.GetString("L024", culture), ex);
                            return;
                        }
                        #endregion
                    }
                    //保存Report的信息到参数中
                    if ((JobService == "1") && (IsReportDB == "0"))
                    {
                        // When the Control Service is installed and report mode is "0", only the
                        // ReportDB attribute is updated, and only after
                        // ReportConfiguration.IsRCSQL was set.
                        if (ReportConfiguration.IsRCSQL)
                        {
                            //报表服务配置信息保存到参数当中
                            XmlElement root = (XmlElement)GetParameter.Readdocave();
                            // These locals hide the static root and Parameter fields. The
                            // attribute is set on the element returned by Readdocave, and
                            // GetParameter.docsave is then called to persist it.
                            XmlElement Parameter = (XmlElement)(root.GetElementsByTagName("Parameter")[0]);
                            if (isRCBuildIn)
                            {
                                Parameter.SetAttribute("ReportDB", "2");
                            }
                            else
                            {
                                Parameter.SetAttribute("ReportDB", "1");
                            }
                            GetParameter.docsave();
                        }
                    }
                    else
                    {
                        #region ReportDB

                        // Report mode "1": rewrites the report credentials and URLs in the job
                        // file, then tests both report databases with connect scripts.
                        if (IsReportDB == "1")
                        {
                            try
                            {
                                string line;
                                line = "";
                                //保存Repost的用户账号密码到配置文件中
                                if (File.Exists(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties"))
                                {
                                    StreamReader sr = File.OpenText(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties");

                                    ArrayList arrlist = new ArrayList();
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        // Every line is also kept in arrylistOld3 so a failed
                                        // script can restore the file.
                                        arrylistOld3.Add(line);
                                        if (line.Length == 0)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        string[] linenum = line.Split('=');
                                        if (linenum.Length == 1)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }

                                        if (linenum[0] == "Zeus.Report.SqlServer.ConfigDB.JdbcUrl")
                                        {
                                            // A URL with fewer fields throws on the index; the
                                            // catch logs the error and the line is rebuilt from
                                            // its fields unchanged.
                                            try
                                            {
                                                if (linenum[2].IndexOf(":") > 3)
                                                {
                                                    if (ReportConfiguration.JobRCUser.IndexOf("\\") != -1)
                                                    {
                                                        linenum[5] = ReportConfiguration.JobRCUser.Substring(0, ReportConfiguration.JobRCUser.IndexOf("\\")) + ";integratedSecurity";
                                                    }
                                                }
                                                else
                                                {
                                                    if (ReportConfiguration.JobRCUser.IndexOf("\\") != -1)
                                                    {
                                                        linenum[4] = ReportConfiguration.JobRCUser.Substring(0, ReportConfiguration.JobRCUser.IndexOf("\\")) + ";integratedSecurity";
                                                    }
                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                mylog.Error(log.GetString("L026", culture), er);
                                            }
                                        }
                                        // Same domain handling for the warehouse database URL,
                                        // based on AuditRCUser.
                                        if (linenum[0] == "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl")
                                        {
                                            try
                                            {
                                                if (linenum[2].IndexOf(":") > 3)
                                                {
                                                    if (ReportConfiguration.AuditRCUser.IndexOf("\\") != -1)
                                                    {
                                                        linenum[5] = ReportConfiguration.AuditRCUser.Substring(0, ReportConfiguration.AuditRCUser.IndexOf("\\")) + ";integratedSecurity";
                                                    }
                                                }
                                                else
                                                {
                                                    if (ReportConfiguration.AuditRCUser.IndexOf("\\") != -1)
                                                    {
                                                        linenum[4] = ReportConfiguration.AuditRCUser.Substring(0, ReportConfiguration.AuditRCUser.IndexOf("\\")) + ";integratedSecurity";
                                                    }
                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                mylog.Error(log.GetString("L027", culture), er);
                                            }
                                        }
                                        // Keeps only the part after the backslash, so DOM\svc is
                                        // stored as svc. A name without a backslash is stored
                                        // whole.
                                        if (linenum[0].Trim() == "Zeus.Report.SqlServer.ConfigDB.Username" && ReportConfiguration.JobRCUser != null)
                                        {
                                            if (ReportConfiguration.JobRCUser.IndexOf("\\") != -1)
                                            {
                                                linenum[1] = ReportConfiguration.JobRCUser.Substring(ReportConfiguration.JobRCUser.IndexOf("\\") + 1);
                                            }
                                            else
                                            {
                                                linenum[1] = ReportConfiguration.JobRCUser;
                                            }
                                        }
                                        if (linenum[0].Trim() == "Zeus.Report.SqlServer.WarehouseDB.Username" && ReportConfiguration.AuditRCUser != null)
                                        {
                                            if (ReportConfiguration.AuditRCUser.IndexOf("\\") != -1)
                                            {
                                                linenum[1] = ReportConfiguration.AuditRCUser.Substring(ReportConfiguration.AuditRCUser.IndexOf("\\") + 1);
                                            }
                                            else
                                            {
                                                linenum[1] = ReportConfiguration.AuditRCUser;
                                            }
                                        }
                                        if (linenum[0].Trim() == "Zeus.Report.SqlReportService.WebService.Url" && ReportConfiguration.RCUrl != null)
                                        {
                                            linenum[1] = ReportConfiguration.RCUrl;
                                        }
                                        // IndexOf greater than 0 requires at least one character
                                        // before the backslash, so a name such as \svc leaves the
                                        // domain key unchanged.
                                        if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Domain" && ReportConfiguration.RCUrlUser != null)
                                        {
                                            if (ReportConfiguration.RCUrlUser.IndexOf("\\") > 0)
                                            {
                                                linenum[1] = ReportConfiguration.RCUrlUser.Substring(0, ReportConfiguration.RCUrlUser.IndexOf("\\"));
                                            }
                                        }
                                        if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Username" && ReportConfiguration.RCUrlUser != null)
                                        {
                                            if (ReportConfiguration.RCUrlUser.IndexOf("\\") > 0)
                                            {
                                                linenum[1] = ReportConfiguration.RCUrlUser.Substring(ReportConfiguration.RCUrlUser.IndexOf("\\") + 1);
                                            }
                                        }
                                        // The report service password is written encrypted and the
                                        // loop continues, so the integrated branches below never
                                        // see this line.
                                        if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Password" && ReportConfiguration.RCUrlPassword != null)
                                        {
                                            line = "Zeus.Report.SqlReportService.Password=" + GetParameter.EncryptPassword(ReportConfiguration.RCUrlPassword);
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        else if (ReportConfiguration.IsSPIntegrated && ReportConfiguration.DLUrl != null)
                                        {
                                            // Reached only when the integrated settings are in use
                                            // and a library URL is set. DLUrlUser must not be null
                                            // when the domain or username keys come by, because
                                            // IndexOf is called on it.
                                            if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Integrated" && ReportConfiguration.DLUrl != "")
                                            {
                                                linenum[1] = "true";
                                            }
                                            if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Integrated.DocLib.Url")
                                            {
                                                linenum[1] = ReportConfiguration.DLUrl;
                                            }
                                            if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Integrated.Domain" && ReportConfiguration.DLUrlUser.IndexOf("\\") > 0)
                                            {
                                                linenum[1] = ReportConfiguration.DLUrlUser.Substring(0, ReportConfiguration.DLUrlUser.IndexOf("\\"));

                                            }
                                            if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Integrated.Username" && ReportConfiguration.DLUrlUser.IndexOf("\\") > 0)
                                            {
                                                linenum[1] = ReportConfiguration.DLUrlUser.Substring(ReportConfiguration.DLUrlUser.IndexOf("\\") + 1);
                                            }
                                            if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Integrated.Password")
                                            {
                                                // The integrated password is always replaced,
                                                // encrypted with GetParameter.EncryptPassword.
                                                line = "Zeus.Report.SqlReportService.Integrated.Password=" + GetParameter.EncryptPassword(ReportConfiguration.DLUrlPassword);
                                                arrlist.Add(line);
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // Integrated settings not in use: the flag is forced
                                            // to false and the other integrated keys are left
                                            // unchanged.
                                            if (linenum[0].Trim() == "Zeus.Report.SqlReportService.Integrated")
                                            {
                                                linenum[1] = "false";
                                            }
                                        }
                                        // The two database password keys are replaced with
                                        // encrypted values when ReportConfiguration supplies them.
                                        // All other lines are rebuilt with their key trimmed.
                                        line = linenum[0].Trim();
                                        if (line == "Zeus.Report.SqlServer.ConfigDB.Password" && ReportConfiguration.JobRCPassword != null)
                                        {
                                            line = line + '=' + GetParameter.EncryptPassword(ReportConfiguration.JobRCPassword);
                                            arrlist.Add(line);
                                        }
                                        else if (line == "Zeus.Report.SqlServer.WarehouseDB.Password" && ReportConfiguration.AuditRCPassword != null)
                                        {
                                            line = line + '=' + GetParameter.EncryptPassword(ReportConfiguration.AuditRCPassword);
                                            arrlist.Add(line);
                                        }
                                        else
                                        {
                                            for (int i = 1; i < linenum.Length; i++)
                                            {
                                                line = line + "=" + linenum[i];
                                            }
                                            arrlist.Add(line);
                                        }
                                    }
                                    sr.Close();
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                    try
                                    {
                                        for (int i = 0; i < arrlist.Count; i++)
                                        {
                                            sw.WriteLine(arrlist[i].ToString());
                                        }
                                        sw.Close();
                                    }
                                    catch (Exception er)
                                    {
                                        sw.Close();
                                        mylog.Error(log.GetString("L018", culture), er);
                                    }
                                }
                                // Logged after the rewrite, whether or not the file existed.
                                mylog.Info(log.GetString("L019", culture));
                            }
                            catch (Exception ex)
                            {
                                mylog.Error(log.GetString("L020", culture), ex);
                            }
                            //保存Repost的配置信息到报表数据库当中
                            #region saveConnection
                            try
                            {
                                // Tests the config database first and the warehouse database
                                // second. Text on stderr from either script shows the error,
                                // restores the job file from arrylistOld3, and ends the click
                                // before any service is saved.
                                string output = "";
                                Process process = new Process();

                                process.StartInfo.FileName = GetParameter.installpath() + "ZeusTools\\bin\\connect_report_config.bat";
                                process.StartInfo.WorkingDirectory = GetParameter.installpath() + "ZeusTools\\bin\\";

                                process.StartInfo.UseShellExecute = false;
                                process.StartInfo.RedirectStandardError = true;
                                process.StartInfo.CreateNoWindow = true;
                                process.Start();

                                output = process.StandardError.ReadToEnd();

                                process.WaitForExit();
                                process.Dispose();
                                if (output != "")
                                {
                                    ErrorForm errorform = new ErrorForm();
                                    errorform.ErrorForm_LB_ErrorMessage.Text = "Can't connect to database server:"+output;
                                    errorform.ShowDialog();
                                    mylog.Error(log.GetString("L028", culture) + ":" + output);
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                    for (int i = 0; i < arrylistOld3.Count; i++)
                                    {
                                        sw.WriteLine(arrylistOld3[i].ToString());
                                    }
                                    sw.Close();
                                    return;
                                }

                                // Reached only when the config database script wrote nothing to
                                // stderr.
                                Process process2 = new Process();

                                process2.StartInfo.FileName = GetParameter.installpath() + "ZeusTools\\bin\\connect_report_warehouse.bat";
                                process2.StartInfo.WorkingDirectory = GetParameter.installpath() + "ZeusTools\\bin\\";

                                process2.StartInfo.UseShellExecute = false;
                                process2.StartInfo.RedirectStandardError = true;
                                process2.StartInfo.CreateNoWindow = true;
                                process2.Start();
                                output = process2.StandardError.ReadToEnd();

                                process2.WaitForExit();
                                process2.Dispose();

                                if (output != "")
                                {
                                    ErrorForm errorform = new ErrorForm();
                                    errorform.ErrorForm_LB_ErrorMessage.Text = "Can't connect to database server:"+output;
                                    errorform.ShowDialog();
                                    mylog.Error(log.GetString("L028", culture) + ":" + output);
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                    for (int i = 0; i < arrylistOld3.Count; i++)
                                    {
                                        sw.WriteLine(arrylistOld3[i].ToString());
                                    }
                                    sw.Close();
                                    return;
                                }
                                else
                                {

                                    mylog.Info(log.GetString("L029", culture));
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception while running the scripts also ends the click
                                // without saving the services.
                                mylog.Error(log.GetString("L028", culture), ex);
                                return;
                            }

                            #endregion
                        }
                        else if (IsReportDB == "2")
                        {

                            //保存Repost的数据库配置到配置文件
                            try
                            {
                                string line;
                                line = "";
                                //保存Repost的用户账号密码到配置文件中
                                if (File.Exists(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties"))
                                {
                                    StreamReader sr = File.OpenText(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties");

                                    ArrayList arrlist = new ArrayList();
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        arrylistOld3.Add(line);
                                        if (line.Length == 0)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        string[] linenum = line.Split('=');
                                        if (linenum.Length == 1)
                                        {
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        if (linenum[0] == "Zeus.Report.SqlServer.ConfigDB.JdbcUrl")
                                        {
                                            line = "Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:derby://" + ReportServiceDBHostName.Text + ":" + ReportServiceDBPort.Text + "/NorreZo_Report_ConfigDB;create=true";
                                            arrlist.Add(line);
                                            continue;
                                        }
                                        if (linenum[0] == "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl")
                                        {
                                            line = "Zeus.Report.SqlServer.WarehouseDB.JdbcUrl=jdbc:derby://" + ReportServiceDBHostName.Text + ":" + ReportServiceDBPort.Text + "/NorreZo_Report_WarehouseDB;create=true";
                                            arrlist.Add(line);
                                            continue;
                                        }

                                        // Lines other than the two URLs are rebuilt with their key
                                        // trimmed and their '=' fields joined unchanged.
                                        line = linenum[0].Trim();
                                        for (int i = 1; i < linenum.Length; i++)
                                        {
                                            line = line + "=" + linenum[i];
                                        }
                                        arrlist.Add(line);
                                    }
                                    sr.Close();
                                    StreamWriter sw = new StreamWriter(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties", false);
                                    try
                                    {
                                        for (int i = 0; i < arrlist.Count; i++)
                                        {
                                            sw.WriteLine(arrlist[i].ToString());
                                        }
                                        sw.Close();
                                    }
                                    catch (Exception er)
                                    {
                                        sw.Close();
                                        mylog.Error(log.GetString("L030", culture), er);
                                    }
                                }
                                mylog.Info(log.GetString("L031", culture));
                            }
                            catch (Exception ex)
                            {
                                mylog.Error(log.GetString("L032", culture), ex);
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    // Confirm already showed the error and focused the field that failed.
                    return;
                }

                // Writes the hosts, ports and modes of the installed services, which nothing else saves, before they restart.
                if (JobService == "1") jobSave();
                if (WasCEService == "1") webSave(HttpsType);
                if (MediaService == "1") mediaSave();
                if (SearchService == "1") searchSave();
                if (AuditService == "1") auditSave();
                if (ReportService == "1") ReportSave();
                if (IsReportDB == "2") ReportDBSave();
                // Runs whatever services are installed. The Boolean results of all these save
                // methods are ignored, so a failed save still leads to the restart dialog.
                cliSave();
                //重新启动服务。
                restartService resatartform = new restartService();
                // Modal, so this form closes only after the restart dialog returns.
                resatartform.ShowDialog();

                this.Close();
            } // end try
            catch (System.Exception)
            { }

        }

        /// <summary>
        /// 判断需不需要重启Jobserver服务
        /// </summary>
        public static bool haveJobs()
        {
            // Asks the Control Service whether it has running jobs. For each IPv4 address of this
            // machine it sends a framed XML request over TCP to OldJobHostName and OldJobPort, and
            // stops at the first reply. It returns true only when a reply arrived and the running
            // job count text is not "0"; every failure path returns false.
            try
            {
                bool flag = true;
                bool returnmy = false;
                // Holds the reply text, and then the runningJobCount attribute value when that
                // attribute exists.
                string int32 = string.Empty;
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode xmlNod = null;
                // The local host's own addresses, each sent in turn as agentHostId in the request.
                IPAddress[] ips = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
                foreach (IPAddress tempip in ips)
                {
                    string returnArgs = 
                    "<Request type=\"210\" >"
                    + "<RestartServiceByConfigTool serviceType=\"2\" agentHostId=\"" + tempip.ToString()+"\"/>"
                    +"</Request>";

                    // IPv6 addresses are skipped, so a host with only IPv6 addresses sends nothing
                    // and the method returns false.
                    if(tempip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                   
                        try
                        {
                            // A port text that is not a number throws in int.Parse, which the
                            // catch below logs before it tries the next address.
                            TcpClient tcpclient = new TcpClient(OldJobHostName, int.Parse(OldJobPort));

                            // Timeouts in milliseconds: 15 seconds to receive and 30 seconds to
                            // send.
                            tcpclient.ReceiveTimeout = 15000;
                            tcpclient.SendTimeout = 30000;
                            NetworkStream stream = tcpclient.GetStream();


                            // Frame layout: a 16-byte header, then the payload. Bytes 4 to 7 hold
                            // the payload length big-endian, so a 300-byte payload gives 00 00 01
                            // 2C. The buffer is sized from the character count, which matches the
                            // UTF-8 byte count only while the XML stays ASCII.
                            byte[] Bytes = new byte[16 + returnArgs.Length];
                            byte[] rBytes = new byte[10000];
                            Bytes[0] = 0x50;
                            Bytes[1] = 0x00;
                            int length = returnArgs.Length;
                            Bytes[4] = (byte)((length >> 24) & 0xFF);
                            Bytes[5] = (byte)((length >> 16) & 0xFF);
                            Bytes[6] = (byte)((length >> 8) & 0xFF);
                            Bytes[7] = (byte)((length) & 0xFF);


                            Encoding.UTF8.GetBytes(returnArgs, 0, returnArgs.Length, Bytes, 16);

                            try
                            {
                                ServerInstallation.mylog.Debug("Begin to write to server");
                                stream.Write(Bytes, 0, Bytes.Length);
                                // A single zero byte follows the frame.
                                stream.WriteByte(0);

                                ServerInstallation.mylog.Debug("Write to server is finished");
                            }
                            catch (Exception ex1)
                            {
                                ServerInstallation.mylog.Error("Error try to write to server:" + ex1.Message);
                            }

                            if (flag)
                            {
                                try
                                {

                                    ServerInstallation.mylog.Debug("Begin to read server");

                                    // Expects the whole 16-byte header from one Read, then takes
                                    // the big-endian length from bytes 4 to 7, just as the request
                                    // was built.
                                    int numberOfBytesRead = stream.Read(rBytes, 0, 16);

                                    int lenNumber = 0;
                                    lenNumber += ((int)rBytes[4]) << 24;
                                    lenNumber += ((int)rBytes[5]) << 16;
                                    lenNumber += ((int)rBytes[6]) << 8;
                                    lenNumber += ((int)rBytes[7]);

                                    // Reads up to the announced length into the buffer after the
                                    // header. The buffer holds 9984 bytes past the header, and one
                                    // Read may return fewer bytes than asked for.
                                    numberOfBytesRead = stream.Read(rBytes, 16, lenNumber);

                                    string Message = System.Text.Encoding.UTF8.GetString(rBytes, 16, numberOfBytesRead);


                                    int32 = Message;
                                    xmlDoc.LoadXml(Message);
                                    // The count is read from the first child of the reply's root
                                    // element.
                                    xmlNod = xmlDoc.DocumentElement.ChildNodes[0];

                                    if (numberOfBytesRead != 0)
                                    {
                                        try
                                        {
                                            // When the attribute is missing, int32 keeps the whole
                                            // reply text, which is not "0", so the method still
                                            // returns true.
                                            int32 = xmlNod.Attributes["runningJobCount"].Value;
                                        }
                                        catch (Exception er)
                                        {
                                            mylog.Error("recive Server message error!" + er.ToString());
                                        }

                                        stream.Close();
                                        tcpclient.Close();


                                        mylog.Debug("Server information:" + Message);
                                        returnmy = true;
                                        // After a reply, the connection is closed, the method
                                        // waits 2 seconds and stops trying further addresses.
                                        Thread.Sleep(2000);
                                        break;
                                    }
                                    continue;
                                }
                                catch (Exception ex1)
                                {
                                    ServerInstallation.mylog.Error("Error:try to read server :" + ex1.Message);
                                }
                            }

                            stream.Close();
                            tcpclient.Close();

                        }
                        catch (Exception ex)
                        {
                            mylog.Error("Error:try to connect server :" + ex.Message);
                            // Each failed attempt adds a 1-second pause, plus the second below,
                            // before the next address is tried.
                            Thread.Sleep(1000);
                        }

                        Thread.Sleep(1000);
                    }
                }


                // Examples: reply count 3 gives true, count 0 gives false, and no reply at all
                // gives false.
                if (returnmy && int32 != "0")
                {
                    flag = true;

                }
                else
                {
                    return false;
                }


                return flag;
            }
            catch (Exception ex)
            {
                // Also catches a failure of the DNS lookup itself and returns false.
                mylog.Error("getHostEntry() throw Exception" + ex.ToString());
            }


            return false;
        }

        #region 保存配置信息
        /// <summary>
        /// 保存上次安装的配置信息
        /// </summary>
        public static bool jobSave()
        {
            // Passes the Control Service's host, port, web service port, IPv6 and socket settings
            // to ConfigFile.SaveServiceMessage for the job properties file. Returns false only
            // when an exception escapes, which includes Hashtable.Add meeting a duplicate key.
            try
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("Zeus.JobHost", JobHostName);
                // The host value is written under both the host and name keys.
                hashtable.Add("Zeus.JobName", JobHostName);
                hashtable.Add("Zeus.JobPort", JobPort); //Job端口
                //添加Manager Web Service Port配置
                hashtable.Add("Zeus.WebService.Port", ManagerWebService_Port);
                hashtable.Add("Zeus.IPMode", UseIPv6); //IPv6
                hashtable.Add("Zeus.SocketMode", socketMode); //后加SSL配置选项
                // Keystore paths are relative. Mode "1" uses the default pair, and mode "2" uses
                // the server and trust pair that Next copied into each etc folder.
                if (socketMode == "1")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/defaultServer.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/defaultTrust.keystore");
                }
                else if (socketMode == "2")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/server.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/trust.keystore");
                    hashtable.Add("Zeus.SSLMode", sslMode);
                    // Password keys are passed only when a user keystore was built while this
                    // process ran; otherwise no password keys are included.
                    if (EncryptKeyStorePassword != String.Empty)
                    {
                        hashtable.Add("Zeus.KeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                        hashtable.Add("Zeus.TrustKeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                    }
                }

                ConfigFile.SaveServiceMessage("ZeusJob\\etc\\zeus-job.properties", hashtable);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Writes the web server settings. It updates the connector ports in
        /// config-substitutions.properties, sets which Tomcat connector loads in config.xml, and
        /// rewrites the keys of zeus-web.properties. The HTTP and HTTPS branches differ in the port
        /// pairing, in the keystore settings the HTTPS branch writes, and in the network port key
        /// the HTTP branch rewrites. Returns false if config.xml cannot be updated or the
        /// properties pass throws.
        /// </summary>
        public static bool webSave(bool HttpsChecked)
        {
            if (!HttpsChecked)
            {
                #region 定义及实例化
                try
                {
                    //保存配置文件
                    //init config

                    //config-substitutions.properties

                    Hashtable hashtable = new Hashtable();
                    // HTTP mode: the box value becomes the HTTP port, and the HTTPS port keeps the
                    // value loaded into OldHttpsPort.
                    hashtable.Add("HTTPPortPrimary", WebPort); //WebPort
                    hashtable.Add("HTTPSPortPrimary", OldHttpsPort); //HttpsPort
                    ConfigFile.SaveServiceMessage("WasCE\\var\\config\\config-substitutions.properties", hashtable);

                    XmlDocument xDoc = new XmlDocument();
                    xDoc.Load(GetParameter.installpath() + "WasCE\\var\\config\\config.xml");
                    XmlElement root;
                    root = xDoc.DocumentElement;
                    // Only the module entry with the exact Tomcat configuration name shown is
                    // edited. Every child of that entry must carry a name attribute, or reading it
                    // throws and this method returns false.
                    foreach (XmlNode modules in root.GetElementsByTagName("module"))
                    {
                        if (modules.Attributes["name"].Value == "org.apache.geronimo.configs/tomcat6/2.1.3/car")
                        {
                            XmlNodeList nodelist = modules.ChildNodes;
                            foreach (XmlNode node in nodelist)
                            {
                                // When a connector has no load attribute, the indexer returns null
                                // and setting Value throws. The catch then creates the attribute
                                // and sets it.
                                if (node.Attributes["name"].Value == "TomcatWebSSLConnector")
                                {
                                    if (HttpsChecked == true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "true";
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "true";
                                        }


                                    }
                                    // In this branch the SSL connector always ends with
                                    // load="false" and the plain connector with load="true".
                                    if (HttpsChecked != true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "false";
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "false";
                                        }
                                    }
                                }

                                if (node.Attributes["name"].Value == "TomcatWebConnector")
                                {
                                    if (HttpsChecked == true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "false";
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "false";
                                        }
                                    }
                                    if (HttpsChecked != true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "true";
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "true";
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Encoding.ASCII writes any non-ASCII character as '?', so config.xml must
                    // stay ASCII for this rewrite to keep its content.
                    StreamWriter sw2 = new StreamWriter(GetParameter.installpath() + "WasCE\\var\\config\\config.xml",
                        false, Encoding.ASCII);
                    sw2.WriteLine(xDoc.OuterXml);
                    sw2.Close();
                }
                catch (Exception)
                {
                    // A failure here returns before the properties file is touched.
                    return false;
                }
                #endregion


                //Http下保存中间件web配置文件信息

                #region Http下保存中间件web配置文件信息
                String Path = paths + "\\WasCE\\repository\\ralmeno\\zeus\\1.0\\zeus-1.0.war";
                // Rewrites the web application's properties inside the deployed war folder. The
                // IPv6 setting, host, name, Control host and port, network port, container port
                // and socket mode are always replaced; keystore keys are replaced according to
                // socketMode.
                string line;
                line = "";
                if (File.Exists(Path + "\\WEB-INF\\zeus-web.properties"))
                {
                    StreamReader sr = File.OpenText(Path + "\\WEB-INF\\zeus-web.properties");

                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            // Each matched key is written untrimmed with only its first value
                            // field, so any further '=' fields of that line are dropped.
                            if (linenum[0].Trim() == "Zeus.IPMode")
                            {
                                linenum[1] = UseIPv6;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.WebHost")
                            {
                                linenum[1] = WebHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.WebName")
                            {
                                linenum[1] = WebHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.WebNetworkPort")
                            {
                                // The HTTP branch also rewrites the network port; the HTTPS branch
                                // below has no case for that key.
                                linenum[1] = WebNetworkPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.WebContainerPort")
                            {
                                linenum[1] = WebPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }

                            else if (linenum[0].Trim() == "Zeus.SocketMode")
                            {
                                linenum[1] = socketMode;
                                line = linenum[0] + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (socketMode == "1")
                            {
                                if (linenum[0].Trim() == "Zeus.KeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/defaultServer.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (linenum[0].Trim() == "Zeus.TrustKeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/defaultTrust.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }

                            }
                            else if (socketMode == "2")
                            {
                                if (linenum[0].Trim() == "Zeus.KeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/server.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (linenum[0].Trim() == "Zeus.TrustKeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/trust.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (linenum[0].Trim() == "Zeus.SSLMode")
                                {
                                    linenum[1] = sslMode;
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (EncryptKeyStorePassword != String.Empty)
                                {
                                    if (linenum[0].Trim() == "Zeus.KeyStorePassword")
                                    {
                                        linenum[1] = "{encrypted}" + EncryptKeyStorePassword;
                                        line = linenum[0] + "=" + linenum[1];
                                        arrlist.Add(line);
                                        continue;
                                    }
                                    else if (linenum[0].Trim() == "Zeus.TrustKeyStorePassword")
                                    {
                                        linenum[1] = "{encrypted}" + EncryptKeyStorePassword;
                                        line = linenum[0] + "=" + linenum[1];
                                        arrlist.Add(line);
                                        continue;
                                    }
                                }
                            }
                            // Lines matching no case are copied as read.
                            arrlist.Add(line);
                        }
                        sr.Close();

                        sr.Dispose();

                        sr = null;

                        // Adds about four seconds to every save, with forced collections in
                        // between, before the file is opened for writing.
                        Thread.Sleep(3000);
                        GC.Collect();
                        GC.Collect(1);
                        Thread.Sleep(1000);

                        StreamWriter sw = new StreamWriter(Path + "\\WEB-INF\\zeus-web.properties", false);
                        try
                        {
                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }
                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            sw.Close();
                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L033", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L033", culture), ex);
                        // Only an exception from the read loop or the pause returns false here.
                        return false;
                    }
                }
                return true;
                #endregion
            }
            else
            {
                #region Https下保存中间件web配置文件信息
                //Https下保存中间件web配置文件信息
                try
                {
                    //保存配置文件

                    //config-substitutions.properties


                    Hashtable hashtable = new Hashtable();
                    // HTTPS mode: the HTTP port keeps the value loaded into OldWasCEPort, and the
                    // box value becomes the HTTPS port.
                    hashtable.Add("HTTPPortPrimary", OldWasCEPort); //HttpPort
                    hashtable.Add("HTTPSPortPrimary", WebPort); //HttpsPort
                    ConfigFile.SaveServiceMessage("WasCE\\var\\config\\config-substitutions.properties", hashtable);

                    XmlDocument xDoc = new XmlDocument();
                    xDoc.Load(GetParameter.installpath() + "WasCE\\var\\config\\config.xml");
                    XmlElement root;
                    root = xDoc.DocumentElement;

                    foreach (XmlNode modules in root.GetElementsByTagName("module"))
                    {
                        if (modules.Attributes["name"].Value == "org.apache.geronimo.configs/tomcat6/2.1.3/car")
                        {
                            XmlNodeList nodelist = modules.ChildNodes;

                            foreach (XmlNode node in nodelist)
                            {
                                if (node.Attributes["name"].Value == "TomcatWebSSLConnector")
                                {
                                    if (HttpsChecked == true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "true";
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "true";
                                        }
                                        // Sets the SSL connector's keystore settings. httpsMode
                                        // "1" points at the default server keystore, and "2" at
                                        // the user server keystore that
                                        // radioButtonUserCertHttps_CheckedChanged built.
                                        XmlNodeList list = node.ChildNodes;
                                        // 证书路径最好存储在Parameter里
                                        foreach (XmlNode s in list)
                                        {
                                            if (s.Attributes["name"].Value == "keystoreFile")
                                            {
                                                if (httpsMode == "1")
                                                {
                                                    s.InnerText = "var/security/keystores/defaultServer.keystore";
                                                }
                                                else if (httpsMode == "2")
                                                {
                                                    s.InnerText = "var/security/keystores/server.keystore";
                                                }
                                            }
                                            else if (s.Attributes["name"].Value == "keystorePass")
                                            {
                                                CryptoUtil util= new CryptoUtil();
                                                util.Initialize(new byte[]{ 
                                                    0x00, 0x00, 0x00, 0x00,
                                                    0x00, 0x00, 0x00, 0x00}, new byte[]{                            
                                                    0x00, 0x00, 0x00, 0x00, 
                                                    0x00, 0x00, 0x00, 0x00}); 

                                                // Mode "1" stores the encryption of the same literal
                                                // password that the built-in HTTPS radio's handler
                                                // passes to keytool. Mode "2" stores the user
                                                // password only when one was generated while this
                                                // process ran, and otherwise leaves the element
                                                // unchanged.
                                                if (httpsMode == "1")
                                                {
                                                    s.InnerText = "{encrypted}" + util.Encrypt("KEYSTORE_PASSWORD_PLACEHOLDER");
                                                }
                                                else if (httpsMode == "2" && EncryptKeyStorePasswordHttps != string.Empty)
                                                {
                                                    s.InnerText = "{encrypted}" + EncryptKeyStorePasswordHttps;
                                                }
                                            }
                                        }
                                    }
                                    // Since HttpsChecked is true in this branch, these assignments
                                    // run only in the HTTP branch above.
                                    if (HttpsChecked != true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "false";

                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "false";
                                        }

                                    }
                                }
                                if (node.Attributes["name"].Value == "TomcatWebConnector")
                                {
                                    if (HttpsChecked == true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "false";
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "false";
                                        }
                                    }
                                    if (HttpsChecked != true)
                                    {
                                        try
                                        {
                                            node.Attributes["load"].Value = "true";
                                        }
                                        catch (Exception)
                                        {
                                            XmlAttribute xa = xDoc.CreateAttribute("load");
                                            node.Attributes.Append(xa);
                                            node.Attributes["load"].Value = "true";
                                        }
                                    }
                                }
                            }
                        }
                    }

                    StreamWriter sw2 = new StreamWriter(GetParameter.installpath() + "WasCE\\var\\config\\config.xml",
                        false, Encoding.ASCII);
                    sw2.WriteLine(xDoc.OuterXml);
                    sw2.Close();
                }
                catch (Exception)
                {
                    return false;
                }
                String Path = paths + "\\WasCE\\repository\\ralmeno\\zeus\\1.0\\zeus-1.0.war";
                #endregion

              
                #region 修改配置文件
                // Same properties pass as in HTTP mode, except that the network port key has no
                // case here, so its value is copied unchanged.
                string line;
                line = "";
                if (File.Exists(Path + "\\WEB-INF\\zeus-web.properties"))
                {
                    StreamReader sr2 = File.OpenText(Path + "\\WEB-INF\\zeus-web.properties");

                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr2.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            if (linenum[0].Trim() == "Zeus.IPMode")
                            {
                                linenum[1] = UseIPv6;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.WebHost")
                            {
                                linenum[1] = WebHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.WebName")
                            {
                                linenum[1] = WebHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.WebContainerPort")
                            {
                                linenum[1] = WebPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }

                            else if (linenum[0].Trim() == "Zeus.SocketMode")
                            {
                                linenum[1] = socketMode;
                                line = linenum[0] + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (socketMode == "1")
                            {
                                if (linenum[0].Trim() == "Zeus.KeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/defaultServer.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (linenum[0].Trim() == "Zeus.TrustKeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/defaultTrust.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }

                            }
                            else if (socketMode == "2")
                            {
                                if (linenum[0].Trim() == "Zeus.KeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/server.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (linenum[0].Trim() == "Zeus.TrustKeyStorePath")
                                {
                                    linenum[1] = "/WEB-INF/etc/trust.keystore";
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (linenum[0].Trim() == "Zeus.SSLMode")
                                {
                                    linenum[1] = sslMode;
                                    line = linenum[0] + "=" + linenum[1];
                                    arrlist.Add(line);
                                    continue;
                                }
                                else if (EncryptKeyStorePassword != String.Empty)
                                {
                                    if (linenum[0].Trim() == "Zeus.KeyStorePassword")
                                    {
                                        linenum[1] = "{encrypted}" + EncryptKeyStorePassword;
                                        line = linenum[0] + "=" + linenum[1];
                                        arrlist.Add(line);
                                        continue;
                                    }
                                    else if (linenum[0].Trim() == "Zeus.TrustKeyStorePassword")
                                    {
                                        linenum[1] = "{encrypted}" + EncryptKeyStorePassword;
                                        line = linenum[0] + "=" + linenum[1];
                                        arrlist.Add(line);
                                        continue;
                                    }
                                }
                            }
                            arrlist.Add(line);
                        }
                        sr2.Close();


                        // Same pause and forced collections as the HTTP branch before the file is
                        // written.
                        sr2.Dispose();
                        Thread.Sleep(3000);
                        GC.Collect();
                        GC.Collect(1);
                        Thread.Sleep(1000);
                        StreamWriter sw = new StreamWriter(Path + "\\WEB-INF\\zeus-web.properties", false);
                        try
                        {
                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }
                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            sw.Close();
                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L033", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L033", culture), ex);
                        return false;
                    }
                }
                return true;
                #endregion
            }
        }

        /// <summary>
        /// Saves the Media settings in two steps. SaveServiceMessage receives the host, port, IPv6
        /// and socket keys, and the Media file is then read again so its Control host and port keys
        /// can be replaced. Errors in the second step are logged, and shown when writing fails, but
        /// the method still returns true; only earlier failures return false.
        /// </summary>
        public static bool mediaSave()
        {
            try
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("Zeus.MediaHost", MediaHoseName);
                hashtable.Add("Zeus.MediaName", MediaHoseName);
                hashtable.Add("Zeus.MediaPort", MediaPort);
                hashtable.Add("Zeus.IPMode", UseIPv6);
                hashtable.Add("Zeus.SocketMode", socketMode);
                if (socketMode == "1")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/defaultServer.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/defaultTrust.keystore");
                }
                else if (socketMode == "2")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/server.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/trust.keystore");
                    hashtable.Add("Zeus.SSLMode", sslMode);
                    if (EncryptKeyStorePassword != String.Empty)
                    {
                        hashtable.Add("Zeus.KeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                        hashtable.Add("Zeus.TrustKeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                    }
                }
                // The second step below reopens the file written here, so it operates on whatever
                // SaveServiceMessage left in it.
                ConfigFile.SaveServiceMessage("ZeusMedia\\etc\\zeus-media.properties", hashtable);

                String Path = paths + "\\ZeusMedia\\etc";
                string line;
                line = "";
                if (File.Exists(Path + "\\zeus-media.properties"))
                {

                    StreamReader sr = File.OpenText(Path + "\\zeus-media.properties");


                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            // Each matched key is written untrimmed with only its first value
                            // field, so any further '=' fields of the line are dropped.
                            if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            arrlist.Add(line);
                        }

                        sr.Close();
                        // Opened with append set to false, so the file is replaced by the lines
                        // collected above.
                        StreamWriter sw = new StreamWriter(Path + "\\zeus-media.properties", false);

                        try
                        {

                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }

                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            // The writer is closed before the modal error dialog is shown, so the
                            // file is not held open while the dialog waits.
                            sw.Close();

                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L034", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L034", culture), ex);
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same two-step save as mediaSave for the Search service: the Search keys go through
        /// SaveServiceMessage, then the Control host and port keys are replaced in the Search file.
        /// Only a failure in the first step returns false.
        /// </summary>
        public static bool searchSave()
        {
            try
            {

                Hashtable hashtable = new Hashtable();
                hashtable.Add("Zeus.SearchHost", SearchHostName);
                hashtable.Add("Zeus.SearchName", SearchHostName);
                hashtable.Add("Zeus.SearchPort", SearchPort);
                hashtable.Add("Zeus.IPMode", UseIPv6);
                hashtable.Add("Zeus.SocketMode", socketMode);
                if (socketMode == "1")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/defaultServer.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/defaultTrust.keystore");
                }
                else if (socketMode == "2")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/server.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/trust.keystore");
                    hashtable.Add("Zeus.SSLMode", sslMode);
                    if (EncryptKeyStorePassword != String.Empty)
                    {
                        hashtable.Add("Zeus.KeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                        hashtable.Add("Zeus.TrustKeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                    }
                }
                // The keystore and password keys follow the same socketMode rules as jobSave.
                ConfigFile.SaveServiceMessage("ZeusSearch\\etc\\zeus-search.properties", hashtable);

                String Path = paths + "\\ZeusSearch\\etc";
                string line;
                line = "";
                if (File.Exists(Path + "\\zeus-search.properties"))
                {
                    StreamReader sr = File.OpenText(Path + "\\zeus-search.properties");


                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            // Points the Search service at the Control host and port entered on
                            // this form.
                            if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            arrlist.Add(line);
                        }

                        sr.Close();
                        StreamWriter sw = new StreamWriter(Path + "\\zeus-search.properties", false);

                        try
                        {

                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }

                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            sw.Close();

                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L035", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L035", culture), ex);
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same two-step save for the Audit service. Its database keys are left to the Next
        /// handler, and only the Audit host, port, modes and Control address are written here.
        /// </summary>
        public static bool auditSave()
        {
            try
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("Zeus.AuditHost", AuditHostName);
                hashtable.Add("Zeus.AuditName", AuditHostName);
                hashtable.Add("Zeus.AuditPort", AuditPort);
                hashtable.Add("Zeus.IPMode", UseIPv6);
                hashtable.Add("Zeus.SocketMode", socketMode);
                if (socketMode == "1")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/defaultServer.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/defaultTrust.keystore");
                }
                else if (socketMode == "2")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/server.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/trust.keystore");
                    hashtable.Add("Zeus.SSLMode", sslMode);
                    if (EncryptKeyStorePassword != String.Empty)
                    {
                        hashtable.Add("Zeus.KeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                        hashtable.Add("Zeus.TrustKeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                    }
                }
                ConfigFile.SaveServiceMessage("ZeusAudit\\etc\\zeus-audit.properties", hashtable);

                String Path = paths + "\\ZeusAudit\\etc";
                string line;
                line = "";
                if (File.Exists(Path + "\\zeus-audit.properties"))
                {
                    StreamReader sr = File.OpenText(Path + "\\zeus-audit.properties");


                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            // Replaces the Control host and port keys in the Audit file, copying
                            // every other line as read.
                            if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            arrlist.Add(line);
                        }

                        sr.Close();
                        StreamWriter sw = new StreamWriter(Path + "\\zeus-audit.properties", false);

                        try
                        {

                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }

                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            sw.Close();

                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L036", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L036", culture), ex);
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same two-step save for the Report service. The host is written under both the ReportName
        /// and ReportHost keys, and the Control address is then updated in the file.
        /// </summary>
        public static bool ReportSave()
        {
            try
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("Zeus.ReportName", ReportHostName);
                hashtable.Add("Zeus.ReportHost", ReportHostName);
                hashtable.Add("Zeus.ReportPort", ReportPort);
                hashtable.Add("Zeus.IPMode", UseIPv6);
                hashtable.Add("Zeus.SocketMode", socketMode);
                if (socketMode == "1")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/defaultServer.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/defaultTrust.keystore");
                }
                else if (socketMode == "2")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/server.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/trust.keystore");
                    hashtable.Add("Zeus.SSLMode", sslMode);
                    if (EncryptKeyStorePassword != String.Empty)
                    {
                        hashtable.Add("Zeus.KeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                        hashtable.Add("Zeus.TrustKeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                    }
                }
                ConfigFile.SaveServiceMessage("ZeusReport\\etc\\zeus-report.properties", hashtable);

                String Path = paths + "\\ZeusReport\\etc";
                string line;
                line = "";
                if (File.Exists(Path + "\\zeus-report.properties"))
                {
                    StreamReader sr = File.OpenText(Path + "\\zeus-report.properties");


                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            // Replaces the Control host and port keys in the Report file, copying
                            // every other line as read.
                            if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            arrlist.Add(line);
                        }

                        sr.Close();
                        StreamWriter sw = new StreamWriter(Path + "\\zeus-report.properties", false);

                        try
                        {

                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }

                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            sw.Close();

                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L037", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L037", culture), ex);
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same two-step save for the report database. Its listening port goes under the plain
        /// "port" key and its network port under the report database port key, matching the keys
        /// Load reads; the Control address is then updated in the file.
        /// </summary>
        public static bool ReportDBSave()
        {
            try
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("Zeus.ReportDBName", ReportDBHostName);
                hashtable.Add("Zeus.ReportDBHost", ReportDBHostName);
                hashtable.Add("port", ReportDBPort);
                hashtable.Add("Zeus.ReportDBPort", ReportDBNetPort);
                hashtable.Add("Zeus.IPMode", UseIPv6);
                hashtable.Add("Zeus.SocketMode", socketMode);
                if (socketMode == "1")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/defaultServer.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/defaultTrust.keystore");
                }
                else if (socketMode == "2")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/server.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/trust.keystore");
                    hashtable.Add("Zeus.SSLMode", sslMode);
                    if (EncryptKeyStorePassword != String.Empty)
                    {
                        hashtable.Add("Zeus.KeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                        hashtable.Add("Zeus.TrustKeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                    }
                }
                ConfigFile.SaveServiceMessage("ZeusReportDB\\etc\\zeus-reportDB.properties", hashtable);

                String Path = paths + "\\ZeusReportDB\\etc";
                string line;
                line = "";
                if (File.Exists(Path + "\\zeus-reportDB.properties"))
                {
                    StreamReader sr = File.OpenText(Path + "\\zeus-reportDB.properties");


                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            // Replaces the Control host and port keys in the report database file,
                            // copying every other line as read.
                            if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            arrlist.Add(line);
                        }

                        sr.Close();
                        StreamWriter sw = new StreamWriter(Path + "\\zeus-reportDB.properties", false);

                        try
                        {

                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }

                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            sw.Close();

                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L038", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L038", culture), ex);
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the command-line tool's IPv6 and socket settings, then replaces the Control host
        /// and port in its file. Next calls it whichever services are installed.
        /// </summary>
        public static bool cliSave()
        {
            try
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("Zeus.IPMode", UseIPv6);
                hashtable.Add("Zeus.SocketMode", socketMode);
                if (socketMode == "1")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/defaultServer.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/defaultTrust.keystore");
                }
                else if (socketMode == "2")
                {
                    hashtable.Add("Zeus.KeyStorePath", "../etc/server.keystore");
                    hashtable.Add("Zeus.TrustKeyStorePath", "../etc/trust.keystore");
                    hashtable.Add("Zeus.SSLMode", sslMode);
                    if (EncryptKeyStorePassword != String.Empty)
                    {
                        hashtable.Add("Zeus.KeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                        hashtable.Add("Zeus.TrustKeyStorePassword", "{encrypted}" + EncryptKeyStorePassword);
                    }
                }
                ConfigFile.SaveServiceMessage("ZeusCLI\\etc\\zeus-cli.properties", hashtable);

                String Path = paths + "\\ZeusCLI\\etc";
                string line;
                line = "";
                if (File.Exists(Path + "\\zeus-cli.properties"))
                {
                    StreamReader sr = File.OpenText(Path + "\\zeus-cli.properties");


                    ArrayList arrlist;
                    arrlist = new ArrayList();
                    try
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length == 0)
                            {
                                arrlist.Add(line);
                                continue;
                            }
                            string[] linenum = line.Split('=');

                            if (linenum.Length == 1)
                            {
                                arrlist.Add(line);
                                continue;
                            }

                            // Only the Control host and port keys change in this pass; every other
                            // line is copied as read.
                            if (linenum[0].Trim() == "Zeus.JobHost")
                            {
                                linenum[1] = JobHostName;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            else if (linenum[0].Trim() == "Zeus.JobPort")
                            {
                                linenum[1] = JobPort;
                                line = linenum[0];
                                line = line + "=" + linenum[1];
                                arrlist.Add(line);
                                continue;
                            }
                            arrlist.Add(line);
                        }

                        sr.Close();
                        StreamWriter sw = new StreamWriter(Path + "\\zeus-cli.properties", false);

                        try
                        {

                            for (int i = 0; i < arrlist.Count; i++)
                            {
                                sw.WriteLine(arrlist[i].ToString());
                            }

                            sw.Close();
                        }
                        catch (Exception er)
                        {
                            sw.Close();

                            ErrorForm errorform = new ErrorForm();
                            errorform.ErrorForm_LB_ErrorMessage.Text = er.Message.ToString();
                            errorform.ShowDialog();
                            mylog.Error(log.GetString("L039", culture), er);
                        }

                    }
                    catch (Exception ex)
                    {
                        mylog.Error(log.GetString("L039", culture), ex);
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// buttonCancel单击事件
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Closes without saving, like the close button.
            Close();
        }




        /// <summary>
        /// WasCE启动模式 设置事件
        /// </summary>
        private void chkHttps_CheckedChanged(object sender, System.EventArgs e)
        {
            // The port box is swapped to the HTTPS or HTTP port recorded for the web server.
            // Checking picks the built-in HTTPS certificate, which can start keytool through that
            // radio's handler; unchecking clears both radios.
            if (chkHttps.Checked)
            {
                panelManagerConfig_TB_WFEPort.Text = OldHttpsPort;
                radioButtonNorreZoCertHttps.Enabled = true;
                radioButtonNorreZoCertHttps.Checked = true;
                radioButtonUserCertHttps.Enabled = true;

            }
            else
            {
                panelManagerConfig_TB_WFEPort.Text = OldWasCEPort;
                radioButtonNorreZoCertHttps.Enabled = false;
                radioButtonNorreZoCertHttps.Checked = false;
                radioButtonUserCertHttps.Enabled = false;
                radioButtonUserCertHttps.Checked = false;
            }
        }

        /// <summary>
        /// Confirm
        /// </summary>
        private bool Confirm()
        {
            // Validates the enabled boxes in a fixed order: Control, Audit, Media, web, Search,
            // Report and report database ports, then the Manager web service port. After that,
            // changed ports are checked against ports already in use. The first failure shows its
            // message, focuses the field and returns false, so the user fixes one field per click.
            ErrorForm errorform;
            #region JOB
            if (panelManagerConfig_TB_JobHost.Enabled)
            {
                // Disabled boxes are skipped, so host checks apply only to installed services.
                if (!RegeXCheck.CheckIPAddress(panelManagerConfig_TB_JobHost.Text))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0050", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_JobHost.Focus();
                    return false;
                }
            }
            if (panelManagerConfig_TB_JobPort.Enabled)
            {
                // Port text is trimmed before the numeric check; the trimmed text is not written
                // back to the box.
                if (!RegeXCheck.CheckInputNum(panelManagerConfig_TB_JobPort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0051", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_JobPort.Focus();
                    return false;
                }
            }
            #endregion

            #region Audit
            if (AuditServiceHostName.Enabled)
            {
                if (!RegeXCheck.CheckIPAddress(AuditServiceHostName.Text))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0052", culture);

                    errorform.ShowDialog();

                    AuditServiceHostName.Focus();
                    return false;
                }
            }
            if (AuditServicePort.Enabled)
            {
                if (!RegeXCheck.CheckInputNum(AuditServicePort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0053", culture);

                    errorform.ShowDialog();

                    AuditServicePort.Focus();
                    return false;
                }
            }
            #endregion
            #region Media
            if (panelManagerConfig_TB_MediaHost.Enabled)
            {
                if (!RegeXCheck.CheckIPAddress(panelManagerConfig_TB_MediaHost.Text))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0054", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_MediaHost.Focus();
                    return false;
                }
            }
            if (panelManagerConfig_TB_MediaPort.Enabled)
            {
                if (!RegeXCheck.CheckInputNum(panelManagerConfig_TB_MediaPort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0055", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_MediaPort.Focus();
                    return false;
                }
            }
            #endregion
            #region Web
            if (panelManagerConfig_TB_WFEHost.Enabled)
            {
                if (!RegeXCheck.CheckIPAddress(panelManagerConfig_TB_WFEHost.Text))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0056", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_WFEHost.Focus();
                    return false;
                }
            }
            if (panelManagerConfig_TB_WFEPort.Enabled)
            {
                if (!RegeXCheck.CheckInputNum(panelManagerConfig_TB_WFEPort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0057", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_WFEPort.Focus();
                    return false;
                }
            }
            if (panelManagerConfig_TB_NetworkPort.Enabled)
            {
                if (!RegeXCheck.CheckInputNum(panelManagerConfig_TB_NetworkPort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0058", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_NetworkPort.Focus();
                    return false;
                }
            }
            #endregion
            #region Search

            if (SearchServiceHostName.Enabled)
            {

                if (!RegeXCheck.CheckIPAddress(SearchServiceHostName.Text))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0059", culture);

                    errorform.ShowDialog();

                    SearchServiceHostName.Focus();
                    return false;
                }
            }
            if (SearchServicePort.Enabled)
            {
                if (!RegeXCheck.CheckInputNum(SearchServicePort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0060", culture);

                    errorform.ShowDialog();

                    SearchServicePort.Focus();
                    return false;
                }

            }
            #endregion
            #region Media

            #region PropertyPage
            if (panelManagerConfig_TB_MediaHost.Enabled)
            {
                if (!RegeXCheck.CheckIPAddress(panelManagerConfig_TB_MediaHost.Text))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0066", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_MediaHost.Focus();
                    return false;
                }
            }
            if (panelManagerConfig_TB_MediaPort.Enabled)
            {
                if (!RegeXCheck.CheckInputNum(panelManagerConfig_TB_MediaPort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0067", culture);

                    errorform.ShowDialog();

                    panelManagerConfig_TB_MediaPort.Focus();
                    return false;
                }
            }
            #endregion

            #endregion

            #region ReportService
            // Only the Report port is checked; the Report host box has no check here.
            if (ReportServicePort.Enabled == true)
            {
                if (!RegeXCheck.CheckInputNum(ReportServicePort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0134", culture);

                    errorform.ShowDialog();
                    ReportServicePort.Focus();
                    return false;
                }
            }
            #endregion

            #region ReportServiceDB
            if (ReportServiceDBPort.Enabled == true)
            {
                if (!RegeXCheck.CheckInputNum(ReportServiceDBPort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0135", culture);

                    errorform.ShowDialog();
                    ReportServiceDBPort.Focus();
                    return false;
                }
            }
            if (ReportServiceDBNetPort.Enabled == true)
            {
                if (!RegeXCheck.CheckInputNum(ReportServiceDBNetPort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0136", culture);

                    errorform.ShowDialog();
                    ReportServiceDBNetPort.Focus();
                    return false;
                }
            }
            #endregion
            #region ManagerWebService
            //添加Manager服务的Web配置
            if (ManagerWebServicePort.Enabled == true)
            {
                if (!RegeXCheck.CheckInputNum(ManagerWebServicePort.Text.Trim()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0137", culture);

                    errorform.ShowDialog();
                    ManagerWebServicePort.Focus();
                    return false;
                }
            }
            #endregion
            #region 端口查询提示

            // The in-use check runs only for a port that differs from both loaded web ports.
            // Example: loaded 8080 and 8443, box changed to 9090 while netstat shows 9090 in use;
            // the message names a suggested port, the box is set to that suggestion, and Next must
            // be clicked again.
            if (panelManagerConfig_TB_WFEPort.Enabled)
            {
                if (OldHttpsPort != panelManagerConfig_TB_WFEPort.Text.ToString()
                    && OldWasCEPort != panelManagerConfig_TB_WFEPort.Text.ToString())
                {
                    // The search runs with a trailing space appended to the port; the message and
                    // the replacement call GetPort again with the bare text.
                    if (GetPort(panelManagerConfig_TB_WFEPort.Text.Trim() + ' ') != null)
                    {
                        errorform = new ErrorForm();
                        errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0068", culture) + " ("
                            + panelManagerConfig_TB_WFEPort.Text + ") "
                            + rm.GetString("L0069", culture) + GetPort(panelManagerConfig_TB_WFEPort.Text) + "). ";

                        errorform.ShowDialog();

                        panelManagerConfig_TB_WFEPort.Text = GetPort(panelManagerConfig_TB_WFEPort.Text);

                        panelManagerConfig_TB_WFEPort.Focus();
                        return false;
                    }
                }
            }
            // The Control port is checked only when it differs from the port captured at load.
            if (panelManagerConfig_TB_JobPort.Enabled)
            {
                if (OldJobPort != panelManagerConfig_TB_JobPort.Text.ToString())
                {
                    if (GetPort(panelManagerConfig_TB_JobPort.Text.Trim() + ' ') != null)
                    {
                        errorform = new ErrorForm();
                        errorform.ErrorForm_LB_ErrorMessage.Text =
                            rm.GetString("L0070", culture) + " (" + panelManagerConfig_TB_JobPort.Text + ") "
                                + rm.GetString("L0069", culture) + GetPort(panelManagerConfig_TB_JobPort.Text) + "). ";

                        errorform.ShowDialog();

                        panelManagerConfig_TB_JobPort.Text = GetPort(panelManagerConfig_TB_JobPort.Text);

                        panelManagerConfig_TB_JobPort.Focus();
                        return false;
                    }
                }
            }
            // The Media port is checked only when it differs from the port captured at load.
            if (panelManagerConfig_TB_MediaPort.Enabled)
            {
                if (OldMediaPort != panelManagerConfig_TB_MediaPort.Text.ToString())
                {
                    if (GetPort(panelManagerConfig_TB_MediaPort.Text.Trim() + ' ') != null)
                    {
                        errorform = new ErrorForm();
                        errorform.ErrorForm_LB_ErrorMessage.Text = rm.GetString("L0071", culture)
                            + " (" + panelManagerConfig_TB_MediaPort.Text + ") "
                                + rm.GetString("L0069", culture) + GetPort(panelManagerConfig_TB_MediaPort.Text)
                                + "). ";

                        errorform.ShowDialog();

                        panelManagerConfig_TB_MediaPort.Text = GetPort(panelManagerConfig_TB_MediaPort.Text);

                        panelManagerConfig_TB_MediaPort.Focus();
                        return false;
                    }
                }
            }

            #endregion
            return true;
        }

        /// <summary>
        /// WasCE启动模式 设置事件
        /// </summary>
        private void chkHttps_CheckedChanged_1(object sender, System.EventArgs e)
        {
            // Swaps only the port box, without the radio changes made by chkHttps_CheckedChanged.
            if (chkHttps.Checked)
            {
                panelManagerConfig_TB_WFEPort.Text = OldHttpsPort;

            }
            else
            {
                panelManagerConfig_TB_WFEPort.Text = OldWasCEPort;

            }
        }

        /// <summary>
        /// 获取已经启用的端口号
        /// </summary>
        public string GetPort(string port)
        {

            // Runs netstat -nao and scans lines containing a colon and LISTENING or ESTABLISHED.
            // When RegeXCheck.NamesPort matches a slice of such a line against the requested port,
            // it returns the first port from 11010 up that is not in that slice and differs from
            // the Control, Media and web port boxes. It returns null when no line matches.
            Process process = new Process();
            process.StartInfo = new ProcessStartInfo("netstat", "-nao");
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            string i = "";

            // Reading the output to its end lets netstat finish; the process is not waited on or
            // disposed here.
            while ((i = process.StandardOutput.ReadLine()) != null)
            {
                if ((i.IndexOf(":") > 0 && i.IndexOf("LISTENING") > 0) ||
                    (i.IndexOf(":") > 0 && i.IndexOf("ESTABLISHED") > 0))
                {
                    string s = i.Substring(i.IndexOf(":"), 7);
                    if (RegeXCheck.NamesPort(s, port))
                    {
                        // Example: with the slice ":12005 " and none of the three boxes holding
                        // 11010, the suggestion is "11010".
                        for (int j = 11010; j < 65536; j++)
                        {
                            if (s.IndexOf(j.ToString()) < 0 &&
                                j.ToString()!= panelManagerConfig_TB_JobPort.Text &&
                                j.ToString() != panelManagerConfig_TB_MediaPort.Text &&
                                j.ToString() != panelManagerConfig_TB_WFEPort.Text
                                ) { return j.ToString(); }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// SSL通信 设置事件
        /// </summary>
        private void checkBoxSSL_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking selects the built-in certificate. Unchecking clears both radios, and the
            // change to the user radio runs its handler, which disables the combo box.
            if (checkBoxSSL.Checked)
            {
                radioButtonNorreZoCert.Enabled = true;
                radioButtonNorreZoCert.Checked = true;
                radioButtonUserCert.Enabled = true;
            }
            else
            {
                radioButtonNorreZoCert.Enabled = false;
                radioButtonNorreZoCert.Checked = false;
                radioButtonUserCert.Enabled = false;
                radioButtonUserCert.Checked = false;
            }
        }

        /// <summary>
        /// 证书 设置事件
        /// </summary>
        private void radioButtonUserCert_CheckedChanged(object sender, System.EventArgs e)
        {
            // Builds the user keystores for socket SSL. It asks for a local machine certificate,
            // exports it as temp.cer and as temp.pfx under a fresh random password, and runs
            // ExportCert.jar on the data folder to produce the server and trust keystores. Any
            // failure falls back to the built-in certificate. Next copies the results into each
            // service.
            if (SSLFirstLoad == true)
            {
                // Consumes the one-shot flag set by Load, so a loaded user-certificate mode does
                // not prompt again.
                SSLFirstLoad = false;
                return;
            }

            if (radioButtonUserCert.Checked == true)
            {
                // The combo box follows the SSL switch while the user radio is checked.
                if (checkBoxSSL.Checked == false)
                {
                    comboBox1.Enabled = false;
                }
                else
                {
                    comboBox1.Enabled = true;
                }

                System.Security.Cryptography.X509Certificates.X509Certificate2 cert = CertificateUtil.GetLocalMachineCertificate(true, this.Handle);

                // A null certificate switches back to the built-in radio. That unchecks this
                // radio, and the handler runs again and disables the combo box.
                if (cert == null)
                {
                    radioButtonNorreZoCert.Checked = true;
                    return;
                }

                // A new random password is made for every certificate chosen, and its encrypted
                // form is what the save methods write after the {encrypted} prefix.
                KeyStorePassword = RandomUtil.rand(8);

                CryptoUtil cu = new CryptoUtil();
                cu.Initialize(new byte[]{
                    0x00, 0x00, 0x00, 0x00,
                    0x00, 0x00, 0x00, 0x00}, new byte[]{				
                    0x00, 0x00, 0x00, 0x00, 
                    0x00, 0x00, 0x00, 0x00}); 
                EncryptKeyStorePassword = cu.Encrypt(KeyStorePassword);
                // temp.cer stays in the data folder, where the user-certificate port test reads
                // it; the pfx carries the private key under the random password.
                CertificateUtil.ExportCertificate(cert, GetParameter.installpath() + "/data/temp.cer", null);
                CertificateUtil.ExportCertificate(cert, GetParameter.installpath() + "/data/temp.pfx", KeyStorePassword);

                Process p = new Process();
                p.StartInfo.FileName = GetParameter.installpath() + "/JRE/bin/java.exe";
                p.StartInfo.Arguments = "-jar \"" + GetParameter.installpath() + "/JRE/lib/ExportCert.jar\" ";
                p.StartInfo.Arguments += " \"" + GetParameter.installpath() + "/data/\" ";
                // On Unix, Mono splits the arguments as a shell does, where a backslash (one of the password's
                // characters) escapes the next character, so it is doubled there.
                p.StartInfo.Arguments += " " + (System.IO.Path.DirectorySeparatorChar == '/' ? KeyStorePassword.Replace("\\", "\\\\") : KeyStorePassword);
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                // Waits for the Java tool; its exit code is not read, and success is judged only
                // by the output files.
                p.WaitForExit();


                string file1 = GetParameter.installpath() + "/data/server.keystore";
                string file2 = GetParameter.installpath() + "/data/trust.keystore";

                // Both keystores must exist. Otherwise the form falls back to the built-in radio,
                // and EncryptKeyStorePassword keeps the new value even though no keystore was
                // built.
                if (!File.Exists(file1) || !File.Exists(file2))
                {
                    radioButtonNorreZoCert.Checked = true;

                    ErrorForm errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = "Make keystore for server failed. Makesure a valid certificate.";
                    errorform.ShowDialog();

                    return;
                }
            }
            else
            {
                comboBox1.Enabled = false;
            }
        }

        /// <summary>
        /// Builds the HTTPS user keystore in the web server's keystores folder in the same way as
        /// the socket version. Only the server keystore must exist, and the temporary cer and pfx
        /// files are deleted whether or not the tool succeeded.
        /// </summary>
        private void radioButtonUserCertHttps_CheckedChanged(object sender, System.EventArgs e)
        {
            // Consumes the one-shot flag set by Load when the HTTPS user mode was loaded.
            if (HTTPSFirstLoad == true)
            {
                HTTPSFirstLoad = false;
                return;
            }

            if (radioButtonUserCertHttps.Checked == true)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 cert = CertificateUtil.GetLocalMachineCertificate(true, this.Handle);

                // A null certificate switches back to the built-in HTTPS radio, whose handler may
                // then generate the default keystore.
                if (cert == null)
                {
                    radioButtonNorreZoCertHttps.Checked = true;
                    return;
                }

                KeyStorePasswordHttps = RandomUtil.rand(8);

                CryptoUtil cu = new CryptoUtil();
                cu.Initialize(new byte[]{
                    0x00, 0x00, 0x00, 0x00,
                    0x00, 0x00, 0x00, 0x00}, new byte[]{            
                    0x00, 0x00, 0x00, 0x00, 
                    0x00, 0x00, 0x00, 0x00}); 
                // Stored for webSave, which writes it as the connector's keystore password in
                // HTTPS mode "2".
                EncryptKeyStorePasswordHttps = cu.Encrypt(KeyStorePasswordHttps);
                CertificateUtil.ExportCertificate(cert, GetParameter.installpath() + "/WasCE/var/security/keystores/temp.cer", null);
                CertificateUtil.ExportCertificate(cert, GetParameter.installpath() + "/WasCE/var/security/keystores/temp.pfx", KeyStorePasswordHttps);

                Process p = new Process();
                p.StartInfo.FileName = GetParameter.installpath() + "/JRE/bin/java.exe";
                p.StartInfo.Arguments = "-jar \"" + GetParameter.installpath() + "/JRE/lib/ExportCert.jar\" ";
                p.StartInfo.Arguments += " \"" + GetParameter.installpath() + "/WasCE/var/security/keystores/\" ";
                // On Unix, Mono splits the arguments as a shell does, where a backslash (one of the password's
                // characters) escapes the next character, so it is doubled there.
                p.StartInfo.Arguments += " " + (System.IO.Path.DirectorySeparatorChar == '/' ? KeyStorePasswordHttps.Replace("\\", "\\\\") : KeyStorePasswordHttps);
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                p.WaitForExit();


                string file1 = GetParameter.installpath() + "/WasCE/var/security/keystores/server.keystore";

                // On failure the form falls back to the built-in radio and shows the error, but
                // execution continues to the deletions below.
                if (!File.Exists(file1))
                {
                    radioButtonNorreZoCertHttps.Checked = true;

                    ErrorForm errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = "Make keystore for server failed. Makesure a valid certificate.";
                    errorform.ShowDialog();

                }

                // The temporary files are removed on both paths, so nothing outside the keystores
                // folder depends on them.
                File.Delete(GetParameter.installpath() + "/WasCE/var/security/keystores/temp.cer");
                File.Delete(GetParameter.installpath() + "/WasCE/var/security/keystores/temp.pfx");
            }
        }

        /// <summary>
        /// NET Port 测试功能
        /// </summary>
        private void panelAgentConfig07_TestNetPort_Click(object sender, System.EventArgs e)
        {

            // Checks the Control host and port boxes before testing them: the host must be
            // non-empty, and the port must be numeric and between 1 and 65535. It then starts a
            // spinner thread and a test thread, both as background threads, so closing the form
            // does not wait for them.
            ErrorForm errorform;
            if (panelManagerConfig_TB_JobHost.Enabled == true)
            {
                if (panelManagerConfig_TB_JobHost.Text.ToString() == "")
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = "Please enter the Control Service's Host Name or IP Address.";

                    errorform.ShowDialog();

                    panelManagerConfig_TB_JobHost.Focus();
                    return;
                }
            }


            if (panelManagerConfig_TB_JobPort.Enabled == true)
            {
                if (panelManagerConfig_TB_JobPort.Text.ToString() == "")
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = "Please enter the Control Service's Port.";

                    errorform.ShowDialog();

                    panelManagerConfig_TB_JobPort.Focus();
                    return;

                }

                if (!GetParameter.IsNum(panelManagerConfig_TB_JobPort.Text.Trim().ToString()))
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = "Control Service's Port must be 1-65535 number.";
                    errorform.ShowDialog();
                    panelManagerConfig_TB_JobPort.Focus();
                    return;
                }

                // Example: "0" and "70000" both pass IsNum and fail here.
                if (Convert.ToInt32(panelManagerConfig_TB_JobPort.Text.Trim().ToString()) < 1
                    || Convert.ToInt32(panelManagerConfig_TB_JobPort.Text.Trim()) > 65535)
                {
                    errorform = new ErrorForm();
                    errorform.ErrorForm_LB_ErrorMessage.Text = "Control Service's Port must be 1-65535 number.";

                    errorform.ShowDialog();

                    panelManagerConfig_TB_JobPort.Focus();
                    return;
                }
            }
            // The spinner thread only posts the picture box's visibility back to the UI thread and
            // then ends.
            loadpic3 = new Thread(new ThreadStart(loadPic3));
            loadpic3.IsBackground = true;
            loadpic3.Start();

            Thread testJob = new Thread(new ThreadStart(TestJob));
            testJob.IsBackground = true;
            testJob.Start();
        }

        Thread loadpic3;
        /// <summary>
        /// Runs on its own thread. SetPicVisible marshals the change onto the UI thread.
        /// </summary>
        void loadPic3()
        {

            SetPicVisible(true, this.pictureBox3);
        }

        /// <summary>
        /// Tests the Control Service connection in the mode selected on the form. It reads the
        /// boxes through Invoke, calls the CheckSocket method for the plain, built-in or
        /// user-certificate case, shows the success or failure marker, and reports any mismatch in
        /// the shared error form.
        /// </summary>
        private void TestJob()
        {

            SSLSocketMode ssl = SSLSocketMode.NoneSocket;
            // "ok" is the sentinel for success; any other text is shown to the user at the end.
            string message = "ok";
            string jobHost = string.Empty;
            string jobPort = string.Empty;
            bool sslChecked = false;
            bool builtInCert = false;
            bool userCert = false;
            // Invoke blocks until the UI thread has copied the values, so the test uses a
            // consistent snapshot of the boxes.
            this.Invoke(new MethodInvoker(delegate
            {
                jobHost = panelManagerConfig_TB_JobHost.Text;
                jobPort = panelManagerConfig_TB_JobPort.Text;
                sslChecked = checkBoxSSL.Checked;
                builtInCert = radioButtonNorreZoCert.Checked;
                userCert = radioButtonUserCert.Checked;
            }));
            // 1 Default
            // 2 NorreZoSSL
            // 3 UserSSL
            if (!sslChecked)
            {
                // The port was validated by the click handler only when its box was enabled. A
                // disabled box with non-numeric text makes int.Parse throw on this background
                // thread.
                ssl = CheckSocket.CheckDefaultSocket(jobHost, int.Parse(jobPort));

                // A plain socket result means success without SSL. Any other result names what the
                // Control Service seems to be running instead.
                if (ssl == SSLSocketMode.DefaultSocket)
                {
                    SetPicVisible(false, this.pictureBox3);
                    SetPicVisible(true, panelAgentConfig07_pictureBox1);
                    SetPicVisible(false, panelAgentConfig07_pictureBox2);
                }
                else
                {
                    SetPicVisible(false, this.pictureBox3);
                    SetPicVisible(false, panelAgentConfig07_pictureBox1);
                    SetPicVisible(true, panelAgentConfig07_pictureBox2);
                    switch (ssl)
                    {
                        case SSLSocketMode.NoneSocket:

                            message = "The Control Service might be down.";

                            break;
                        case SSLSocketMode.UnknownSocket:

                            message = "SSL is enable on NorreZo Manager.";

                            break;
                        default:

                            message = "Unknown service type.";

                            break;
                    }
                }
            }
            else if (builtInCert)
            {
                // Tests SSL with the built-in pfx from the data folder and its fixed password.
                ssl = CheckSocket.CheckNorreZoSSL(jobHost, int.Parse(jobPort), GetParameter.installpath() + "/data/norrezo.pfx", "PFX_PASSWORD_PLACEHOLDER");
                if (ssl == SSLSocketMode.NorreZoSSL)
                {
                    SetPicVisible(false, this.pictureBox3);
                    SetPicVisible(true, panelAgentConfig07_pictureBox1);
                    SetPicVisible(false, panelAgentConfig07_pictureBox2);
                }
                else
                {
                    SetPicVisible(false, this.pictureBox3);
                    SetPicVisible(false, panelAgentConfig07_pictureBox1);
                    SetPicVisible(true, panelAgentConfig07_pictureBox2);

                    switch (ssl)
                    {
                        case SSLSocketMode.NoneSocket:

                            message = "The Control Service might be down.";

                            break;
                        case SSLSocketMode.DefaultSocket:

                            message = "SSL is not enabled on NorreZo Manager";

                            break;
                        case SSLSocketMode.UserSSL:

                            message = "A user-defined certificate is used on NorreZo Manager.";

                            break;
                        default:

                            message = "Unknown service type.";

                            break;
                    }
                }
            }
            else if (userCert)
            {
                // Tests with the data/temp.cer exported when the user certificate was chosen; Next
                // leaves that file in place.
                ssl = CheckSocket.CheckUserSSL(jobHost, int.Parse(jobPort), GetParameter.installpath() + "/data/temp.cer");
                if (ssl == SSLSocketMode.UserSSL)
                {
                    SetPicVisible(false, this.pictureBox3);
                    SetPicVisible(true, panelAgentConfig07_pictureBox1);
                    SetPicVisible(false, panelAgentConfig07_pictureBox2);
                }
                else
                {
                    SetPicVisible(false, this.pictureBox3);
                    SetPicVisible(false, panelAgentConfig07_pictureBox1);
                    SetPicVisible(true, panelAgentConfig07_pictureBox2);

                    switch (ssl)
                    {
                        case SSLSocketMode.NoneSocket:
                            message = "The Control Service might be down.";
                            break;
                        case SSLSocketMode.DefaultSocket:

                            message = "SSL is not enabled on NorreZo Manager";

                            break;
                        case SSLSocketMode.NorreZoSSL:

                            message = "The built-in certificate is used on NorreZo Manager.";

                            break;
                        default:

                            message = "Unknown service type.";

                            break;
                    }

                }
            }
            if (message != "ok")
            {

                // The shared error form is shown modally on the UI thread, so the message appears
                // above this form.
                this.Invoke(new MethodInvoker(delegate
                {
                    errorForm.ErrorForm_LB_ErrorMessage.Text = message;
                    errorForm.ShowDialog();
                }));
            }
        }

        /// <summary>
        /// Sets a picture box's visibility from any thread. Off the UI thread it posts itself
        /// through BeginInvoke and returns at once, so callers do not wait for the change.
        /// </summary>
        private void SetPicVisible(bool en, PictureBox pb)
        {
            if (pb.InvokeRequired == true)
            {
                pb.BeginInvoke(new PictureBoxVisibleSet(SetPicVisible), new object[] { en, pb });
                return;
            }
            pb.Visible = en;
        }


        /// <summary>
        /// When the built-in HTTPS certificate is selected and the default server keystore is
        /// missing, it generates one with keytool. The key is RSA, 1024 bits, and -validity 36500
        /// is in days. Quotes are stripped from the web host so it cannot end the quoted -dname
        /// argument early, and the store and key passwords are the literal that webSave encrypts
        /// for HTTPS mode "1".
        /// </summary>
        private void radioButtonNorreZoCertHttps_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNorreZoCertHttps.Checked && !File.Exists(GetParameter.installpath() + "WasCE\\var\\security\\keystores\\defaultServer.keystore"))
            {
                Process p = new Process();
                p.StartInfo.FileName = GetParameter.installpath() + "JRE\\bin\\keytool.exe";
                p.StartInfo.WorkingDirectory = GetParameter.installpath() + "WasCE\\var\\security\\keystores";
                p.StartInfo.Arguments = "-genkey -alias RalmeNoNorreZo -keyalg RSA -keysize 1024 -keystore defaultServer.keystore -validity 36500 -dname \"CN=" + panelManagerConfig_TB_WFEHost.Text.Replace("\"", string.Empty) + ",OU=NorreZo,O=RalmeNo,L=Sampletown,ST=Example State,C=US\" -keypass KEYSTORE_PASSWORD_PLACEHOLDER -storepass KEYSTORE_PASSWORD_PLACEHOLDER";
                // The window is hidden through WindowStyle while CreateNoWindow stays false; the
                // method blocks until keytool exits.
                p.StartInfo.CreateNoWindow = false;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                p.WaitForExit();
            }
        }

        /// <summary>
        /// Opens the Control database dialog modally. Its static IsLoad and credential values are
        /// read later by Next when it rewrites the job file.
        /// </summary>
        private void aveButton1_Click(object sender, EventArgs e)
        {
            ControlConfiguration cc = new ControlConfiguration();
            cc.ShowDialog();
            cc.Dispose();
        }

        /// <summary>
        /// Opens the Audit database dialog modally; Next reads its static values when it rewrites
        /// the audit file.
        /// </summary>
        private void aveButton1_Click_1(object sender, EventArgs e)
        {
            AuditConfiguration ac = new AuditConfiguration();
            ac.ShowDialog();
            ac.Dispose();
        }

        private void ReportDBbutton_Click(object sender, EventArgs e)
        {
            // Copied first so the report dialog can read the current report database port.
            ReportDatabasePort = ReportServiceDBPort.Text;
            ReportConfiguration rc = new ReportConfiguration();
            rc.ShowDialog();
            rc.Dispose();
        }
        /// <summary>
        /// Unescapes "\:" into ":", as used for host values written with properties escaping. A
        /// null input is returned as null.
        /// </summary>
        private string RemoveEscape(string temp)
        {
            if (temp != null)
            {
                temp = temp.Replace("\\:", ":");
            }
            return temp;
        }

        /// <summary>
        /// Keeps isIPv6 and UseIPv6 in step with the box and writes the IPMode value into the job
        /// properties immediately, before Next runs. Load also triggers this when a loaded value
        /// changes the box.
        /// </summary>
        private void EnableIPv6Manager_CheckedChanged(object sender, EventArgs e)
        {
            isIPv6 = EnableIPv6Manager.Checked;
            if (EnableIPv6Manager.Checked == true)
            {
                this.sp_ZeusJob.Update("Zeus.IPMode", "1");
                UseIPv6 = "1";
            }
            else
            {
                this.sp_ZeusJob.Update("Zeus.IPMode", "0");
                UseIPv6 = "0";
            }
        }

        private void panelManagerConfig_TB_JobHost_TextChanged(object sender, EventArgs e)
        {
            // Re-evaluates whether the Manager web service port can be edited each time the
            // Control host text changes.
            freshWebServicePort();
        }

        /// <summary>
        /// Enables the Manager web service port only for a local Control host. Text before the
        /// first backslash is tested, so srv\inst tests srv. Any text containing ".\" also enables
        /// it, for example .\SQLEXPRESS; a leading backslash keeps the whole text.
        /// </summary>
        private void freshWebServicePort()
        {
            // Web Service带有Manager是否是本机的判断，是本机的情况下才能配置
            string host = panelManagerConfig_TB_JobHost.Text;
            if (panelManagerConfig_TB_JobHost.Text.IndexOf("\\") > 0)
            {
                host = panelManagerConfig_TB_JobHost.Text.Substring(0, panelManagerConfig_TB_JobHost.Text.IndexOf("\\"));
            }
            if (RegeXCheck.CheckLocalhost(host, mylog) || panelManagerConfig_TB_JobHost.Text.IndexOf(".\\") != -1)
            {
                ManagerWebServicePort.Enabled = true;
            }
            else
            {
                ManagerWebServicePort.Enabled = false;
            }
        }
        #endregion
    } //end class

} //end namespace
