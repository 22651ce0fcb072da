using System.IO;
using Xunit;

namespace Program.Tests
{
    /// <summary>004: the manager's maintenance wizard (Modify, Repair, Remove), started as its Main starts it.</summary>
    public class ServerUninstallTests
    {
        const string Exe = "ServerUninstall.exe";

        static string Install(string run, params string[] parts) { return Path.Combine(run, "install", Path.Combine(parts)); }

        [Fact]
        public void RemoveUninstallsTheChosenServicesTellsTheControlServiceAndCleansUp()
        {
            string run = Runner.NewRunDir();
            int port = Runner.FreePort();
            foreach (string file in new[] { "ZeusAudit/etc/zeus-audit.properties", "ZeusSearch/etc/zeus-search.properties", "ZeusReport/etc/zeus-report.properties",
                "ZeusMedia/etc/zeus-media.properties", "WasCE/repository/ralmeno/zeus/1.0/zeus-1.0.war/WEB-INF/zeus-web.properties" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Install(run, file)));
                File.WriteAllText(Install(run, file), "Zeus.JobHost=127.0.0.1\nZeus.JobPort=" + port + "\nZeus.SocketMode=0\n");
            }
            Directory.CreateDirectory(Install(run, "Uninstall"));
            File.WriteAllText(Install(run, "Uninstall", "file.ini"), "license.txt\r\n");
            File.WriteAllText(Install(run, "license.txt"), "kept");
            File.WriteAllText(Install(run, "readme.txt"), "deleted");
            Directory.CreateDirectory(Install(run, "api"));
            Directory.CreateDirectory(Path.Combine(run, "windows", "SysWow64"));
            File.WriteAllText(Path.Combine(run, "windows", "SysWow64", "tsmapi.dll"), "TSM API");
            string tools = Path.Combine(run, "Start Menu", "Programs", "RalmeNo NorreZo v5", "NorreZo v5 Manager Tools");
            Directory.CreateDirectory(tools);
            string log = ControlServiceTests.StartControl(run, port);
            try
            {
                Assert.Equal(0, Runner.Drive(run, Exe, "main:", out _,
                    "wait panelWelcome.Visible True", "set ARBRemove.Checked True", "click buttonNext_Click",
                    "wait panelChooseUninstallService.Visible True", "set panelDBServMedia_CB_SearchServer.Checked False", "click buttonNext_Click",
                    "wait panelFinish.Visible True", "click buttonNext_Click"));
            }
            finally
            {
                ControlServiceTests.StopControl(port);
            }

            string calls = File.ReadAllText(Path.Combine(run, "calls.log"));
            foreach (string folder in new[] { "ZeusJob", "ZeusMedia", "WasCE", "ZeusAudit", "ZeusReport", "ZeusReportDB" })
                Assert.Contains(folder + " uninstall.bat\n", calls);
            Assert.DoesNotContain("ZeusSearch", calls);
            Assert.Contains("<UninstallService host=\"" + System.Environment.MachineName + "\" search=\"False\" media=\"True\" web=\"True\" audit=\"True\" report=\"True\"/>", File.ReadAllText(log));
            string config = File.ReadAllText(Install(run, "data", "norrezo.cfg"));
            Assert.Contains("JobService=\"0\" AuditorService=\"0\" MediaService=\"0\" WFEService=\"0\" SearchService=\"1\" ReportService=\"0\" ReportDB=\"0\" NorreZoOtherDBServer=\"0\"", config);
            Assert.True(File.Exists(Install(run, "license.txt")));
            Assert.False(File.Exists(Install(run, "readme.txt")));
            Assert.False(File.Exists(Install(run, "ZeusJob", "etc", "zeus-job.properties")));
            Assert.True(File.Exists(Install(run, "ZeusSearch", "etc", "zeus-search.properties")));
            Assert.False(Directory.Exists(Install(run, "api")));
            Assert.False(File.Exists(Path.Combine(run, "windows", "SysWow64", "tsmapi.dll")));
            Assert.False(Directory.Exists(Path.GetDirectoryName(tools)));
            Assert.False(Directory.Exists(Runner.RegistryKey(run, @"Software\ralmeno\NorreZo5")));
            Assert.False(Directory.Exists(Runner.RegistryKey(run, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\NorreZo5Manager")));
        }

        [Fact]
        public void StartedWithRemoveOpensTheServiceChoiceWithOnlyTheInstalledServices()
        {
            string run = Runner.NewRunDir();
            StartServiceTests.Service(run, "NorreZoControl", "NorreZo Control Service", "1");
            Runner.SetRegistry(run, @"SYSTEM\CurrentControlSet\Services\NorreZoMedia");
            Assert.Equal(0, Runner.Drive(run, Exe, "main:Remove", out string output,
                "wait panelChooseUninstallService.Visible True", "print panelWelcome.Visible", "print panelDBServMedia_CB_JobServer.Checked",
                "print panelDBServMedia_CB_MediaServer.Enabled", "print MediaServiceChoose", "close"));
            Assert.Contains("panelWelcome.Visible=False", output);
            Assert.Contains("panelDBServMedia_CB_JobServer.Checked=True", output);
            Assert.Contains("panelDBServMedia_CB_MediaServer.Enabled=False", output);
            Assert.Contains("MediaServiceChoose=False", output);
        }

        /// <summary>Chooses a mode on the welcome page, confirms the recorded install source and returns the installer's call.</summary>
        static string StartInstaller(string run, string mode)
        {
            Assert.Equal(0, Runner.Drive(run, Exe, "main:", out string output,
                "wait panelWelcome.Visible True", "set " + mode + ".Checked True", "click buttonNext_Click",
                "wait Text Select the installation files", "print textBoxPath.Text", "click buttonOK_Click"));
            Assert.Contains("textBoxPath.Text=" + Install(run, "Setup"), output);
            Assert.True(File.Exists(Path.Combine(run, "temp", "NorreZoTemp", "NorreZoManagerInstaller.exe")));
            return File.ReadAllText(Path.Combine(run, "calls.log"));
        }

        [Fact]
        public void ModifyStartsTheInstallerFromTheInstallSource()
        {
            string run = Runner.NewRunDir();
            Directory.CreateDirectory(Install(run, "data"));
            File.WriteAllText(Install(run, "data", "norrezo.cfg"), "<NorreZo><Parameter JobService=\"1\" AuditorService=\"1\" MediaService=\"1\" WFEService=\"1\" SearchService=\"0\" ReportService=\"1\" Jre=\"JRE\"/></NorreZo>");
            Assert.Equal("NorreZoManagerInstaller.exe Uninstall|JRE\n", StartInstaller(run, "ARBModify"));
        }

        [Fact]
        public void RepairStartsTheInstallerFromTheInstallSource()
        {
            Assert.Equal("NorreZoManagerInstaller.exe Repair|JRE\n", StartInstaller(Runner.NewRunDir(), "ARBRepair"));
        }
    }
}
