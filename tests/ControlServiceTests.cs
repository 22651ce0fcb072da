using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Program.Tests
{
    /// <summary>020: testing the Control service connection (stubs/control), choosing certificates, the port check.</summary>
    public class ControlServiceTests
    {
        const string Form = "ElbeTix.ServerInstallation";

        /// <summary>A self-signed certificate (key in PEM, certificate in DER and PEM, and a .pfx) made with openssl in the folder.</summary>
        static string Certificate(string folder, string subject, string password)
        {
            Directory.CreateDirectory(folder);
            Runner.Tool("openssl", "req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=" + subject + " -addext extendedKeyUsage=serverAuth -keyout key.pem -out cert.pem", folder);
            Runner.Tool("openssl", "x509 -in cert.pem -outform der -out cert.cer", folder);
            Runner.Tool("openssl", "pkcs12 -export -legacy -inkey key.pem -in cert.pem -out cert.pfx -passout pass:" + password, folder);
            return Path.Combine(folder, "cert.pfx");
        }

        /// <summary>The DER of a certificate's tbsCertificate, the first element of its outer SEQUENCE.</summary>
        static byte[] SignedPart(byte[] der)
        {
            int start = der[1] > 0x80 ? 2 + (der[1] & 0x7f) : 2, i = start + 1, length = der[i];
            if (length > 0x80)
            {
                int bytes = length & 0x7f;
                length = 0;
                for (int k = 1; k <= bytes; k++) length = length * 256 + der[i + k];
                i += bytes;
            }
            return der.Skip(start).Take(i + 1 - start + length).ToArray();
        }

        internal static string StartControl(string run, int port, params string[] tls)
        {
            string log = Path.Combine(run, "control.log");
            Runner.Tool("bash", "stubs/control/control start " + port + " " + log + " " + string.Join(" ", tls), Runner.Root);
            return log;
        }

        internal static void StopControl(int port) { Runner.Tool("bash", "stubs/control/control stop " + port, Runner.Root); }

        [Fact]
        public void TestIsOkWhenTheControlServiceAnswersAndReportsItDownOtherwise()
        {
            string run = Runner.NewRunDir();
            int port = Runner.FreePort(), closed = Runner.FreePort();
            string log = StartControl(run, port);
            try
            {
                Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", Form, out string output,
                    "wait Visible True", "set panelManagerConfig_TB_JobHost.Text 127.0.0.1", "set panelManagerConfig_TB_JobPort.Text " + port,
                    "click panelAgentConfig07_TestNetPort_Click", "wait panelAgentConfig07_pictureBox1.Visible True",
                    "set panelManagerConfig_TB_JobPort.Text " + closed, "click panelAgentConfig07_TestNetPort_Click", "wait Name ErrorForm",
                    "print ErrorForm_LB_ErrorMessage.Text", "exit"));

                Assert.Equal("ErrorForm_LB_ErrorMessage.Text=The Control Service might be down.", output.Trim());
                Assert.Equal("<Request type=\"154\"/>", File.ReadAllText(log).Trim());
            }
            finally
            {
                StopControl(port);
            }
        }

        [Fact]
        public void TestSpeaksSslWithTheBuiltInCertificate()
        {
            string run = Runner.NewRunDir();
            int port = Runner.FreePort();
            string server = Certificate(Path.Combine(run, "server"), "NorreZo", "server-secret");
            string client = Certificate(Path.Combine(run, "client"), "NorreZo", "PFX_PASSWORD_PLACEHOLDER");
            Directory.CreateDirectory(Path.Combine(run, "install", "data"));
            File.Copy(client, Path.Combine(run, "install", "data", "norrezo.pfx"));
            StartControl(run, port, server, "server-secret");
            try
            {
                Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", Form, out string output,
                    "wait Visible True", "set panelManagerConfig_TB_JobHost.Text 127.0.0.1", "set panelManagerConfig_TB_JobPort.Text " + port,
                    "set checkBoxSSL.Checked True", "set radioButtonNorreZoCert.Checked True", "click panelAgentConfig07_TestNetPort_Click",
                    "wait panelAgentConfig07_pictureBox1.Visible True", "print panelAgentConfig07_pictureBox2.Visible", "exit"));

                Assert.Equal("panelAgentConfig07_pictureBox2.Visible=False", output.Trim());
            }
            finally
            {
                StopControl(port);
            }
        }

        [Fact]
        public void AChosenServerCertificateBecomesTheKeystores()
        {
            string run = Runner.NewRunDir();
            string home = Path.Combine(run, "home");
            string pfx = Certificate(Path.Combine(run, "cert"), Environment.MachineName.ToLower(), "secret");
            var certificate = new X509Certificate2(pfx, "secret", X509KeyStorageFlags.Exportable);
            Runner.Tool("cert-sync", "--quiet --user cert.pem", Path.Combine(run, "cert"), "HOME", home);
            string my = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ".mono", "certs", "My");
            string[] before = Directory.Exists(my) ? Directory.GetFiles(my) : new string[0];
            Runner.Tool("certmgr", "-add -c -m My cert.cer", Path.Combine(run, "cert"));
            // Mono finds a stored certificate's private key in the machine key container named by the SHA-256 of its signed part.
            string container = BitConverter.ToString(SHA256.Create().ComputeHash(SignedPart(certificate.RawData))).Replace("-", "");
            var key = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = container, Flags = CspProviderFlags.UseMachineKeyStore });
            key.PersistKeyInCsp = true;
            key.ImportParameters(((RSA)certificate.PrivateKey).ExportParameters(true));
            try
            {
                int exit = Runner.DriveWith(new[] { "HOME", home }, run, "ElbeTix.exe", Form, out string output,
                    "wait Visible True", "set checkBoxSSL.Checked True", "set radioButtonUserCert.Checked True", "wait Name CertificateSelection",
                    "set certificateList.SelectedIndex 0", "click ok_Click", "wait Name ServerInstallation", "exit");
                Assert.True(exit == 0, output + Runner.EventLog(run));
                Assert.True(File.Exists(Path.Combine(run, "install", "data", "server.keystore")));
                Assert.True(File.Exists(Path.Combine(run, "install", "data", "trust.keystore")));
            }
            finally
            {
                key.PersistKeyInCsp = false;
                key.Clear();
                foreach (string file in Directory.GetFiles(my).Except(before)) File.Delete(file);
            }
        }

        [Fact]
        public void NextRefusesAPortThatIsListening()
        {
            string run = Runner.NewRunDir();
            var busy = new TcpListener(IPAddress.Any, 0);
            busy.Start();
            int port = ((IPEndPoint)busy.LocalEndpoint).Port;
            try
            {
                Assert.Equal(0, Runner.Drive(run, "ElbeTix.exe", Form, out string output,
                    "wait Visible True", "set panelManagerConfig_TB_JobPort.Text " + port, "click buttonNext_Click", "wait Name ErrorForm",
                    "print ErrorForm_LB_ErrorMessage.Text", "exit"));

                Assert.StartsWith("ErrorForm_LB_ErrorMessage.Text=L0070 (" + port + ") L0069", output.Trim());
            }
            finally
            {
                busy.Stop();
            }
        }
    }
}
