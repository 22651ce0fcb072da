extern alias BlobCom;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using ElbeTix;
using BlobComSocket = BlobCom::ElbeTix.SocketUtil;

namespace ServerUninstall
{
    /// <summary>
    /// The manager's install path, norrezo.cfg and installed services (020's GetParameter), its
    /// uninstall scripts and install source (011's), and what the wizard tells the Control service.
    /// </summary>
    public class GetParameter : ElbeTix.GetParameter
    {
        /// <summary>
        /// The folder of the setup files, NorreZo5 "InstallSource"; "" when it is missing.
        /// </summary>
        public static string InstallSource()
        {
            return StartService.GetParameter.InstallSource(new EventLog("RalmeNo", ".", "ManagerConfiguration"));
        }

        /// <summary>
        /// Runs &lt;install&gt;&lt;folder&gt;\bin\uninstall.bat and waits for it.
        /// </summary>
        public static void UnInstallService(string folder)
        {
            StartService.GetParameter.UnInstallService(folder);
        }

        /// <summary>
        /// Ends every running process with one of the names (without ".exe").
        /// </summary>
        public static void KillProcess(ArrayList names)
        {
            foreach (string name in names)
            {
                foreach (Process process in Process.GetProcessesByName(name))
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Tells the Control service at host:port which of the services were removed from this
        /// machine: a 16-byte header ('P', the length in bytes 4-7) and a request of type 211, over
        /// the socket mode ssl names (NorreZo/0, NorreZoSSL/1, UserSSL/2). No answer is read.
        /// </summary>
        public static void SendMessageForControl(string host, string port, string ssl, bool search, bool media, bool web, bool audit, bool report, EventLogger mylog)
        {
            string request = "<Request type=\"211\"><UninstallService host=\"" + Environment.MachineName + "\" search=\"" + search +
                "\" media=\"" + media + "\" web=\"" + web + "\" audit=\"" + audit + "\" report=\"" + report + "\"/></Request>";
            byte[] body = Encoding.UTF8.GetBytes(request);
            byte[] bytes = new byte[16 + body.Length];
            bytes[0] = 0x50;
            bytes[4] = (byte)(body.Length >> 24);
            bytes[5] = (byte)(body.Length >> 16);
            bytes[6] = (byte)(body.Length >> 8);
            bytes[7] = (byte)body.Length;
            body.CopyTo(bytes, 16);

            Stream stream;
            if (ssl == "NorreZoSSL" || ssl == "1")
            {
                stream = BlobComSocket.GetNorreZoSSL(host, int.Parse(port), path + "data\\norrezo.pfx", "PFX_PASSWORD_PLACEHOLDER");
            }
            else if (ssl == "UserSSL" || ssl == "2")
            {
                stream = BlobComSocket.GetUserSSL(host, int.Parse(port), path + "data\\temp.cer");
            }
            else
            {
                stream = new TcpClient(host, int.Parse(port)).GetStream();
            }
            using (stream)
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            mylog.Info(request);
        }
    }
}
