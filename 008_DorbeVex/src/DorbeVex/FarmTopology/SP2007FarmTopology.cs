/*
 * Builds a per-server list of services. For each server element it reads the objects rows whose
 * parentId is the element's serverId, and each row's properties XML gives a type name. That name
 * is matched by prefix to a display name and turned into a DiscoveryService child carrying the
 * row's status; some rows also set the server's type attribute. Non-mail servers with children
 * then get a host lookup and a remote check run with the request's credentials, and the resulting
 * flags are written as attributes. One connection and command serve all servers, and each server's
 * reader is closed before the next query; only non-mail servers with children are appended to xe.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Data.SqlClient;
using AgentLessFarmDiscovery;
using DorbeVex.RequestHandler;

namespace DorbeVex.FarmTopology
{
    //SP2007 server farm topology worker class
    public class SP2007FarmTopology : FarmTopology
    {
        /// <summary>
        /// The request supplies everything used below: the connection string, local IP, domain,
        /// user name and password. Only the constructor sets it.
        /// </summary>
        private Request mRequest = null;
       
        public SP2007FarmTopology(Request request)
        {
            mRequest = request;
        }

        //set server type
        protected override void SetServerType(ref XmlElement xe, ref XmlDocument xDoc, ArrayList xeList)
        {
            // This single connection is opened before the loop and shared by every server. If Open
            // throws, the exception leaves the method before any server is handled.
            SqlConnection sqlCon = new SqlConnection(mRequest.Connection);
            sqlCon.Open();
            
            // The command is reused for every server; only CommandText changes per iteration, and
            // TimeOut comes from the base class.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlCon;
            cmd.CommandTimeout = TimeOut;
            // The reader is declared outside the try so the finally block can close it. A reader
            // left open on the shared connection would make the next server's ExecuteReader fail
            // unless the connection allows multiple active result sets.
            SqlDataReader reader = null;

            foreach (XmlElement serverElement in xeList)
            {
                string ip = string.Empty;
                // connectError stays true unless the server's resolved address matches the local
                // one. hasNorrezoClient and hasSharedService stay false unless the remote check
                // sets them.
                bool connecteError = true;
                bool hasNorrezoClient = false;
                bool hasSharedService = false;

                try
                {
                    // serverId must parse as a Guid. A missing attribute gives an empty string,
                    // and that or any malformed value throws FormatException, which the outer
                    // catch logs before skipping the server.
                    Guid id = new Guid(serverElement.GetAttribute("serverId"));
                    cmd.CommandText = "select status, properties from objects where parentId='" + id + "'";
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // An element is created for every row and appended after the whole chain,
                        // even when no branch matches. An unmatched type therefore still adds a
                        // DiscoveryService child with no name or status, and that child counts
                        // toward the child checks below.
                        XmlElement element = xDoc.CreateElement("DiscoveryService");
                        
                        string type = string.Empty;
                        XmlDocument typeDoc = new XmlDocument();
                        // Column 1 must hold XML whose root element has a type attribute.
                        // Otherwise LoadXml or the Value access throws, and the whole server is
                        // dropped by the outer catch.
                        typeDoc.LoadXml(reader.GetString(1));
                        type = typeDoc.DocumentElement.Attributes["type"].Value;

                        // Matching is by prefix in this fixed order, so the first branch that
                        // matches wins, and text after the type name still matches. The status is
                        // column 0 written as decimal text; for example, 0 becomes "0", and a
                        // non-int column makes GetInt32 throw.
                        if (type.StartsWith("Microsoft.Office.Server.Administration.SessionStateServiceInstance"))
                        {
                            element.SetAttribute("name", "Session State");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Search.Administration.SPSearchDataAccessServiceInstance"))
                        {
                            element.SetAttribute("name", "Windows SharePoint Services Help Search");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPDatabaseServiceInstance"))
                        {
                            // A status of 0 marks a database server. This branch and the index
                            // branch overwrite the type without checking it, so the last status-0
                            // database or search row read decides. For example, database(0)
                            // followed by search(0) leaves "Index Server".
                            if (reader.GetInt32(0).ToString().Equals("0"))
                            {
                                serverElement.SetAttribute("type", "Database Server");
                            }
                            element.SetAttribute("name", "Windows SharePoint Services Database");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.RecordsManagement.Internal.PolicyConfigServiceInstance"))
                        {
                            element.SetAttribute("name", "Information Management Policy Configuration Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.OfficeServerServiceInstance"))
                        {
                            element.SetAttribute("name", "Shared Services Timer");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Search.Administration.SearchAdminSharedWebServiceInstance"))
                        {
                            element.SetAttribute("name", "Office SharePoint Server Search Admin Web Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Excel.Server.ExcelServerSharedWebServiceInstance"))
                        {
                            element.SetAttribute("name", "Excel Caculation Services");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Portal.Administration.SsoServiceInstance"))
                        {
                            element.SetAttribute("name", "Single Sign-on Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.JobSchedulerServiceInstance"))
                        {
                            element.SetAttribute("name", "SSP Job Control Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Portal.Administration.PortalServiceInstance"))
                        {
                            element.SetAttribute("name", "Portal Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.ApplicationRegistryServiceInstance"))
                        {
                            element.SetAttribute("name", "Bussiness Data Catalog");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Search.Administration.SearchServiceInstance"))
                        {
                            element.SetAttribute("name", "Office SharePoint Server Search");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Conversions.LauncherServiceInstance"))
                        {
                            element.SetAttribute("name", "Document Conversions Launcher Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Conversions.LoadBalancerServiceInstance"))
                        {
                            element.SetAttribute("name", "Document Conversions Load Balancer Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPWebServiceInstance"))
                        {
                            try
                            {
                                // This takes the second fld element. A Dictionary type names the
                                // web application and a Hashtable names administration. With fewer
                                // than two fld elements the indexer gives null and GetAttribute
                                // throws, which is logged as a warning. That case, or any other
                                // type, leaves the element unnamed, but it is still appended.
                                XmlElement feType = (XmlElement)typeDoc.GetElementsByTagName("fld")[1];
                                if (feType.GetAttribute("type").StartsWith("System.Collections.Generic.Dictionary"))
                                {
                                    element.SetAttribute("name", "Windows SharePoint Services Web Application");
                                    element.SetAttribute("status", reader.GetInt32(0).ToString());
                                }
                                else if (feType.GetAttribute("type").StartsWith("System.Collections.Hashtable"))
                                {
                                    element.SetAttribute("name", "Windows SharePoint Services Administration");
                                    element.SetAttribute("status", reader.GetInt32(0).ToString());
                                }
                            }
                            catch (Exception ee)
                            {
                                FarmTopology.mLog.WriteEntry("get type error. Reason:" + ee.ToString(), EventLogEntryType.Warning);
                            }
                        }
                        else if (type.StartsWith("Microsoft.Office.Project.Server.Administration.ProjectApplicationService"))
                        {
                            element.SetAttribute("name", "Project Application Service ");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPAdministrationServiceInstance"))
                        {
                            element.SetAttribute("name", "Central Administration");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPIncomingEmailServiceInstance"))
                        {
                            element.SetAttribute("name", "Windows SharePoint Services Incoming E-Mail");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Search.Administration.SPSearchServiceInstance"))
                        {
                            // Same rule as the database branch: status 0 sets "Index Server" and
                            // overwrites whatever type was set before.
                            if (reader.GetInt32(0).ToString().Equals("0"))
                            {
                                serverElement.SetAttribute("type", "Index Server");
                            }
                            element.SetAttribute("name", "Windows SharePoint Services Search");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPTimerServiceInstance"))
                        {
                            element.SetAttribute("name", "Windows SharePoint Services Timer");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.Office.Server.Administration.AnalyticsServiceInstance"))
                        {
                            element.SetAttribute("name", "Windows SharePoint Usage Analytics Service");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                        }
                        else if (type.StartsWith("Microsoft.SharePoint.Administration.SPOutboundMailServiceInstance"))
                        {
                            element.SetAttribute("name", "Windows SharePoint Services Outgoing E-Mail");
                            element.SetAttribute("status", reader.GetInt32(0).ToString());
                            // Mail is set only when no type exists yet, and a later status-0
                            // database or search row overwrites it. A server stays "mail" only if
                            // it has no such row at all; for example, mail followed by database(0)
                            // ends as "Database Server".
                            if (!serverElement.HasAttribute("type"))
                            {
                                serverElement.SetAttribute("type", "mail");
                            }
                        }

                        serverElement.AppendChild(element);

                    }



                    // Servers that no row marked default to Front-end Server, so every server has
                    // a type from here on.
                    if (!serverElement.HasAttribute("type"))
                    {
                        serverElement.SetAttribute("type", "Front-end Server");
                    }

                    // Only non-mail servers with at least one child get the DNS and remote checks.
                    // The else branch writes both attributes from the initial false flags, so
                    // those servers get "false" twice.
                    if (serverElement.GetAttribute("type") != "mail" && serverElement.ChildNodes.Count != 0)
                    {

                        try
                        {
                            // The first resolved address is compared as text with the request's
                            // LocalIp. If resolution fails or returns no address, the failure is
                            // logged at Information level and connecteError stays true.
                            ip = Dns.GetHostAddresses(serverElement.GetAttribute("serverName"))[0].ToString();
                            if (ip.Equals(mRequest.LocalIp))
                            {
                                connecteError = false;
                            }
                        }
                        catch (Exception ee)
                        {
                            FarmTopology.mLog.WriteEntry("Can not convert " + serverElement.GetAttribute("serverName") + " to ip mode. " + ee.ToString(), EventLogEntryType.Information);
                        }

                        try
                        {
                            // These timestamps bracket the remote check in the log on both the
                            // success path and the failure path.
                            FarmTopology.mLog.WriteEntry(DateTime.Now.ToString());
                            int errorCode = Impersonator.SetupNetShare("\\\\" + serverElement.GetAttribute("serverName"), mRequest.Domain + "\\" + mRequest.Username, mRequest.Password);
                            if (errorCode == 0)
                                RemoteIISAndRegistry.HasNorrezoClient(ref hasSharedService, serverElement.GetAttribute("serverName"), mRequest.Domain,
                                mRequest.Username, mRequest.Password, connecteError, ref hasNorrezoClient);
                            else
                                hasNorrezoClient = true;
                            
                            FarmTopology.mLog.WriteEntry(DateTime.Now.ToString());
                        }
                        catch (Exception ee)
                        {
                            // An exception here leaves both flags at their values so far, and the
                            // attributes below are still written from them.
                            FarmTopology.mLog.WriteEntry(DateTime.Now.ToString());
                            FarmTopology.mLog.WriteEntry(serverElement.GetAttribute("serverName") + " can not logon for get docaveclient." + ee.ToString(), EventLogEntryType.Warning);
                        }

                        serverElement.SetAttribute("connectError", hasNorrezoClient.ToString().ToLower());
                        // serverId is removed once it has been used, so the output element carries
                        // the two flag attributes in its place; both branches do the same.
                        serverElement.RemoveAttribute("serverId");
                        serverElement.SetAttribute("hasNorrezoClient", hasSharedService.ToString().ToLower());
                    }
                    else
                    {
                        
                        serverElement.SetAttribute("connectError", hasNorrezoClient.ToString().ToLower());
                        serverElement.RemoveAttribute("serverId");
                        serverElement.SetAttribute("hasNorrezoClient", hasSharedService.ToString().ToLower());
                    }

                    // This repeats the earlier test. Mail servers and servers with no children
                    // stay modified in place but are never added to xe.
                    if (!serverElement.GetAttribute("type").Equals("mail") && serverElement.ChildNodes.Count != 0)
                    {
                        xe.AppendChild(serverElement);
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the query, the XML parsing or the attribute work for one server
                    // land here. Only the message is logged, and the server is not added because
                    // appending is the last step of the try.
                    FarmTopology.mLog.WriteEntry("Get server type error : " + ex.Message, EventLogEntryType.Error);
                }
                finally
                {

                    // Closing the reader for each server frees the shared connection for the next
                    // server's ExecuteReader.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            // The connection is closed once, after the loop finishes; an exception that escapes
            // the loop skips this step.
            if (sqlCon != null)
            {
                sqlCon.Close();
            }
        }
    }
}
