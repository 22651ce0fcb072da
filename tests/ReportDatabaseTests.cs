using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>020's report configuration against the SQL Server stand-in (stubs/tds), asked by this machine's name.</summary>
    public class ReportDatabaseTests
    {
        [Fact]
        public void TheSqlServerTestAcceptsAKnownLoginAndShowsTheLoginError()
        {
            string run = Runner.NewRunDir();
            int port = Runner.FreePort();
            Runner.Tool("bash", "stubs/tds/tds start " + port + " stubs/tds/seed.txt " + Path.Combine(run, "sql") + " " + Environment.MachineName, Runner.Root);
            try
            {
                Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", "ElbeTix.ServerInstallation", out string output,
                    "wait Visible True", "click ReportDBbutton_Click", "wait Name ReportConfiguration", "set ReportServiceDB_SQL.Checked True",
                    "set RCSQLDBHost.Text " + Environment.MachineName + "," + port, "set RCSQLDBName.Text NorreZo_ReportDB1",
                    "set RCSQLDBAuthentication.SelectedIndex 1", "set RCSQLDBUser.Text sa", "set RCSQLDBPassword.Text Sql@dmin1",
                    "click RCSQLDBNameTest_Click", "wait panelSQLConfig_Pic_NorreZoRight.Visible True",
                    "set RCSQLDBPassword.Text wrong", "click RCSQLDBNameTest_Click", "wait Name ErrorForm", "print ErrorForm_LB_ErrorMessage.Text", "close",
                    "wait Name ReportConfiguration", "set RCSQLDBAuthentication.SelectedIndex 0", "set RCSQLDBUser.Text NORREZO\\spadmin",
                    "set RCSQLDBPassword.Text wrong", "click RCSQLDBNameTest_Click", "wait Name ErrorForm", "print ErrorForm_LB_ErrorMessage.Text", "exit"));

                string[] errors = output.Trim().Split('\n');
                Assert.StartsWith("ErrorForm_LB_ErrorMessage.Text=Login failed for user 'sa'.", errors[0]);
                // A wrong Windows password is refused at the logon (ERROR_LOGON_FAILURE), before SQL Server is asked.
                Assert.Equal("ErrorForm_LB_ErrorMessage.Text=" + new System.ComponentModel.Win32Exception(1326).Message, errors.Last());
            }
            finally
            {
                Runner.Tool("bash", "stubs/tds/tds stop " + port, Runner.Root);
            }
        }
    
        [Fact]
        public void OkInSqlServerModeWritesTheReportDatabasesConnectsThemAndPublishes()
        {
            string run = Runner.NewRunDir();
            int port = Runner.FreePort();
            string host = Environment.MachineName + "," + port;
            Directory.CreateDirectory(Path.Combine(run, "install", "data"));
            File.WriteAllText(Path.Combine(run, "install", "data", "norrezo.cfg"), File.ReadAllText(Path.Combine(Runner.Root, "stubs", "install", "data", "norrezo.cfg")).Replace("ReportDB=\"2\"", "ReportDB=\"0\""));
            int reports = Runner.FreePort();
            string catalog = Path.Combine(run, "catalog");
            Runner.Tool("bash", "stubs/tds/tds start " + port + " stubs/tds/seed.txt " + Path.Combine(run, "sql") + " " + Environment.MachineName, Runner.Root);
            Runner.Tool("bash", "stubs/reportserver/reportserver start " + reports + " " + catalog + " " + Environment.MachineName, Runner.Root);
            try
            {
                Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", "ElbeTix.ServerInstallation", out _,
                    "wait Visible True", "click ReportDBbutton_Click", "wait Name ReportConfiguration", "set ReportServiceDB_SQL.Checked True",
                    "set RCSQLDBHost.Text " + host, "set RCSQLDBName.Text NorreZo_ReportDB1", "set RCSQLDBAuthentication.SelectedIndex 1",
                    "set RCSQLDBUser.Text sa", "set RCSQLDBPassword.Text Sql@dmin1", "set UsealiasnameDB.Checked True",
                    "set RCSQLDBAuditHost.Text " + host, "set RCSQLDBAuditName.Text NorreZo_ReportDB2", "set RCSQLDBAuditAuthentication.SelectedIndex 1",
                    "set RCSQLDBAuditUser.Text report", "set RCSQLDBAuditPassword.Text Rep0rt!", "set UseSQLReporting.Checked True",
                    "set RCSQLURL.Text http://" + Environment.MachineName + ":" + reports + "/ReportServer/ReportService2005.asmx",
                    "set RCURLUser.Text NORREZO\\spadmin", "set RCURLPassword.Text secret", "click RCSQLURLTest_Click", "wait pictureBox3.Visible True",
                    "click ErrorForm_BT_OK_Click", "wait Name ServerInstallation", "click buttonCancel_Click"));
            }
            finally
            {
                Runner.Tool("bash", "stubs/tds/tds stop " + port, Runner.Root);
                Runner.Tool("bash", "stubs/reportserver/reportserver stop " + reports, Runner.Root);
            }

            string job = Path.Combine(run, "install", "ZeusJob", "etc", "zeus-job.properties");
            string[] lines = File.ReadAllLines(job);
            Assert.Contains("Zeus.Report.DatabaseType=1", lines);
            // The alias the server gives ("machine:port", no instance) goes whole into the URL.
            Assert.Contains("Zeus.Report.SqlServer.ConfigDB.JdbcUrl=jdbc:sqlserver://" + Environment.MachineName + ":" + port + ";databaseName=NorreZo_ReportDB1;instance=;domain=", lines);
            Assert.Contains("Zeus.Report.SqlServer.WarehouseDB.Username=report", lines);
            Assert.Equal(new[] { "connect_report_config.bat", "connect_report_warehouse.bat" },
                File.ReadAllLines(Path.Combine(run, "install", "ZeusTools", "bin", "calls.log")).Select(l => l.Trim()).ToArray());
            Assert.Contains("ReportDB=\"1\"", File.ReadAllText(Path.Combine(run, "install", "data", "norrezo.cfg")));
            Assert.True(File.Exists(Path.Combine(catalog, "NorreZoReportCenter", "Users_Devices")));
        }
}
}
