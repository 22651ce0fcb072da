// Stand-in for Active Directory's simple bind by account name: AD takes "DOMAIN\user", user@domain or user as the bind name, slapd
// only takes DNs. This front listens on <port> at 127.0.0.1 and this machine's IPv4 addresses (a domain member reaches the
// controller at its address) and passes each connection on to slapd at <slapd port>, answering a
// bind by account name itself: success when DOMAIN\user|password is a line of <accounts file> (the sign-in stand-in's list),
// invalidCredentials (49) otherwise; the connection then searches slapd anonymously. Other binds go on to slapd.
// Usage: LdapFront.exe <port> <slapd port> <accounts file>
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LdapFront
{
    static class Program
    {
        static string accounts;

        static void Main(string[] args)
        {
            accounts = args[2];
            var addresses = new List<IPAddress> { IPAddress.Loopback };
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    addresses.AddRange(adapter.GetIPProperties().UnicastAddresses.Select(a => a.Address).Where(a => a.AddressFamily == AddressFamily.InterNetwork));
            foreach (IPAddress address in addresses)
            {
                var listener = new TcpListener(address, int.Parse(args[0]));
                listener.Start();
                new Thread(() => Accept(listener, int.Parse(args[1]))) { IsBackground = true }.Start();
            }
            Thread.Sleep(Timeout.Infinite);
        }

        static void Accept(TcpListener listener, int slapdPort)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var slapd = new TcpClient("127.0.0.1", slapdPort);
                new Thread(() => Copy(slapd.GetStream(), client.GetStream(), client)) { IsBackground = true }.Start();
                new Thread(() => Serve(client.GetStream(), slapd.GetStream(), slapd)) { IsBackground = true }.Start();
            }
        }

        static void Copy(Stream from, Stream to, TcpClient toClient)
        {
            var buffer = new byte[8192];
            try
            {
                for (int n; (n = from.Read(buffer, 0, buffer.Length)) > 0;)
                    lock (to) to.Write(buffer, 0, n);
            }
            catch (IOException)
            {
            }
            toClient.Close();
        }

        /// <summary>Reads the client's LDAP messages one by one and hands them on, answering binds by account name.</summary>
        static void Serve(Stream client, Stream slapd, TcpClient slapdClient)
        {
            try
            {
                byte[] message;
                while ((message = ReadMessage(client)) != null)
                {
                    int at = Header(message, 0, out _);
                    int idStart = at;
                    at = Header(message, at, out int idLength) + idLength;
                    byte[] messageId = message.Skip(idStart).Take(at - idStart).ToArray();
                    if (message[at] == 0x60)
                    {
                        // BindRequest: version INTEGER, name OCTET STRING, simple [0] password.
                        int body = Header(message, at, out _);
                        body = Header(message, body, out int versionLength) + versionLength;
                        int nameStart = Header(message, body, out int nameLength);
                        string name = Encoding.UTF8.GetString(message, nameStart, nameLength);
                        int passwordStart = Header(message, nameStart + nameLength, out int passwordLength);
                        string password = Encoding.UTF8.GetString(message, passwordStart, passwordLength);
                        if (name.Length > 0 && !name.Contains("="))
                        {
                            byte result = Known(name, password) ? (byte)0 : (byte)49;
                            byte[] op = { 0x61, 0x07, 0x0a, 0x01, result, 0x04, 0x00, 0x04, 0x00 };
                            byte[] reply = new byte[] { 0x30, (byte)(messageId.Length + op.Length) }.Concat(messageId).Concat(op).ToArray();
                            lock (client) client.Write(reply, 0, reply.Length);
                            continue;
                        }
                    }
                    slapd.Write(message, 0, message.Length);
                }
            }
            catch (IOException)
            {
            }
            slapdClient.Close();
        }

        static bool Known(string name, string password)
        {
            if (name.Contains("@")) name = name.Substring(name.IndexOf('@') + 1).Split('.')[0] + "\\" + name.Substring(0, name.IndexOf('@'));
            // A name without a domain is an account of the domain the stand-in serves, whatever its domain.
            return File.ReadAllLines(accounts).Any(line => line.EndsWith("|" + password, StringComparison.Ordinal)
                && (line.Equals(name + "|" + password, StringComparison.OrdinalIgnoreCase)
                    || !name.Contains("\\") && line.EndsWith("\\" + name + "|" + password, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>Skips a BER tag and length at offset; gives where the content starts and its length.</summary>
        static int Header(byte[] data, int offset, out int length)
        {
            int at = offset + 1;
            length = data[at++];
            if (length > 0x80)
            {
                int bytes = length & 0x7f;
                length = 0;
                for (int i = 0; i < bytes; i++) length = length << 8 | data[at++];
            }
            return at;
        }

        static byte[] ReadMessage(Stream stream)
        {
            var head = new MemoryStream();
            int tag = stream.ReadByte();
            if (tag < 0) return null;
            head.WriteByte((byte)tag);
            int first = stream.ReadByte();
            head.WriteByte((byte)first);
            int length = first;
            if (first > 0x80)
            {
                length = 0;
                for (int i = 0; i < (first & 0x7f); i++)
                {
                    int b = stream.ReadByte();
                    head.WriteByte((byte)b);
                    length = length << 8 | b;
                }
            }
            var message = new byte[head.Length + length];
            head.ToArray().CopyTo(message, 0);
            for (int read = (int)head.Length, n; read < message.Length; read += n)
            {
                n = stream.Read(message, read, message.Length - read);
                if (n == 0) return null;
            }
            return message;
        }
    }
}
