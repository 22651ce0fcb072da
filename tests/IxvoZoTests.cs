using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace Program.Tests
{
    public class IxvoZoTests
    {
        static readonly string MachineMy = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ".mono", "certs", "My");

        /// <summary>Makes a self-signed certificate, trusted through the run's own user store (HOME), and adds it to Mono's LocalMachine My store.</summary>
        static string[] AddCertificate(string run, string subject, string eku)
        {
            string home = Path.Combine(run, "home");
            string cer = Path.Combine(run, Guid.NewGuid().ToString("N") + ".cer");
            Runner.Tool("makecert", "-r -n \"CN=" + subject + "\" -eku " + eku + " \"" + cer + "\"", run);
            File.WriteAllText(cer + ".pem", "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(File.ReadAllBytes(cer), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            Runner.Tool("cert-sync", "--quiet --user \"" + cer + ".pem\"", run, "HOME", home);
            string[] before = Directory.Exists(MachineMy) ? Directory.GetFiles(MachineMy) : new string[0];
            Runner.Tool("certmgr", "-add -c -m My \"" + cer + "\"", run);
            return Directory.GetFiles(MachineMy).Except(before).ToArray();
        }

        [Fact]
        public void ListsTheServerCertificatesOfThisMachine()
        {
            string run = Runner.NewRunDir();
            string host = Environment.MachineName.ToLower();
            var added = AddCertificate(run, host, "1.3.6.1.5.5.7.3.1").Concat(AddCertificate(run, host + ".client", "1.3.6.1.5.5.7.3.2")).ToArray();
            try
            {
                Assert.Equal(0, Runner.Run(run, "IxvoZo.exe", "remote", out _, "HOME", Path.Combine(run, "home")));
            }
            finally
            {
                foreach (string file in added) File.Delete(file);
            }

            var doc = new XmlDocument();
            doc.Load(Path.Combine(run, "certResult.xml"));
            var certificate = (XmlElement)doc.SelectSingleNode("/CertInfo/Certificate");
            Assert.Equal(1, doc.SelectNodes("/CertInfo/Certificate").Count);
            Assert.Equal("CN=" + host, certificate.GetAttribute("SubjectName"));
            Assert.Equal("CN=" + host, certificate.GetAttribute("IssuerName"));
            Assert.NotEqual("", certificate.GetAttribute("EnhancedKeyUsage"));
        }

        [Fact]
        public void WritesAnEmptyListWithoutCertificates()
        {
            string run = Runner.NewRunDir();

            Assert.Equal(0, Runner.Run(run, "IxvoZo.exe", "remote", out _, "HOME", Path.Combine(run, "home")));

            Assert.Equal("<CertInfo />", File.ReadAllText(Path.Combine(run, "certResult.xml")).Trim());
        }
    }
}
