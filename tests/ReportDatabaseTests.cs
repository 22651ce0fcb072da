using System;
using System.IO;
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
                    "set RCSQLDBPassword.Text wrong", "click RCSQLDBNameTest_Click", "wait Name ErrorForm", "print ErrorForm_LB_ErrorMessage.Text", "exit"));

                Assert.StartsWith("ErrorForm_LB_ErrorMessage.Text=Login failed for user 'sa'.", output.Trim());
            }
            finally
            {
                Runner.Tool("bash", "stubs/tds/tds stop " + port, Runner.Root);
            }
        }
    }
}
