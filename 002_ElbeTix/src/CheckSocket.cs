/*
 * Probes a server and classifies its connection type as an SSLSocketMode: plain TCP, TLS with a
 * self-issued "CN=NorreZo" certificate, TLS with another certificate, no connection, or unknown.
 * Each Check method first calls ConnectServer, which records in the static socketMode whether the
 * TCP connect worked, and the check continues only when that value is DefaultSocket. The TLS
 * checks then send the same request bytes over an SslStream. During the handshake
 * ValidateServerCertificate overwrites socketMode, and the check's own outcome then overwrites it
 * again. All checks share this one static field, so they must not run concurrently.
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
    /// Check sockets connection.
    /// </summary>
    public class CheckSocket
    {
        /// <summary>
        /// Holds the result of the latest probe. ConnectServer, each Check method and
        /// ValidateServerCertificate write it, and the Check methods return it.
        /// </summary>
        private static SSLSocketMode socketMode = SSLSocketMode.NoneSocket;

        /// <summary>
        /// Each 16-byte header is sent as its own write, immediately before the UTF-8 message
        /// paired with it below.
        /// </summary>
        private static Byte[] header = { 80, 0, 0, 0, 0, 0, 0, 21, 0, 0, 0, 0, 0, 0, 0, 0 };
        private static Byte[] message = Encoding.UTF8.GetBytes("<Request type=\"154\"/>");
        private static Byte[] mediaHeader = { 80, 0, 0, 0, 0, 0, 0, 26, 0, 0, 0, 0, 0, 0, 0, 0 };
        private static Byte[] mediaMessage = Encoding.UTF8.GetBytes("<MediaRequest type=\"154\"/>");

        private static Byte[] aliveHeader = { 80, 0, 0, 0, 0, 0, 0, 56, 0, 0, 0, 0, 0, 0, 0, 0 };
        private static Byte[] aliveMessage = Encoding.UTF8.GetBytes("<Request type=\"1\"><IsAlive agent=\"long-lake\"/></Request>");
        /// <summary>
        /// Check default socket connection.
        /// </summary>
        public static SSLSocketMode CheckDefaultSocket(string host, int port)
        {
            // Sends the Default header and message pair.
            return CheckDefaultSocket(host, port, MessageCheckType.Default);
        }

        /// <summary>
        /// Check default socket connection.
        /// </summary>
        public static SSLSocketMode CheckDefaultSocket(string host, int port, MessageCheckType type)
        {
            // If the connect fails, socketClient may be null or unconnected. socketMode is then
            // NoneSocket, the block below is skipped, and nothing is sent on the socket.
            Socket socketClient = ConnectServer(host, port); 
           
            if (socketMode == SSLSocketMode.DefaultSocket)
            {
                // If type is neither Default nor Media, nothing is sent, and the Receive below
                // then waits for the server to speak first.
                if (type == MessageCheckType.Default)
                {
                    socketClient.Send(header);
                    socketClient.Send(message);
                }
                else if (type == MessageCheckType.Media)
                {
                    socketClient.Send(mediaHeader);
                    socketClient.Send(mediaMessage);
                }
                
                Byte[] result = new byte[1024];
                try
                {
                    // The server counts as a plain socket only when its reply is exactly one byte
                    // of value 0. Any other reply, a zero-length read after the peer closes, or an
                    // exception gives UnknownSocket.
                    Int32 count = socketClient.Receive(result);
                    if (count == 1 && result[0] == (byte)0x0)
                    {
                        socketMode = SSLSocketMode.DefaultSocket;
                    }
                    else
                    {
                        socketMode = SSLSocketMode.UnknownSocket;
                    }
                }
                catch (Exception)
                {
                    socketMode = SSLSocketMode.UnknownSocket;
                }
                socketClient.Close();
            }
            return socketMode;
        }
        /// <summary>
        /// Check NorreZoSSL connection.
        /// </summary>
        public static SSLSocketMode CheckNorreZoSSL(string host, int port, string certPath, string certPassword)
        {
            return CheckNorreZoSSL(host, port, certPath, certPassword, MessageCheckType.Default);
        }
        /// <summary>
        /// Sends the request over TLS with a client certificate loaded from a PFX file. Success is
        /// recorded as NorreZoSSL, whatever ValidateServerCertificate stored during the handshake.
        /// </summary>
        public static SSLSocketMode CheckNorreZoSSL(string host, int port, string certPath, string certPassword, MessageCheckType type)
        {
            Socket socketClient = ConnectServer(host, port);
            if (socketMode == SSLSocketMode.DefaultSocket)
            {
                // The certificate is loaded before the try block, so a bad path or password throws
                // to the caller without this method closing the socket.
                X509Certificate2 clientCert = new X509Certificate2(certPath, certPassword);
                SslStream ssl = new SslStream(new NetworkStream(socketClient), false, ValidateServerCertificate, null);
                
                
                try
                {
                    // ValidateServerCertificate accepts any certificate, so the target name
                    // "NorreZo" is not enforced. SslProtocols.Tls limits the handshake to TLS 1.0,
                    // and revocation checking is off.
                    ssl.AuthenticateAsClient("NorreZo", new X509CertificateCollection(new X509Certificate[] { clientCert }), SslProtocols.Tls, false);
                    if (type == MessageCheckType.Default)
                    {
                        ssl.Write(header);
                        ssl.Write(message);
                    }
                    else if (type == MessageCheckType.Media)
                    {
                        ssl.Write(mediaHeader);
                        ssl.Write(mediaMessage);
                    }
             
                    socketMode = SSLSocketMode.NorreZoSSL;
                }
                catch (AuthenticationException )
                {
                    // A handshake that throws AuthenticationException is recorded as UserSSL. An
                    // IOException, for example from a server that closes the connection because it
                    // does not speak TLS, is recorded as DefaultSocket.
                    socketMode = SSLSocketMode.UserSSL;
                 
                }
                catch (IOException )
                {
                    socketMode = SSLSocketMode.DefaultSocket;
                }

                // Closing the SslStream also closes its NetworkStream, but that stream does not
                // own the socket, so the socket is closed separately.
                ssl.Close();
                socketClient.Close();
            }
            return socketMode;
        }
        public static SSLSocketMode CheckUserSSL(string host, int port, string certPath)
        {
            return CheckUserSSL(host, port, certPath, MessageCheckType.Default);
        }
        /// <summary>
        /// Works like CheckNorreZoSSL, but the client certificate comes from the LocalMachine My
        /// store. The .cer file at certPath only supplies the serial number used to find it.
        /// </summary>
        public static SSLSocketMode CheckUserSSL(string host, int port, string certPath, MessageCheckType type)
        {
            // Try to connect to server socket.
            Socket socketClient =ConnectServer(host, port);
            
            // Check default connection status.
            if (socketMode == SSLSocketMode.DefaultSocket)
            {
                X509Certificate2 clientCert = new X509Certificate2(certPath);

                // Get select certificate from "My" store.
                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadOnly);
                // validOnly is false, so expired or untrusted matches are returned too. With no
                // match the collection is empty and the handshake offers no client certificate.
                X509Certificate2Collection cert = store.Certificates.Find(X509FindType.FindBySerialNumber,
                                                                        clientCert.GetSerialNumberString(), false);
               
                SslStream ssl = new SslStream(new NetworkStream(socketClient), false, ValidateServerCertificate);
                try
                {
                    ssl.AuthenticateAsClient("NorreZo", cert, SslProtocols.Tls, false);
                    if (type == MessageCheckType.Default)
                    {
                        ssl.Write(header);
                        ssl.Write(message);
                    }
                    else if (type == MessageCheckType.Media)
                    {
                        ssl.Write(mediaHeader);
                        ssl.Write(mediaMessage);
                    }
                    // Here success means UserSSL and a rejected handshake means UnknownSocket,
                    // unlike CheckNorreZoSSL, which maps a rejected handshake to UserSSL.
                    socketMode = SSLSocketMode.UserSSL;
                }
                catch (AuthenticationException)
                {
               
                    socketMode = SSLSocketMode.UnknownSocket;
                }
                catch (IOException )
                {
               
                    socketMode = SSLSocketMode.DefaultSocket;
                }
                ssl.Close();
                socketClient.Close();
            }
            return socketMode;
        }        
        /// <summary>
        /// Connect server for check existing sockets.
        /// </summary>
        public static Socket ConnectServer(string host, int port)
        {
            // Every failure is caught and reported only through socketMode = NoneSocket, including
            // a DNS error, a host with no IPv4 address (a null ipAddress makes IPEndPoint throw)
            // and a refused connect. The returned socket may then be null or unconnected.
            Socket socketClient = null;
            // Try to connect to server socket.
            try
            {
                // Establish the remote endpoint for the socket.
                IPHostEntry ipHostInfo = Dns.GetHostByName(host);
                IPAddress ipAddress = null;
                foreach (IPAddress ptrIpHost in ipHostInfo.AddressList)
                {
                    // Only the first IPv4 address is tried, and IPv6 addresses are skipped.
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
                socketMode = SSLSocketMode.NoneSocket;
                // Connect the socket to the remote endpoint.
                socketClient.Connect(remoteEP);
                socketMode = SSLSocketMode.DefaultSocket;
            }
            catch (Exception)
            {
                socketMode = SSLSocketMode.NoneSocket;
            }

            return socketClient;
           
        }

        // The following method is invoked by the 
        // RemoteCertificateValidationDelegate.
        /// <summary>
        /// The following method is invoked by the RemoteCertificateValidationDelegate.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // The certificate counts as the product's own only when it is self-issued (Issuer
            // equals Subject) and its Subject is exactly "CN=NorreZo". CompareTo is culture-aware
            // and is used here only to test equality. Returning true lets the handshake go on
            // whatever the certificate is.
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
