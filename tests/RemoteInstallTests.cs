using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>003: the remote installer's modes, with this machine as the remote one (stubs: WMI, shares, ping, LDAP).</summary>
    [Collection("ldap")]
    public class RemoteInstallTests
    {
        const string Exe = "SylaRa.exe";
        // Sp@dmin1, as CyvaZa writes it.
        const string Password = "u1vzyKzk6wtZx/LWw0+WLw==";

        static string Computer(string password, string more)
        {
            return "<root><c userName=\"spadmin\" domainName=\"NORREZO\" passWord=\"" + password + "\" dnsName=\"" + Environment.MachineName + "\" name=\"" + Environment.MachineName + "\" " + more + "/></root>";
        }

        static XElement Result(string run) { return XElement.Load(Path.Combine(run, "install", "ZeusData", "data", "tmp", "RemoteInstall.xml")); }

        [Fact]
        public void ListsTheDomainComputers()
        {
            string run = Runner.NewRunDir();
            Assert.Equal(0, Runner.Run(run, Exe, "0 norrezo.local 'NORREZO\\administrator' Passw0rd!", out string output));
            Assert.Contains("<RemoteInstall error=\"false\" errMessage=\"\" path=\"", output);
            Assert.Equal("<RemoteInstallComputer name=\"WEB01\" dnsName=\"web01.norrezo.local\" OS=\"Windows Server 2008 R2 Enterprise\" servicePack=\"Service Pack 1\" systemVersion=\"6.1 (7601)\" domainName=\"NORREZO\" />",
                Result(run).Element("RemoteInstallComputer").ToString());

            run = Runner.NewRunDir();
            Assert.Equal(0, Runner.Run(run, Exe, "0 norrezo.local 'NORREZO\\administrator' wrong", out output));
            Assert.Contains("<RemoteInstall error=\"true\" errMessage=\"System failed to get information about computer [{0}]. Reason : {HostName}.\"", output);
        }

        [Fact]
        public void ReadsEachComputersEnvironment()
        {
            string run = Runner.NewRunDir();
            Runner.SetRegistry(run, @"SOFTWARE\ralmeno\NorreZoBlobCom", "path", @"C:\Program Files\RalmeNo\NorreZo v5 Agent\");
            Runner.SetRegistry(run, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft SQL Server 2005", "DisplayName", "Microsoft SQL Server 2005");
            Assert.Equal(0, Runner.RunWithInput(run, Exe, "1", Computer(Password, ""), out string output));
            Assert.Contains("<RemoteInstall error=\"false\" errMessage=\"\" path=\"", output);
            XElement computer = Result(run).Element("RemoteInstallComputer");
            Assert.Equal("false", (string)computer.Attribute("error"));
            Assert.Equal("true", (string)computer.Attribute("isBlobCom"));
            Assert.Equal("true", (string)computer.Attribute("hasSql2005"));
            Assert.Equal("false", (string)computer.Attribute("hasSP2010"));
            Assert.Equal("true", (string)computer.Attribute("is64BitSystem"));
            Assert.Equal(Password, (string)computer.Attribute("passWord"));
        }

        /// <summary>Mode 3 on this machine with 002's uninstaller and a Config.xml; returns the output.</summary>
        static string Uninstall(string run, string password)
        {
            string config = Path.Combine(run, "uninstall.xml");
            File.WriteAllText(config, "<Config RemoveConfigData=\"false\"/>");
            Assert.Equal(0, Runner.RunWithInput(run, Exe, "3",
                Computer(password, "cabPath=\"" + Path.Combine(Runner.Root, "out") + "\" configXMLPath=\"" + config + "\" uninstallType=\"BlobCom\""), out string output));
            return output;
        }

        [Fact]
        public void UninstallsTheAgentWithTheBlobComUninstaller()
        {
            string run = Runner.NewRunDir();
            string output = Uninstall(run, Password);
            Assert.Equal("<RemoteInstall error=\"false\" errMessage=\"\" dnsName=\"" + Environment.MachineName + "\" finished=\"true\" />", output.Trim());
            Assert.False(Directory.Exists(Runner.RegistryKey(run, @"Software\ralmeno\NorreZoBlobCom")));
            Assert.Contains("NorreZoBlobComInstall.exe uninstall", File.ReadAllText(Path.Combine(run, "calls.log")));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(run, "C$")));
            Assert.False(File.Exists(Path.Combine(run, "uninstall.xml")));
        }

        [Fact]
        public void AWrongPasswordGetsNoShareAndRunsNothing()
        {
            string run = Runner.NewRunDir();
            string output = Uninstall(run, "vH5aUZAL8co=" /* Wr0ng! */);
            Assert.Equal("<RemoteInstall error=\"true\" errMessage=\"Failed to check connection with {IP}.\" dnsName=\"" + Environment.MachineName + "\" finished=\"true\" />", output.Trim());
            Assert.True(Directory.Exists(Runner.RegistryKey(run, @"Software\ralmeno\NorreZoBlobCom")));
        }

        [Fact]
        public void TestsWhetherAPortIsOpen()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int open = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port, closed = Runner.FreePort();
            try
            {
                Assert.Equal(0, Runner.Run(Runner.NewRunDir(), Exe, "4 127.0.0.1 " + open, out string output));
                Assert.Equal("<RemoteInstall test=\"true\"/>", output.Trim());
                Assert.Equal(0, Runner.Run(Runner.NewRunDir(), Exe, "4 127.0.0.1 " + closed, out output));
                Assert.Equal("<RemoteInstall test=\"false\"/>", output.Trim());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void FetchesTheCertificateListWithIxvoZo()
        {
            string run = Runner.NewRunDir();
            Assert.Equal(0, Runner.RunWithInput(run, Exe, "5", Computer(Password, "cabPath=\"" + Path.Combine(Runner.Root, "out") + "\""), out string output));
            Assert.Contains("<RemoteInstall error=\"False\" errMessage=\"\" path=\"", output);
            Assert.Equal("CertInfo", Result(run).Name.LocalName);
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(run, "C$")));
        }
    }
}
