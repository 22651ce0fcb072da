using System;
using System.IO;
using System.Xml.Linq;
using LogonUserW;
using Xunit;

namespace Program.Tests
{
    /// <summary>Starts the Reporting Services stand-in (stubs/reportserver) once, with a catalog of its own.</summary>
    public class ReportServerFixture : IDisposable
    {
        public readonly int Port;
        public readonly string Catalog = Runner.NewRunDir();

        public ReportServerFixture()
        {
            Port = Runner.FreePort();
            Runner.Tool("bash", "stubs/reportserver/reportserver start " + Port + " " + Catalog + " " + Environment.MachineName, Runner.Root);
        }

        public void Dispose() { Runner.Tool("bash", "stubs/reportserver/reportserver stop " + Port, Runner.Root); }
    }

    public class ReportDeploymentTests : IClassFixture<ReportServerFixture>
    {
        readonly ReportServerFixture server;

        public ReportDeploymentTests(ReportServerFixture server) { this.server = server; }

        string Deploy(string mode, string url, string library, string dbUser, string dbPassword, string authType)
        {
            string run = Runner.NewRunDir();
            var cyvaZa = new CyvaZa();
            var parameters = new XElement("redeployParameters",
                new XElement("reportServerMode", mode), new XElement("reportServerAccount", "spadmin"),
                new XElement("reportServerPassword", cyvaZa.Encrypt("Sp@dmin1")), new XElement("reportServerDomain", "NORREZO"),
                new XElement("reportServerURL", url), new XElement("documentLibraryUrl", library),
                new XElement("rdlsFolderPath", Path.Combine(run, "install", "ZeusJob", "rdls")),
                new XElement("reportDBServerName", "SQL01"), new XElement("reportDBName", "Warehouse"),
                new XElement("dbUserName", dbUser), new XElement("dbPassword", cyvaZa.Encrypt(dbPassword)), new XElement("dbAuthType", authType));
            Runner.Run(run, "AveReportTemplateDeployment.exe", "'" + parameters.ToString(SaveOptions.DisableFormatting) + "'", out _);
            return run;
        }

        XElement Definition(string folder, string report)
        {
            return XElement.Load(Path.Combine(folder, report + ".datasources.xml")).Element("DataSource").Element("DataSourceDefinition");
        }

        [Fact]
        public void NativeModePublishesTheTemplatesWithStoredCredentials()
        {
            Deploy("False", "http://127.0.0.1:" + server.Port + "/ReportServer/ReportService2005.asmx", "", "sa", "db-secret", "0");

            string folder = Path.Combine(server.Catalog, "NorreZoReportCenter");
            Assert.Contains("Data Source=SQL01;Initial Catalog=Warehouse", File.ReadAllText(Path.Combine(folder, "TEST")));
            foreach (string report in new[] { "TEST", "Users_Devices" })
            {
                XElement definition = Definition(folder, report);
                Assert.Equal("Store", (string)definition.Element("CredentialRetrieval"));
                Assert.Equal("sa", (string)definition.Element("UserName"));
                Assert.Equal("db-secret", (string)definition.Element("Password"));
                Assert.Equal("true", (string)definition.Element("WindowsCredentials"));
                Assert.Equal("Data Source=SQL01;Initial Catalog=Warehouse", (string)definition.Element("ConnectString"));
            }
        }

        [Fact]
        public void SharePointModePublishesTheTemplatesWithIntegratedSecurity()
        {
            Directory.CreateDirectory(Path.Combine(server.Catalog, "sp.norrezo.local", "Reports"));

            Deploy("True", "http://127.0.0.1:" + server.Port + "/_vti_bin/ReportServer/ReportService2006.asmx", "http://sp.norrezo.local/Reports", "", "", "0");

            string folder = Path.Combine(server.Catalog, "sp.norrezo.local", "Reports", "NorreZoReportCenter");
            Assert.Contains("Initial Catalog=Warehouse", File.ReadAllText(Path.Combine(folder, "TEST.rdl")));
            foreach (string report in new[] { "TEST.rdl", "Users_Devices.rdl" })
            {
                XElement definition = Definition(folder, report);
                Assert.Equal("Integrated", (string)definition.Element("CredentialRetrieval"));
                Assert.Null(definition.Element("UserName"));
            }
        }

        [Fact]
        public void AnUnreachableServerIsLogged()
        {
            string run = Deploy("False", "http://127.0.0.1:1/ReportServer/ReportService2005.asmx", "", "", "", "1");

            Assert.Contains("creating norrezo report folder error", Runner.EventLog(run));
            Assert.Contains("publish report error", Runner.EventLog(run));
        }

        [Fact]
        public void CyvaZaReadsBackTheStoredPasswordFormats()
        {
            var cyvaZa = new CyvaZa();

            Assert.Equal("u1vzyKzk6wtZx/LWw0+WLw==", cyvaZa.Encrypt("Sp@dmin1"));
            Assert.Equal("pässwörd 1", cyvaZa.Decrypt(cyvaZa.Encrypt("pässwörd 1")));
            Assert.Equal("alias-host", CyvaZa.Decrypt(new ChangeDatabaseLocation.Des().Encrypt("alias-host", "k3y-8chr"), "k3y-8chr"));
        }
    
        /// <summary>020's report configuration "Test" of Reporting Services, which refuses loopback names: the server is asked by this machine's name.</summary>
        string TestFromTheManager(string url, params string[] sharePoint)
        {
            string run = Runner.NewRunDir();
            var steps = new System.Collections.Generic.List<string> { "wait Visible True", "click ReportDBbutton_Click", "wait Name ReportConfiguration",
                "set UseSQLReporting.Checked True", "set RCSQLURL.Text " + url, "set RCURLUser.Text NORREZO\\spadmin", "set RCURLPassword.Text secret",
                "set RCSQLDBAuditHost.Text sql01", "set RCSQLDBAuditName.Text Warehouse" };
            steps.AddRange(sharePoint);
            steps.AddRange(new[] { "click RCSQLURLTest_Click", "wait pictureBox3.Visible True", "exit" });
            Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", "ElbeTix.ServerInstallation", out _, steps.ToArray()));
            return run;
        }

        [Fact]
        public void TheManagersTestPublishesToANativeServer()
        {
            File.Delete(Path.Combine(server.Catalog, "NorreZoReportCenter", "TEST"));

            TestFromTheManager("http://" + Environment.MachineName + ":" + server.Port + "/ReportServer/ReportService2005.asmx");

            Assert.Contains("Initial Catalog=Warehouse", File.ReadAllText(Path.Combine(server.Catalog, "NorreZoReportCenter", "TEST")));
        }

        [Fact]
        public void TheManagersTestPublishesToASharePointLibrary()
        {
            string library = Path.Combine(server.Catalog, "sp.norrezo.local", "Library");
            Directory.CreateDirectory(library);

            TestFromTheManager("http://" + Environment.MachineName + ":" + server.Port + "/_vti_bin/ReportServer/ReportService2006.asmx",
                "set SPIntegrated.Checked True", "set DLURL.Text http://sp.norrezo.local/Library", "set DLUser.Text NORREZO\\spadmin", "set DLPassword.Text secret");

            Assert.True(File.Exists(Path.Combine(library, "NorreZoReportCenter", "TEST.rdl")));
        }
}
}
