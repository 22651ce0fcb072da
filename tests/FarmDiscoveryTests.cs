using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>008: agent-less farm discovery on this machine (LDAP, WMI registry, the SharePoint configuration database on the SQL Server stand-in).</summary>
    [Collection("ldap")]
    public class FarmDiscoveryTests
    {
        const string Exe = "DorbeVex.exe";
        // Sp@dmin1 and Wr0ng!, as CyvaZa writes them.
        const string Password = "u1vzyKzk6wtZx/LWw0+WLw==", WrongPassword = "vH5aUZAL8co=";
        const string FarmId = "0d2f7a44-0002-4f1b-8c3d-000000000001";

        /// <summary>Runs the mode and returns the file its output line names.</summary>
        static XElement Discover(string run, string args)
        {
            Assert.Equal(0, Runner.Run(run, Exe, args, out string output));
            string path = System.Text.RegularExpressions.Regex.Match(output, "^<DiscoveryFarm error='false' path='([^']+)'/>").Groups[1].Value;
            Assert.True(path.Length > 0, output);
            return XElement.Load(path.Replace('\\', '/'));
        }

        /// <summary>A run folder whose registry holds a SharePoint farm (version 12.0 or 14.0) with its configuration database at the port.</summary>
        static string Farm(string version, int port)
        {
            string run = Runner.NewRunDir();
            Runner.SetRegistry(run, @"SOFTWARE\Microsoft\Shared Tools\Web Server Extensions\" + version + @"\Secure\ConfigDB",
                "dsn", "Data Source=127.0.0.1," + port + ";Initial Catalog=SharePoint_Config;User ID=sa;Password=Sql@dmin1;", "id", FarmId);
            Runner.SetRegistry(run, @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters", "Domain", "NORREZO");
            Runner.SetRegistry(run, @"SOFTWARE\ralmeno\NorreZo5", "InstallPath", Path.Combine(run, "install") + "/", "path", @"C:\Program Files\RalmeNo\NorreZo v5 Agent\");
            return run;
        }

        static string Scan(string run, string password)
        {
            string scan = Path.Combine(run, "scan.xml");
            File.WriteAllText(scan, "<DiscoveryScans><DiscoveryScan dnsName=\"localhost\" userName=\"spadmin\" passwd=\"" + password + "\" domainName=\"NORREZO\"/></DiscoveryScans>");
            return scan;
        }

        static int StartConfigDatabase(string run)
        {
            int port = Runner.FreePort();
            Runner.Tool("bash", "stubs/tds/tds start " + port + " stubs/tds/seed.txt " + Path.Combine(run, "sql"), Runner.Root);
            return port;
        }

        static void Stop(int port) { Runner.Tool("bash", "stubs/tds/tds stop " + port, Runner.Root); }

        [Fact]
        public void ListsTheDomainComputersTheQueryFileAsksFor()
        {
            string run = Runner.NewRunDir();
            File.WriteAllText(Path.Combine(run, "query.xml"), "<DomainConditions type=\"1\"><DomainCondition type=\"2\" condition=\"0\" value=\"Windows Server 20\"/><DomainCondition type=\"6\" condition=\"3\" value=\"SQL01\"/></DomainConditions>");
            XElement farm = Discover(run, "0 norrezo.local 'NORREZO\\query.xml' administrator 'Passw0rd!'");
            Assert.Equal("<DiscoveryFarmDomain><DiscoveryFarmComputer name=\"WEB01\" dnsName=\"web01.norrezo.local\" OS=\"Windows Server 2008 R2 Enterprise\" servicePack=\"Service Pack 1\" systemVersion=\"6.1 (7601)\" domainName=\"NORREZO\" /></DiscoveryFarmDomain>",
                farm.ToString(SaveOptions.DisableFormatting));
            Assert.False(File.Exists(Path.Combine(run, "query.xml")));
        }

        [Theory]
        [InlineData("12.0", "Windows SharePoint Services Web Application")]
        [InlineData("14.0", "Microsoft SharePoint Foundation Web Application")]
        public void ReadsTheFarmTopologyFromTheConfigurationDatabase(string version, string webApplication)
        {
            string run = Runner.NewRunDir();
            int port = StartConfigDatabase(run);
            try
            {
                run = Farm(version, port);
                XElement farm = Discover(run, "1 " + Scan(run, Password)).Element("DiscoveryFarm");
                Assert.Equal("SharePoint_Config", (string)farm.Attribute("farmName"));
                Assert.Equal("false", (string)farm.Attribute("connectError"));
                Assert.Equal(FarmId, (string)farm.Attribute("farmID"));
                XElement server = farm.Element("DiscoveryServer");
                Assert.Equal("localhost", (string)server.Attribute("serverName"));
                Assert.Equal("Database Server", (string)server.Attribute("type"));
                Assert.Contains(server.Elements("DiscoveryService"), s => (string)s.Attribute("name") == webApplication && (string)s.Attribute("status") == "0");
            }
            finally
            {
                Stop(port);
            }
        }

        [Fact]
        public void ListsTheFarmsServersWithoutTheDatabase()
        {
            string run = Farm("12.0", Runner.FreePort());
            XElement farm = Discover(run, "2 " + Scan(run, Password)).Element("DiscoveryFarm");
            Assert.Equal("SharePoint_Config", (string)farm.Attribute("farmName"));
            Assert.Equal("<DiscoveryServer serverName=\"localhost\" password=\"" + Password + "\" username=\"spadmin\" domainName=\"NORREZO\" connectError=\"false\" hasNorrezoClient=\"true\" />",
                farm.Element("DiscoveryServer").ToString());
        }

        [Fact]
        public void AnUnreachableDatabaseAndAWrongPasswordAreReported()
        {
            string run = Farm("12.0", Runner.FreePort());
            Assert.Equal("true", (string)Discover(run, "1 " + Scan(run, Password)).Element("DiscoveryFarm").Attribute("connectError"));
            Assert.Equal("true", (string)Discover(run, "1 " + Scan(run, WrongPassword)).Element("DiscoveryFarm").Attribute("netShareError"));
        }
    }
}
