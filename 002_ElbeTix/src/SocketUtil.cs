/*
 * Opens client connections for callers that send data. It returns either a connected Socket or an
 * SslStream already authenticated with a client certificate, taken from a PFX file or from the
 * LocalMachine My store. Unlike the probing classes it keeps no state and reports failure by
 * exception: ConnectServer closes a half-made socket and rethrows, and handshake errors propagate.
 * The caller owns what is returned and must close it.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.IO;


namespace ElbeTix
{
    public class SocketUtil
    {
        public static Socket GetDefaultSocket(string host, int port)
        {
            Socket socketClient=ConnectServer(host, port);
            return socketClient;
        }
        /// <summary>
        /// Return a SSL socket with NorreZo cert.
        /// </summary>
        /// <param name="host">dns name or ip address </param>
        /// <param name="port">port number</param>
        /// <param name="certPath">certificate path</param>
        /// <param name="certPassword">certificate password</param>
        public static SslStream GetNorreZoSSL(string host, int port, string certPath, string certPassword)
        {
            
            Socket socketClient = ConnectServer(host, port);
            X509Certificate2 clientCert = new X509Certificate2(certPath, certPassword);

            // The NetworkStream does not own socketClient, so closing the returned SslStream does
            // not close the socket.
            SslStream ssl = new SslStream(new NetworkStream(socketClient), false, ValidateServerCertificate, null);
            // ValidateServerCertificate accepts every certificate, so the expected name "NorreZo"
            // is not enforced. SslProtocols.Tls limits the handshake to TLS 1.0.
            ssl.AuthenticateAsClient("NorreZo", new X509CertificateCollection(new X509Certificate[] { clientCert }), SslProtocols.Tls, false); 
            return ssl;
        }

        /// <summary>
        /// The .cer file supplies only a serial number. The matching certificate is looked up in
        /// the LocalMachine My store (validOnly false), where it can carry a private key. With no
        /// match the handshake offers no client certificate.
        /// </summary>
        public static SslStream GetUserSSL(string host, int port, string certPath)
        {
            Socket socketClient = ConnectServer(host, port);
            X509Certificate2 clientCert = new X509Certificate2(certPath);


            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection cert = store.Certificates.Find(X509FindType.FindBySerialNumber,
                                                   clientCert.GetSerialNumberString(), false);

            SslStream ssl = new SslStream(new NetworkStream(socketClient), false, ValidateServerCertificate);
            ssl.AuthenticateAsClient("NorreZo", cert, SslProtocols.Tls, false);
            return ssl;
        }
        /// <summary>
        /// Uses the first IPv4 address only, and a host with none makes the IPEndPoint constructor
        /// throw. throw; rethrows the original exception with its stack trace.
        /// </summary>
        public static Socket ConnectServer(string host, int port)
        {
            Socket socketClient = null;
            // Try to connect to server socket.
            try
            {
                // Establish the remote endpoint for the socket.
                IPHostEntry ipHostInfo = Dns.GetHostByName(host);
                IPAddress ipAddress=null;
                foreach(IPAddress ptrIpHost in ipHostInfo.AddressList)            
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
                socketClient.Connect(remoteEP);
            }
            catch (Exception )
            {
                if (socketClient != null)
                    socketClient.Close();
                throw;
            }

            return socketClient;
           
        }

        // The following method is invoked by the 
        // RemoteCertificateValidationDelegate.
        public static bool ValidateServerCertificate(
              object sender,
              X509Certificate cert,
              X509Chain chain,
              SslPolicyErrors sslPolicyErrors)
        {
                // Accepts any server certificate without inspecting it or recording a mode.
                return true;
        }
    }
}
