/*
 * Builds a per-server list of services. For each server element it reads the objects rows whose
 * parentId is the element's serverId, and maps each row's type name through a shared static table
 * to a display name. Known types become DiscoveryService children carrying the row's status, while
 * unknown ones are only logged. Some rows also set the server's type, and a fixed entry with
 * status 0 is added to every server that completes. Each server gets its own connection, there is
 * no catch, so one failing server ends the whole call. Non-mail servers are appended to xe.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Data.SqlClient;
using DorbeVex.RequestHandler;

namespace DorbeVex.FarmTopology
{
    //SP2010 server farm topology worker class
    public class SP2010FarmTopology : FarmTopology
    {
        #region Variable

        /// <summary>
        /// The request supplies the connection string used for every per-server query; only the
        /// constructor sets it.
        /// </summary>
        private Request mRequest = null;

        //Key : serviceInstanceType, Value : serviceInstanceName
        private static readonly Dictionary<string, string> sServiceNames = new Dictionary<string, string>();
        #endregion

        //construtor
        public SP2010FarmTopology(Request request)
        {
            mRequest = request;
            // Runs on every construction, but the shared table is filled only the first time.
            InitServiceDic();
        }

        #region Method
        //set server type
        protected override void SetServerType(ref XmlElement xe, ref XmlDocument xDoc, ArrayList xeList)
        {
            // Nothing in this loop catches exceptions. A failure for one server closes that
            // server's connection in finally and then leaves the method, so later servers are
            // never processed, while servers already appended stay in xe.
            foreach (XmlElement serverElement in xeList)
            {
                // These two flags are never changed in this method, so every server that completes
                // gets connectError="false" and hasNorrezoClient="true".
                bool connecteError = false;
                bool hasNorrezoClient = true;

                // A fresh connection is made per server and opened inside the try, so finally
                // closes it even when Open itself throws.
                SqlConnection sqlCon = new SqlConnection(mRequest.Connection);
                try
                {
                    sqlCon.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = sqlCon;
                        cmd.CommandTimeout = TimeOut;

                        // serverId must parse as a Guid; a missing or malformed value throws
                        // FormatException, which ends the whole method.
                        Guid id = new Guid(serverElement.GetAttribute("serverId"));
                        cmd.CommandText = "select status, properties from objects where parentId='" + id + "'";
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                XmlElement element = xDoc.CreateElement("DiscoveryService");

                                XmlDocument typeDoc = new XmlDocument();
                                // Column 1 must be XML whose root has a type attribute, otherwise
                                // this throws and the method ends.
                                typeDoc.LoadXml(reader.GetString(1));

                                string wholeTypeName = typeDoc.DocumentElement.Attributes["type"].Value;
                                // This keeps the text before the first comma, dropping any
                                // assembly part. For example, "A.B.TimerInstance, SomeAssembly"
                                // gives "A.B.TimerInstance". An empty type attribute leaves no
                                // entries, and indexing [0] then throws.
                                string typeName = wholeTypeName.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)[0];

                                // Lookup is by exact key, unlike a prefix match. A name that is
                                // not a key adds no element and is only logged below.
                                if (sServiceNames.ContainsKey(typeName))
                                {
                                    string serviceName = sServiceNames[typeName];
                                    // Only these four keys change the server type or the service
                                    // name. Every other known key keeps its name from the table.
                                    switch (typeName)
                                    {
                                        //get database type
                                        case "Microsoft.SharePoint.Administration.SPDatabaseServiceInstance":
                                            // Status 0 sets "Database Server" without checking the
                                            // current type, so the last status-0 database or
                                            // search row read decides the type.
                                            if (reader.GetInt32(0).ToString().Equals("0"))
                                            {
                                                serverElement.SetAttribute("type", "Database Server");
                                            }
                                            break;

                                        //get front-end information.
                                        case "Microsoft.SharePoint.Administration.SPWebServiceInstance":
                                            {
                                                try
                                                {
                                                    // This takes the second fld element. A Dictionary
                                                    // type keeps the web application name, and any other
                                                    // type gives Central Administration. With fewer than
                                                    // two fld elements GetAttribute throws on null,
                                                    // which is logged as a warning. The table's name
                                                    // then stays and the element is still appended.
                                                    XmlElement feType = (XmlElement)typeDoc.GetElementsByTagName("fld")[1];
                                                    if (feType.GetAttribute("type").StartsWith("System.Collections.Generic.Dictionary"))
                                                    {
                                                        serviceName = "Microsoft SharePoint Foundation Web Application";
                                                    }
                                                    else
                                                    {
                                                        serviceName = "Central Administration";
                                                    }
                                                }
                                                catch (Exception ee)
                                                {
                                                    FarmTopology.mLog.WriteEntry("get type error. Reason:" + ee.ToString(), EventLogEntryType.Warning);
                                                }
                                                break;
                                            }

                                        //get index information.
                                        case "Microsoft.SharePoint.Search.Administration.SPSearchServiceInstance":
                                            if (reader.GetInt32(0).ToString().Equals("0"))
                                            {
                                                serverElement.SetAttribute("type", "Index Server");
                                            }
                                            break;

                                        //get mail information.
                                        case "Microsoft.SharePoint.Administration.SPOutboundMailServiceInstance":
                                            // Mail is set only when the server is still untyped,
                                            // and a later status-0 database or search row
                                            // overwrites it. For example, mail followed by
                                            // search(0) ends as "Index Server".
                                            if (!serverElement.HasAttribute("type"))
                                            {
                                                serverElement.SetAttribute("type", "mail");
                                            }
                                            break;

                                        default:
                                            break;
                                    }

                                    // The status is column 0 written as decimal text; GetInt32
                                    // throws if the column is not an int.
                                    element.SetAttribute("name", serviceName);
                                    element.SetAttribute("status", reader.GetInt32(0).ToString());
                                    serverElement.AppendChild(element);
                                }
                                else
                                {
                                    FarmTopology.mLog.WriteEntry("Unknwon service instance : " + typeName, EventLogEntryType.Information);
                                }
                            }

                            // This fixed entry is not read from the query, and its status is
                            // always "0". It is added after the rows to every server that gets
                            // this far, so each such server has at least one child.
                            XmlElement adElement = xDoc.CreateElement("DiscoveryService");
                            adElement.SetAttribute("name", "Application Discovery and Load Balancer Service");
                            adElement.SetAttribute("status", "0");
                            serverElement.AppendChild(adElement);
                            // A server that no row marked defaults to Front-end Server.
                            if (!serverElement.HasAttribute("type"))
                            {
                                serverElement.SetAttribute("type", "Front-end Server");
                            }
                            serverElement.SetAttribute("connectError", connecteError.ToString().ToLower());
                            serverElement.SetAttribute("hasNorrezoClient", hasNorrezoClient.ToString().ToLower());
                        }
                    }

                    // Because the fixed entry guarantees a child, this test in effect drops only
                    // servers typed "mail"; those stay modified in place but are not added to xe.
                    if (!serverElement.GetAttribute("type").Equals("mail") && serverElement.ChildNodes.Count != 0)
                    {
                        xe.AppendChild(serverElement);
                    }
                }
                finally
                {

                    // This closes the per-server connection whether or not the query succeeded,
                    // before any exception continues out of the method.
                    sqlCon.Close();
                }
            }
        }

        /// <summary>
        /// Fills the shared table only once. The Count guard matters because Dictionary.Add throws
        /// on a duplicate key, so a second fill would make every later construction throw.
        /// </summary>
        private void InitServiceDic()
        {
            if (sServiceNames.Count != 0)
            {
                return;
            }

            // Keys are full type names without the assembly part, so they must equal the text
            // before the first comma exactly. The values are display names, which the switch
            // overrides only for web service rows.
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPAdministrationServiceInstance", "Microsoft SharePoint Foundation Administration");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPWebServiceInstance", "Microsoft SharePoint Foundation Web Application");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPTimerServiceInstance", "Microsoft SharePoint Foundation Timer");
            sServiceNames.Add("Microsoft.SharePoint.Workflow.SPWorkflowTimerServiceInstance", "Microsoft SharePoint Foundation Workflow Timer Service");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPUserCodeServiceInstance", "Microsoft SharePoint Foundation Sandboxed Code Service");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPIncomingEmailServiceInstance", "Microsoft SharePoint Foundation Incoming E-Mail");
            sServiceNames.Add("Microsoft.SharePoint.Administration.Claims.SPSecurityTokenServiceInstance", "Security Token Service");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPTracingServiceInstance", "Microsoft SharePoint Foundation Tracing");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPDatabaseServiceInstance", "Microsoft SharePoint Foundation Database");
            sServiceNames.Add("Microsoft.Office.Server.Administration.ProfileSynchronizationServiceInstance", "User Profile Synchronization Service");
            sServiceNames.Add("Microsoft.Office.Server.Conversions.LauncherServiceInstance", "Document Conversions Launcher Service");
            sServiceNames.Add("Microsoft.Office.Server.Conversions.LoadBalancerServiceInstance", "Document Conversions Load Balancer Service");
            sServiceNames.Add("Microsoft.Office.Server.Search.Administration.NotesWebServiceInstance", "Lotus Notes Connector");
            sServiceNames.Add("Microsoft.SharePoint.Administration.Claims.SPWindowsTokenServiceInstance", "Claims to Windows Token Service");
            sServiceNames.Add("Microsoft.SharePoint.Portal.Administration.PortalServiceInstance", "Portal Service");
            sServiceNames.Add("Microsoft.SharePoint.Search.Administration.SPSearchDataAccessServiceInstance", "Access Database Service");
            sServiceNames.Add("Microsoft.SharePoint.Search.Administration.SPSearchServiceInstance", "SharePoint Foundation Search");
            sServiceNames.Add("Microsoft.SharePoint.SPSubscriptionSettingsServiceInstance", "Microsoft SharePoint Foundation Subscription Settings Service");
            sServiceNames.Add("Microsoft.SharePoint.Taxonomy.MetadataWebServiceInstance", "Managed Metadata Web Service");
            sServiceNames.Add("Microsoft.SharePoint.BusinessData.SharedService.BdcServiceInstance", "Business Data Connectivity Service");
            sServiceNames.Add("Microsoft.Office.SecureStoreService.Server.SecureStoreServiceInstance", "Secure Store Service");
            sServiceNames.Add("Microsoft.PerformancePoint.Scorecards.BIMonitoringServiceInstance", "PerformancePoint Service");
            sServiceNames.Add("Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryServiceInstance", "Application Registry Service");
            sServiceNames.Add("Microsoft.Office.Visio.Server.Administration.VisioGraphicsServiceInstance", "Visio Graphics Service");
            sServiceNames.Add("Microsoft.Office.Server.Search.Administration.SearchQueryAndSiteSettingsServiceInstance", "Search Query and Site Settings Service");
            sServiceNames.Add("Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsWebServiceInstance", "Web Analytics Web Service");
            sServiceNames.Add("Microsoft.Office.Server.Administration.UserProfileServiceInstance", "User Profile Service");
            sServiceNames.Add("Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsServiceInstance", "Web Analytics Data Processing Service");
            sServiceNames.Add("Microsoft.Office.Server.Search.Administration.SearchServiceInstance", "SharePoint Server Search");
            sServiceNames.Add("Microsoft.Office.Server.Search.Administration.SearchAdminWebServiceInstance", "Search Administration Web Service");
            sServiceNames.Add("Microsoft.Office.Excel.Server.MossHost.ExcelServerWebServiceInstance", "Excel Calculation Services");
            sServiceNames.Add("Microsoft.Office.Word.Server.Service.WordServiceInstance", "Word Automation Services");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPUsageServiceInstance", "Microsoft SharePoint Foundation Usage");
            sServiceNames.Add("Microsoft.SharePoint.Administration.SPOutboundMailServiceInstance", "Microsoft SharePoint Foundation Outgoing E-Mail");
        }
        #endregion
    }
}
