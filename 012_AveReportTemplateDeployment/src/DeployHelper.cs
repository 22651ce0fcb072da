/*
 * Publishes .rdl reports to a native-mode report server through the ReportingService2005 proxy,
 * into a fixed folder under the root. The credentials constructors set up the proxy and, by
 * default, create that folder. Test may rewrite TEST.rdl on disk, replacing the placeholder server
 * and database, and then uploads it as "TEST". PublishReports uploads the other top-level .rdl
 * files unchanged. It then rewrites the data source of every report in the folder on the server.
 * Errors are mostly written to the event log instead of thrown, so callers learn of failure from
 * bool results or not at all.
 */
using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Web.Services.Protocols;
using AveReportTemplateDeployment.ReportingServices;

namespace AveReportTemplateDeployment
{
    public class DeployHelper
    {
        /// <summary>
        /// Static initializers run in textual order, so m_ParentPath is built from this value once,
        /// when the type loads. Assigning m_ParentFolder later changes the folder that
        /// CreateParentFolder() creates, but not the path that Test and PublishReports publish to.
        /// </summary>
        public static string m_ParentFolder = DeployConst.PARENT_PATH;
        public static string m_ParentPath = @"/" + m_ParentFolder;

        /// <summary>
        /// This is applied to the proxy only by the credentials constructors. The parameterless
        /// constructor leaves the proxy's Credentials and Url at the proxy's own defaults.
        /// </summary>
        private readonly ICredentials m_Caredential = CredentialCache.DefaultCredentials;
        /// <summary>
        /// Scratch fields that every upload overwrites. They hold only the last report's warnings
        /// and bytes.
        /// </summary>
        private Warning[] m_WarningResult;
        private byte[] m_RdlDefinition = null;
        private EventLog m_Logger = new EventLog("Ralmeno", ".", "AveReportTemplateDeployment");
        private ReportingService2005 m_ReportingService2005 = new ReportingService2005();
        /// <summary>
        /// When both database fields are non-empty, mPublishReport stores them in each report's
        /// data source; otherwise reports use integrated security. mType 0 marks the stored account
        /// as a Windows account.
        /// </summary>
        public string m_dbUserName = string.Empty;
        public string m_dbPassword = string.Empty;
        public int mType = 0;

        #region constructor
        public DeployHelper() { }


        public DeployHelper(ICredentials credentials, string url)
        {
            m_Caredential = credentials;
            m_ReportingService2005.Credentials = m_Caredential;
            m_ReportingService2005.Url = url;
        }

        public DeployHelper(string userName, string password, string domain,
            string url, string dbUserName, string dbPassword, int type)
            : this(userName, password, domain, url, dbUserName,dbPassword,type, true)
        { 
        }

        /// <summary>
        /// Trim on a null user name, domain or database user name throws. The catch logs it and the
        /// object is still returned, with the fields from the failing line onward left at their
        /// defaults. CreateParentFolder logs its own errors, so a failed folder creation never
        /// reaches this catch.
        /// </summary>
        public DeployHelper(string userName, string password, string domain,
            string url, string dbUserName, string dbPassword, int type,bool createParentPath)
        {
            try
            {
                m_Caredential = new NetworkCredential(userName.Trim(), password, domain.Trim());
                m_ReportingService2005.Credentials = m_Caredential;
                m_ReportingService2005.Url = url;
                m_dbUserName = dbUserName.Trim();
                m_dbPassword = dbPassword;
                mType = type;
                if (createParentPath)
                { 
                    //create the NorreZoReportingCenter Folder whether it is existed or not.
                    CreateParentFolder();
                }
            }
            catch (Exception ex)
            {
                if (m_Logger != null)
                {
                    Logger.WriteEntry("Inital sql reporting web service error,reason:" + ex.ToString(), EventLogEntryType.Error);
                }
            }
        }
        #endregion constructor

        #region public properties
        public EventLog Logger 
        {
            get { return m_Logger; }
        }
        #endregion public properties

