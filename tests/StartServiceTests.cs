using System.IO;
using System.Reflection;
using System.Windows.Forms;
using StartService;
using Xunit;

namespace Program.Tests
{
    /// <summary>011 FrmMain: starts the NorreZo services norrezo.cfg enables (the code's own sleeps make a run take about three minutes).</summary>
    public class StartServiceTests
    {
        internal const string Services = @"SYSTEM\CurrentControlSet\Services\";

        /// <summary>A service of the stand-in's table in the run's registry; status 1 is stopped, 4 running.</summary>
        internal static void Service(string run, string name, string display, string status, params string[] more)
        {
            string[] values = { "ServiceName", name, "DisplayName", display, "Status", status };
            var all = new string[values.Length + more.Length];
            values.CopyTo(all, 0);
            more.CopyTo(all, values.Length);
            Runner.SetRegistry(run, Services + name, all);
        }

        [Fact]
        public void StartsTheEnabledInstalledServicesAndOpensTheConsole()
        {
            string run = Runner.NewRunDir();
            Directory.CreateDirectory(Path.Combine(run, "install", "data"));
            File.WriteAllText(Path.Combine(run, "install", "data", "norrezo.cfg"),
                "<NorreZo><Parameter JobService=\"1\" AuditorService=\"0\" MediaService=\"1\" WFEService=\"1\" SearchService=\"1\" ReportService=\"1\" ReportDB=\"2\" /></NorreZo>");
            Service(run, "NorreZoMedia", "NorreZo Media Service", "1", "Start", "4");
            Runner.SetRegistry(run, Services + "NorreZoSearch");

            Assert.True(Runner.Run(run, "StartService.exe", "", out _) == 0, Runner.LastError);

            foreach (string name in new[] { "NorreZoControl", "NorreZoWeb", "NorreZoReport", "NorreZoReportDB" })
                Assert.Equal("4", Runner.GetRegistry(run, Services + name, "Status"));
            Assert.Null(Runner.GetRegistry(run, Services + "NorreZoAuditor", "Transitions"));
            Assert.Null(Runner.GetRegistry(run, Services + "NorreZoMedia", "Transitions"));
            Assert.Contains("norrezo media service failed to start", Runner.EventLog(run));
            Assert.Equal(Runner.Manager(run) + "/wasce\\index.html", File.ReadAllText(Path.Combine(run, "explorer.log")).Trim());
        }

        [Fact]
        public void TheTsmspEditionClosesWhenTheExitIsConfirmed()
        {
            using (var form = new FrmIBM())
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open is YNForm)
                        {
                            timer.Stop();
                            typeof(YNForm).GetMethod("YNForm_BT_OK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(open, new object[] { null, null });
                            return;
                        }
                    }
                };
                timer.Start();
                typeof(FrmIBM).GetMethod("buttonClose_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });

                Assert.True(form.IsDisposed);
            }
        }
    }

    /// <summary>011 FrmIBM: the TSMSP edition, started with the argument IBM.</summary>
    public class StartServiceIbmTests
    {
        [Fact]
        public void StartsTheTsmspServicesAndOpensTheConsole()
        {
            string run = Runner.NewRunDir();

            Assert.True(Runner.Run(run, "StartService.exe", "IBM", out _) == 0, Runner.LastError);

            foreach (string name in new[] { "TSMSPControl", "TSMSPMedia", "TSMSPWeb", "TSMSPSearch" })
                Assert.Equal("Running", Runner.GetRegistry(run, StartServiceTests.Services + name, "Transitions"));
            Assert.Equal(Runner.Manager(run) + "/wasce\\index.html", File.ReadAllText(Path.Combine(run, "explorer.log")).Trim());
        }
    }
}
