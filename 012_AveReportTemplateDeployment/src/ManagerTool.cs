/*
 * Reads deployment settings from an XML string passed as the first command-line argument,
 * decrypting the two password elements with cyvaZa.Decrypt. It logs the settings with the
 * passwords masked. StartWork chooses DeployHelper2006 when reportServerMode is true and
 * DeployHelper otherwise. It runs that helper's Test and publishes all reports only if Test
 * returns true. Settings the constructor fails to read keep their empty or zero defaults, and
 * StartWork still runs with them.
 */
using System;
using LogonUserW;
using AveReportTemplateDeployment;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics;

namespace AveReportTemplateDeployment
{
    public class ManagerTool
    {
        /// <summary>
        /// These defaults stay in place for every setting read after the first failure in the
        /// constructor.
        /// </summary>
        private bool mreportServerMode = false;
        private string mUserName = string.Empty;
        private string mPassWord = string.Empty;
        private string mDomain = string.Empty;
        private string mServiceUrl = string.Empty;
        private string mDocumentLibUrl = string.Empty;
        private string mFileFolders = string.Empty;
        private string mReportHostName = string.Empty;
        private string mReportCenterDBName = string.Empty;
        private string mDbUserName = string.Empty;
        private string mDbPassword = string.Empty;
        /// <summary>
        /// Read only from the XML, and no property exposes it. 0 makes stored database credentials
        /// Windows credentials.
        /// </summary>
        private int mType = 0;
        private EventLog m_Logger = new EventLog("Ralmeno", ".", "AveReportTemplateDeployment");
        /*
         * 5个参数
         * 1.报表服务器模式，是SharePoint集成模式，还是非SharePoint模式
         * 2.SharePoint服务器的URL地址
         * 3.SharePoint服务器的域名称，用户名，密码
         * 4.ReportCenter
         * 5.ReportCenter所用到的数据库，数据源的服务器
         */

        /*
         * SharePoint:<reportServerMode>True</reportServerMode>
         * 非SharePoint:<reportServerMode>False</reportServerMode>
         */
        public ManagerTool()
        {

        }

