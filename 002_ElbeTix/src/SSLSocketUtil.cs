/*
 * Defines SSLSocketMode and GetServerSSLOptions, a single-call probe. It connects, tries a TLS
 * handshake with a client certificate from a PFX file, and sends the request in plain text instead
 * when the server does not speak TLS. During the handshake ValidateServerCertificate stores the
 * kind of TLS server in the static socketMode. ConnectServer and the exception handlers store the
 * other outcomes, and the field keeps its value between calls.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.IO;
using System.Text;


namespace ElbeTix
{
    /// <summary>
    /// NoneSocket means no TCP connection and DefaultSocket means plain TCP. NorreZoSSL and UserSSL
    /// are TLS servers with a self-issued "CN=NorreZo" certificate or with any other certificate.
    /// UnknownSocket is used when a reply does not fit.
    /// </summary>
    public enum SSLSocketMode
    {
        NoneSocket,
        DefaultSocket,
        NorreZoSSL,
        UserSSL,
        UnknownSocket
    }
    public class SSLSocketUtil
    {
        /// <summary>
        /// Starts as DefaultSocket and is not reset when a call begins, so after a successful
        /// handshake the result is whatever ValidateServerCertificate stored.
        /// </summary>
        private static SSLSocketMode socketMode = SSLSocketMode.DefaultSocket;

        #region GetServerSSLOptions
        /// <summary>
        /// GetServerSSLOptions
        /// </summary>
        public static SSLSocketMode GetServerSSLOptions(string host, int port, string localCertPath, string localCertPassword)
        {
            // ConnectServer lets DNS errors, or a host with no IPv4 address, throw to the caller.
            // Only a failed Connect becomes an unconnected socket, which is checked just below.
            Socket socketClient = ConnectServer(host, port);
            byte[] blockingrequecthdr = { 80, 0, 0, 0, 0, 0, 0, 21, 0, 0, 0, 0, 0, 0, 0, 0 };
            byte[] blockingrequestmsg = Encoding.UTF8.GetBytes("<Request type=\"154\"/>");
            SslStream ssl = null;
            if (!socketClient.Connected)
            {
                socketMode = SSLSocketMode.NoneSocket;
            }
            else
            {
                try
                {
                    X509Certificate2 clientCert = new X509Certificate2(localCertPath, localCertPassword);
                    ssl = new SslStream(new NetworkStream(socketClient),
                                        false, new RemoteCertificateValidationCallback(ValidateServerCertificate));
                    ssl.AuthenticateAsClient("NorreZo", new X509CertificateCollection(new X509Certificate[] { clientCert }), SslProtocols.Tls, false);
                    ssl.Write(blockingrequecthdr);
                    ssl.Write(blockingrequestmsg);

                }
                catch (AuthenticationException)
                {
                    // A handshake rejected with AuthenticationException is reported as UserSSL.
                    socketMode = SSLSocketMode.UserSSL;
                }
                catch (IOException)
                {

                    // An IOException is treated as a server without TLS. The request is sent again
                    // unencrypted on the same socket before it is closed, and nothing is read
                    // back.
                    socketMode = SSLSocketMode.DefaultSocket;
                    socketClient.Send(blockingrequecthdr);
                    socketClient.Send(blockingrequestmsg);
                }
            }

            if (ssl != null)
                ssl.Close();
            // The NetworkStream does not own the socket, so the socket is closed here after the
            // SslStream.
            if (socketClient != null)
               
                socketClient.Close();
            return socketMode;
        }
        #endregion
        /************************************************************************/
        /* Connect Server "host" port "port"                                                              */
        /************************************************************************/
        public static Socket ConnectServer(string host, int port)
        {
            
            Socket socketClient = null;
            

            // Establish the remote endpoint for the socket.
            IPHostEntry ipHostInfo = Dns.GetHostByName(host);
            IPAddress ipAddress=null;
            foreach (IPAddress ptrIpHost in ipHostInfo.AddressList)
            {
                if (ptrIpHost.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddress = ptrIpHost;
                    break;
                }
            }
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);

                // Create a TCP/IP socket.
                socketClient = new Socket(AddressFamily.InterNetwork,
                                   SocketType.Stream, ProtocolType.Tcp);

                // Connect the socket to the remote endpoint.

                try
                {
                    socketClient.Connect(remoteEP);
                }
                catch (SocketException)
                {
                    socketMode = SSLSocketMode.NoneSocket;
                }

            return socketClient;
           
        }
        /************************************************************************/
        /* Validate Server Certificate                                                                      */
        /************************************************************************/
        public static bool ValidateServerCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Uses the same rule as CheckSocket.ValidateServerCertificate, but stores the result
            // in this class's own socketMode.
            if (cert.Issuer.CompareTo(cert.Subject) == 0 && cert.Subject.CompareTo("CN=NorreZo") == 0)
            {
                socketMode = SSLSocketMode.NorreZoSSL;
            }
            else
            {
                socketMode = SSLSocketMode.UserSSL;
            }
            //since current is always return true,so the mode can't be DefaultSocket.
            return true;
        }
    }
}
