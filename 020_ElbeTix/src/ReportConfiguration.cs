/*
 * Declares the fields and constructor of a Windows Forms dialog for configuring report services,
 * part of a partial class whose other parts supply InitializeComponent and the control handlers.
 * The constructor first picks a Japanese or English resource set from Form1.Language and stores it
 * in the static rm. It then builds the controls and passes the form to
 * BitmapRegion.CreateControlRegion. Public static strings hold database instance names, aliases,
 * hosts, report server and document URLs, and their credentials, shared beyond any single instance
 * of the form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net.Sockets;
using System.Resources;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;
using AveReportTemplateDeployment;

namespace ElbeTix
{
    public partial class ReportConfiguration : Form
    {
        #region Variable
        /// <summary>
        /// Starts null, so code that uses it must create it first.
        /// </summary>
        private YNForm ynForm = null;
        /// <summary>
        /// Starts at the origin (0, 0) until a click position is stored.
        /// </summary>
        private System.Drawing.Point prevLeftClick = new System.Drawing.Point(0, 0);

        private System.Globalization.CultureInfo culture;
        private DeployHelper helper = null;
        private DeployHelper2006 helper06 = null;

        /// <summary>
        /// Both flags start true for every new instance, so any check on them sees the initial
        /// state until code resets them.
        /// </summary>
        private bool isFirst = true;
        private bool toBlock = true;

        /// <summary>
        /// Static, so each new ReportConfiguration replaces it, and every reader of
        /// ReportConfiguration.rm gets the language of the form built last.
        /// </summary>
        public static ResourceManager rm = null;
        /// <summary>
        /// Set during construction to the assembly that contains this class.
        /// </summary>
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
        #endregion

        #region Declare

        private AveButton ErrorForm_BT_OK;

        /// <summary>
        /// These names are static, so they start null, are shared by all instances and keep their
        /// values after the form closes.
        /// </summary>
        public static string JobDBinstanceName;
        public static string AuditDBinstanceName;
        public static string JobInstanceName;
        public static string AuditInstanceName;
        public static string JobAliasName;
        public static string AuditAliasName;

        /// <summary>
        /// Credentials and URLs are kept as plain static strings, one pair per job database, audit
        /// database, report server URL and document URL.
        /// </summary>
        public static string JobRCUser;
        public static string JobRCPassword;
        public static string AuditRCUser;
        public static string AuditRCPassword;
        public static string RCUrl;
        public static string RCUrlUser;
        public static string RCUrlPassword;
        public static string DLUrl;
        public static string DLUrlUser;
        public static string DLUrlPassword;

        /// <summary>
        /// Host and database names are stored separately for the job and audit connections.
        /// </summary>
        public static string JobRCHostName;
        public static string JobRCDataName;
        public static string AuditRCHostName;
        public static string AuditRCDataName;
        private AveButton buttonCancel;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox RCSQLURL;
        private TextBox RCURLUser;
        private TextBox RCURLPassword;
        private PictureBox pictureBox2;
        private AveButton RCSQLURLTest;
        private PictureBox pictureBox3;
        private AveCheckBox UseSQLReporting;
        private Label label6;
        private PictureBox pictureBox6;
        private Panel ReportSQLPanel;

        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private AveCheckBox Usethesamehost;
        private PictureBox panelSQLConfig_Pic_AuditorWrong;

        private PictureBox panelSQLConfig_Pic_NorreZoRight;
        private AveButton RCSQLDBAuditNameTest;
        private PictureBox panelSQLConfig_Pic_NorreZoWrong;
        private PictureBox panelSQLConfig_Pic_AuditorRight;
        private AveButton RCSQLDBNameTest;
        private AveCheckBox UsealiasnameDBAudit;
        private System.Windows.Forms.ComboBox RCSQLDBAuditAuthentication;
        private Label RCSQLlabel10;
        private AveCheckBox UsealiasnameDB;
        private System.Windows.Forms.ComboBox RCSQLDBAuthentication;
        private Label RCSQLlabel4;
        private Label RCSQLlabel15;
        private Label RCSQLlabel14;
        private TextBox RCSQLDBAuditHost;
        private Label RCSQLlabel9;
        private TextBox RCSQLDBAuditUser;
        private Label RCSQLlabel11;
        private Label RCSQLlabel8;
        private TextBox RCSQLDBUser;
        private Label RCSQLlabel5;
        private Label RCSQLlabel2;
        private TextBox RCSQLDBPassword;
        private TextBox RCSQLDBHost;

        private Label RCSQLlabel13;
        private TextBox RCSQLDBAuditName;
        private TextBox RCSQLDBAuditPassword;
        private TextBox RCSQLDBName;

        private Label RCSQLlabel12;
        private Label RCSQLlabel7;
        private Label RCSQLlabel6;
        private Label RCSQLlabel3;



        private PictureBox pictureBox7;
        private Panel ReportBuiltInPanel;
        private AveButton panelSetupPath_BT_Change;
        private TextBox textBox1;
        private Label label7;
        private Label label8;
        private AveRadioButton ReportServiceDB_BuiltIn;
        private AveRadioButton ReportServiceDB_SQL;
        private FolderBrowserDialog folderBrowserDialog1;
        private Panel ReportConfigurationPanel;
        private AveCheckBox SPIntegrated;
        private Label label10;
        private Label label11;
        private Label label13;
        private Label label15;
        private TextBox DLPassword;
        private TextBox DLUser;
        private TextBox DLURL;
        private AveCheckBox cb_SameCom;
        #endregion Declare

        /// <summary>
        /// These only hold thread references; the constructor starts none of them.
        /// </summary>
        private System.Threading.Thread loadpic4;
        private System.Threading.Thread loadpic5;
        private System.Threading.Thread loadpic6;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                // The container starts null, so this check avoids a null dereference when nothing
                // assigned it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always runs, so the base Form releases its own handle and controls in both paths.
            base.Dispose(disposing);
        }

        #region Main route
        public ReportConfiguration()
        {
            #region Language
            // Exact, case-sensitive match; any other value, null included, falls through to the
            // English resources.
            if (Form1.Language == "Japanese")
            { rm = new ResourceManager("ElbeTix.MivaRa.Japanese", typeof(Form1).Assembly); }
            else
            { rm = new ResourceManager("ElbeTix.MivaRa.English", typeof(Form1).Assembly); }
            #endregion

            // Runs after rm is set, so anything it reads from ReportConfiguration.rm already uses
            // the chosen language.
            InitializeComponent();

            // Runs after InitializeComponent, so the controls already exist when the form is
            // passed in under the key "RCConfiguration".
            BitmapRegion.CreateControlRegion(this, "RCConfiguration");
        }
        #endregion

        /// <summary>
        /// Starts null and is released in Dispose only if something has assigned it.
        /// </summary>
        private System.ComponentModel.Container components = null;
    }
}
