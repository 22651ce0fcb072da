// Stand-in for the product's Control service socket on 127.0.0.1: a request is a 16-byte header (byte 0 'P', bytes 4-7 the
// length of the XML, big-endian) and <Request type="..."/>. Type 154 (is the Control service there) is answered with the
// byte 0; type 210 (running jobs) with a header and <Response><Jobs runningJobCount="n"/></Response>, n being the jobs this
// stand-in runs (none); types 68 (an agent is gone) and 211 (manager services removed) are recorded and not answered, as
// their senders read nothing.
// Each request is logged, one line each, to <log file>. With a .pfx file and its password, connections are TLS.
// Usage: ControlServer.exe <port> <log file> [<server .pfx> <password>]
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;

namespace ControlServer
{
    static class Program
    {
        static string log;
        static X509Certificate2 certificate;

        static void Main(string[] args)
        {
            log = args[1];
            if (args.Length > 3) certificate = new X509Certificate2(args[2], args[3]);
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    if (certificate != null)
                    {
                        var ssl = new SslStream(stream, false, (s, c, ch, e) => true);
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    byte[] header = Read(stream, 16);
                    int length = header[4] << 24 | header[5] << 16 | header[6] << 8 | header[7];
                    string request = Encoding.UTF8.GetString(Read(stream, length));
                    var xml = new XmlDocument();
                    xml.LoadXml(request);
                    string type = xml.DocumentElement.GetAttribute("type");
                    lock (log) File.AppendAllText(log, request + Environment.NewLine);
                    if (type == "154")
                    {
                        stream.WriteByte(0);
                    }
                    else if (type == "210")
                    {
                        byte[] body = Encoding.UTF8.GetBytes("<Response><Jobs runningJobCount=\"0\"/></Response>");
                        byte[] reply = new byte[16 + body.Length];
                        reply[0] = 0x50;
                        reply[4] = (byte)(body.Length >> 24);
                        reply[5] = (byte)(body.Length >> 16);
                        reply[6] = (byte)(body.Length >> 8);
                        reply[7] = (byte)body.Length;
                        body.CopyTo(reply, 16);
                        stream.Write(reply, 0, reply.Length);
                    }
                    stream.Flush();
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }

        static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = stream.Read(buffer, read, count - read);
                if (n == 0) throw new EndOfStreamException();
            }
            return buffer;
        }
    }
}
