using System.IO;
using Xunit;

namespace Program.Tests
{
    /// <summary>016: the product's log entries sent to SCOM as events (stubs/scom). Under Mono the program finds no root in its
    /// location (it looks for backslashes), so it reads bin/&lt;file&gt; and writes the file "\bin\scom.job" in its working folder:
    /// it runs without MONO_IOMAP, which would turn that into /bin.</summary>
    public class ScomTests
    {
        static string Send(string run, string localHost)
        {
            Directory.CreateDirectory(Path.Combine(run, "scom"));
            Directory.CreateDirectory(Path.Combine(run, "bin"));
            File.WriteAllText(Path.Combine(run, "scom", "SCOM01.entities"), "sql01.norrezo.local\nweb01.norrezo.local\n");
            File.WriteAllText(Path.Combine(run, "bin", "log.xml"), "<SCOM><ServerInfo eventSourceName=\"NorreZo\" localHostFullName=\"" + localHost + "\" serverName=\"SCOM01\"/>"
                + "<LogInfo errorMessage=\"Backup job 12 failed &lt;disk full&gt;\" logTime=\"2026-12-14T01:02:03Z\" logType=\"1\" userName=\"NORREZO\\spadmin\"/><!-- the restore -->"
                + "<LogInfo errorMessage=\"Restore finished\" logTime=\"2026-12-14T02:00:00Z\" logType=\"3\" userName=\"NORREZO\\spadmin\"/></SCOM>");
            Assert.Equal(0, Runner.Run(run, "scom.exe", "log.xml", out _, "MONO_IOMAP", ""));
            return File.ReadAllText(Path.Combine(run, "\\bin\\scom.job")).Trim();
        }

        [Fact]
        public void SendsEachLogEntryToTheLocalHostsEntity()
        {
            string run = Runner.NewRunDir();
            Assert.Equal("succ", Send(run, "WEB01.norrezo.local"));
            Assert.Equal(new[] {
                "web01.norrezo.local\tNorreZo\t10000\t1\tWEB01.norrezo.local\tNORREZO\\spadmin\t2026-12-14T01:02:03\tCustomMonitoringEventMessage\t<NorrezoLog>Backup job 12 failed &lt;disk full&gt;</NorrezoLog>",
                "web01.norrezo.local\tNorreZo\t10000\t0\tWEB01.norrezo.local\tNORREZO\\spadmin\t2026-12-14T02:00:00\tCustomMonitoringEventMessage\t<NorrezoLog>Restore finished</NorrezoLog>" },
                File.ReadAllLines(Path.Combine(run, "scom", "SCOM01.events")));
        }

        [Fact]
        public void AnUnknownHostIsReportedAndSendsNothing()
        {
            string run = Runner.NewRunDir();
            Assert.Equal("error: not find clientname", Send(run, "app01.norrezo.local"));
            Assert.False(File.Exists(Path.Combine(run, "scom", "SCOM01.events")));
        }
    }
}
