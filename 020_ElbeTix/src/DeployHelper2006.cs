/*
 * Publishes RDL report files to a SharePoint-integrated Reporting Services server through the
 * ReportingService2006 SOAP proxy, and points their data sources at a chosen report database. The
 * constructors set the proxy's credentials and, when given a non-blank URL, its endpoint; the
 * manager constructors also store a database login and type for later use. Test creates the
 * NorreZoReportCenter folder and publishes TEST.rdl. PublishReports uploads every RDL under a
 * directory and then rewrites each uploaded report's embedded data source definitions through
 * GetItemDataSources and SetItemDataSources. Each upload passes through PublishReportToSharePoint,
 * which replaces placeholder text in the file before calling CreateReport. Progress and errors are
 * written to an event log rather than thrown, except for failures inside mPublishReport.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Web.Services.Protocols;
using AveReportTemplateDeployment.ReportingServiceShrePointIntegrated;

namespace ElbeTix {
    public class DeployHelper2006 {
        /// <summary>
        /// One proxy serves the helper's whole lifetime. Its Url stays at the proxy's built-in
        /// localhost address unless a constructor overrides it, and CreateRdlFileFolder may switch
        /// its Credentials.
        /// </summary>
        private readonly AveReportTemplateDeployment.ReportingServiceShrePointIntegrated.ReportingService2006 m_Rs = new AveReportTemplateDeployment.ReportingServiceShrePointIntegrated.ReportingService2006();
        #region for user define webservice url (ws-manager can use specifice url to connect webservice,neither using localhost
        private readonly System.Net.ICredentials m_DefaultCredentials = System.Net.CredentialCache.DefaultCredentials;
        /// <summary>
        /// Stays null unless a credential-taking constructor ran; CreateRdlFileFolder uses that to
        /// decide whether to try these credentials before the default ones.
        /// </summary>
        private readonly System.Net.ICredentials m_NonDefaultCredentials;
        /// <summary>
        /// Entries go to the "RalmeNo" log on the local machine (".") under the source
        /// "ManagerInstall".
        /// </summary>
        private EventLog m_Logger = new EventLog("RalmeNo", ".", "ManagerInstall");
        #endregion

        /// <summary>
        /// default constructor
        /// </summary>
        public DeployHelper2006() {
            m_Rs.Credentials = m_DefaultCredentials;
        }

        /// <summary>
        /// only for manager,(3 tiers constrcutor)
        /// </summary>
        /// <param name="reportingService2006WebServiceUrl"></param>
        public DeployHelper2006(string reportingService2006WebServiceUrl) {
            m_Rs.Credentials = m_DefaultCredentials;
            // The URL must not be null, since Trim is called on it. A blank or whitespace URL
            // keeps the default Url and is only logged; otherwise the untrimmed string is
            // assigned.
            if (!string.IsNullOrEmpty(reportingService2006WebServiceUrl.Trim())) {
                m_Rs.Url = reportingService2006WebServiceUrl;
                m_Logger.WriteEntry(string.Format("Using webService url [{0}] to connect to the webService", reportingService2006WebServiceUrl), EventLogEntryType.Information);
            } else {
                m_Logger.WriteEntry("Using empty webservice url address to connect to the server");
            }
        }

        /// <summary>
        /// only user credentail information
        /// </summary>
        /// <param name="credentail"></param>
        public DeployHelper2006(ICredentials credentail) {
            // Credentials are stored both on the proxy and in m_NonDefaultCredentials, so
            // CreateRdlFileFolder tries them before the process's default credentials. The Url is
            // left at its default.
            m_NonDefaultCredentials = credentail;
            m_Rs.Credentials = credentail;
        }

        #region constructors for manager only
        /// <summary>
        /// Constrcutor for manager class.Using credentail(maybe user specified,maybe default) and
        /// webService url to connect the weblService to control the remote reportDb webservice url.
        /// </summary>
        /// <param name="credentail"></param>
        /// <param name="reportService2006WebServiceUrl"></param>
        public DeployHelper2006(ICredentials credentail, string reportService2006WebServiceUrl, string dbUserName, string dbPassword, int type) {
            m_NonDefaultCredentials = credentail;
            m_Rs.Credentials = credentail;
            // Only the user name is trimmed. mPublishReport later writes this login into stored
            // data source credentials when the report database is on another computer, and mType
            // decides how that login is flagged.
            m_dbUserName = dbUserName.Trim();
            m_dbPassword = dbPassword;
            mType = type;
            if (!string.IsNullOrEmpty(reportService2006WebServiceUrl.Trim())) {
                m_Rs.Url = reportService2006WebServiceUrl;
                m_Logger.WriteEntry(string.Format("Using webService url [{0}] to connect to the webService", reportService2006WebServiceUrl), EventLogEntryType.Information);
            } else {
                m_Logger.WriteEntry("Using empty webservice url address to connect to the server");
            } 
        }

        /// <summary>
        /// 5 tiers Constructor
        /// </summary>
        /// <param name="username"></param>
        /// <param name="passWord"></param>
        /// <param name="domain"></param>
        /// <param name="reportingService2006WebServiceUrl"></param>
        public DeployHelper2006(string username, string passWord, string domain, string reportingService2006WebServiceUrl,string dbUserName, string dbPassword, int type) : this(new System.Net.NetworkCredential(username.Trim(), passWord, domain.Trim()), reportingService2006WebServiceUrl,dbUserName,dbPassword, type) { }
        #endregion

        /// <summary>
        /// Login written into report data sources by mPublishReport in the remote-database case; it
        /// stays empty unless a manager constructor set it.
        /// </summary>
        public string m_dbUserName = string.Empty;
        public string m_dbPassword = string.Empty;
        /// <summary>
        /// In mPublishReport, 0 flags the stored login as Windows credentials, and any other value
        /// flags it as a database login.
        /// </summary>
        public int mType;

        #region 用于部署 Test report
        /// <summary>
        /// 部署Test report用的方法
        /// </summary>
        /// <param name="reportDbServerName">用户指定的reportDB server name</param>
        /// <param name="reportDbName">用户指定的reportDB的名字</param>
        /// <param name="fileFullPath">rdl文件路径</param>
        /// <param name="destinationParentPath">/SharePoint/NorreZoReportCenter中/ReportFolder目录</param>
        /// <returns></returns>
        public bool Test(string reportDbServerName, string reportDbName, string fileFullPath, string destinationParentPath) {
            // bool is used to indicate whether the test report is successful or not,so we can go on
            bool testStatus = false;

            #region 传递来的参数不会是空的,因为自动赋值了.详情请查看ServerInstallation类
            // Drops one trailing slash so the folder path joins as
            // "/Sites/Reports/NorreZoReportCenter" rather than with a double slash; for example,
            // "/Sites/Reports/" becomes "/Sites/Reports".
            if (destinationParentPath.EndsWith(@"/")) {
                destinationParentPath = destinationParentPath.Substring(0, destinationParentPath.Length - 1);
            }
            #endregion

            #region 先创建/SharePoint/ReportFolder目录
            // The folder status is not checked. If the folder is still missing, the CreateReport
            // call below fails and Test returns false.
            this.CreateRdlFileFolder(destinationParentPath);
            destinationParentPath = destinationParentPath + "/" + DeployConst.PARENT_PATH;
            #endregion

            #region publish test report
            // fileFullPath is a directory here: TEST.rdl is combined onto it, and the report is
            // published under that same name, replacing any existing one. Test's result is exactly
            // PublishReportToSharePoint's result.
            testStatus = this.PublishReportToSharePoint(reportDbServerName, reportDbName, System.IO.Path.Combine(fileFullPath, DeployConst.TEST_RDL_FILE_NAME), DeployConst.TEST_RDL_FILE_NAME, destinationParentPath);
            #endregion

            return testStatus;
        }
        #endregion

        #region 用于部署其他Report的方法
        /// <summary>
        /// 部署Report用的方法,主要区分与PulishTestReport的是dataSource必须重定向到reportDbServerName和reportDbName
        /// </summary>
        /// <param name="reportDbServerName">用户指定的reportDB server name</param>
        /// <param name="reportDbName">用户指定的reportDB的名字</param>
        /// <param name="rdlFileDirectory">rdl文件路径，相对于driver letter开始计算的绝对路径</param>
        /// <param name="destinationParentPath">/SharePoint/NorreZoReportCenter中/ReportFolder目录</param>
        public void PublishReports(string reportDbServerName, string reportDbName, string rdlFileDirectory, string destinationParentPath) {

            #region 传递来的参数不会是空的,因为自动赋值了.详情请查看ServerInstallation类
            // Same single trailing-slash trim as in Test.
            if (destinationParentPath.EndsWith(@"/")) {
                destinationParentPath = destinationParentPath.Substring(0, destinationParentPath.Length - 1);
            }
            #endregion

            #region publish and mslink
            // PulishReport uploads every .rdl file, and mPublishReport then rewrites their data
            // sources. The order matters because mPublishReport edits only reports already in the
            // folder. Neither call creates the NorreZoReportCenter folder, so it must already
            // exist, for example from an earlier Test.
            this.PulishReport(reportDbServerName, reportDbName, rdlFileDirectory, destinationParentPath);
            this.mPublishReport(destinationParentPath, reportDbServerName, reportDbName);
            #endregion
        }

        /// <summary>
        /// 部署Report用的方法,主要区分与PulishTestReport的是dataSource必须重定向到reportDbServerName和reportDbName
        /// </summary>
        /// <param name="reportDbServerName">用户指定的reportDB server name</param>
        /// <param name="reportDbName">用户指定的reportDB的名字</param>
        /// <param name="rdlFileDirectory">rdl文件路径，相对于driver letter开始计算的绝对路径</param>
        /// <param name="destinationParentPath">/SharePoint/NorreZoReportCenter中/ReportFolder目录</param>
        public void PulishReport(string reportDbServerName, string reportDbName, string rdlFileDirectory, string destinationParentPath) {
            #region 先得到rdl目录名,为了兼容 1.0.0.0 和 2.0.0.1
            // Appends the fixed folder name, so destinationParentPath must already lack a trailing
            // slash, as PublishReports ensures.
            destinationParentPath = destinationParentPath + "/" + DeployConst.PARENT_PATH;
            #endregion

            #region publish other reports
            System.IO.DirectoryInfo rdlDirContainer = new DirectoryInfo(rdlFileDirectory);
            // The search includes subdirectories, but every report is published flat into the one
            // folder under its file name. Two files with the same name in different subdirectories
            // therefore replace each other in enumeration order. A failed upload is only logged
            // and does not stop the loop.
            foreach (FileInfo rdlFile in rdlDirContainer.GetFiles("*.rdl", SearchOption.AllDirectories)) {
                this.PublishReportToSharePoint(reportDbServerName, reportDbName, rdlFile.FullName, rdlFile.Name, destinationParentPath);
            }
            #endregion
        }
        /// <summary>
        /// 发布Report的Weh Service
        /// </summary>
        /// <param name="parentPath">发布Report的物理路径</param>
        /// <param name="reportDbServerName">用户指定的reportDB server name</param>
        /// <param name="reportDbName">用户指定的reportDB的名字</param>
        public void mPublishReport(string parentPath, string reportDbServerName, string reportDbName) {
            // parentPath is the destination without the folder name; the folder is appended on the
            // next line.
            m_Logger.WriteEntry("SameComputer is selected : " + ServerInstallation.SameComputer, EventLogEntryType.Information);
            // ListChildren gives the folder's items; only items of type Report are edited. Each
            // report's whole data source array is sent back, including entries left unchanged.
            CatalogItem[] folderItems = m_Rs.ListChildren(parentPath + "/" + DeployConst.PARENT_PATH);

            foreach (CatalogItem catalogItem in folderItems) {
                if (catalogItem.Type == ItemTypeEnum.Report) {
                    #region Editing ReportDefinitions
                    DataSource[] dataSources = m_Rs.GetItemDataSources(catalogItem.Path);
                    foreach (DataSource ds in dataSources) {
                        // Shared data source references are left as they are; only embedded
                        // definitions are rewritten.
                        if (ds.Item is DataSourceDefinition) {
                            DataSourceDefinition dataSourceDefinition = ds.Item as DataSourceDefinition;

                            // When the report database is on another computer (SameComputer
                            // false), the data source stores the constructor's database login.
                            // Otherwise it uses integrated security, with no stored user name or
                            // password.
                            if (!ServerInstallation.SameComputer) {
                                dataSourceDefinition.CredentialRetrieval = CredentialRetrievalEnum.Store;
                                dataSourceDefinition.UseOriginalConnectString = false;
                                // For example, server "db01" and database "ReportDb" give "Data
                                // Source=db01;Initial Catalog=ReportDb"; no credentials are placed
                                // in the string itself.
                                dataSourceDefinition.ConnectString = "Data Source=" + reportDbServerName + ";Initial Catalog=" + reportDbName;
                                dataSourceDefinition.Enabled = true;
                                // EnabledSpecified must be true, or XmlSerializer leaves Enabled
                                // out of the request.
                                dataSourceDefinition.EnabledSpecified = true;
                                dataSourceDefinition.Extension = "SQL";
                                dataSourceDefinition.UserName = m_dbUserName;
                                dataSourceDefinition.Password = m_dbPassword;
                                dataSourceDefinition.ImpersonateUser = false;
                                dataSourceDefinition.Prompt = null;
                                if (mType == 0) {
                                    dataSourceDefinition.WindowsCredentials = true;
                                }
                                else {
                                    dataSourceDefinition.WindowsCredentials = false;
                                }
                            }
                            else {
                                dataSourceDefinition.CredentialRetrieval = CredentialRetrievalEnum.Integrated;
                                dataSourceDefinition.UseOriginalConnectString = false;
                                dataSourceDefinition.ConnectString = "Data Source=" + reportDbServerName + ";Initial Catalog=" + reportDbName;
                                dataSourceDefinition.Enabled = true;
                                dataSourceDefinition.EnabledSpecified = true;
                                dataSourceDefinition.Extension = "SQL";
                                dataSourceDefinition.UserName = null;
                                dataSourceDefinition.Password = null;
                                dataSourceDefinition.ImpersonateUser = false;
                                // Setting ImpersonateUserSpecified makes the serializer send
                                // ImpersonateUser=false; without it, the element is omitted.
                                dataSourceDefinition.ImpersonateUserSpecified = true;
                                dataSourceDefinition.Prompt = null;
                                dataSourceDefinition.WindowsCredentials = false;
                            }   
                            ds.Item = dataSourceDefinition;

                        }
                    }
                    // Edits take effect only when the array is written back here. Nothing in this
                    // method catches exceptions, so a server error stops the remaining reports and
                    // reaches the caller of PublishReports.
                    m_Rs.SetItemDataSources(catalogItem.Path, dataSources);
                    #endregion
                }
            }
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 在指定SharePoint目录中创建/NorreZoReportCenter的方法
        /// </summary>
        /// <param name="destinationSharepointPath">在这个SharePoint目录中创建</param>
        /// <returns></returns>
        private bool CreateRdlFileFolder(string destinationSharepointPath) {
            bool createFolderStatus = false;

            // Returns true if the folder was created or already exists. With explicit credentials,
            // it tries those first and, on any error whose text lacks "already exists", retries
            // with the default credentials. The proxy keeps whichever credentials were set last,
            // and later publish calls also use them.
            if (m_NonDefaultCredentials != null) {
                #region 先使用用户指定的credentails尝试创建一次
                try
                {
                    m_Rs.Credentials = m_NonDefaultCredentials;
                    m_Rs.CreateFolder(DeployConst.PARENT_PATH, destinationSharepointPath);
                    createFolderStatus = true;
                }
                catch (Exception ex)
                {
                    m_Logger.WriteEntry(string.Format("using special username and password create folder error,Reason:[{0}]", ex.ToString()));
                    // An existing folder is detected only by a substring match on the exception's
                    // full text.
                    if (ex.ToString().Contains("already exists"))
                    {
                        createFolderStatus = true;
                        return createFolderStatus;
                    }
                    #endregion

                    #region 不行的话,尝试使用默认的credentails读取创建一次
                    try
                    {
                        m_Rs.Credentials = m_DefaultCredentials;
                        m_Rs.CreateFolder(DeployConst.PARENT_PATH, destinationSharepointPath);
                        createFolderStatus = true;
                    }
                    catch (Exception ex2)
                    {
                        m_Logger.WriteEntry(string.Format("Use defalut username and password create folder error,Reason [{0}]", ex2.ToString()));
                    }
                }
                #endregion
            }
            else {
                #region 先使用默认的credentails读取创建一次
                try {
                    m_Rs.Credentials = m_DefaultCredentials;
                    m_Rs.CreateFolder(DeployConst.PARENT_PATH, destinationSharepointPath);
                    createFolderStatus = true;
                }
                catch (Exception ex) {
                    m_Logger.WriteEntry(string.Format("Use defalut username and password create folder error,Reason [{0}]", ex.ToString()));
                    if (ex.ToString().Contains("already exists")) {
                        createFolderStatus = true;
                    }
                }
                #endregion
            }

            return createFolderStatus;
        }

        /// <summary>
        /// 重新设置rdl文件中的dataSource
        /// </summary>
        /// <param name="reportDbServerName">用户传递的reportDB server name</param>
        /// <param name="reportDbName">用户传递的reportDB name</param>
        /// <param name="fileFullPath">rdl文件路径，相对于driver letter开始计算的绝对路径</param>
        /// <returns>返回替换后的rdl文件内容</returns>
        private byte[] ResetRdlFileDataSource(string reportDbServerName, string reportDbName, string fileFullPath) {
            byte[] fileContentByte = null;

            // Returns null when the file is missing or reading fails, and the caller treats null
            // as nothing to publish. Replacement is plain text: every "(local)" becomes the server
            // name, then every "NorreZo_Report_WarehouseDB" becomes the database name. For
            // example, "Data Source=(local);Initial Catalog=NorreZo_Report_WarehouseDB" becomes
            // "Data Source=db01;Initial Catalog=ReportDb".
            if (File.Exists(fileFullPath)) {
                try {
                    m_Logger.WriteEntry(string.Format("Using database server [{0}] and database name [{1}] to reset file [{2}] datasource", reportDbServerName, reportDbName, fileFullPath), EventLogEntryType.Information);
                    string fileContent = File.ReadAllText(fileFullPath).Replace(DeployConst.NORREZO_REPORT_DATASOURCE_LOCAL_STRING, reportDbServerName).Replace(DeployConst.NORREZO_REPORT_WAREHOUSE_DB, reportDbName);
                    // ReadAllText detects the source encoding from a byte order mark, and the text
                    // is re-encoded as UTF-8 without one.
                    fileContentByte = Encoding.UTF8.GetBytes(fileContent);
                    m_Logger.WriteEntry("Replaced datasource rdl file content is [" + fileContent + "]", EventLogEntryType.Information);
                }
                catch (Exception ex) {
                    m_Logger.WriteEntry("Redirect rdl file:" + fileFullPath + " datasource error,reason:" + ex.ToString(), EventLogEntryType.Error);
                }
            }

            return fileContentByte;
        }

        /// <summary>
        /// commen method for puting rdlfile into sharepoint
        /// </summary>
        /// <param name="reportDbServerName"></param>
        /// <param name="reportDbName"></param>
        /// <param name="fileFullPath"></param>
        /// <param name="rdlFileName"></param>
        /// <returns></returns>
        private bool PublishReportToSharePoint(string reportDbServerName, string reportDbName, string fileFullPath, string rdlFileName, string sharepointReportPath) {
            bool testStatus = false;
            // newFileFullPath holds the rewritten RDL bytes. Null means the file was missing or
            // unreadable, and the method then returns false without calling the server.
            byte[] newFileFullPath = this.ResetRdlFileDataSource(reportDbServerName, reportDbName, fileFullPath);
            if (newFileFullPath != null) {
                try {
                    Warning[] warnings = null;
                    // Overwrite is true, so an existing report of the same name is replaced, and
                    // no properties are sent. Success requires the server to return no warnings
                    // array at all, so an upload that succeeds with warnings still returns false.
                    m_Rs.CreateReport(rdlFileName, sharepointReportPath, true, newFileFullPath, null, out warnings);
                    if (warnings == null) {
                        testStatus = true;
                    }
                }
                catch (Exception ex) {
                    m_Logger.WriteEntry(string.Format("When publishing rdl file [{0}] to sharepoint path [{1}] error,Reason :[{2}]", rdlFileName, sharepointReportPath, ex.ToString()));
                }
            }

            return testStatus;
        }
        #endregion

        private class DeployConst {
            /// <summary>
            /// Returns an empty string when serverName is blank or databaseName is null or empty;
            /// serverName must not be null, since it is trimmed. For example, ("db01", "ReportDb")
            /// gives "data source=db01;initial catalog=ReportDb".
            /// </summary>
            internal static string GetSqlServerDataSourceString(string serverName, string databaseName) {
                string resultString = string.Empty;
                if (!string.IsNullOrEmpty(serverName.Trim()) && !string.IsNullOrEmpty(databaseName)) {
                    resultString = string.Format("data source={0};initial catalog={1}", serverName, databaseName);
                }
                return resultString;
            }

            internal static readonly string TEST = "TEST";
            internal static readonly string TEST_RDL_FILE_NAME = "TEST.rdl";
            /// <summary>
            /// Folder created under the destination path; every report is published into it.
            /// </summary>
            internal static readonly string PARENT_PATH = "NorreZoReportCenter";
            /// <summary>
            /// Placeholder texts that ResetRdlFileDataSource replaces in each RDL file before
            /// upload.
            /// </summary>
            internal static readonly string NORREZO_REPORT_WAREHOUSE_DB = "NorreZo_Report_WarehouseDB";

            internal static readonly string NORREZO_REPORT_DATASOURCE_LOCAL_STRING = "(local)";
            internal static readonly string DATA_SOURCE_LOCAL_STRING = "Data Source=(local);Initial Catalog=NorreZo_Report_WarehouseDB";
        }
    }
}
