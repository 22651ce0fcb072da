/*
 * Discovers a SharePoint farm's layout from its configuration database and writes it into an XML
 * tree of DiscoveryServer and DiscoveryService elements. GetFarmTopology.FarmTopology impersonates
 * the supplied account and asks a FarmTopologyFactory for a concrete FarmTopology that fits the
 * request. It then calls SetFarmTopology, which writes the farm name and passes the local server
 * it finds to the subclass's SetServerType. GetServerType maps a server's service-instance rows to
 * display names and status values, classifies the server, and probes it over a network share. The
 * RequestHandler types form a chain of handlers: a registry-based handler reads values through
 * WMI, and on any failure it hands the same request to its successor, with NullHandler returning
 * None or null at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Collections;
using System.Data.SqlClient;
using System.Xml;
using System.Security.Principal;
using System.Diagnostics;
using System.Runtime.InteropServices;

using System.Management;
using DorbeVex.FarmTopology;
using DorbeVex.RequestHandler;

namespace AgentLessFarmDiscovery
{
    class GetFarmTopology
    {
        #region field
        /// <summary>
        /// Static event log shared by every instance: log "RalmeNo" on the local machine ("."),
        /// source "RalmeNo AgentLessFarmDiscovery". Each catch block in this class writes here
        /// instead of rethrowing.
        /// </summary>
        public static EventLog mLog = new EventLog("RalmeNo", ".", "RalmeNo AgentLessFarmDiscovery");

        /// <summary>
        /// Chooses the logon type that FarmTopology uses for impersonation.
        /// </summary>
        private bool mForRemoteSql = false;
        private ArrayList mListCollecton = new ArrayList();

        private ArrayList mSubSiteCollection = new ArrayList();

        private ArrayList mSiteCollection = new ArrayList();
        private ArrayList mSiteDataCollection = new ArrayList();

        /// <summary>
        /// Parsed once in the constructor, so a malformed connection string makes construction
        /// throw. FarmTopology passes only its ConnectionString text on to SetFarmTopology.
        /// </summary>
        private SqlConnectionStringBuilder mConnectionString = null;

        private SqlConnection mConn = null;
        /// <summary>
        /// One command and one reader slot are shared by GetServerType and GetFarmName. Each of
        /// them resets CommandText (and parameters, where it uses any) before executing. The
        /// current reader is kept in mSdr so their finally blocks can close it. Only one reader can
        /// be open at a time.
        /// </summary>
        private SqlCommand mCmd = new SqlCommand();
        private string mUserName = String.Empty;
        private string mPassword = String.Empty;
        private string mDomainName = String.Empty;
        private SqlDataReader mSdr = null;
        public int TimeOut = 1200000; //20 min
        #endregion

        #region constructer
        /// <summary>
        /// Only stores the arguments; no connection or logon happens here. localIp is what
        /// GetServerType compares each server's resolved address against.
        /// </summary>
        public GetFarmTopology(string connectionString, string userName, string password, string domainName, bool forRemoteSql,string localIp)
        {
            mConnectionString = new SqlConnectionStringBuilder(connectionString);
            mUserName = userName;
            mPassword = password;
            mDomainName = domainName;
            mForRemoteSql = forRemoteSql;
            mLocalIp = localIp;
        }
        #endregion

        Impersonator forRemoteSql = null;
        #region Logic of getting the farm topology
        /// <summary>
        /// Compared as exact text with the first address that DNS returns for each server name.
        /// </summary>
        private string mLocalIp = string.Empty;
        /// <summary>
        /// For each DiscoveryServer element in xeList (each carrying serverName and serverId),
        /// reads the service rows whose parentId is that server. It adds one DiscoveryService child
        /// per row and sets the server's type, connectError and hasNorrezoClient attributes. It
        /// appends the server to xe only if the server is not a mail server and has at least one
        /// child. mCmd must already have an open connection. Any failure for one server is logged,
        /// and that server is not appended because the append is the last step in the try.
        /// </summary>
        private void GetServerType(ref XmlElement xe, ArrayList xeList, ref XmlDocument xDoc)
        {
            //get server type
            foreach (XmlElement h in xeList)
            {
                string ip = string.Empty;
                bool connectErrorFlag = true;
                bool hasNorrezoClient = false;
                bool hasAgent = false;
                try
                {
                    // serverId must be GUID text; a missing or malformed value throws here, so the
                    // whole server is logged and dropped.
                    Guid serverId = new Guid(h.GetAttribute("serverId"));
                    mCmd.CommandText = "select status, properties from objects where parentId=@parentId";
                    mCmd.Parameters.Clear();
                    mCmd.Parameters.AddWithValue("@parentId", serverId);
                    // Stored in the field so the finally block closes this reader even if parsing
                    // a row throws.
                    mSdr = mCmd.ExecuteReader();
                    while (mSdr.Read())
                    {
                        // A new element is made for every row and appended at the end of the loop
                        // whether or not a branch matches. A row of an unlisted type therefore
                        // still adds a DiscoveryService with no name or status, and it still
                        // counts toward the child-count test below.
                        XmlElement ser = xDoc.CreateElement("DiscoveryService");
                        string type = string.Empty;
                        XmlDocument xDocTmp = new XmlDocument();
                        // Column 1 holds an XML document whose root type attribute names the
                        // service class. StartsWith is used, so any text after the class name does
                        // not affect the match. Column 0 is the integer status that each branch
                        // copies as text.
                        xDocTmp.LoadXml(mSdr.GetString(1));
                        type = xDocTmp.DocumentElement.Attributes["type"].Value;

                        if (type.StartsWith("Microsoft.Office.Server.Administration.SessionStateServiceInstance"))
                        {
                            ser.SetAttribute("name", "Session State");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Search.Administration.SPSearchDataAccessServiceInstance"))
                        {
                            ser.SetAttribute("name", "Windows SharePoint Services Help Search");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPDatabaseServiceInstance"))
                        {
                            // A status of 0 marks the whole server as "Database Server". The
                            // SPSearchServiceInstance branch overwrites type in the same way
                            // without checking. If both rows have status 0, whichever row is read
                            // last decides the type.
                            if (mSdr.GetInt32(0).ToString().Equals("0"))
                                h.SetAttribute("type", "Database Server");
                            ser.SetAttribute("name", "Windows SharePoint Services Database");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.RecordsManagement.Internal.PolicyConfigServiceInstance"))
                        {
                            ser.SetAttribute("name", "Information Management Policy Configuration Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Search.Administration.SearchDataAccessServiceInstance"))
                        {
                            ser.SetAttribute("name", "Office SharePoint Server Search");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.OfficeServerServiceInstance"))
                        {
                            ser.SetAttribute("name", "Shared Services Timer");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Search.Administration.SearchAdminSharedWebServiceInstance"))
                        {
                            ser.SetAttribute("name", "Office SharePoint Server Search Admin Web Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Excel.Server.ExcelServerSharedWebServiceInstance"))
                        {
                            ser.SetAttribute("name", "Excel Caculation Services");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Portal.Administration.SsoServiceInstance"))
                        {
                            ser.SetAttribute("name", "Single Sign-on Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.JobSchedulerServiceInstance"))
                        {
                            ser.SetAttribute("name", "SSP Job Control Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Portal.Administration.PortalServiceInstance"))
                        {
                            ser.SetAttribute("name", "Portal Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.ApplicationRegistryServiceInstance"))
                        {
                            ser.SetAttribute("name", "Bussiness Data Catalog");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Search.Administration.SearchServiceInstance"))
                        {
                            ser.SetAttribute("name", "Office SharePoint Server Search");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Conversions.LauncherServiceInstance"))
                        {
                            ser.SetAttribute("name", "Document Conversions Launcher Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Conversions.LoadBalancerServiceInstance"))
                        {
                            ser.SetAttribute("name", "Document Conversions Load Balancer Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPWebServiceInstance"))
                        {
                            try
                            {
                                // The second fld element's type attribute picks between the two
                                // names. If there are fewer than two fld elements, the indexer
                                // yields null and the attribute read throws. The inner catch logs
                                // a warning, and the service is still appended without a name.
                                XmlElement xmle = (XmlElement)xDocTmp.GetElementsByTagName("fld")[1];
                                if (xmle.GetAttribute("type").StartsWith("System.Collections.Generic.Dictionary"))
                                {
                                    ser.SetAttribute("name", "Windows SharePoint Services Web Application");
                                    ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                                }
                                else if (xmle.GetAttribute("type").StartsWith("System.Collections.Hashtable"))
                                {
                                    ser.SetAttribute("name", "Windows SharePoint Services Administration");
                                    ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                mLog.WriteEntry("get type error. Reason:" + ex.ToString(), EventLogEntryType.Warning);
                            }

                        }
                        else if (type.StartsWith("Microsoft.Office.Project.Server.Administration.ProjectApplicationService"))
                        {
                            ser.SetAttribute("name", "Project Application Service ");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPAdministrationServiceInstance"))
                        {
                            ser.SetAttribute("name", "Central Administration");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPIncomingEmailServiceInstance"))
                        {
                            ser.SetAttribute("name", "Windows SharePoint Services Incoming E-Mail");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Search.Administration.SPSearchServiceInstance"))
                        {
                            // As with the database branch, a status of 0 overwrites any type
                            // already set, including "mail".
                            if (mSdr.GetInt32(0).ToString().Equals("0"))
                                h.SetAttribute("type", "Index Server");
                            ser.SetAttribute("name", "Windows SharePoint Services Search");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPTimerServiceInstance"))
                        {
                            ser.SetAttribute("name", "Windows SharePoint Services Timer");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.AnalyticsServiceInstance"))
                        {
                            ser.SetAttribute("name", "Windows SharePoint Usage Analytics Service");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPOutboundMailServiceInstance"))
                        {
                            // "mail" is set only if no type exists yet, so an earlier database or
                            // index classification is kept. A later row with status 0 can still
                            // replace "mail".
                            ser.SetAttribute("name", "Windows SharePoint Services Outgoing E-Mail");
                            ser.SetAttribute("status", mSdr.GetInt32(0).ToString());
                            if (!h.HasAttribute("type"))
                                h.SetAttribute("type", "mail");
                        }

                        h.AppendChild(ser);
                    }

                    // Default when no row gave a type, for example a server whose rows were all
                    // unlisted services or whose special services had a nonzero status.
                    if (!h.HasAttribute("type"))
                        h.SetAttribute("type", "Front-end Server");
                    // Mail servers and servers with no service rows skip the DNS and share checks.
                    // They still get connectError and hasNorrezoClient in the else branch, but they
                    // are then left out of xe.
                    if (!(h.GetAttribute("type") == "mail") && (h.ChildNodes.Count != 0))
                    {
                        try
                        {
                            // Only the first resolved address is compared with mLocalIp. A match
                            // clears connectErrorFlag, which is passed on to HasNorrezoClient. A
                            // failed lookup leaves the flag true.
                            ip = Dns.GetHostAddresses(h.GetAttribute("serverName"))[0].ToString();
                            if (ip.Equals(mLocalIp))
                            {
                                connectErrorFlag = false;
                            }

                        }
                        catch (Exception ex)
                        {
                            mLog.WriteEntry("Can not convert " + h.GetAttribute("serverName") + " to ip mode. " + ex.ToString(), EventLogEntryType.Information);
                        }
                        try
                        {
                            mLog.WriteEntry(DateTime.Now.ToString());
                            int status = Impersonator.SetupNetShare("\\\\" + h.GetAttribute("serverName"),
                                                         mDomainName + "\\" + mUserName, mPassword);
                            if (status == 0)
                            {
                                // Fills hasNorrezoClient and hasAgent by reference.
                                // connectErrorFlag tells it whether the DNS step matched the local
                                // address.
                                RemoteIISAndRegistry.HasNorrezoClient(ref hasNorrezoClient, h.GetAttribute("serverName"), mDomainName, mUserName, mPassword,
                              connectErrorFlag, ref hasAgent);
                            }
                            else
                            {
                                hasAgent = true;
                            }
                            mLog.WriteEntry(DateTime.Now.ToString());
                        }
                        catch (Exception ex)
                        {
                            mLog.WriteEntry(System.DateTime.Now.ToString());
                            mLog.WriteEntry(h.GetAttribute("serverName") + " can not logon for get docaveclient." + ex.ToString(), EventLogEntryType.Warning);

                        }
                        // connectError is taken from hasAgent, not from connectErrorFlag, and is
                        // written in lower case ("true"/"false"). serverId is removed so the
                        // output element carries only the display attributes.
                        h.SetAttribute("connectError", hasAgent.ToString().ToLower());
                        h.RemoveAttribute("serverId");
                        h.SetAttribute("hasNorrezoClient", hasNorrezoClient.ToString().ToLower());
                    }
                    else
                    {
                        // Mail servers and servers with no rows get the same three attribute
                        // updates with their initial false values, but the test below then keeps
                        // them out of xe.
                        h.SetAttribute("connectError", hasAgent.ToString().ToLower());
                        h.RemoveAttribute("serverId");
                        h.SetAttribute("hasNorrezoClient", hasNorrezoClient.ToString().ToLower());
                    }
                    // Repeats the earlier test; removing serverId does not change the child count,
                    // so both tests agree for every server.
                    if (!h.GetAttribute("type").Equals("mail") && (h.ChildNodes.Count != 0))
                    {
                        xe.AppendChild(h);
                    }
                }
                catch (Exception e2)
                {
                    mLog.WriteEntry("Get server type error : " + e2.Message, EventLogEntryType.Error);
                }
                finally
                {
                    // Closing the reader for every server, even after a failure, lets the next
                    // iteration's ExecuteReader run on the shared command.
                    if (mSdr != null)
                    {
                        mSdr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Two queries: the first finds the class id whose fullname begins with the SPFarm class
        /// name, and the second reads the names of objects of that class. In both loops the last
        /// row read wins, so with several farm objects the farmName attribute ends up holding the
        /// last name. Failures are only logged.
        /// </summary>
        private void GetFarmName(ref XmlElement xe)
        {
            try
            {
                Guid id = new Guid();
                // LIKE with a trailing % matches any class name starting with this text. If there
                // are several matches, id keeps the last one. If there are none, id keeps its
                // default value and the second query still runs.
                mCmd.CommandText = "select id from classes where fullname like 'Microsoft.SharePoint.Administration.SPFarm%'";
                mSdr = mCmd.ExecuteReader();
                while (mSdr.Read())
                {
                    id = mSdr.GetGuid(0);
                }
                mSdr.Close();

                mCmd.CommandText = "select name from objects where classid=@classId";
                // Cleared because mCmd is shared and may still hold parameters from an earlier
                // query.
                mCmd.Parameters.Clear();
                mCmd.Parameters.AddWithValue("@classId", id);
                mSdr = mCmd.ExecuteReader();

                while (mSdr.Read())
                {
                    xe.SetAttribute("farmName", mSdr.GetString(0));
                }
                mSdr.Close();
            }
            catch (Exception ex)
            {
                mLog.WriteEntry("Get Farm name error : " + ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                if (mSdr != null)
                {
                    mSdr.Close();
                }
            }
        }

        #endregion

        #region public function

        /// <summary>
        /// Public entry point: logs on as the stored account, then runs the factory-chosen
        /// FarmTopology against the stored connection string. comIp is used to pick the local
        /// server, and request is used to pick the SharePoint variant. Any exception is logged and
        /// reported through connectError set to true, so callers must read that flag instead of
        /// expecting a throw. connectError is never reset to false here.
        /// </summary>
        public void FarmTopology(ref XmlElement xe, ref XmlDocument xDoc, ref bool connectError,string comIp,Request request)
        {
            ArrayList xeList = new ArrayList();
          
            Impersonator impersonator = null;
            try
            {
                if (mForRemoteSql)
                {

                    // mForRemoteSql selects the new-credentials logon type with the WINNT50
                    // provider; otherwise the interactive type with the default provider is used.
                    // Both branches impersonate before any database access.
                    impersonator = new Impersonator(mUserName, mDomainName, mPassword, Impersonator.LOGON32_LOGON_NEW_CREDENTIALS, Impersonator.LOGON32_PROVIDER_WINNT50);
                    impersonator.Impersonate();
                   
                }
                else
                {
                    impersonator = new Impersonator(mUserName, mDomainName, mPassword, Impersonator.LOGON32_LOGON_INTERACTIVE, Impersonator.LOGON32_PROVIDER_DEFAULT);
                    impersonator.Impersonate();
                }
                // The factory chooses the concrete subclass from the request. A failure in the
                // factory or in SetFarmTopology lands in the catch below and sets connectError.
                FarmTopologyFactory factory = new FarmTopologyFactory(RegistryHandlerContext.GetInstance());
                global::DorbeVex.FarmTopology.FarmTopology farmTopo = factory.CreateFarmTopology(request);
                farmTopo.SetFarmTopology(ref xe, ref xDoc,mConnectionString.ConnectionString,comIp);

            }
            catch (Exception ex)
            {
                connectError = true;
                mLog.WriteEntry("Access DB unsuccessfully in function FarmTopology : " + ex.Message);
            }
            finally
            {
                // Reverting the impersonation in finally limits the changed identity to the
                // factory and SetFarmTopology calls, even when they throw.
                if (mSdr != null)
                {
                    mSdr.Close();
                }
                if (impersonator != null)
                    impersonator.Undo();
                if (mConn != null)
                    mConn.Close();
                
            }
        }

        #endregion
    }
}
namespace DorbeVex.FarmTopology
{
    /// <summary>
    /// Base class that fixes the order of discovery steps and reads the farm name and local server
    /// from the configuration database. Subclasses supply only SetServerType, which receives the
    /// located server list.
    /// </summary>
    public abstract class FarmTopology
    {
        protected int TimeOut = 1200000; //20 min
        /// <summary>
        /// SetFarmName runs first and swallows its own errors. Test then opens a separate
        /// connection and returns a list of zero or one DiscoveryServer element, which is evaluated
        /// as an argument before SetServerType starts. Errors from Test or SetServerType are
        /// rethrown to the caller.
        /// </summary>
        public void SetFarmTopology(ref XmlElement xe,ref XmlDocument xDoc, string connection,string comIp)
        {
            try
            {
                SetFarmName(ref xe, connection);
                SetServerType(ref xe,ref xDoc, Test(ref xDoc, connection, comIp));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Runs the same two queries as GetFarmName, but on its own connection and command, which
        /// the using blocks dispose. Because the command is new, its parameter list starts empty.
        /// Errors are logged, not thrown, so xe may end up with no farmName.
        /// </summary>
        protected void SetFarmName(ref XmlElement xe, string connection)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(connection))
                {
                    conn.Open();
                    using (SqlCommand sqlc = new SqlCommand())
                    {
                        sqlc.Connection = conn;
                        Guid id = new Guid();
                        // Uses the class-wide TimeOut value (1,200,000) as the command timeout for
                        // both queries.
                        sqlc.CommandTimeout = TimeOut;
                        sqlc.CommandText = "select id from classes where fullname like 'Microsoft.SharePoint.Administration.SPFarm%'";
                        using (SqlDataReader sdr = sqlc.ExecuteReader())
                        {
                            while (sdr.Read())
                            {
                                id = sdr.GetGuid(0);
                            }
                            // The first reader must be closed before the same command and
                            // connection run the second query, because a connection serves one
                            // open reader at a time.
                            sdr.Close();
                            sqlc.CommandText = "select name from objects where classid=@classId";
                            sqlc.Parameters.AddWithValue("@classId", id);
                            using (SqlDataReader sdrt = sqlc.ExecuteReader())
                            {
                                while (sdrt.Read())
                                {
                                    xe.SetAttribute("farmName", sdrt.GetString(0));
                                }

                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                mLog.WriteEntry("Get Farm name error : " + ex.Message, EventLogEntryType.Error);
            }
 
        }

        private ArrayList Test(ref XmlDocument xDoc, string connection, string comIp)
        {
            ArrayList xeList = new ArrayList();
           
            using (SqlConnection  mConn = new SqlConnection(connection))
            {
                mConn.Open();
                using (SqlCommand mCmd = new SqlCommand())
                {
            mCmd.Connection = mConn;
            mCmd.CommandTimeout = TimeOut;
            Guid spClassId = Guid.Empty;

            // Every class whose fullname begins with this text matches, and the last row read sets
            // spClassId.
            mCmd.CommandText = "select id from classes where fullname like 'Microsoft.SharePoint.Administration.SPServer%'";
            using (SqlDataReader sdr = mCmd.ExecuteReader())
            {
                while (sdr.Read())
                {
                    spClassId = sdr.GetGuid(0);
   
                }
                sdr.Close();
                // With no matching class, the error is logged and an empty list is returned, so
                // SetServerType receives no servers.
                if (spClassId!=Guid.Empty)
                {
                    mCmd.CommandText = "select id, name from objects where classid = @classId";
                    mCmd.Parameters.AddWithValue("@classId", spClassId);
                    using (SqlDataReader sdr1 = mCmd.ExecuteReader())
                    {
                        while (sdr1.Read())
                        {
                            XmlElement server = xDoc.CreateElement("DiscoveryServer");
                            string serverName = sdr1.GetString(1);

                            bool isLocal = false;

                            // Any resolution failure is swallowed and leaves isLocal false, so an
                            // unresolvable server is simply skipped.
                            try
                            {

                                IPHostEntry remotePC = Dns.GetHostEntry(serverName);
                                // Only the first address in the list is compared, so a server
                                // whose matching address is not listed first is not seen as local.
                                isLocal = comIp.Equals(remotePC.AddressList[0].ToString(), StringComparison.OrdinalIgnoreCase);
                            }

                            catch
                            {
                            }
                            if (isLocal)
                            {
                                server.SetAttribute("serverName", serverName);

                                server.SetAttribute("serverId", sdr1.GetGuid(0).ToString());
                                xeList.Add(server);
                                // Stopping at the first match keeps the returned list to at most
                                // one server.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    mLog.WriteEntry("There is no fullname like 'Microsoft.SharePoint.Administration.SPServer'.",EventLogEntryType.Error);
                }
                   
            }
                }
            }
            return xeList;
        }
        /// <summary>
        /// Same log and source as GetFarmTopology.mLog, so entries from both classes appear
        /// together.
        /// </summary>
        protected static EventLog mLog = new EventLog("RalmeNo", ".", "RalmeNo AgentLessFarmDiscovery");
        /// <summary>
        /// Receives the root element, the owning document for creating elements, and the list built
        /// by Test.
        /// </summary>
        protected abstract void SetServerType(ref XmlElement xe,ref XmlDocument xDoc, ArrayList xeList);
    }
}
namespace DorbeVex.RequestHandler
{
    /// <summary>
    /// Base of a chain of handlers. Each handler answers for one environment and passes the request
    /// to successor when it cannot.
    /// </summary>
    public abstract class Handler
    {
        /// <summary>
        /// Next handler to try; it is set by SetSuccessor or by a subclass constructor.
        /// </summary>
        protected Handler successor = null;
        protected static EventLog mLog = new EventLog("RalmeNo", ".", "RalmeNo AgentLessFarmDiscovery");
        /// <summary>
        /// The predefined HKEY_LOCAL_MACHINE handle value, passed as hDefKey to the WMI registry
        /// GetStringValue method.
        /// </summary>
        protected const uint mLOCAL_MACHINE = 0x80000002;

        public abstract FarmEnviroment GetEnviroment(Request request);
        public abstract ConnectionInfo GetConnectionInfo(Request request);
        public void SetSuccessor(Handler handler)
        {
            successor = handler;
        }
    }


    /// <summary>
    /// End of the chain: it never throws and returns None and null. Callers of GetConnectionInfo
    /// must therefore handle a null result.
    /// </summary>
    class NullHandler : Handler
    {
        #region Handler Members

        public override FarmEnviroment GetEnviroment(Request request)
        {
            return FarmEnviroment.None;
        }

        #endregion


        public override ConnectionInfo GetConnectionInfo(Request request)
        {
            return null;
        }
    }
}
namespace AgentLessFarmDiscovery
{
    /// <summary>
    /// Managed layout of the Win32 NETRESOURCEW structure, with its four strings marshalled as
    /// wide-character pointers. The field order must stay the same as the native layout.
    /// </summary>
    public struct NETRESOURCEW
    {
        public int dwScope;
        public int dwType;
        public int dwDisplayType;
        public int dwUsage;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpLocalName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpRemoteName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpComment;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpProvider;

        /// <summary>
        /// string.Concat treats null fields as empty text, so unset names print as blanks.
        /// </summary>
        public override string ToString()
        {
            return string.Concat("LocalName: ", this.lpLocalName, " RemoteName: ", this.lpRemoteName, " Comment: ", this.lpComment, " lpProvider: ", this.lpProvider);
        }
    }
}
namespace DorbeVex.RequestHandler
{
    /// <summary>
    /// Fetches the WMI registry class for the request and the input parameters of GetStringValue,
    /// then delegates to the subclass's Do method. Any exception, including one thrown by a Do
    /// method, is logged and the request is passed to successor. The catch calls successor without
    /// a null check, so a successor must be set.
    /// </summary>
    public abstract class SPRegistryHandler : Handler
    {
        public override FarmEnviroment GetEnviroment(Request request)
        {
            // The registry object is disposed only after the Do call or the successor's answer
            // returns.
            using (ManagementClass registry = HandlerHelper.GetRegistry(request))
            {
                try
                {
                    using (ManagementBaseObject inParams = registry.GetMethodParameters("GetStringValue"))
                    {
                       return DoGetEnviroment(inParams, registry);
                    }
                }
                catch (Exception ex)
                {
                    // Logged at Information level together with the request's Dnsname before
                    // failing over.
                    mLog.WriteEntry(string.Format("GetEnviroment:DnsName {0} : {1}", request.Dnsname, ex.ToString()), EventLogEntryType.Information);
                    return successor.GetEnviroment(request);
                }
            }
        }
        protected abstract FarmEnviroment DoGetEnviroment(ManagementBaseObject inParams, ManagementClass registry);
        protected abstract ConnectionInfo DoGetConnectionInfo(ManagementBaseObject inParams, ManagementClass registry);
        public override ConnectionInfo GetConnectionInfo(Request request)
        {
            using (ManagementClass registry = HandlerHelper.GetRegistry(request))
            {
                try
                {
                    using (ManagementBaseObject inParams = registry.GetMethodParameters("GetStringValue"))
                    {
                        return DoGetConnectionInfo(inParams, registry);
                    }
                }
                catch (Exception ex)
                {
                    mLog.WriteEntry(string.Format("GetConnectionInfo:DnsName {0} : {1}", request.Dnsname, ex.ToString()), EventLogEntryType.Information);
                    return successor.GetConnectionInfo(request);
                }
            }
        }
    }
}
namespace DorbeVex.RequestHandler
{
    /// <summary>
    /// Detects the setting by reading the dsn value under the Wow6432Node path of the 12.0 Web
    /// Server Extensions ConfigDB key from HKEY_LOCAL_MACHINE.
    /// </summary>
    public class SP2007x64Handler : SPRegistryHandler
    {

        /// <summary>
        /// Sets the handler that is asked when the registry read fails.
        /// </summary>
        public SP2007x64Handler(Handler handler)
        {
            successor = handler;
        }

        protected override FarmEnviroment DoGetEnviroment(ManagementBaseObject inParams, ManagementClass registry)
        {
            try
            {
                // The handler succeeds only if the value can be read. If sValue is missing,
                // ToString throws, the exception is wrapped, and the base class falls back to
                // successor. The connection text that is read is not returned.
                inParams["sSubKeyName"] = @"SOFTWARE\Wow6432Node\Microsoft\Shared Tools\Web Server Extensions\12.0\Secure\ConfigDB";
                inParams["sValueName"] = @"dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;
                using (ManagementBaseObject outparams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    string connection = outparams["sValue"].ToString();
                    return FarmEnviroment.SP2007;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("No SP2007x64 : {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Reads two values under the same key, reusing inParams and changing only sValueName: dsn
        /// goes into Connection and id into FarmId. A failure on either read throws and sends the
        /// request down the chain.
        /// </summary>
        protected override ConnectionInfo DoGetConnectionInfo(ManagementBaseObject inParams, ManagementClass registry)
        {
            ConnectionInfo ci = new ConnectionInfo();
            try
            {
                inParams["sSubKeyName"] = @"SOFTWARE\Wow6432Node\Microsoft\Shared Tools\Web Server Extensions\12.0\Secure\ConfigDB";
                inParams["sValueName"] = @"dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;
                using (ManagementBaseObject outparams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                   
                    ci.Connection = outparams["sValue"].ToString();
                }
                inParams["sValueName"] = @"id";
                using (ManagementBaseObject outparams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    ci.FarmId = outparams["sValue"].ToString();
                }
                return ci;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("No SP2007X64 : {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Leaves successor null, so SetSuccessor must be called before a failed registry read can
        /// fall back.
        /// </summary>
        public SP2007x64Handler()
        {
        }


    }
}
