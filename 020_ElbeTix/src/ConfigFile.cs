/*
 * Reads and rewrites the settings of the installed server components: the connector flags in the
 * WasCE config.xml and the port entries in several key=value properties files beneath
 * GetParameter.path. The readers split each line at '=' and compare the trimmed left part with a
 * fixed key. Several of them also store what they find in ServerInstallation.OldHttpsPort and
 * ServerInstallation.OldWasCEPort, so later code can read those fields after calling them.
 * SaveServiceXML flips the load attribute of the SSL connector. SaveServiceMessage rewrites chosen
 * keys of a properties file and reports failures through ErrorForm and the log.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Text;
namespace ElbeTix
{
    public class ConfigFile
    {
        public ConfigFile()
        {
        }
        /// <summary>
        /// 检查config文件是否正确
        /// </summary>
        public static bool XmlHttps()
        {
            Boolean HttpIsNo = true;
            //读XML
            XmlElement root = GetParameter.ReadWasCEXml();
            // Only modules whose name matches the tomcat6 configuration are inspected. Every
            // module, and every child of that module, must be an element with a name attribute,
            // because Attributes["name"].Value is read without a check; otherwise a
            // NullReferenceException reaches the caller.
            XmlNodeList nodelist = root.GetElementsByTagName("module");

            //检查http
            foreach (XmlNode XN in nodelist)
            {
                if (XN.Attributes["name"].Value == "org.apache.geronimo.configs/tomcat6/2.1.3/car")
                {
                    // The first connector child with load="false" decides the result:
                    // TomcatWebConnector gives true and TomcatWebSSLConnector gives false. If both
                    // are disabled, the one listed first wins. A missing load attribute, or any
                    // other value, lets the scan continue.
                    XmlNodeList NL = XN.ChildNodes;
                    foreach (XmlNode xn in NL)
                    {
                        if (xn.Attributes["name"].Value == "TomcatWebConnector")
                        {
                            if (xn.Attributes["load"] != null && xn.Attributes["load"].Value == "false")
                            {
                                HttpIsNo = true;
                                return true;
                            }
                        }
                        else if (xn.Attributes["name"].Value == "TomcatWebSSLConnector")
                        {
                            if (xn.Attributes["load"] != null && xn.Attributes["load"].Value == "false")
                            {
                                HttpIsNo = false;
                                return false;
                            }
                        }
                    }

                }

            }

            #region  读取上次http和https的端口
            //读取上次http和https的端口
            try
            {
                // Reached only when neither connector is disabled. Every line is read, so a key
                // listed twice leaves its last value in ServerInstallation. For example,
                // HTTPSPortPrimary=8443 splits into HTTPSPortPrimary and 8443 and stores the
                // string 8443. The value is not trimmed, and any text after a second '=' is
                // dropped. Any exception here is swallowed and the result stays true.
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"WasCE\var\config\config-substitutions.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"WasCE\var\config\config-substitutions.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "HTTPSPortPrimary")
                        {
                            ServerInstallation.OldHttpsPort = getServicePort[1];
                        }
                        if (getServicePort[0].Trim() == "HTTPPortPrimary")
                        {
                            ServerInstallation.OldWasCEPort = getServicePort[1];
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
            }
            #endregion

            // HttpIsNo is still true here, because both of its assignments are followed by a
            // return, so falling through always yields true.
            if (HttpIsNo)
                return true;

            return false;
        }
        /// <summary>
        /// 返回https类型（自定义证书或者apache_standar或者default
        /// </summary>
        public static String XmlHttpsMode()
        {
            //分别用012代表default，自定义，标准
            String returnMode = string.Empty;

            //读XML
            XmlElement root = GetParameter.ReadWasCEXml();
            // The scan stops after the first tomcat6 module, whether or not that module holds the
            // SSL connector.
            XmlNodeList nodelist = root.GetElementsByTagName("module");

            foreach (XmlNode XN in nodelist)
            {
                if (XN.Attributes["name"].Value == "org.apache.geronimo.configs/tomcat6/2.1.3/car")
                {
                    XmlNodeList NL = XN.ChildNodes;
                    foreach (XmlNode xn in NL)
                    {
                        if (xn.Attributes["name"].Value == "TomcatWebSSLConnector")
                        {
                            // The connector is skipped only when a load attribute exists and is
                            // not exactly "true", and the method then returns "0". With no load
                            // attribute at all, the keystore is still examined.
                            if (xn.Attributes["load"] != null && (xn.Attributes["load"] == null || xn.Attributes["load"].Value != "true"))
                                break;
                            XmlNodeList node = xn.ChildNodes;
                            foreach (XmlNode n in node)
                            {
                                // Only the first keystoreFile property counts. The relative path
                                // var/security/keystores/server.keystore gives "2"; any other
                                // text, including empty text, gives "1".
                                if (n.Attributes["name"].Value == "keystoreFile")
                                {
                                    if (n.InnerText == "var/security/keystores/server.keystore")
                                    {
                                        returnMode = "2"; //2代表是standar
                                        break;
                                    }
                                    else
                                    {
                                        returnMode = "1"; //1代表其他类型，非默认default
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                    break;

                }

            }

            // Empty means one of these cases: the tomcat6 module, the SSL connector or its
            // keystoreFile entry was missing, or the connector was not loaded.
            if (returnMode == string.Empty)
                returnMode = "0"; //代表是default

            return returnMode;
        }
        /// <summary>
        /// 获取https当前使用端口
        /// </summary>
        public static String HttpsServiceLoad()
        {
            // Returns the shared field rather than a local. When the file or key is missing, the
            // method therefore returns whatever an earlier call such as XmlHttps left there. The
            // last HTTPSPortPrimary line in the file wins. Any exception gives null, while the
            // other port readers give an empty string.
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"WasCE\var\config\config-substitutions.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"WasCE\var\config\config-substitutions.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "HTTPSPortPrimary")
                        {
                            ServerInstallation.OldHttpsPort = getServicePort[1];
                        }
                    }
                    sr.Close();
                }
                return (ServerInstallation.OldHttpsPort);
            }
            catch (Exception e1)
            {
                return null;
            }
        }
        /// <summary>
        /// 获取http当前使用端口
        /// </summary>
        public static String WFEServiceLoad()
        {
            // Port stays "" when the file or the HTTPPortPrimary key is missing. The first
            // matching line wins, and its value is also stored in ServerInstallation.OldWasCEPort.
            String Port = "";
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"WasCE\var\config\config-substitutions.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"WasCE\var\config\config-substitutions.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "HTTPPortPrimary")
                        {
                            Port = getServicePort[1];
                            ServerInstallation.OldWasCEPort = Port;
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
                // After any exception the read is repeated once, following a one-second pause. A
                // second failure is swallowed and Port is returned as it stands. For example, a
                // line reading HTTPPortPrimary with no '=' throws IndexOutOfRangeException at
                // getServicePort[1]; both attempts then fail the same way and the result is "".
                System.Threading.Thread.Sleep(1000);
                try
                {
                    String path = GetParameter.path;
                    String filePath = "";
                    if (File.Exists(path + @"WasCE\var\config\config-substitutions.properties"))
                    {
                        StreamReader sr = File.OpenText(path + @"WasCE\var\config\config-substitutions.properties");
                        while ((filePath = sr.ReadLine()) != null)
                        {
                            String[] getServicePort = filePath.Split(new Char[] { '=' });
                            if (getServicePort[0].Trim() == "HTTPPortPrimary")
                            {
                                Port = getServicePort[1];
                                ServerInstallation.OldWasCEPort = Port;
                                break;
                            }
                        }
                        sr.Close();
                    }
                }
                catch (Exception e2)
                {
                }
            }

            return Port;
        }
        /// <summary>
        /// 获取Job端口
        /// </summary>
        public static String JobServiceLoad()
        {
            // Uses the same read-with-one-retry pattern as WFEServiceLoad, for the Zeus.JobPort
            // key in the job properties file, and stores nothing in ServerInstallation.
            // Zeus.JobPort=9001 gives "9001". "Zeus.JobPort = 9001" still matches after Trim, but
            // it gives " 9001" with the leading space.
            String Port = "";
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"ZeusJob\etc\zeus-job.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"ZeusJob\etc\zeus-job.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "Zeus.JobPort")
                        {
                            Port = getServicePort[1];
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    String path = GetParameter.path;
                    String filePath = "";
                    if (File.Exists(path + @"ZeusJob\etc\zeus-job.properties"))
                    {
                        StreamReader sr = File.OpenText(path + @"ZeusJob\etc\zeus-job.properties");
                        while ((filePath = sr.ReadLine()) != null)
                        {
                            String[] getServicePort = filePath.Split(new Char[] { '=' });
                            if (getServicePort[0].Trim() == "Zeus.JobPort")
                            {
                                Port = getServicePort[1];
                                break;
                            }
                        }
                        sr.Close();
                    }
                }
                catch (Exception e2)
                {
                }
            }

            return Port;
        }
        /// <summary>
        /// 获取Media端口
        /// </summary>
        public static String MediaServiceLoad()
        {
            // Same pattern as JobServiceLoad, for Zeus.MediaPort. The key must match exactly after
            // trimming, including case, and "" means the file or key is missing or both attempts
            // failed.
            String Port = "";
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"ZeusMedia\etc\zeus-media.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"ZeusMedia\etc\zeus-media.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "Zeus.MediaPort")
                        {
                            Port = getServicePort[1];
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    String path = GetParameter.path;
                    String filePath = "";
                    if (File.Exists(path + @"ZeusMedia\etc\zeus-media.properties"))
                    {
                        StreamReader sr = File.OpenText(path + @"ZeusMedia\etc\zeus-media.properties");
                        while ((filePath = sr.ReadLine()) != null)
                        {
                            String[] getServicePort = filePath.Split(new Char[] { '=' });
                            if (getServicePort[0].Trim() == "Zeus.MediaPort")
                            {
                                Port = getServicePort[1];
                                break;
                            }
                        }
                        sr.Close();
                    }
                }
                catch (Exception e2)
                {
                }
            }

            return Port;
        }
        /// <summary>
        /// 获取Search端口
        /// </summary>
        public static String SearchServiceLoad()
        {
            // Same pattern as JobServiceLoad, for Zeus.SearchPort in the search properties file.
            String Port = "";
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"ZeusSearch\etc\zeus-search.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"ZeusSearch\etc\zeus-search.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "Zeus.SearchPort")
                        {
                            Port = getServicePort[1];
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    String path = GetParameter.path;
                    String filePath = "";
                    if (File.Exists(path + @"ZeusSearch\etc\zeus-search.properties"))
                    {
                        StreamReader sr = File.OpenText(path + @"ZeusSearch\etc\zeus-search.properties");
                        while ((filePath = sr.ReadLine()) != null)
                        {
                            String[] getServicePort = filePath.Split(new Char[] { '=' });
                            if (getServicePort[0].Trim() == "Zeus.SearchPort")
                            {
                                Port = getServicePort[1];
                                break;
                            }
                        }
                        sr.Close();
                    }
                }
                catch (Exception e2)
                {
                }
            }

            return Port;
        }
        /// <summary>
        /// 获取Audit端口
        /// </summary>
        public static String AuditServiceLoad()
        {
            // Same pattern as JobServiceLoad, for Zeus.AuditPort in the audit properties file.
            String Port = "";
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"ZeusAudit\etc\zeus-audit.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"ZeusAudit\etc\zeus-audit.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "Zeus.AuditPort")
                        {
                            Port = getServicePort[1];
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    String path = GetParameter.path;
                    String filePath = "";
                    if (File.Exists(path + @"ZeusAudit\etc\zeus-audit.properties"))
                    {
                        StreamReader sr = File.OpenText(path + @"ZeusAudit\etc\zeus-audit.properties");
                        while ((filePath = sr.ReadLine()) != null)
                        {
                            String[] getServicePort = filePath.Split(new Char[] { '=' });
                            if (getServicePort[0].Trim() == "Zeus.AuditPort")
                            {
                                Port = getServicePort[1];
                                break;
                            }
                        }
                        sr.Close();
                    }
                }
                catch (Exception e2)
                {
                }
            }

            return Port;
        }
        /// <summary>
        /// 获取Report端口
        /// </summary>
        public static String ReportServiceLoad()
        {
            // Same pattern as JobServiceLoad, for Zeus.ReportPort in the report properties file.
            String Port = "";
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"ZeusReport\etc\zeus-report.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"ZeusReport\etc\zeus-report.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "Zeus.ReportPort")
                        {
                            Port = getServicePort[1];
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    String path = GetParameter.path;
                    String filePath = "";
                    if (File.Exists(path + @"ZeusReport\etc\zeus-report.properties"))
                    {
                        StreamReader sr = File.OpenText(path + @"ZeusReport\etc\zeus-report.properties");
                        while ((filePath = sr.ReadLine()) != null)
                        {
                            String[] getServicePort = filePath.Split(new Char[] { '=' });
                            if (getServicePort[0].Trim() == "Zeus.ReportPort")
                            {
                                Port = getServicePort[1];
                                break;
                            }
                        }
                        sr.Close();
                    }
                }
                catch (Exception e2)
                {
                }
            }

            return Port;
        }
        /// <summary>
        /// 获取Reportdb端口
        /// </summary>
        public static String ReportServiceDBLoad()
        {
            // Same pattern as JobServiceLoad, but the key is just "port". Any line in this file
            // whose trimmed left side is exactly port matches, and the first such line wins.
            String Port = "";
            try
            {
                String path = GetParameter.path;
                String filePath = "";
                if (File.Exists(path + @"ZeusReportDB\etc\zeus-reportDB.properties"))
                {
                    StreamReader sr = File.OpenText(path + @"ZeusReportDB\etc\zeus-reportDB.properties");
                    while ((filePath = sr.ReadLine()) != null)
                    {
                        String[] getServicePort = filePath.Split(new Char[] { '=' });
                        if (getServicePort[0].Trim() == "port")
                        {
                            Port = getServicePort[1];
                            break;
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception e1)
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    String path = GetParameter.path;
                    String filePath = "";
                    if (File.Exists(path + @"ZeusReportDB\etc\zeus-reportDB.properties"))
                    {
                        StreamReader sr = File.OpenText(path + @"ZeusReportDB\etc\zeus-reportDB.properties");
                        while ((filePath = sr.ReadLine()) != null)
                        {
                            String[] getServicePort = filePath.Split(new Char[] { '=' });
                            if (getServicePort[0].Trim() == "port")
                            {
                                Port = getServicePort[1];
                                break;
                            }
                        }
                        sr.Close();
                    }
                }
                catch (Exception e2)
                {
                }
            }

            return Port;
        }

        /// <summary>
        /// 保存并覆盖config.xml
        /// </summary>
        public static void SaveServiceXML(Boolean httpIsNo)
        {
            // Loads config.xml from GetParameter.installpath(), not from the GetParameter.path
            // used by the readers above. A missing file or malformed XML throws out of this method
            // uncaught.
            XmlDocument doc = new XmlDocument();
            doc.Load(GetParameter.installpath() + @"WasCE\var\config\config.xml");
            XmlElement root = doc.DocumentElement;

            // Every tomcat6 module and every TomcatWebSSLConnector inside it is visited, while
            // TomcatWebConnector is left as it is. XmlHttps reads load="false" on this connector
            // as false. Passing false here therefore disables the connector in the written file,
            // and passing true enables it.
            foreach (XmlNode xn in root.GetElementsByTagName("module"))
            {
                if (xn.Attributes["name"].Value == "org.apache.geronimo.configs/tomcat6/2.1.3/car")
                {
                    XmlNodeList NL = xn.ChildNodes;
                    foreach (XmlNode xn1 in NL)
                    {
                        if (xn1.Attributes["name"].Value == "TomcatWebSSLConnector")
                        {
                            if (httpIsNo)
                            {
                                // With no load attribute, Attributes["load"] is null and the
                                // assignment throws NullReferenceException. The catch then creates
                                // and appends the attribute, so the value is set either way.
                                try
                                {
                                    xn1.Attributes["load"].Value = "true";
                                }
                                catch (Exception e1)
                                {
                                    XmlAttribute xa = doc.CreateAttribute("load");
                                    xn1.Attributes.Append(xa);
                                    xn1.Attributes["load"].Value = "true";
                                }
                            }

                            if (!httpIsNo)
                            {
                                try
                                {
                                    xn1.Attributes["load"].Value = "false";
                                }
                                catch (Exception e1)
                                {
                                    XmlAttribute xa = doc.CreateAttribute("load");
                                    xn1.Attributes.Append(xa);
                                    xn1.Attributes["load"].Value = "false";
                                }
                            }

                        }

                    }
                }

            }
            // Load drops insignificant whitespace, so the file is rewritten without its original
            // indentation. The file is written as UTF-8 without a byte order mark.
            StreamWriter sw = new StreamWriter(GetParameter.installpath() + @"WasCE\var\config\config.xml", false, new System.Text.UTF8Encoding(false));
            // Replaces the old content, since append is false. WriteLine adds a line break after
            // the document.
            sw.WriteLine(doc.OuterXml);
            sw.Close();
        }

        /// <summary>
        /// 保存ServerWeb
        /// </summary>
        public static bool SaveServiceMessage(String filePath, Hashtable ht)
        {
            #region
            // filePath is appended directly to GetParameter.path, in the same form as the readers'
            // relative paths, such as ZeusJob\etc\zeus-job.properties. If the file does not exist,
            // nothing is read or written.
            String path = GetParameter.path;
            String fileMessage = ""; //获取文件内容
            if (File.Exists(path + filePath))
            {
                StreamReader sr = File.OpenText(path + filePath);
                ArrayList arraylist = new ArrayList();
                Boolean isChanged = false;//对于没有修改的值不用重新保存
                try
                {
                    while ((fileMessage = sr.ReadLine()) != null)
                    {
                        // Empty lines and lines without '=' are copied unchanged, so they keep
                        // their place in the rewritten file.
                        if (fileMessage.Length == 0)
                        {
                            arraylist.Add(fileMessage);
                            continue;
                        }

                        String[] values = fileMessage.Split(new Char[] { '=' });
                        if (values.Length == 1)
                            arraylist.Add(fileMessage);
                        else
                        {
                            // Each Hashtable key is compared, as a case-sensitive string, with the
                            // trimmed text before the first '='. On a match the line is rebuilt
                            // from the untrimmed key part plus the new value, dropping anything
                            // after a second '='. For example, "Zeus.JobPort = 8080" with the
                            // entry Zeus.JobPort to 9090 becomes "Zeus.JobPort =9090". Keys that
                            // appear in no line are not added.
                            foreach (DictionaryEntry resultValue in ht)
                            {
                                if (values[0].Trim() == resultValue.Key.ToString())
                                {
                                    values[1] = resultValue.Value.ToString();
                                    fileMessage = values[0] + "=" + values[1];
                                    arraylist.Add(fileMessage);
                                    isChanged = true;
                                    break;
                                }
                            }
                            // isChanged is reset after each matched line, so the next line starts
                            // unmatched. Unmatched lines are copied as read.
                            if (!isChanged)
                                arraylist.Add(fileMessage);
                            else
                                isChanged = false;
                        }
                    }
                    // The reader must be closed first. File.OpenText shares the file for reading
                    // only, so opening it for writing while it is still open would throw an
                    // IOException.
                    sr.Close();

                    //重写文件

                    StreamWriter sw = new StreamWriter(path + filePath, false);
                    // The writer has already truncated the file. It writes every kept line using
                    // UTF-8 without a byte order mark and the system newline.
                    try
                    {
                        for (int i = 0; i < arraylist.Count; i++)
                            sw.WriteLine(arraylist[i].ToString());

                        sw.Close();
                    }
                    catch (System.Exception e2)
                    {
                        sw.Close();
                        // A write failure closes the writer, shows the message in an ErrorForm
                        // dialog, logs it with the L063 text from ServerInstallation.log and
                        // returns false.
                        ErrorForm ef = new ErrorForm();
                        ef.ErrorForm_LB_ErrorMessage.Text = e2.Message.ToString();
                        ef.ShowDialog();
                        ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L063", ServerInstallation.culture), e2);
                        return false;
                    }
                }
                catch (System.Exception e1)
                {
                    sr.Close();
                    // Read failures, including a failure to open the file for writing, are
                    // reported the same way after the reader is closed.
                    ErrorForm ef = new ErrorForm();
                    ef.ErrorForm_LB_ErrorMessage.Text = e1.Message.ToString();
                    ef.ShowDialog();
                    ServerInstallation.mylog.Error(ServerInstallation.log.GetString("L063", ServerInstallation.culture), e1);
                    return false;
                }
            }
            // Also returned when the file does not exist, in which case nothing was written.
            return true;
            #endregion
        }
    }
}
