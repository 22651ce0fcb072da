using System.IO;
using System.Linq;
using LogonUserW;
using Xunit;

namespace Program.Tests
{
    /// <summary>020: the manager configuration, from its start, on the stand-in install tree.</summary>
    public class ManagerConfigurationTests
    {
        const string Form = "ElbeTix.ServerInstallation";

        static string Property(string file, string key)
        {
            return File.ReadAllLines(file).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).Single();
        }

        [Fact]
        public void TheWindowShowsTheInstalledSettings()
        {
            string run = Runner.NewRunDir();

            Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", Form, out string output,
                "wait Visible True", "print panelManagerConfig_TB_JobHost.Text", "print panelManagerConfig_TB_JobPort.Text",
                "print AuditServicePort.Text", "print panelManagerConfig_TB_WFEPort.Text", "print checkBoxSSL.Checked", "print chkHttps.Checked",
                "print EnableIPv6Manager.Checked", "print ControlSQLHostName", "print ControlSQLDataPassword", "print AuditSQLDataPassword",
                "click buttonCancel_Click"));

            Assert.Equal(new[] { "panelManagerConfig_TB_JobHost.Text=manager01", "panelManagerConfig_TB_JobPort.Text=12001",
                "AuditServicePort.Text=12004", "panelManagerConfig_TB_WFEPort.Text=8080", "checkBoxSSL.Checked=False", "chkHttps.Checked=False",
                "EnableIPv6Manager.Checked=False", "ControlSQLHostName=sql01", "ControlSQLDataPassword=ctl-secret", "AuditSQLDataPassword=aud-secret" },
                output.Trim().Split('\n'));
        }

        [Fact]
        public void NextSavesTheChangedPortAndLoginsAndRestartsTheServices()
        {
            string run = Runner.NewRunDir();

            Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", Form, out string output,
                "wait Visible True", "click aveButton1_Click", "wait Name ControlConfiguration", "print DatabaseUser.Text",
                "set DatabaseUser.Text ctl-user", "set DatabasePassword.Text ctl-new", "click ErrorForm_BT_OK_Click",
                "wait Name ServerInstallation", "click aveButton1_Click_1", "wait Name AuditConfiguration", "print DatabaseUser.Text",
                "set DatabaseUser.Text aud-user", "set DatabasePassword.Text aud-new", "click ErrorForm_BT_OK_Click",
                "wait Name ServerInstallation", "set panelManagerConfig_TB_JobPort.Text 12101", "click buttonNext_Click",
                "wait Name restartService", "wait buttonOK.Enabled True", "click buttonOK_Click"));

            Assert.Equal(new[] { "DatabaseUser.Text=sa", "DatabaseUser.Text=audit" }, output.Trim().Split('\n'));
            string install = Path.Combine(run, "install");
            string job = Path.Combine(install, "ZeusJob", "etc", "zeus-job.properties");
            string audit = Path.Combine(install, "ZeusAudit", "etc", "zeus-audit.properties");
            Assert.Equal("12101", Property(job, "Zeus.JobPort"));
            Assert.Equal("12101", Property(Path.Combine(install, "ZeusMedia", "etc", "zeus-media.properties"), "Zeus.JobPort"));
            Assert.Equal("ctl-user", Property(job, "Zeus.Jdbc.LoginName"));
            Assert.Equal("ctl-new", new CyvaZa().Decrypt(Property(job, "Zeus.Jdbc.Password")));
            Assert.Equal("aud-user", Property(audit, "sqlserver.username"));
            Assert.Equal("aud-new", new CyvaZa().Decrypt(Property(audit, "sqlserver.password")));
            Assert.Equal("connect_job_audit.bat", File.ReadAllText(Path.Combine(install, "ZeusTools", "bin", "calls.log")).Trim());
            Assert.Equal("Running", Runner.GetRegistry(run, StartServiceTests.Services + "NorreZoControl", "Transitions"));
        }

        [Fact]
        public void NextRefusesABadPortAndWritesNothing()
        {
            string run = Runner.NewRunDir();

            Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", Form, out string output,
                "wait Visible True", "set panelManagerConfig_TB_JobPort.Text 12a01", "click buttonNext_Click", "wait Name ErrorForm",
                "print ErrorForm_LB_ErrorMessage.Text", "click ErrorForm_BT_OK_Click", "wait Name ServerInstallation", "click buttonCancel_Click"));

            Assert.Equal("ErrorForm_LB_ErrorMessage.Text=L0051", output.Trim());
            Assert.Equal("12001", Property(Path.Combine(run, "install", "ZeusJob", "etc", "zeus-job.properties"), "Zeus.JobPort"));
        }
    
        [Fact]
        public void TheBuiltInReportDatabaseSwitchesTheReportsToDerby()
        {
            string run = Runner.NewRunDir();
            string install = Path.Combine(run, "install");
            string job = Path.Combine(install, "ZeusJob", "etc", "zeus-job.properties");
            Directory.CreateDirectory(Path.Combine(install, "data"));
            Directory.CreateDirectory(Path.GetDirectoryName(job));
            File.WriteAllText(Path.Combine(install, "data", "norrezo.cfg"), File.ReadAllText(Path.Combine(Runner.Root, "stubs", "install", "data", "norrezo.cfg")).Replace("ReportDB=\"2\"", "ReportDB=\"0\""));
            File.WriteAllText(job, File.ReadAllText(Path.Combine(Runner.Root, "stubs", "install", "ZeusJob", "etc", "zeus-job.properties"))
                .Replace("Zeus.Report.DatabaseType=2", "Zeus.Report.DatabaseType=1").Replace("ConfigDB.JdbcDriver=org.apache.derby.jdbc.EmbeddedDriver", "ConfigDB.JdbcDriver=com.microsoft.sqlserver.jdbc.SQLServerDriver"));
            string data = Path.Combine(run, "reportdata");

            Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", Form, out _,
                "wait Visible True", "click ReportDBbutton_Click", "wait Name ReportConfiguration", "set ReportServiceDB_BuiltIn.Checked True",
                "set textBox1.Text " + data, "click ErrorForm_BT_OK_Click", "wait Name ServerInstallation", "click buttonCancel_Click"));

            Assert.Equal("2", Property(job, "Zeus.Report.DatabaseType"));
            Assert.Equal("org.apache.derby.jdbc.EmbeddedDriver", Property(job, "Zeus.Report.SqlServer.ConfigDB.JdbcDriver"));
            Assert.Equal(data, Property(Path.Combine(install, "ZeusReportDB", "etc", "zeus-reportDB.properties"), "derby.system.home"));
            Assert.Contains("ReportDB=\"2\"", File.ReadAllText(Path.Combine(install, "data", "norrezo.cfg")));
        }
}
}