        #region methods
        /// <summary>
        /// NOTE:This file path is the folder path,and is not contain file name.
        /// eg:\d\NorreZo_InstallKit\NorreZo_6\ReportCenter\Users_Devices\
        /// </summary>
        public bool Test(string fileFolder,string reportDbServerName,string reportDbName)
        {
            // The on-disk rewrite runs only when all three arguments are non-empty; otherwise
            // TEST.rdl is uploaded as it is.
            if (!string.IsNullOrEmpty(reportDbName) && !string.IsNullOrEmpty(reportDbServerName) && !string.IsNullOrEmpty(fileFolder))
            {
                RedirectTestDataSource(fileFolder, reportDbServerName, reportDbName);
            }

            // Returns true only when the server returned no warnings array. ManagerTool calls
            // PublishReports only after a true result.
            return PublishReport(DeployConst.TEST, m_ParentPath, fileFolder, DeployConst.TEST_RDL_FILE_NAME);
        }

        /// <summary>
        /// Rewrites TEST.rdl in place, so after one call the file no longer holds the placeholders.
        /// With server SQL01 and database Reports, "Data Source=(local);Initial Catalog=" followed
        /// by the default database name becomes "Data Source=SQL01;Initial Catalog=Reports". Every
        /// occurrence is replaced. A missing file is skipped silently; read and write errors are
        /// logged.
        /// </summary>
        private void RedirectTestDataSource(string rdlFileDirPath, string reportDbServerName, string reportDbName)
        {
            string rdlFileFullName = Path.Combine(rdlFileDirPath, DeployConst.TEST_RDL_FILE_NAME);
            if (File.Exists(rdlFileFullName))
            {
                try
                {
                    String fileContent = File.ReadAllText(rdlFileFullName)
                        .Replace(DeployConst.NORREZO_REPORT_DATASOURCE_LOCAL_STRING, reportDbServerName)
                        .Replace(DeployConst.NORREZO_REPORT_WAREHOUSE_DB, reportDbName);

                    File.WriteAllText(rdlFileFullName, fileContent);
                }
                catch (Exception ex)
                {
                    Logger.WriteEntry("Redirect TEST.rdl file to user defined datasource error,reason:" + ex.ToString(), EventLogEntryType.Error);
                }
            }
        }

        public bool CreateParentFolder()
        {
            return CreateParentFolder(m_ParentFolder);
        }

