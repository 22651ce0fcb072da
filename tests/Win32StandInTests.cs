using System.IO;
using System.Threading;
using Xunit;

namespace Program.Tests
{
    /// <summary>The parts that run on the win32 stand-in: GetSystemInfo (006, 022), LogonUser(W) and CreateProcessAsUserW (015, 019, 021).</summary>
    public class Win32StandInTests
    {
        const string ApiKey = @"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\api";
        static readonly string[] TsmFiles = { "adsmv3.dll", "dsmntapi.dll", "tsmapi.dll", "tsmutil1.dll" };

        static string TsmRun(string ptfLevel)
        {
            string run = Runner.NewRunDir();
            string runtime = Path.Combine(run, "install", "Tsm_api_runtime");
            Directory.CreateDirectory(Path.Combine(runtime, "api"));
            Directory.CreateDirectory(Path.Combine(run, "install", "api"));
            File.WriteAllText(Path.Combine(run, "install", "api", "old.txt"), "old");
            File.WriteAllText(Path.Combine(runtime, "api", "new.txt"), "new");
            foreach (string file in TsmFiles) File.WriteAllText(Path.Combine(runtime, file), file);
            Runner.SetRegistry(run, ApiKey, "PtfLevel", ptfLevel, "Path", @"C:\Program Files\Tivoli\TSM\api");
            Assert.Equal(0, Runner.Run(run, "NorreZoTsmSetup.exe", "", out _));
            Assert.False(Directory.Exists(runtime));
            return run;
        }

        [Fact]
        public void TsmSetupPatchesAnOlderApiOnA64BitHost()
        {
            string run = TsmRun("5.4.0.0");

            foreach (string file in TsmFiles) Assert.Equal(file, File.ReadAllText(Path.Combine(run, "windows", "SysWow64", file)));
            Assert.True(File.Exists(Path.Combine(run, "install", "api", "new.txt")));
            Assert.False(File.Exists(Path.Combine(run, "install", "api", "old.txt")));
            Assert.Equal(Path.Combine(run, "install") + "/api", Runner.GetRegistry(run, ApiKey, "Path"));
            Assert.Equal("5.5.1.0", Runner.GetRegistry(run, ApiKey, "PtfLevel"));
            Assert.Equal("Api", Runner.GetRegistry(run, @"SOFTWARE\Wow6432Node\IBM\ADSM\CurrentVersion\ComponentsMsi", "TSM API Runtime"));
        }

        [Fact]
        public void TsmSetupKeepsANewerApiAndOnlyDropsTheBundledRuntime()
        {
            string run = TsmRun("5.6.0.0");

            Assert.Empty(Directory.GetFiles(Path.Combine(run, "windows", "SysWow64")));
            Assert.True(File.Exists(Path.Combine(run, "install", "api", "old.txt")));
            Assert.Equal("5.6.0.0", Runner.GetRegistry(run, ApiKey, "PtfLevel"));
        }

        [Fact]
        public void CopyTivTsmMspCopiesTheFlaggedFileAndDeletesBoth()
        {
            string run = Runner.NewRunDir();
            string app = Path.Combine(run, "app");
            Directory.CreateDirectory(app);
            File.Copy(Path.Combine(Runner.Root, "out", "CopyTIVTSMMSP.exe"), Path.Combine(app, "CopyTIVTSMMSP.exe"));
            File.WriteAllText(Path.Combine(app, "TIVTSMMSPS0601.SYS2"), "S");
            File.WriteAllText(Path.Combine(app, "TIVTSMMSPMS0601.SYS2"), "MS");

            Assert.Equal(0, Runner.Run(run, Path.Combine(app, "CopyTIVTSMMSP.exe"), "\"true|false\"", out _));

            string tivinv = Path.Combine(run, " (x86)", "Tivoli", "TSM", "TIVINV");
            Assert.Equal("S", File.ReadAllText(Path.Combine(tivinv, "TIVTSMMSPS0601.SYS2")));
            Assert.False(File.Exists(Path.Combine(tivinv, "TIVTSMMSPMS0601.SYS2")));
            Assert.False(File.Exists(Path.Combine(app, "TIVTSMMSPS0601.SYS2")));
            Assert.False(File.Exists(Path.Combine(app, "TIVTSMMSPMS0601.SYS2")));
        }

        [Fact]
        public void UPProcProxyWithAWrongPasswordStartsNothingAndLogsTheFailure()
        {
            string run = Runner.NewRunDir();

            Assert.Equal(0, Runner.Run(run, "UPProcProxy.exe", "\"NORREZO\\administrator\" wrong jdoe 127.0.0.1", out _));

            Thread.Sleep(2000);
            Assert.Contains("LogonUserW() failed: error=1326", Runner.EventLog(run));
            Assert.DoesNotContain("Entry GetADUserGroup", Runner.EventLog(run));
        }

        [Fact]
        public void FenvoVikAnswersTheLogonResultInXml()
        {
            string run = Runner.NewRunDir();

            Runner.Run(run, "FenvoVik.exe", "\"norrezo\\Administrator\" \"Passw0rd!\"", out string known);
            Runner.Run(run, "FenvoVik.exe", "\"NORREZO\\administrator\" \"passw0rd!\"", out string wrong);

            Assert.Equal("<FenvoVik userDomain=\"norrezo\" userName=\"Administrator\" result=\"true\" />", known.Trim());
            Assert.Equal("<FenvoVik userDomain=\"NORREZO\" userName=\"administrator\" result=\"false\" />", wrong.Trim());
        }

        [Fact]
        public void LogonUserWAnswersOnStdoutAndInTheExitCode()
        {
            string run = Runner.NewRunDir();

            Assert.Equal(0, Runner.Run(run, "LogonUserW.exe", "\"NORREZO\\spadmin\" \"Sp@dmin1\"", out string known));
            Assert.Equal(1, Runner.Run(run, "LogonUserW.exe", "\"OTHER\\spadmin\" \"Sp@dmin1\"", out string wrong));

            Assert.Equal("true", known.Trim());
            Assert.Equal("false", wrong.Trim());
            Assert.Contains("LogonUser OTHER\\spadmin failed: error=1326", Runner.EventLog(run));
        }
    }
}
