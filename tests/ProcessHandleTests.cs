using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
    /// <summary>001: the process table and the CPU and memory use, read through the WMI stand-in (stubs/Management).</summary>
    public class ProcessHandleTests
    {
        const string Exe = "BelviRixProcessHandle.exe";

        [Fact]
        public void ListsTheRunningProcessesButItself()
        {
            using (Process sleeping = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
            {
                try
                {
                    Assert.Equal(0, Runner.Run(Runner.NewRunDir(), Exe, "p", out string output));
                    Assert.StartsWith("<ProcessInfos>", output);
                    Assert.Matches("<ProcessInfo [^>]*imageName=\"sleep\"[^>]*pageFaults=\"[1-9][0-9]*\"[^>]*pid=\"" + sleeping.Id + "\"[^>]*threads=\"1\" userName=\"" + System.Environment.UserName + "\"", output);
                    Assert.DoesNotContain("BelviRix", output);
                    Assert.DoesNotContain(" pid=\"0\"", output);
                }
                finally
                {
                    sleeping.Kill();
                }
            }
        }

        [Fact]
        public void ReportsCpuAndMemoryUseInRange()
        {
            Assert.Equal(0, Runner.Run(Runner.NewRunDir(), Exe, "CM", out string output));
            Match use = Regex.Match(output, "^<CPUAndMemoryUsage cpuUsage=\"(\\d+)\" memoryUsage=\"(\\d+)\" host=\"([^\"]+)\" memPercent=\"(\\d+)\" />");
            Assert.True(use.Success, output);
            Assert.InRange(int.Parse(use.Groups[1].Value), 0, 100);
            Assert.InRange(int.Parse(use.Groups[2].Value), 1, int.MaxValue);
            Assert.Equal(System.Environment.MachineName, use.Groups[3].Value);
            Assert.InRange(int.Parse(use.Groups[4].Value), 0, 100);
        }

        [Fact]
        public void WaitsWhileTheSleepFileIsThereThenShowsTheHelp()
        {
            string run = Runner.NewRunDir();
            string sleepFile = System.IO.Path.Combine(run, "c:", "FarmDiscovery.sleep");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(sleepFile));
            System.IO.File.WriteAllText(sleepFile, "");
            using (Process program = Runner.Start(run, Exe, ""))
            {
                Assert.False(program.WaitForExit(3000));
                System.IO.File.Delete(sleepFile);
                Assert.True(program.WaitForExit(30000));
                string output = program.StandardOutput.ReadToEnd();
                Assert.Contains(" p is for process!", output);
                Assert.Contains(" cm is for cpu and memory!", output);
            }
        }
    }
}
