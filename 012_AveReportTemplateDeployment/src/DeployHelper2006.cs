/*
 * Publishes .rdl reports to a SharePoint-integrated report server through the ReportingService2006
 * proxy. Test first creates the report-center folder under the given library URL, then publishes
 * TEST.rdl. The placeholder server and database in the report text are rewritten in memory only;
 * the files on disk stay unchanged. PublishReports uploads every .rdl found under a directory
 * tree, rewritten the same way. It then resets the data sources of all reports in that folder on
 * the server. CreateRdlFileFolder may switch the proxy's credentials, and every later call runs
 * with whatever it left in place.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using System.Diagnostics;
using AveReportTemplateDeployment.ReportingServiceShrePointIntegrated;

namespace AveReportTemplateDeployment
{
    public  class DeployHelper2006
    {
        /// <summary>
        /// Null unless a credentials constructor set it. When it is null, CreateRdlFileFolder tries
        /// only the process identity.
        /// </summary>
        private readonly ICredentials m_NonDefaultCredentials;
        private readonly ICredentials m_DefaultCredentials = CredentialCache.DefaultCredentials;
        /// <summary>
        /// These mean the same as in DeployHelper: both non-empty selects stored credentials in
        /// mPublishReport, and mType 0 marks them as Windows credentials.
        /// </summary>
        public string m_dbUserName = string.Empty;
        public string m_dbPassword = string.Empty;
        public int mType = 0;
        private ReportingService2006 m_Rs = new ReportingService2006();

        /// <summary>
        /// Entries go to the "ManagerConfigTool" event source, not the source that DeployHelper and
        /// ManagerTool use.
        /// </summary>
        private EventLog m_Logger = new EventLog("RalmeNo", ".", "ManagerConfigTool");

        #region constructor region

        public DeployHelper2006()
        {
            m_Rs.Credentials = m_DefaultCredentials;
        }

        /// <summary>
        /// Trim on a null URL throws. A blank URL leaves the proxy's default Url in place and only
        /// logs that.
        /// </summary>
        public DeployHelper2006(string reportingService2006WebServiceUrl)
        {
            m_Rs.Credentials = m_DefaultCredentials;
            if (!string.IsNullOrEmpty(reportingService2006WebServiceUrl.Trim()))
            {
                m_Rs.Url = reportingService2006WebServiceUrl;
                m_Logger.WriteEntry(string.Format("Using webService url [{0}] to connect to the webService",
                    reportingService2006WebServiceUrl), EventLogEntryType.Information);
            }
            else
            {
                m_Logger.WriteEntry("Using empty webservice url address to connect to the server");
            }
        }

        public DeployHelper2006(ICredentials credentail)
        {
            m_NonDefaultCredentials = credentail;
            m_Rs.Credentials = credentail;
        }

        public DeployHelper2006(ICredentials credentail, string reportService2006WebServiceUrl,string dbUserName,string dbPassword,int type)
        {
            m_NonDefaultCredentials = credentail;
            m_Rs.Credentials = credentail;
            m_dbUserName=dbUserName.Trim();
            m_dbPassword = dbPassword;
            mType=type;
            if (!string.IsNullOrEmpty(reportService2006WebServiceUrl.Trim()))
            {
                m_Rs.Url = reportService2006WebServiceUrl;
                m_Logger.WriteEntry(string.Format("Using webService url [{0}] to connect to the webService",
                    reportService2006WebServiceUrl), EventLogEntryType.Information);
            }
            else
            {
                m_Logger.WriteEntry("Using empty webservice url address to connect to the server");
            }
        }

        /// <summary>
        /// Trims the user name and domain but not the password. A null user name or domain throws
        /// before the chained constructor runs, and nothing here catches it.
        /// </summary>
        public DeployHelper2006(string username, string passWord, string domain, string reportingService2006WebServiceUrl, string dbUserName, string dbPassword, int type)
            : this(new NetworkCredential(username.Trim(), passWord, domain.Trim()), reportingService2006WebServiceUrl, dbUserName, dbPassword, type) 
        { }
        #endregion constructor region

        #region methods region



        /// <summary>
        /// The folder step's result is ignored, so a folder that already exists does not fail the
        /// test; the result comes only from publishing. fileFullPath is a directory here and is
        /// joined with the test file name. The report is stored as "TEST.rdl", with its extension.
        /// </summary>
        public bool Test(string reportDbServerName, string reportDbName,
            string fileFullPath, string destinationParentPath)
        {
            bool blResult = false;


            CreateRdlFileFolder(destinationParentPath);
            destinationParentPath = destinationParentPath + "/NorreZoReportCenter";
            blResult = PublishReportToSharePoint(reportDbServerName, reportDbName, Path.Combine(fileFullPath,DeployConst.TEST_RDL_FILE_NAME), DeployConst.TEST_RDL_FILE_NAME, destinationParentPath);
            return blResult;
        }

        /// <param name="reportDbServerName">Data Source</param>
        /// <param name="reportDbName">Initial Catalog</param>
        public  void PublishReports(string reportDbServerName,string reportDbName,string rdlFileDirectory,string destinationParentPath)
        {
            // Does not create the folder itself; in ManagerTool, Test has already done so. Upload
            // failures are not reported to the caller, but exceptions from the data source pass
            // propagate.
            PulishReport(reportDbServerName, reportDbName, rdlFileDirectory, destinationParentPath);
            mPublishReport(destinationParentPath, reportDbServerName, reportDbName);
        }

        /// <summary>
        /// Searches subfolders too, but publishes every file flat into one folder, so same-named
        /// files in different subfolders leave only the one uploaded last. A missing directory
        /// throws DirectoryNotFoundException to the caller. Failed single uploads are logged inside
        /// PublishReportToSharePoint, and their bool results are dropped.
        /// </summary>
        public void PulishReport(string reportDbServerName, string reportDbName, string rdlFileDirectory, string destinationParentPath)
        {
            destinationParentPath = destinationParentPath + "/NorreZoReportCenter";

            DirectoryInfo d = new DirectoryInfo(rdlFileDirectory);
            FileInfo[] files = d.GetFiles("*.rdl", SearchOption.AllDirectories);
            foreach(FileInfo file in files)
            {
                PublishReportToSharePoint(reportDbServerName, reportDbName, file.FullName, file.Name, destinationParentPath);
            }

        }


        /// <summary>
        /// Rewrites data sources the same way as DeployHelper.mPublishReport, but the folder is
        /// found by appending its name to parentPath. Callers therefore pass the library URL, not
        /// the folder path. Any service exception ends the pass and propagates.
        /// </summary>
        public  void mPublishReport(string parentPath,string reportDbServerName, string reportDbName)
        {
            if (!string.IsNullOrEmpty(m_dbUserName) && !string.IsNullOrEmpty(m_dbPassword))
            {
                m_Logger.WriteEntry("using sql Credentials");
            }

            // This path is joined with "/" here, as it is when publishing. Both must
            // name the same folder for the rewrite to reach the uploaded reports.
            CatalogItem[] allReports = m_Rs.ListChildren(parentPath + "/NorreZoReportCenter");
            foreach (CatalogItem item in allReports)
            {
                if (item.Type == ItemTypeEnum.Report)
                {
                    DataSource[] dataSources = m_Rs.GetItemDataSources(item.Path);
                    foreach (DataSource dataSource in dataSources)
                    {
                        // The cast requires an embedded definition; any other Item type throws
                        // InvalidCastException.
                        DataSourceDefinition dataSourceDefinition = (DataSourceDefinition)dataSource.Item;
                        if (!string.IsNullOrEmpty(m_dbUserName) && !string.IsNullOrEmpty(m_dbPassword))
                        {
                            dataSourceDefinition.CredentialRetrieval = CredentialRetrievalEnum.Store;
                            dataSourceDefinition.UseOriginalConnectString = false;
                            dataSourceDefinition.ConnectString = "Data Source=" + reportDbServerName.ToString() + ";Initial Catalog=" + reportDbName.ToString();
                            dataSourceDefinition.Enabled = true;
                            dataSourceDefinition.EnabledSpecified = true;
                            dataSourceDefinition.Extension = @"SQL";
                            dataSourceDefinition.UserName = m_dbUserName;
                            dataSourceDefinition.Password = m_dbPassword;
                            dataSourceDefinition.ImpersonateUser = false;
                            dataSourceDefinition.Prompt = null;
                            // mType 0 stores the account as a Windows account; any other value
                            // sets WindowsCredentials false.
                            if (mType == 0)
                            {
                                dataSourceDefinition.WindowsCredentials = true;
                            }
                            else
                            {
                                dataSourceDefinition.WindowsCredentials = false;
                            }
                        }
                        else
                        {
                            dataSourceDefinition.CredentialRetrieval = CredentialRetrievalEnum.Integrated;
                            dataSourceDefinition.UseOriginalConnectString = false;
                            dataSourceDefinition.ConnectString = "Data Source=" + reportDbServerName.ToString() + ";Initial Catalog=" + reportDbName.ToString();
                            dataSourceDefinition.Enabled = true;
                            dataSourceDefinition.EnabledSpecified = true;
                            dataSourceDefinition.Extension = @"SQL";
                            dataSourceDefinition.UserName = null;
                            dataSourceDefinition.Password = null;
                            dataSourceDefinition.ImpersonateUser = false;
                            dataSourceDefinition.ImpersonateUserSpecified = true;
                            dataSourceDefinition.Prompt = null;
                            dataSourceDefinition.WindowsCredentials = false;
                        }
                        dataSource.Item = dataSourceDefinition;
                    }
                    m_Rs.SetItemDataSources(item.Path, dataSources);
                }
            }
        }



        /// <summary>
        /// 创建sharepoint报表文件夹
        /// </summary>
        private bool CreateRdlFileFolder(string destinationSharepointPath)
        {
            // Credentials stays set to the identity that created the folder, or to the supplied one
            // if both attempts fail. After a successful fallback, all later calls run as the
            // process identity. A folder that already exists also counts as
            // a failure and triggers the fallback.
            bool result = false;
            //先尝试通过用户名和密码创建RdlFileFolder,如果失败通过缺省的user identity去访问服务器然后去创建
            if (m_NonDefaultCredentials != null)
            {
                try
                {
                    m_Rs.Credentials = m_NonDefaultCredentials;
                    m_Rs.CreateFolder("NorreZoReportCenter", destinationSharepointPath);
                    result = true;
                }
                catch (Exception ex)
                {
                    m_Logger.WriteEntry(string.Format("using special username and password create folder error,Reason:[{0}]", ex.ToString()));
                    try
                    {
                        m_Rs.Credentials = m_DefaultCredentials;
                        m_Rs.CreateFolder("NorreZoReportCenter", destinationSharepointPath);
                        result = true;
                    }
                    catch (Exception exc)
                    {
                        m_Rs.Credentials = m_NonDefaultCredentials;
                        m_Logger.WriteEntry(string.Format("Use defalut username and password create folder error,Reason [{0}]", exc.ToString()));
                    }
                }
            }
            else
            {
                // Without supplied credentials only the process identity is tried, and its failure
                // is only logged.
                try
                {
                    m_Rs.Credentials = m_DefaultCredentials;
                    m_Rs.CreateFolder("NorreZoReportCenter", destinationSharepointPath);
                    result = true;
                }
                catch (Exception ex)
                {
                    m_Logger.WriteEntry(string.Format("Use defalut username and password create folder error,Reason [{0}]", ex.ToString()));
                }
            }

            return result;
        }
        /// <summary>
        /// 重置数据源文件信息
        /// </summary>
        byte[] ResetRdlFileDataSource(string reportDbServerName, string reportDbName, string fileFullPath)
        {
            // Returns null when the file is missing or reading fails, which makes
            // PublishReportToSharePoint skip the upload and return false. The file on disk is left
            // unchanged; only the returned bytes carry the new server and database names.
            byte[] resultArray=null;

            if (File.Exists(fileFullPath))
            {
                try
                {
                    m_Logger.WriteEntry(string.Format("Using database server [{0}] and database name [{1}] to reset file [{2}] datasource",
                        reportDbServerName, reportDbName, fileFullPath), EventLogEntryType.Information);
                    string fileContent = File.ReadAllText(fileFullPath)
                        .Replace(DeployConst.NORREZO_REPORT_DATASOURCE_LOCAL_STRING, reportDbServerName)
                        .Replace(DeployConst.NORREZO_REPORT_WAREHOUSE_DB, reportDbName);

                    // Encoding.UTF8.GetBytes writes no byte-order mark, so the uploaded bytes
                    // begin directly with the report text.
                    resultArray = System.Text.Encoding.UTF8.GetBytes(fileContent);
                    // The whole rewritten report text, connection strings included, goes to the
                    // event log at Information level.
                    m_Logger.WriteEntry(string.Format("Replaced datasource rdl file content is [{0}]", fileContent), EventLogEntryType.Information);
                }
                catch (Exception ex)
                {
                    m_Logger.WriteEntry("Redirect rdl file:" + fileFullPath + " datasource error,reason:" + ex.ToString(), EventLogEntryType.Error);
                }

            }

            return resultArray;
        }

        /// <summary>
        /// Returns true only when the rewrite produced bytes and CreateReport finished with a null
        /// warnings array. A non-null array, even an empty one, gives false without a log entry.
        /// Uploads overwrite an existing report of the same name, for example "Sales.rdl".
        /// </summary>
        bool PublishReportToSharePoint(string reportDbServerName, string reportDbName, string fileFullPath, string rdlFileName, string sharepointReportPath)
        {
            bool blResult = false;
            byte[] tempArray =  ResetRdlFileDataSource(reportDbServerName, reportDbName, fileFullPath);
            if (tempArray!=null)
            {
                try
                {
                    Warning[] warnings = null;
                    m_Rs.CreateReport(rdlFileName, sharepointReportPath,
                        true, tempArray, null, out warnings);
                    if (warnings == null)
                    {
                        blResult = true;
                    }
                }
                catch (Exception ex)
                {
                    m_Logger.WriteEntry(string.Format("When publishing rdl file [{0}] to sharepoint path [{1}] error,Reason :[{2}]", rdlFileName, sharepointReportPath, ex.ToString()));
                }
            }

            return blResult;
        }

        #endregion methods region

        /// <summary>
        /// This nested copy shadows the namespace-level DeployConst inside DeployHelper2006, so a
        /// change to one copy does not affect code that uses the other.
        /// </summary>
        class DeployConst
        {
            internal static readonly string TEST = "TEST";
            internal static readonly string TEST_RDL_FILE_NAME = "TEST.rdl";
            internal static readonly string PARENT_PATH = "NorreZoReportCenter";
            internal static readonly string NORREZO_REPORT_WAREHOUSE_DB = "NorreZo_Report_WarehouseDB";
            internal static readonly string NORREZO_REPORT_DATASOURCE_LOCAL_STRING = "(local)";
            internal static readonly string DATA_SOURCE_LOCAL_STRING = "Data Source=(local);Initial Catalog=NorreZo_Report_WarehouseDB";


            internal static string GetSqlServerDataSourceString(string serverName, string databaseName)
            {
                string result = string.Empty;
                if (!string.IsNullOrEmpty(serverName.Trim()) && !string.IsNullOrEmpty(databaseName))
                {
                    result = string.Format(@"data source={0};initial catalog={1}", serverName, databaseName);
                }
                return result;
            }
        }
    }
}
