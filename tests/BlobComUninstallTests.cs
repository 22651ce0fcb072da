using System.IO;
using Xunit;

namespace Program.Tests
{
    /// <summary>002: the agent (BlobCom) uninstaller, as a wizard and as the remote installer runs it.</summary>
    public class BlobComUninstallTests
    {
        const string Form = "ElbeTix.AgentUninstall";
        const string Product = @"Software\ralmeno\NorreZoBlobCom";
        const string Entry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\NorreZo5BlobCom";

        static string Agent(string run) { return Path.Combine(run, "install", "BlobCom"); }

        static void AssertUninstalled(string run)
        {
            Assert.Equal("NorreZoBlobComInstall.exe uninstall " + Agent(run) + "/\niisreset \n", File.ReadAllText(Path.Combine(run, "calls.log")));
            Assert.False(Directory.Exists(Runner.RegistryKey(run, Product)));
            Assert.False(Directory.Exists(Runner.RegistryKey(run, Entry)));
            Assert.False(File.Exists(Path.Combine(Agent(run), "bin", "NorreZo.BlobCom.dll")));
        }

        [Fact]
        public void WizardUninstallsKeepsTheListedFilesAndRemovesTheDataWhenAsked()
        {
            string run = Runner.NewRunDir();
            Assert.Equal(0, Runner.Drive(run, "NorreZoUninstallBlobCom.exe", Form, out string output,
                "wait panelWelcome.Visible True", "click buttonNext_Click", "wait panelFinish.Visible True", "print buttonNext.Enabled",
                "click buttonNext_Click"));
            Assert.Contains("buttonNext.Enabled=True", output);
            AssertUninstalled(run);
            Assert.True(File.Exists(Path.Combine(Agent(run), "data", "VCEnv.cfg")));
            Assert.True(File.Exists(Path.Combine(Agent(run), "Uninstall", "file.ini")));

            run = Runner.NewRunDir();
            Assert.Equal(0, Runner.Drive(run, "NorreZoUninstallBlobCom.exe", Form, out output,
                "wait panelWelcome.Visible True", "click buttonNext_Click", "wait panelFinish.Visible True",
                "set aveCheckBox1.Checked True", "click buttonNext_Click"));
            AssertUninstalled(run);
            Assert.False(Directory.Exists(Agent(run)));
        }

        [Fact]
        public void RemoteUninstallTellsTheManagerAndWritesTheResult()
        {
            int port = Runner.FreePort();
            foreach (string removeConfigData in new[] { "false", "true" })
            {
                string run = Runner.NewRunDir();
                Directory.CreateDirectory(Path.Combine(Agent(run), "data"));
                File.WriteAllText(Path.Combine(Agent(run), "data", "VCEnv.cfg"),
                    "<VCEnv socketMode=\"0\" host=\"WEB01\" hostFullName=\"WEB01.norrezo.local\" agentType=\"BlobCom\"><Manager host=\"127.0.0.1\" port=\"" + port + "\"/></VCEnv>");
                File.WriteAllText(Path.Combine(run, "Config.xml"), "<Config RemoveConfigData=\"" + removeConfigData + "\"/>");
                string log = ControlServiceTests.StartControl(run, port);
                try
                {
                    Assert.Equal(0, Runner.Run(run, "NorreZoUninstallBlobCom.exe", "remote", out _));
                }
                finally
                {
                    ControlServiceTests.StopControl(port);
                }

                Assert.Contains("<Request type=\"68\" ><AgentInfo host=\"WEB01\" hostFullName=\"WEB01.norrezo.local\" version=\"5.0.0.0\" port=\"" + port + "\" type=\"BlobCom\" /></Request>", File.ReadAllText(log));
                Assert.Equal("<RemoteInstall error=\"false\" errMessage=\"\" />", File.ReadAllText(Path.Combine(run, "result.xml")));
                AssertUninstalled(run);
                Assert.Equal(removeConfigData == "false", File.Exists(Path.Combine(Agent(run), "data", "VCEnv.cfg")));
            }
        }

        [Fact]
        public void WhereTheAgentIsNotInstalledSaysSoAndDeletesNothing()
        {
            string run = Runner.NewRunDir();
            Runner.SetRegistry(run, Product);
            Assert.Equal(0, Runner.Drive(run, "NorreZoUninstallBlobCom.exe", Form, out string output,
                "wait ErrorForm_LB_ErrorMessage.Visible True", "print ErrorForm_LB_ErrorMessage.Text", "close"));
            Assert.Contains("You haven't installed NorreZo v5 BlobCom yet.", output);
            Assert.True(File.Exists(Path.Combine(Agent(run), "bin", "NorreZo.BlobCom.dll")));
            Assert.False(File.Exists(Path.Combine(run, "calls.log")));
        }
    }
}
