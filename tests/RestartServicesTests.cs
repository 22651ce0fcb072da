using System.IO;
using Xunit;

namespace Program.Tests
{
    public class RestartServicesTests
    {
        const string Services = @"SYSTEM\CurrentControlSet\Services\";

        [Fact]
        public void RestartsTheInstalledServicesSkipsMissingOnesAndReportsFailures()
        {
            string run = Runner.NewRunDir();
            StartServiceTests.Service(run, "NorreZoControl", "NorreZo Control Service", "4");
            StartServiceTests.Service(run, "NorreZoMedia", "NorreZo Media Service", "4");
            StartServiceTests.Service(run, "NorreZoWeb", "NorreZo Web Service", "4");
            StartServiceTests.Service(run, "NorreZoSearch", "NorreZo Search Service", "4", "Start", "4");
            foreach (string missing in new[] { "NorreZoAuditor", "NorreZoReport", "NorreZoReportDB" })
                Runner.SetRegistry(run, Services + missing);

            using (var program = Runner.Start(run, "NorreZoRestartServices.exe", ""))
            {
                try
                {
                    Assert.True(Runner.WaitForEventLog(run, "Restart NorreZo services finished"), Runner.EventLog(run));
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                }
            }

            foreach (string name in new[] { "NorreZoControl", "NorreZoMedia", "NorreZoWeb" })
            {
                Assert.Equal("Stopped,Running", Runner.GetRegistry(run, Services + name, "Transitions"));
                Assert.Equal("4", Runner.GetRegistry(run, Services + name, "Status"));
            }
            Assert.Null(Runner.GetRegistry(run, Services + "NorreZoAuditor", "Transitions"));
            Assert.Contains("norrezoauditor is not installed", Runner.EventLog(run));
            Assert.Equal("Stopped", Runner.GetRegistry(run, Services + "NorreZoSearch", "Transitions"));
            Assert.Contains("norrezosearch failed to restart", Runner.EventLog(run));
        }
    }
}
