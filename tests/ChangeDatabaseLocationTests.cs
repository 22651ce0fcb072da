using System.IO;
using Xunit;

namespace Program.Tests
{
    public class ChangeDatabaseLocationTests
    {
        const string Form = "ChangeDatabaseLocation.ChangeDatabase";

        [Fact]
        public void ConfirmMovesTheChangedLocationAndRestartsTheServices()
        {
            string run = Runner.NewRunDir();
            string data = Path.Combine(Runner.Manager(run), "ZeusData", "data");
            string moved = Path.Combine(run, "newdata");
            StartServiceTests.Service(run, "NorreZoControl", "NorreZo Control Service", "4");

            Assert.Equal(0, Runner.Drive(run, "ChangeDatabaseLocation.exe", Form, out string output,
                "wait Visible True", "print tb_data.Text", "print abtn_browser_report.Enabled", "print abtn_confirm.Enabled",
                "set fbDialog.SelectedPath " + moved, "click abtn_browser_data_Click", "set DialogResult OK", "wait tb_data.Text " + moved,
                "print abtn_confirm.Enabled", "click abtn_confirm_Click", "wait buttonOK.Enabled True", "click buttonOK_Click",
                "click abtn_cancel_Click"));

            Assert.Equal(new[] { "tb_data.Text=" + data, "abtn_browser_report.Enabled=True", "abtn_confirm.Enabled=False", "abtn_confirm.Enabled=True" },
                output.Trim().Split('\n'));
            Assert.True(File.Exists(Path.Combine(moved, "job.db")));
            Assert.Contains("Zeus.DBLocation.Data=" + moved, File.ReadAllLines(Path.Combine(run, "install", "ZeusJob", "etc", "zeus-job.properties")));
            Assert.Equal("Stopped,Running", Runner.GetRegistry(run, StartServiceTests.Services + "NorreZoControl", "Transitions"));
            Assert.Equal("Running", Runner.GetRegistry(run, StartServiceTests.Services + "NorreZoWeb", "Transitions"));
        }

        [Fact]
        public void BrowseFollowsTheConfigurationAndTheCloseButtonEnds()
        {
            string run = Runner.NewRunDir();
            Directory.CreateDirectory(Path.Combine(run, "install", "data"));
            File.WriteAllText(Path.Combine(run, "install", "data", "norrezo.cfg"), "<NorreZo><Parameter JobService=\"0\" ReportDB=\"1\" /></NorreZo>");

            Assert.Equal(0, Runner.Drive(run, "ChangeDatabaseLocation.exe", Form, out string output,
                "wait Visible True", "print abtn_browser_data.Enabled", "print abtn_browser_report.Enabled",
                "click buttonClose_Click"));

            Assert.Equal(new[] { "abtn_browser_data.Enabled=False", "abtn_browser_report.Enabled=False" }, output.Trim().Split('\n'));
        }
    }
}
