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
            Runner.Tool("bash", "stubs/reportserver/reportserver start " + Port + " " + Catalog, Runner.Root);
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
    }
}
