// Stand-in for SQL Server: a TDS 7.4 endpoint on 127.0.0.1 that runs each statement on a SQLite database per catalog
// (Mono.Data.Sqlite). Logins and databases come from a seed file (lines "login <name> <password>" and "database <name>
// [<SQL script beside the seed file, run when the database is made>]"); columns declared uniqueidentifier are GUIDs;
// a wrong password or an unknown database gets SQL Server's login error 18456 / 4060. Only SQL Server authentication is
// offered. A few T-SQL spellings the parts use are turned into SQLite ones (master.dbo.sysdatabases, SERVERPROPERTY,
// CONNECTIONPROPERTY, CONVERT). Usage: TdsServer.exe <port> <seed file> <data folder> [<host name of this machine>, also answered]
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace TdsServer
{
    static class Program
    {
        static readonly Dictionary<string, string> logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> databases = new List<string> { "master" };
        static string data;
        static int port;

        static void Main(string[] args)
        {
            port = int.Parse(args[0]);
            data = Path.GetFullPath(args[2]);
            Directory.CreateDirectory(data);
            foreach (string line in File.ReadAllLines(args[1]))
            {
                string[] part = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (part.Length == 3 && part[0] == "login") logins[part[1]] = part[2];
                if (part.Length >= 2 && part[0] == "database" && !databases.Contains(part[1], StringComparer.OrdinalIgnoreCase))
                {
                    databases.Add(part[1]);
                    if (part.Length == 3 && !File.Exists(Path.Combine(data, part[1].ToLowerInvariant() + ".db")))
                        using (var database = Open(part[1])) Execute(database, File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[1])), part[2])));
                }
            }
            using (var master = Open("master"))
            {
                Execute(master, "CREATE TABLE IF NOT EXISTS sysdatabases (name TEXT PRIMARY KEY)");
                foreach (string database in databases) Execute(master, "INSERT OR IGNORE INTO sysdatabases (name) VALUES ('" + database.Replace("'", "''") + "')");
            }
            var addresses = new List<IPAddress> { IPAddress.Loopback };
            if (args.Length > 3)
                addresses.AddRange(Dns.GetHostAddresses(args[3]).Where(a => a.AddressFamily == AddressFamily.InterNetwork && !a.Equals(IPAddress.Loopback)));
            foreach (IPAddress address in addresses)
            {
                var listener = new TcpListener(address, port);
                listener.Start();
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        static void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static SqliteConnection Open(string database)
        {
            var connection = new SqliteConnection("Data Source=" + Path.Combine(data, database.ToLowerInvariant() + ".db"));
            connection.Open();
            return connection;
        }

        static void Execute(SqliteConnection connection, string sql)
        {
            using (var command = new SqliteCommand(sql, connection)) command.ExecuteNonQuery();
        }

        static void Serve(TcpClient client)
        {
            SqliteConnection connection = null;
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    while (true)
                    {
                        byte type;
                        byte[] message = ReadMessage(stream, out type);
                        if (message == null) return;
                        var reply = new Reply();
                        if (type == 0x12) PreLogin(reply);
                        else if (type == 0x10) connection = Login(message, reply);
                        else if (type == 0x01) Batch(connection, Encoding.Unicode.GetString(message, AllHeaders(message), message.Length - AllHeaders(message)), null, reply);
                        else if (type == 0x03) Rpc(connection, message, reply);
                        else reply.Done(0, 0);
                        reply.Send(stream);
                        if (type == 0x10 && connection == null) return;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
            finally
            {
                if (connection != null) connection.Dispose();
            }
        }

        static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = Read(stream, 8);
                if (header == null) return null;
                type = header[0];
                byte[] body = Read(stream, (header[2] << 8 | header[3]) - 8);
                message.Write(body, 0, body.Length);
                if ((header[1] & 1) == 1) return message.ToArray();
            }
        }

        static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = stream.Read(buffer, read, count - read);
                if (n == 0) return null;
            }
            return buffer;
        }

        static int AllHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        static void PreLogin(Reply reply)
        {
            // VERSION and ENCRYPTION (not supported), so the login goes on in plain TDS.
            byte[] options = { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2 };
            reply.Type = 0x04;
            reply.Bytes(options);
        }

        static SqliteConnection Login(byte[] login, Reply reply)
        {
            Func<int, string> field = offset =>
            {
                int at = BitConverter.ToUInt16(login, offset), length = BitConverter.ToUInt16(login, offset + 2);
                return Encoding.Unicode.GetString(login, at, length * 2);
            };
            string user = field(40);
            int passwordAt = BitConverter.ToUInt16(login, 44), passwordLength = BitConverter.ToUInt16(login, 46) * 2;
            byte[] password = new byte[passwordLength];
            for (int i = 0; i < passwordLength; i++)
            {
                int b = login[passwordAt + i] ^ 0xA5;
                password[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }
            string database = field(68);
            if (database == "") database = "master";
            string known;
            if (!logins.TryGetValue(user, out known) || known != Encoding.Unicode.GetString(password))
            {
                reply.Error(18456, 14, "Login failed for user '" + user + "'.");
                reply.Done(2, 0);
                return null;
            }
            if (!databases.Contains(database, StringComparer.OrdinalIgnoreCase))
            {
                reply.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                reply.Done(2, 0);
                return null;
            }
            reply.EnvChange(1, database, "master");
            reply.EnvChange(4, "4096", "4096");
            reply.Collation();
            reply.LoginAck();
            reply.Done(0, 0);
            return Open(database);
        }

        static void Rpc(SqliteConnection connection, byte[] message, Reply reply)
        {
            int at = AllHeaders(message);
            int nameLength = BitConverter.ToUInt16(message, at);
            at += 2;
            if (nameLength == 0xFFFF) at += 2; else at += nameLength * 2;
            at += 2; // option flags
            var values = new List<KeyValuePair<string, object>>();
            while (at < message.Length)
            {
                int length = message[at++];
                string name = Encoding.Unicode.GetString(message, at, length * 2);
                at += length * 2 + 1; // status flags
                values.Add(new KeyValuePair<string, object>(name, ReadValue(message, ref at)));
            }
            // sp_executesql: the statement, the parameter declarations, then the parameters.
            Batch(connection, (string)values[0].Value, values.Skip(2), reply);
        }

        static object ReadValue(byte[] m, ref int at)
        {
            byte type = m[at++];
            switch (type)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    {
                        int max = BitConverter.ToUInt16(m, at);
                        at += 2 + 5;
                        bool unicode = type == 0xE7 || type == 0xEF;
                        byte[] bytes;
                        if (max == 0xFFFF)
                        {
                            ulong total = BitConverter.ToUInt64(m, at);
                            at += 8;
                            if (total == ulong.MaxValue) return DBNull.Value;
                            var all = new MemoryStream();
                            for (int chunk; (chunk = BitConverter.ToInt32(m, at)) != 0; at += chunk) { at += 4; all.Write(m, at, chunk); }
                            at += 4;
                            bytes = all.ToArray();
                        }
                        else
                        {
                            int length = BitConverter.ToUInt16(m, at);
                            at += 2;
                            if (length == 0xFFFF) return DBNull.Value;
                            bytes = new byte[length];
                            Array.Copy(m, at, bytes, 0, length);
                            at += length;
                        }
                        return unicode ? Encoding.Unicode.GetString(bytes) : Encoding.UTF8.GetString(bytes);
                    }
                case 0x24:
                    {
                        at++;
                        int length = m[at++];
                        if (length == 0) return DBNull.Value;
                        byte[] bytes = new byte[16];
                        Array.Copy(m, at, bytes, 0, 16);
                        at += 16;
                        return new Guid(bytes).ToString();
                    }
                case 0x26:
                    {
                        at++;
                        int length = m[at++];
                        long value = length == 0 ? 0 : length == 1 ? m[at] : length == 2 ? BitConverter.ToInt16(m, at) : length == 4 ? BitConverter.ToInt32(m, at) : BitConverter.ToInt64(m, at);
                        at += length;
                        return length == 0 ? (object)DBNull.Value : value;
                    }
                default:
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }

        /// <summary>Runs the statement on the catalog's SQLite database and answers its rows, or its row count.</summary>
        static void Batch(SqliteConnection connection, string sql, IEnumerable<KeyValuePair<string, object>> parameters, Reply reply)
        {
            try
            {
                using (var command = new SqliteCommand(Translate(sql), connection))
                {
                    if (parameters != null)
                        foreach (var parameter in parameters) command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.FieldCount == 0)
                        {
                            reply.Done(0x10, reader.RecordsAffected < 0 ? 0 : reader.RecordsAffected);
                            return;
                        }
                        var rows = new List<object[]>();
                        while (reader.Read())
                        {
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        bool[] integer = new bool[reader.FieldCount];
                        for (int i = 0; i < integer.Length; i++)
                            integer[i] = rows.Count > 0 ? rows.All(r => r[i] is long || r[i] is int || r[i] is DBNull) && rows.Any(r => !(r[i] is DBNull))
                                : reader.GetDataTypeName(i).ToUpperInvariant().Contains("INT");
                        // Integers come back as int, as SQL Server's COUNT and CONVERT(int) do, unless a value needs bigint.
                        int[] size = integer.Select((isInteger, i) => !isInteger ? 0
                            : rows.Any(r => !(r[i] is DBNull) && (Convert.ToInt64(r[i]) > int.MaxValue || Convert.ToInt64(r[i]) < int.MinValue)) ? 8 : 4).ToArray();
                        // A column declared uniqueidentifier comes back as one (size 16).
                        for (int i = 0; i < size.Length; i++)
                            if (reader.GetDataTypeName(i).Equals("uniqueidentifier", StringComparison.OrdinalIgnoreCase)) size[i] = 16;
                        reply.Columns(Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetName(i)).ToArray(), size);
                        foreach (object[] row in rows) reply.Row(row, size);
                        reply.Done(0x10, rows.Count);
                    }
                }
            }
            catch (SqliteException ex)
            {
                reply.Error(102, 15, ex.Message);
                reply.Done(2, 0);
            }
        }

        static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\bmaster\.dbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"SERVERPROPERTY\('MachineName'\)", "'" + Environment.MachineName + "'", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"SERVERPROPERTY\('InstanceName'\)", "NULL", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"CONNECTIONPROPERTY\('local_tcp_port'\)", port.ToString(), RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"CONVERT\(\s*n?varchar\(\d+\)\s*,", "(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"CONVERT\(\s*int\s*,", "(", RegexOptions.IgnoreCase);
            return sql;
        }
    }

    /// <summary>One tabular result message (type 4) built from tokens.</summary>
    class Reply
    {
        public byte Type = 0x04;
        readonly MemoryStream body = new MemoryStream();

        public void Bytes(byte[] bytes) { body.Write(bytes, 0, bytes.Length); }
        void Byte(int b) { body.WriteByte((byte)b); }
        void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(int kind, string value, string old)
        {
            byte[] v = Encoding.Unicode.GetBytes(value), o = Encoding.Unicode.GetBytes(old);
            Byte(0xE3);
            UShort(3 + v.Length + o.Length);
            Byte(kind);
            Byte(value.Length); Bytes(v);
            Byte(old.Length); Bytes(o);
        }

        /// <summary>ENVCHANGE 7: the server's collation, which the client sends with character parameters.</summary>
        public void Collation()
        {
            Byte(0xE3);
            UShort(8);
            Byte(7);
            Byte(5); Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
            Byte(0);
        }

        public void LoginAck()
        {
            const string name = "Microsoft SQL Server";
            Byte(0xAD);
            UShort(1 + 4 + 1 + name.Length * 2 + 4);
            Byte(1);
            Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(name);
            Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Error(int number, int state, string message)
        {
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes(number));
            bytes.Add((byte)state);
            bytes.Add(14);
            bytes.AddRange(BitConverter.GetBytes((ushort)message.Length));
            bytes.AddRange(Encoding.Unicode.GetBytes(message));
            bytes.Add(7); bytes.AddRange(Encoding.Unicode.GetBytes("STANDIN"));
            bytes.Add(0);
            bytes.AddRange(BitConverter.GetBytes(1));
            Byte(0xAA);
            UShort(bytes.Count);
            Bytes(bytes.ToArray());
        }

        public void Columns(string[] names, int[] integer)
        {
            Byte(0x81);
            UShort(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                Int(0);
                UShort(0x0001 | 0x0008);
                if (integer[i] == 16) { Byte(0x24); Byte(16); }
                else if (integer[i] > 0) { Byte(0x26); Byte(integer[i]); }
                else { Byte(0xE7); UShort(8000); Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); }
                BVarChar(names[i]);
            }
        }

        public void Row(object[] row, int[] integer)
        {
            Byte(0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                if (integer[i] == 16)
                {
                    if (row[i] is DBNull) Byte(0);
                    else { Byte(16); Bytes(Guid.Parse(Convert.ToString(row[i])).ToByteArray()); }
                }
                else if (integer[i] > 0)
                {
                    if (row[i] is DBNull) Byte(0);
                    else if (integer[i] == 4) { Byte(4); Bytes(BitConverter.GetBytes(Convert.ToInt32(row[i]))); }
                    else { Byte(8); Bytes(BitConverter.GetBytes(Convert.ToInt64(row[i]))); }
                }
                else if (row[i] is DBNull) UShort(0xFFFF);
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i], System.Globalization.CultureInfo.InvariantCulture));
                    UShort(text.Length);
                    Bytes(text);
                }
            }
        }

        public void Done(int status, long count)
        {
            Byte(0xFD);
            UShort(status);
            UShort(0);
            Bytes(BitConverter.GetBytes(count));
        }

        public void Send(Stream stream)
        {
            byte[] content = body.ToArray();
            const int size = 4096 - 8;
            for (int at = 0, id = 1; at < content.Length || at == 0; at += size, id++)
            {
                int length = Math.Min(size, content.Length - at);
                bool last = at + length >= content.Length;
                byte[] packet = new byte[8 + length];
                packet[0] = Type;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((8 + length) >> 8);
                packet[3] = (byte)(8 + length);
                packet[6] = (byte)id;
                Array.Copy(content, at, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                if (last) break;
            }
        }
    }
}
