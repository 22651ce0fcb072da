/*
 * Defines the SSLSocketMode result values and a one-shot probe that connects over IPv4 and tries a
 * TLS handshake with a local PFX client certificate. The shared static socketMode starts as
 * DefaultSocket. ConnectServer sets it on a failed connect, ValidateServerCertificate sets it
 * during the handshake, and GetServerSSLOptions sets it from the handshake's outcome; the probe
 * returns whatever value the field holds at the end.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace ElbeTix
{
    public enum SSLSocketMode
    {
        /// <summary>
        /// Result values used by the probes in this file and in CheckSocket.
        /// </summary>
        NoneSocket, DefaultSocket, NorreZoSSL, UserSSL,UnknownSocket
    }

    public class SSLSocketUtil
    {
        /// <summary>
        /// Not reset at the start of a call. After a completed handshake, it holds the callback's
        /// verdict.
        /// </summary>
        static SSLSocketMode socketMode = SSLSocketMode.DefaultSocket;

        public static SSLSocketMode GetServerSSLOptions(string host, int port, string localCertPath, string localCertPassword)
        {
            Socket sender = ConnectServer(host, port);

            byte[] header = new byte[] { 0x50, 0, 0, 0, 0, 0, 0, 0x15, 0, 0, 0, 0, 0, 0, 0, 0 };
            byte[] message = System.Text.Encoding.UTF8.GetBytes("<Request type=\"154\"/>");

            SslStream sslStream = null;
            // ConnectServer returns a socket even when Connect failed, so Connected decides. A DNS
            // failure, or a host with no IPv4 address, throws out of ConnectServer instead.
            if (!sender.Connected)
            {
                socketMode = SSLSocketMode.NoneSocket;
            }
            else
            {
                try
                {
                    // certificate installed on local machine
                    X509Certificate2 localCert = new X509Certificate2(localCertPath, localCertPassword);

                    sslStream = new SslStream(new NetworkStream(sender), false, new RemoteCertificateValidationCallback(ValidateServerCertificate));
                    sslStream.AuthenticateAsClient("NorreZo", new X509CertificateCollection(new X509Certificate[] { localCert }), SslProtocols.Tls, false);

                    sslStream.Write(header);
                    sslStream.Write(message);
                }
                catch (AuthenticationException)
                {
                    // A rejected handshake is reported as UserSSL. On an IOException, the port is
                    // treated as plain TCP, and the request is then sent unencrypted on the same
                    // socket.
                    socketMode = SSLSocketMode.UserSSL;
                }
                catch (IOException)
                {
                    socketMode = SSLSocketMode.DefaultSocket;

                    sender.Send(header);
                    sender.Send(message);
                }
            }

            if (sslStream != null)
            {
                sslStream.Close();
            }

            if (sender != null)
            {
                sender.Close();
            }

            return socketMode;            
        }

        public static Socket ConnectServer(string host, int port)
        {
            Socket sender = null;
            IPHostEntry hostEntry = System.Net.Dns.GetHostByName(host);
            IPAddress ipAddress = null;

            // Only the first IPv4 address is used; IPv6 addresses are ignored.
            foreach (IPAddress ip in hostEntry.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddress = ip;
                    break;
                }
            }

            IPEndPoint RemoteEndPoint = new IPEndPoint(ipAddress, port);

            // Create a TCP/IP  socket.
            sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                // Connect to the server.
                sender.Connect(RemoteEndPoint);
            }
            catch (SocketException)
            {
                socketMode = SSLSocketMode.NoneSocket;
            }

            return sender;
        }

        /// <summary>
        /// Same classification as CheckSocket's callback, but it writes this class's own socketMode
        /// field.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (cert.Issuer.CompareTo(cert.Subject) == 0 && cert.Subject.CompareTo("CN=NorreZo") == 0)
            {
                socketMode = SSLSocketMode.NorreZoSSL;
            }
            else
            {
                socketMode = SSLSocketMode.UserSSL;
            }

            return true;
        }
    }
}
