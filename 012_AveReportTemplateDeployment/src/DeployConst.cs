/*
 * Holds the fixed names that the deployment code shares: the test report and its .rdl file, the
 * report-center folder, and the placeholder server and database strings that the .rdl templates
 * carry.
 */
namespace AveReportTemplateDeployment
{
    class DeployConst
    {
       internal static readonly string TEST = "TEST";
       internal static readonly string TEST_RDL_FILE_NAME = "TEST.rdl";
       internal static readonly string PARENT_PATH = "NorreZoReportCenter";
       internal static readonly string NORREZO_REPORT_WAREHOUSE_DB = "NorreZo_Report_WarehouseDB";
       internal static readonly string NORREZO_REPORT_DATASOURCE_LOCAL_STRING = "(local)";
       internal static readonly string DATA_SOURCE_LOCAL_STRING = "Data Source=(local);Initial Catalog=NorreZo_Report_WarehouseDB";

       /// <summary>
       /// Returns an empty string unless both parts are non-empty. For example, ("SQL01",
       /// "Reports") gives "data source=SQL01;initial catalog=Reports", while ("  ", "Reports")
       /// gives "". A null serverName throws.
       /// </summary>
       internal static string GetSqlServerDataSourceString(string serverName,string databaseName)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(serverName.Trim()) && !string.IsNullOrEmpty(databaseName))
            {
              result  = string.Format(@"data source={0};initial catalog={1}",serverName,databaseName);
            }
            return result;
        }
    }
}