        /// <summary>
        /// Creates the folder directly under the root "/" with no properties. Any exception from
        /// the service is logged as a warning and gives false, so callers see failure only in the
        /// return value.
        /// </summary>
        public bool CreateParentFolder(string parentFolder)
        {
            bool result = false;
            if (m_ReportingService2005 != null)
            {
                try
                {
                    m_ReportingService2005.CreateFolder(parentFolder, "/", null);
                    result = true;
                }
                catch (Exception ex)
                {
                    Logger.WriteEntry("creating norrezo report folder error,reason:" + ex.ToString(), EventLogEntryType.Warning);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates a shared data source under parentPath that connects with the caller's Windows
        /// identity (Integrated retrieval). Failures are logged as warnings and not thrown.
        /// </summary>
        public void CreateDataSource(string name, string extension, string connectionString, string parentPath)
        {
            DataSourceDefinition newDataSourceDefinition = new DataSourceDefinition();

            newDataSourceDefinition.CredentialRetrieval = CredentialRetrievalEnum.Integrated;
            newDataSourceDefinition.ConnectString = connectionString;
            newDataSourceDefinition.Enabled = true;
            // The *Specified flags tell the XML serializer to send the optional Enabled and
            // ImpersonateUser values; with them unset those values are left out of the request.
            newDataSourceDefinition.EnabledSpecified = true;
            newDataSourceDefinition.Extension = extension;
            newDataSourceDefinition.ImpersonateUser = false;
            newDataSourceDefinition.ImpersonateUserSpecified = true;
            newDataSourceDefinition.Prompt = string.Empty;
            newDataSourceDefinition.WindowsCredentials = false;
            try
            {
                // The true argument overwrites an existing data source of the same name.
                m_ReportingService2005.CreateDataSource(name, parentPath, true, newDataSourceDefinition, null);
            }
            catch (Exception ex)
            {
                Logger.WriteEntry("creating datasource error,reason:" + ex.ToString(), EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Reads the whole .rdl into m_RdlDefinition and uploads it with overwrite on. Returns true
        /// only when CreateReport returns a null warnings array. Exceptions from the service call
        /// are logged and give false.
        /// </summary>
        private bool PublishReport(string reportName, string parentPath,string filePath,string rdlfileName)
        {
            bool result = false;
            string rdlFileFullPath = Path.Combine(filePath, rdlfileName);

            if (File.Exists(rdlFileFullPath))
            {
                using (FileStream stream = File.OpenRead(rdlFileFullPath))
                {
                    m_RdlDefinition = new Byte[stream.Length];
                    // Convert.ToInt32 throws OverflowException for a file over 2 GB. That happens
                    // outside the try below, so the exception reaches the caller.
                    stream.Read(m_RdlDefinition, 0, Convert.ToInt32(stream.Length));
                    stream.Close();
                }
            }

            try
            {
                m_WarningResult = m_ReportingService2005.CreateReport(reportName, parentPath, true, m_RdlDefinition, null);
                if (m_WarningResult != null)
                {
                    Logger.WriteEntry("publish report result with error,reason:" + m_WarningResult.ToString(), EventLogEntryType.Warning);
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteEntry("publish report error,reason:" + ex.ToString(), EventLogEntryType.Error);
            }

            return result;
        }



        /// <summary>
        /// Uploads each .rdl directly inside the folder, not in subfolders, without rewriting its
        /// data source; mPublishReport does that afterwards on the server. If the folder is
        /// missing, nothing is uploaded and nothing is logged.
        /// </summary>
        private void PublishReport(string parentPath,string rdlFileDirPath)
        {
            if (Directory.Exists(rdlFileDirPath))
            {
                DirectoryInfo d = new DirectoryInfo(rdlFileDirPath);
                // A three-letter extension pattern follows Windows matching, so names such as
                // x.rdlc are returned too.
                FileInfo[] files = d.GetFiles("*.rdl");
                FileStream stream;

                #region upload rdl files
                foreach (FileInfo file in files)
                {
                    // Failures are logged per file and the loop goes on. The outer catch covers
                    // opening and reading the file; the inner one covers the service call.
                    try
                    {
                        stream = File.OpenRead(file.FullName);
                        using (stream)
                        {
                            m_RdlDefinition = new Byte[stream.Length];
                            stream.Read(m_RdlDefinition, 0, Convert.ToInt32(stream.Length));
                            stream.Close();
                        }

                        try
                        {
                            // The report name is the file name up to its last dot, so
                            // "Sales.v2.rdl" becomes "Sales.v2". An existing report of that name
                            // is overwritten.
                            m_WarningResult = m_ReportingService2005.CreateReport(file.Name.Substring(0, file.Name.LastIndexOf(".")), parentPath, true, m_RdlDefinition, null);
                            if (m_WarningResult != null)
                            {
                                Logger.WriteEntry("publish report with error,name:" + file.Name, EventLogEntryType.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteEntry("publish report error,name:" + file.Name +
                                "reason:" + ex.ToString(), EventLogEntryType.Error);
                        }
                    }
                    catch (Exception exp)
                    {
                        Logger.WriteEntry("publish report error,name:" + file.Name +
                        "reason:" + exp.ToString(), EventLogEntryType.Error);
                    }
                }
                #endregion
            }
        }




        /// <summary>
        /// Order matters: the uploads come first, then mPublishReport points every report in the
        /// folder, TEST included, at the given server and database. Exceptions from mPublishReport
        /// are not caught here.
        /// </summary>
        public void PublishReports(string rdlFileDirPath,string reportDbServerName,string reportDbName)
        {
            PublishReport(m_ParentPath, rdlFileDirPath);
            mPublishReport(m_ParentPath, reportDbServerName, reportDbName);

        }




        /// <summary>
        /// Works on server items, not files. It lists the reports directly under parentPath without
        /// recursion, rewrites all of their data sources and saves them back one report at a time.
        /// Any service exception ends the pass and propagates, leaving earlier reports updated and
        /// later ones unchanged.
        /// </summary>
        public void mPublishReport(string parentPath, string reportDbServerName, string reportDbName)
        {
            if(!string.IsNullOrEmpty(m_dbUserName) && !string.IsNullOrEmpty(m_dbPassword))
            { 
                m_Logger.WriteEntry("using sql Credentials");
            }

            CatalogItem[] allReports = m_ReportingService2005.ListChildren(parentPath, false);
            foreach (CatalogItem item in allReports)
            {
                if (item.Type == ItemTypeEnum.Report)
                {
                    DataSource[] dataSources = m_ReportingService2005.GetItemDataSources(item.Path);
                    foreach (DataSource dataSource in dataSources)
                    {
                        // The cast requires each data source to carry an embedded definition; any
                        // other Item type throws InvalidCastException.
                        DataSourceDefinition dataSourceDefinition = (DataSourceDefinition)dataSource.Item;
                        // Stored credentials need both database fields non-empty. With user "rpt"
                        // and an empty password, the Integrated branch is taken.
                        if (!string.IsNullOrEmpty(m_dbUserName) && !string.IsNullOrEmpty(m_dbPassword))
                        {
                            dataSourceDefinition.CredentialRetrieval = CredentialRetrievalEnum.Store;
                            dataSourceDefinition.UseOriginalConnectString = false;
                            // With server SQL01 and database Reports, this gives "Data
                            // Source=SQL01;Initial Catalog=Reports". A null server or database
                            // name throws at ToString.
                            dataSourceDefinition.ConnectString = "Data Source=" + reportDbServerName.ToString() + ";Initial Catalog=" + reportDbName.ToString();
                            dataSourceDefinition.Enabled = true;
                            dataSourceDefinition.EnabledSpecified = true;
                            dataSourceDefinition.Extension = @"SQL";
                            dataSourceDefinition.UserName = m_dbUserName;
                            dataSourceDefinition.Password = m_dbPassword;
                            dataSourceDefinition.ImpersonateUser = false;
                            dataSourceDefinition.Prompt = null;
                            // mType 0 stores the account as a Windows account; any other value,
                            // for example 1, stores it with WindowsCredentials false.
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
                    // Saved once per report, after all of that report's data sources have been
                    // rewritten.
                    m_ReportingService2005.SetItemDataSources(item.Path, dataSources);
                }
            }
        }

        //set the datasource to a special database
        public void RedirectAllRdlFileDataSource(string rdlFileDirPath, string reportDbServerName, string reportDbName)
        {
            // Applies the same in-place placeholder replacement as RedirectTestDataSource to every
            // top-level .rdl file. Only the folder's existence and the database name are checked.
            // A file that fails is logged and the remaining files are still processed.
            if (Directory.Exists(rdlFileDirPath) && !string.IsNullOrEmpty(reportDbName))
            {
                DirectoryInfo d = new DirectoryInfo(rdlFileDirPath);
                FileInfo[] files = d.GetFiles("*.rdl");
                string fileData;

                #region redirect datasource
                foreach (FileInfo file in files)
                {
                    try
                    {
                        fileData = File.ReadAllText(file.FullName)
                            .Replace(DeployConst.NORREZO_REPORT_DATASOURCE_LOCAL_STRING, reportDbServerName)
                            .Replace(DeployConst.NORREZO_REPORT_WAREHOUSE_DB, reportDbName);
                        File.WriteAllText(file.FullName, fileData);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteEntry("Redirect rdl file:" + file.Name + " datasource error,reason:" + ex.ToString(), EventLogEntryType.Error);
                    }
                }
                #endregion
            }
        }


        #endregion methods
    }
}
