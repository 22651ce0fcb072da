using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Security.Principal;
using LogonUserW;

namespace ElbeTix
{
    /// <summary>
    /// How a SQL Server login is made; the combo boxes list the modes in this order.
    /// </summary>
    public enum SQLAuthenticationMode
    {
        Windows = 0,
        SQLServer = 1,
    }

    /// <summary>
    /// Checks SQL Server databases and reads a server's name. Each call connects with integrated security, with a
    /// Windows account (domain\user, logged on and impersonated while the connection opens; a refused logon throws
    /// Win32Exception) or with a SQL Server login; a server that cannot be reached or refuses the login throws SqlException.
    /// </summary>
    public class AveSQL
    {
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DuplicateToken(IntPtr token, int impersonationLevel, ref IntPtr duplicate);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// True when the database exists on the server (integrated security).
        /// </summary>
        public static bool SQLcheck(string host, string database, EventLogger log)
        {
            return DatabaseExists(Connection(host, null, null), database, log);
        }

        /// <summary>
        /// True when the database exists on the server (the Windows account domain\user).
        /// </summary>
        public static bool SQLcheck(string host, string database, string user, string domain, string password, EventLogger log)
        {
            using (Impersonate(user, domain, password))
            {
                return SQLcheck(host, database, log);
            }
        }

        /// <summary>
        /// True when the database exists on the server (a SQL Server login).
        /// </summary>
        public static bool SQLcheck(string host, string database, string sqlUser, string sqlPassword, EventLogger log)
        {
            return DatabaseExists(Connection(host, sqlUser, sqlPassword), database, log);
        }

        /// <summary>
        /// The server's name: "machine\instance" for a named instance, else "machine:port" (integrated security).
        /// </summary>
        public static string GetSQLAliasName(string host, EventLogger log)
        {
            return ServerName(Connection(host, null, null), log);
        }

        /// <summary>
        /// The server's name, connecting with the Windows account domain\user.
        /// </summary>
        public static string GetSQLAliasName(string host, string domain, string user, string password, EventLogger log)
        {
            using (Impersonate(user, domain, password))
            {
                return GetSQLAliasName(host, log);
            }
        }

        /// <summary>
        /// The server's name, connecting with a SQL Server login.
        /// </summary>
        public static string GetSQLAliasName(string host, string sqlUser, string sqlPassword, EventLogger log)
        {
            return ServerName(Connection(host, sqlUser, sqlPassword), log);
        }

        private static string Connection(string host, string user, string password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = host;
            builder.InitialCatalog = "master";
            builder.ConnectTimeout = 15;
            if (user == null)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = user;
                builder.Password = password;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// Logs the Windows account domain\user on and impersonates it until the context is disposed.
        /// </summary>
        private static WindowsImpersonationContext Impersonate(string user, string domain, string password)
        {
            IntPtr token, duplicate = IntPtr.Zero;
            // LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT; SecurityImpersonation.
            if (WindowsLogon.LogonUser(user, domain, password, 2, 0, out token) == 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            bool duplicated = DuplicateToken(token, 2, ref duplicate);
            int error = Marshal.GetLastWin32Error();
            CloseHandle(token);
            if (!duplicated)
            {
                throw new Win32Exception(error);
            }
            return new WindowsIdentity(duplicate).Impersonate();
        }

        private static bool DatabaseExists(string connectionString, string database, EventLogger log)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM master.dbo.sysdatabases WHERE name = @name", connection);
                command.Parameters.AddWithValue("@name", database);
                bool exists = Convert.ToInt32(command.ExecuteScalar()) > 0;
                log.Info("SQL Server " + connection.DataSource + " database " + database + (exists ? " found" : " not found"));
                return exists;
            }
        }

        private static string ServerName(string connectionString, EventLogger log)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlCommand command = new SqlCommand("SELECT CONVERT(nvarchar(128), SERVERPROPERTY('MachineName')), CONVERT(nvarchar(128), SERVERPROPERTY('InstanceName')), CONVERT(int, CONNECTIONPROPERTY('local_tcp_port'))", connection);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    reader.Read();
                    string name = reader.IsDBNull(1) ? reader.GetString(0) + ":" + reader.GetInt32(2) : reader.GetString(0) + "\\" + reader.GetString(1);
                    log.Info("SQL Server " + connection.DataSource + " is " + name);
                    return name;
                }
            }
        }
    }
}