        /// <summary>
        /// Reads the elements in a fixed order under the root redeployParameters. A missing element
        /// makes SelectSingleNode return null, and InnerText then throws. For example, without
        /// dbUserName, the database user name, database password and auth type keep "", "" and 0.
        /// The error entry still lists the values read before the failure. An empty args array
        /// fails the same way, with every setting left at its default.
        /// </summary>
        public ManagerTool(string[] values)
        {
            string valueInternalLog=string.Empty;
            try
            {
                CyvaZa cyvaZa = new CyvaZa();
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while the XML
                // loads.
                xmlDocument.XmlResolver = null;
                string xmlValues = values[0];
                xmlDocument.LoadXml(xmlValues);
                // Convert.ToBoolean accepts "True" or "false" in any case; "1" throws
                // FormatException and leaves every later setting at its default.
                mreportServerMode = Convert.ToBoolean(xmlDocument.SelectSingleNode("redeployParameters/reportServerMode").InnerText);
                valueInternalLog = valueInternalLog + "[" + mreportServerMode + "]";

                mUserName = xmlDocument.SelectSingleNode("redeployParameters/reportServerAccount").InnerText;
                valueInternalLog = valueInternalLog + "[" + mUserName + "]";

                // The decrypted value is kept for use but is masked in the log line.
                mPassWord = cyvaZa.Decrypt(xmlDocument.SelectSingleNode("redeployParameters/reportServerPassword").InnerText);
                valueInternalLog = valueInternalLog + "[********]";

                mDomain = xmlDocument.SelectSingleNode("redeployParameters/reportServerDomain").InnerText;
                valueInternalLog = valueInternalLog + "[" + mDomain + "]";

                mServiceUrl = xmlDocument.SelectSingleNode("redeployParameters/reportServerURL").InnerText;
                valueInternalLog = valueInternalLog + "[" + mServiceUrl + "]";

                mDocumentLibUrl = xmlDocument.SelectSingleNode("redeployParameters/documentLibraryUrl").InnerText;
                valueInternalLog = valueInternalLog + "[" + mDocumentLibUrl + "]";

                mFileFolders = xmlDocument.SelectSingleNode("redeployParameters/rdlsFolderPath").InnerText;
                valueInternalLog = valueInternalLog + "[" + mFileFolders + "]";

                mReportHostName = xmlDocument.SelectSingleNode("redeployParameters/reportDBServerName").InnerText;
                valueInternalLog = valueInternalLog + "[" + mReportHostName + "]";

                mReportCenterDBName = xmlDocument.SelectSingleNode("redeployParameters/reportDBName").InnerText;
                valueInternalLog = valueInternalLog + "[" + mReportCenterDBName + "]";

                mDbUserName = xmlDocument.SelectSingleNode("redeployParameters/dbUserName").InnerText;
                valueInternalLog = valueInternalLog + "[" + mDbUserName + "]";

                mDbPassword = cyvaZa.Decrypt(xmlDocument.SelectSingleNode("redeployParameters/dbPassword").InnerText);
                valueInternalLog = valueInternalLog + "[********]";

                // Convert.ToInt32 throws on non-numeric text, so only the auth type is lost and
                // the entry still logs all earlier values.
                mType = Convert.ToInt32(xmlDocument.SelectSingleNode("redeployParameters/dbAuthType").InnerText);
                valueInternalLog=valueInternalLog+"["+mType.ToString()+"]";

                m_Logger.WriteEntry("Paramters:" + valueInternalLog, EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                m_Logger.WriteEntry("Paramters:" + valueInternalLog + " reason:" + ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Each helper is built outside the try. An exception while building one, such as Trim on a
        /// null user name set through a property, leaves StartWork uncaught.
        /// </summary>
        public  void StartWork()
        {

            if (reportServerMode)
            {
                DeployHelper2006 deployHelper2006=new DeployHelper2006(UserName,PassWord,Domain,ServiceUrl,mDbUserName,mDbPassword,mType);
                try
                {
                    // The argument order differs between the helpers: DeployHelper2006 takes the
                    // server and database first, while DeployHelper takes the folder first.
                    if (deployHelper2006.Test(ReportHostName, ReportCenterDBName, FileFolders, DocumentLibUrl))
                    {
                        deployHelper2006.PublishReports(ReportHostName, ReportCenterDBName, FileFolders, DocumentLibUrl);

                    }
                    else
                    {
                        m_Logger.WriteEntry("Config Manager Tool error,reason : Test Failed", EventLogEntryType.Error);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.WriteEntry("Config Manager Tool error,reason : " + ex.ToString(), EventLogEntryType.Error);
                }
            }
            else
            {
                DeployHelper deployHelper =
                    new DeployHelper(UserName, PassWord, Domain, ServiceUrl, mDbUserName, mDbPassword, mType);
                try
                {
                    if (deployHelper.Test(FileFolders, ReportHostName, ReportCenterDBName))
                    {
                        deployHelper.PublishReports(FileFolders, ReportHostName, ReportCenterDBName);
                    }
                    else
                    {
                        m_Logger.WriteEntry("Config Manager Tool error,reason : Test Failed", EventLogEntryType.Error);
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.WriteEntry("Config Manager Tool error,reason : " + ex.ToString(), EventLogEntryType.Error);
                }
            }
        }

        public bool reportServerMode
        {
            get { return mreportServerMode; }
            set { mreportServerMode = value; }
        }

        public string UserName
        {
            get { return mUserName; }
            set { mUserName = value; }
        }

        public string PassWord
        {
            get { return mPassWord; }
            set { mPassWord = value; }
        }

        public string Domain
        {
            get { return mDomain; }
            set { mDomain = value; }
        }

        public string ServiceUrl
        {
            get { return mServiceUrl; }
            set { mServiceUrl = value; }
        }

        public string DocumentLibUrl
        {
            get { return mDocumentLibUrl; }
            set { mDocumentLibUrl = value; }
        }

        public string FileFolders
        {
            get { return mFileFolders; }
            set { mFileFolders = value; }
        }

        public string ReportHostName
        {
            get { return mReportHostName; }
            set { mReportHostName = value; }
        }

        public string ReportCenterDBName
        {
            get { return mReportCenterDBName; }
            set { mReportCenterDBName = value; }
        }
    }
}
