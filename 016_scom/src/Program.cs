/*
 * Loads an XML file named by the first argument and connects to the Operations Manager management
 * group it names. It then finds the bridge-agent object whose name matches the configured local
 * host and inserts one custom monitoring event per LogInfo child. Main sets prefix and mRootDir
 * first, and every later step uses them, including the catch block. Progress goes to an event log.
 * The result goes to scom.job: "succ", or a line starting with "error".
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace scom
{
    class Program
    {
        /// <summary>
        /// Event log on the local machine ("."), used for every progress and error entry below.
        /// </summary>
        private static EventLog mLog = new EventLog("RalmeNo", ".", "NorreZoScom");

        /// <summary>
        /// Reads the attribute from AveVersionAttribute's own type, stores its text in the static
        /// version field and returns it after a comma.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private static string GetPrefix()
        {
            // Get version.
            Type type = typeof(AveVersionAttribute);
            object[] arrayAttributes = type.GetCustomAttributes(false);

            foreach (object objAttribute in arrayAttributes)
            {
                if (objAttribute is AveVersionAttribute)
                {
                    version = objAttribute.ToString();
                    break;
                }
            }
            return "," + version;
        }

        /// <summary>
        /// Stays "0.0" if GetPrefix finds no AveVersionAttribute.
        /// </summary>
        private static string version = "0.0";

        private static string prefix;
        private static string mRootDir = string.Empty;

        private static void Main(string[] args)
        {
            // Built as the declaring type name plus ",version", for example "scom.Program,162338".
            prefix = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType + GetPrefix();

            string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // Takes the second-to-last backslash. For "C:\app\bin\scom.exe" the last is at 10, and
            // the backward search from 9 finds 6, giving mRootDir "C:\app". With one backslash the
            // search finds nothing and mRootDir stays empty.
            int rootPos = exePath.LastIndexOf('\\');
            if (rootPos > 0)
            {
                rootPos = rootPos - 1;
                rootPos = exePath.LastIndexOf('\\', rootPos,rootPos);
            }
            if (rootPos > 0)
            {
                mRootDir = exePath.Substring(0, rootPos);
            }
            if (mRootDir.StartsWith("\""))
            {
                mRootDir = mRootDir.Substring(1);
            }

            // Needs at least one argument: the XML file name inside the bin folder.
            mLog.WriteEntry(prefix + " Begin Start SCOM : " + mRootDir + "\\bin\\" + args[0]);

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(mRootDir+"\\bin\\" + args[0]);

                // Uses the first SCOM element. If there is none, the next line throws and the
                // catch block reports it.
                XmlElement rootElement = (XmlElement)doc.GetElementsByTagName("SCOM")[0];
                XmlElement serverElement = (XmlElement)rootElement["ServerInfo"];

                string eventSourceName = serverElement.GetAttribute("eventSourceName");
                string localHostFullName = serverElement.GetAttribute("localHostFullName");
                string serverName = serverElement.GetAttribute("serverName");

                mLog.WriteEntry("connect management group:" + serverName);

                ManagementGroup src_mg = new ManagementGroup(serverName);

                mLog.WriteEntry("ProductId :" + src_mg.ProductId.ToString());
                src_mg.Reconnect();

                //Get NorreZoAgentServer class
                MonitoringClass norrezoSerClass = src_mg.GetMonitoringClass(SystemMonitoringClass.BridgeAgentManagedEntity);
                ReadOnlyCollection<PartialMonitoringObject> norrezoSerClassObjects = src_mg.GetPartialMonitoringObjects(norrezoSerClass);
                bool bclientFilled = false;
                foreach (PartialMonitoringObject dsc in norrezoSerClassObjects)
                {
                    mLog.WriteEntry("computer name : " + dsc.Name);
                    // Names are compared case-insensitively.
                    if (dsc.Name.ToLower() == localHostFullName.ToLower())
                    {
                        mLog.WriteEntry("Get Client Name:" + localHostFullName);
                        bclientFilled = true;
                        // Only direct children of the SCOM element are read, and only those named
                        // LogInfo. Other nodes are skipped.
                        foreach (XmlNode childNode in rootElement)
                        {
                            XmlElement child = childNode as XmlElement;
                            if (child != null && child.Name == "LogInfo")
                            {
                                string logMessage = child.GetAttribute("errorMessage");
                                string logTime = child.GetAttribute("logTime");
                                string logType = child.GetAttribute("logType");
                                string logUser = child.GetAttribute("userName");

                                //New a CustomEvent
                                CustomMonitoringEvent eventData = new CustomMonitoringEvent(eventSourceName, 10000);
                                CustomMonitoringEventMessage eventelementMessage = new CustomMonitoringEventMessage("CustomMonitoringEventMessage");
                                eventData.Message = eventelementMessage;
                                eventData.LoggingComputer = localHostFullName;
                                XmlAttribute dlog = child.GetAttributeNode("errorMessage");
                                eventData.EventData = "<NorrezoLog>" + dlog.InnerXml + "</NorrezoLog>";
                                eventData.User = logUser;
                                // The time is parsed with the current culture and sent as UTC. A
                                // parse failure jumps to the catch block, but events already
                                // inserted stay inserted.
                                eventData.TimeGenerated = DateTime.Parse(logTime).ToUniversalTime();
                                // logType 3 becomes level 0. Any other number is used as the level
                                // unchanged, and text that is not a number throws.
                                if (int.Parse(logType) == 3)
                                {
                                    eventData.LevelId = 0;
                                }
                                else
                                {
                                    eventData.LevelId = int.Parse(logType);
                                }
                                dsc.InsertCustomMonitoringEvent(eventData);
                            }
                        }
                        // Only the first matching object receives events.
                        break;
                    }
                }

                // Replaces any earlier scom.job. It reports an error when no agent name matched
                // localHostFullName.
                StreamWriter sw = new StreamWriter(mRootDir + "\\bin\\scom.job");
                if (!bclientFilled)
                {
                    mLog.WriteEntry("Can't find client name, Please check local host full name in SCOM setting", EventLogEntryType.Error);
                    mLog.WriteEntry("The name which customer inputted is  " + localHostFullName);
                    sw.WriteLine("error: not find clientname");
                }
                else
                {
                    mLog.WriteEntry("Send Log Finished");
                    sw.WriteLine("succ");
                }
                sw.Close();
            }
            catch (Exception e)
            {
                // Writes the whole exception text to scom.job, so a failure after the file was
                // opened in the try block still leaves an error result.
                StreamWriter sw = new StreamWriter(mRootDir + "\\bin\\scom.job");
                sw.WriteLine("error:" + e.ToString());
                sw.Close();

                mLog.WriteEntry(String.Format("{0} : {1}\n{2}", prefix, e.Message, e.StackTrace), EventLogEntryType.Error);
            }
        }
    }
}
