/*
 * Probes a remote agent port and classifies how it answers: unreachable, plain TCP answering a
 * fixed request, TLS presented by a self-issued "CN=NorreZo" certificate, or other TLS. Every
 * check first calls ConnectServer, which resets the shared static socketMode to NoneSocket or
 * DefaultSocket, and continues only when that left DefaultSocket. The TLS checks let
 * ValidateServerCertificate overwrite socketMode during the handshake and then adjust it from the
 * handshake's outcome. Each method returns the field's value at the end of its own run rather than
 * a separate result.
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
    public class CheckSocket
    {
        /// <summary>
        /// Result of the latest probe, written by ConnectServer, by each Check method and by the
        /// validation callback.
        /// </summary>
        static SSLSocketMode socketMode = SSLSocketMode.NoneSocket;

        /// <summary>
        /// Each request is the 16-byte header sent first, followed by its UTF-8 message; the same
        /// bytes are used on plain and TLS connections.
        /// </summary>
        static byte[] header = new byte[] { 0x50, 0, 0, 0, 0, 0, 0, 0x15, 0, 0, 0, 0, 0, 0, 0, 0 };
        static byte[] message = System.Text.Encoding.UTF8.GetBytes("<Request type=\"154\"/>");
        static byte[] aliveHeader = new byte[] { 0x50, 0, 0, 0, 0, 0, 0, 0x38, 0, 0, 0, 0, 0, 0, 0, 0 };
        static byte[] aliveMessage = System.Text.Encoding.UTF8.GetBytes("<Request type=\"1\"><IsAlive agent=\"long-lake\"/></Request>");
        
        /// <summary>
        /// Check the default Socket is usefull or not
        /// </summary>
        /// <param name="host">Remote Host</param>
        /// <param name="port">Remote connect port</param>
        /// <returns>
        /// NoneSocket: Agent is not installed
        /// DefaultSocket: default socket mode
        /// UnknownSocket: Socket is not default and ssl
        /// </returns>
        public static SSLSocketMode CheckDefaultSocket(string host, int port)
        {
            // On failure, ConnectServer returns null or an unconnected socket. sender is used only
            // inside the DefaultSocket branch, which ConnectServer sets only after Connect
            // succeeded.
            Socket sender = ConnectServer(host, port, ServerInstallation.isIPv6);
            if (socketMode == SSLSocketMode.DefaultSocket)
            {
                sender.Send(header);
                sender.Send(message);

                try
                {
                    // receive the response
                    byte[] buffer = new byte[1024];
                    // One Receive reads whatever has arrived, up to 1024 bytes. Anything other
                    // than exactly one zero byte, or an error while receiving, marks the port as
                    // UnknownSocket.
                    int readlenght = sender.Receive(buffer);

                    // byte 0: true
                    if (readlenght == 1 && buffer[0] == 0)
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

                sender.Close();
            }

            return socketMode;
        }

        /// <summary>
        /// Check whether the SSL which signed by NorreZo root CA
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="certPath"></param>
        /// <param name="certPassword"></param>
        /// <returns>
        /// NoneSocket: Agent is not installed
        /// DefaultSocket: Socket is not ssl
        /// NorreZoSSL: Socket is NorreZo SSL
        /// UserSSL: Socket is ssl not signed by NorreZo
        /// </returns>
        public static SSLSocketMode CheckNorreZoSSL(string host, int port, string certPath, string certPassword)
        {
            Socket sender = ConnectServer(host, port, ServerInstallation.isIPv6);

            if (socketMode == SSLSocketMode.DefaultSocket)
            {
                // Loads the PFX at certPath with certPassword so it can be offered as the client
                // certificate. A wrong path or password throws here, before the try.
                X509Certificate2 localCert = new X509Certificate2(certPath, certPassword);

                SslStream sslStream = new SslStream(new NetworkStream(sender), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null);
                try 
                {
                    // The handshake calls ValidateServerCertificate, which sets socketMode to
                    // NorreZoSSL or UserSSL before this call returns. "NorreZo" is the target host
                    // name, and SslProtocols.Tls limits the handshake to TLS 1.0.
                    sslStream.AuthenticateAsClient("NorreZo", new X509CertificateCollection(new X509Certificate[]{localCert}), SslProtocols.Tls, false);

                    sslStream.Write(header);
                    sslStream.Write(message);
                    
                    // After a completed handshake and write, a UserSSL verdict from the callback
                    // is kept; any other value becomes NorreZoSSL.
                    if (socketMode != SSLSocketMode.UserSSL)
                    {
                        socketMode = SSLSocketMode.NorreZoSSL;
                    }
                }
                catch (AuthenticationException)
                {
                    // A failed handshake is reported as UserSSL. An IOException, such as the peer
                    // closing the stream or answering without TLS, falls back to DefaultSocket.
                    socketMode = SSLSocketMode.UserSSL;
                }
                catch (IOException)
                {
                    socketMode = SSLSocketMode.DefaultSocket;
                }

                sslStream.Close();
                sender.Close();
            }

            return socketMode;
        }

        /// <summary>
        /// Check whether the SSL which signed by User's ca server certificate root CA
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="certPath"></param>
        /// <returns></returns>
        public static SSLSocketMode CheckUserSSL(string host, int port, string certPath)
        {
            Socket sender = ConnectServer(host, port, ServerInstallation.isIPv6);

            if (socketMode == SSLSocketMode.DefaultSocket)
            {
                // Only this certificate's serial number is used. The matching entries in the local
                // machine personal store are what the handshake offers as client certificates, and
                // if none match, the collection is empty.
                X509Certificate2 cert = new X509Certificate2(certPath);

                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);

                store.Open(OpenFlags.ReadOnly);

                X509Certificate2Collection certificates = store.Certificates.Find(X509FindType.FindBySerialNumber, cert.GetSerialNumberString(), false);

                SslStream sslStream = new SslStream(new NetworkStream(sender), false, new RemoteCertificateValidationCallback(ValidateServerCertificate));
                try
                {
                    sslStream.AuthenticateAsClient("NorreZo", certificates, SslProtocols.Tls, false);

                    sslStream.Write(header);
                    sslStream.Write(message);
                    
                    // Any completed handshake and write counts as UserSSL here, whatever verdict
                    // the callback recorded.
                    socketMode = SSLSocketMode.UserSSL;

                }
                catch (AuthenticationException)
                {
                    // Unlike CheckNorreZoSSL, an AuthenticationException here means UnknownSocket,
                    // while an IOException again means a plain socket.
                    socketMode = SSLSocketMode.UnknownSocket;
                }
                catch (IOException)
                {
                    socketMode = SSLSocketMode.DefaultSocket;
                }

                sslStream.Close();
                sender.Close();
            }

            return socketMode;
        }

        /// <summary>
        /// Basic method: Connect to the server
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <returns>
        /// Socket: the created socket
        /// null: if the host could not be resolved
        /// </returns>
        public static Socket ConnectServer(string host, int port, bool useIpv6)
        {
            // sender stays null if the DNS lookup throws or no address of the wanted family
            // exists, because new IPEndPoint throws on a null address before any socket is
            // created. A failed Connect instead returns a created but unconnected socket. In every
            // failure case, socketMode ends as NoneSocket.
            Socket sender = null;

            try
            {
                IPHostEntry hostEntry = System.Net.Dns.GetHostByName(host);
                IPAddress ipAddress = null;

                foreach (IPAddress ip in hostEntry.AddressList)
                {
                    // AddressFamily (IPV4/IPV6)
                    if (useIpv6)
                    {
                        if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                        {
                            ipAddress = ip;
                            break;
                        }
                    }
                    else
                    {
                        if (ip.AddressFamily == AddressFamily.InterNetwork)
                        {
                            ipAddress = ip;
                            break;
                        }
                    }
                }

                IPEndPoint RemoteEndPoint = new IPEndPoint(ipAddress, port);

                // Create a TCP/IP  socket.
                if (useIpv6)
                {
                    sender = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                // socketMode becomes DefaultSocket only after Connect returns; any exception above
                // leaves it NoneSocket.
                socketMode = SSLSocketMode.NoneSocket;
                // Connect to the server.
                sender.Connect(RemoteEndPoint);
                socketMode = SSLSocketMode.DefaultSocket;
            }
            catch (Exception)
            {
                socketMode = SSLSocketMode.NoneSocket;
            }

            return sender;
        }

        public static bool ValidateServerCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A certificate counts as the product's own only if it is self-issued (Issuer equals
            // Subject) and its subject is exactly "CN=NorreZo". Anything else, including a
            // CA-signed certificate with that subject, is recorded as UserSSL for the calling
            // Check method to read.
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
