/*
 * Runs one site usage export: Main takes the report parameter XML text from the first argument,
 * XMLanalysis turns it into a SiteUsageDto, and generateSiteUsageReport pages through the table in
 * blocks of max_num_persheet rows. Each block is written as CSV, as XML, or through an RDLC
 * LocalReport for any other format, while one database connection stays open from the count to the
 * final close. init can replace the block size from the properties file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Reporting.WinForms;
using System.Data.SQLite;
using System.Data.Common;
using System.Xml.Serialization;

using System.Diagnostics;
using MiraTro.dtos;

namespace MiraTro
{
    class Program
    {
	/// <summary>
	/// Each line is split on '=' and the part after the first '=' is parsed as the block size, so
	/// the last line wins; a line without '=' throws IndexOutOfRangeException and a non-numeric
	/// value throws FormatException, neither caught here.
	/// </summary>
	public static void init(){
		if(!File.Exists(Constants.CONFIG_FILE_PATH)){
			// Without the file, max_num_persheet keeps its default.
			LogHelper.LogToFile(LogSeverity.Warn,"","Can not find configuration file, use default.");
			return;
		}
		using (StreamReader sr = File.OpenText(Constants.CONFIG_FILE_PATH))
            	{
                	string input = "";
                	string[] keyValues = null;
                	while ((input = sr.ReadLine()) != null)
                	{
                    		keyValues = input.Split("=".ToCharArray());
                    		max_num_persheet = Convert.ToInt32(keyValues[1]);
                    		LogHelper.LogToFile(LogSeverity.Debug, "", keyValues[1]);
			}
		}
	} 
	private static int max_num_persheet=10000;

	/// <summary>
	/// Ceiling division: 25000 rows at 10000 per sheet gives 2 plus 1 for the remainder 5000, so 3;
	/// 20000 gives exactly 2; 0 gives 0 and the export loop never runs; a failed count of -1 gives
	/// 0 + 1 = 1.
	/// </summary>
	public static int caculateSheetNum(int total){
		int mod = total % max_num_persheet;
		if(mod == 0)
			return total/max_num_persheet;
		return total/max_num_persheet + 1;
	}

        /// <summary>
        /// 导出siuteUsage使用率报表
        /// </summary>
        /// <param name="filePath">导出文件路径</param>
        /// <param name="tableName">导出的数据表的名称</param>
        /// <param name="format">导出的文件格式</param>
        /// <param name="sud">site usage报表参数</param>
        public static void generateSiteUsageReport(string filePath, string tableName, string format, SiteUsageDto sud)
        {
            DataBaseAccess.connectDatabase(Constants.RPT_DATABASE_PATH);
            int total = DataBaseAccess.queryTotalCount(tableName);
	    int sheet_num = caculateSheetNum(total);
	    List<SiteUsage> reportInfo = null;
	    for(int i=0;i<sheet_num;i++){
		// Block i starts at row offset i * max_num_persheet, e.g. offset 20000 for i = 2.
		reportInfo = DataBaseAccess.querySiteUsageData(tableName,i*max_num_persheet,max_num_persheet);
            	if (format.Equals("csv"))
            	{//CSV格式
                	ReportHelper rh = new ReportHelper();
                	List<string> allSites = DataBaseAccess.queryAllSitesURL(tableName);
                	rh.RenderCSVReport(filePath, allSites, reportInfo, format, sud);
            	}
                else if (format.Equals("xml"))
                {
                    ReportHelper rh = new ReportHelper();
                    rh.RenderXMLReport(filePath, reportInfo, sud);
                }
                else
                {

                    if (format.Equals("image"))
                    {
                        // ImageTIFFAll sends RenderReportByReportEngine into its one-file-per-page
                        // TIFF branch.
                        format = "ImageTIFFAll";
                    }
                    List<ReportDataSource> rdsList = new List<ReportDataSource>();
                    ReportParameter[] paramArr = getSiteUsageReportParameters(sud);
                    // The data source name has to match the dataset name in the RDLC file, or the
                    // report cannot bind the rows.
                    ReportDataSource rds = new ReportDataSource("MiraTro_SiteUsage", reportInfo);
                    using (LocalReport report = new LocalReport())
                    {
                        report.DataSources.Add(rds);
                        string reportRealPath = @"..\report\rdlcs";
                        string reportName = "site_usage";
                        if (sud.Language.Equals("JP")) {
                            reportName += "_jp";
                        }
                        // With Language JP the path becomes ..\report\rdlcs\site_usage_jp.rdlc.
                        report.ReportPath = reportRealPath + "\\" + reportName + ".rdlc";
                        report.SetParameters(paramArr);

                        ReportHelper rh = new ReportHelper();
                        // The base path ..\temp\Site Usage gets its extension from the renderer,
                        // or becomes a directory of per-page TIFF files for ImageTIFFAll.
                        rh.RenderReportByReportEngine(report, filePath+"\\Site Usage", format);
                    }

                }
        }
       	// Reached only when every block finishes without an exception.
       	DataBaseAccess.closeDatabase(); 
	}


        /// <summary>
        /// Get the site usage report parameters.
        /// </summary>
        /// <returns>The site usage report parameters.</returns>
        /// <param name="sud">site usage report DTO.</param>
        private static ReportParameter[] getSiteUsageReportParameters(SiteUsageDto sud)
        {
            // The eight names must match parameters declared in the RDLC file; all values are sent
            // as strings.
            const int paraCount = 8;
            ReportParameter[] reportParaArr = new ReportParameter[paraCount];
            int index = 0;
            reportParaArr[index++] = new ReportParameter("sitesAll", sud.SitesAll.ToString());
            reportParaArr[index++] = new ReportParameter("sitesLast", sud.SitesLast.ToString());
            reportParaArr[index++] = new ReportParameter("pagesAll", sud.PagesAll.ToString());
            reportParaArr[index++] = new ReportParameter("pagesLast", sud.PagesLast.ToString());
            reportParaArr[index++] = new ReportParameter("usersAll", sud.UsersAll.ToString());
            reportParaArr[index++] = new ReportParameter("usersLast", sud.UsersLast.ToString());
            reportParaArr[index++] = new ReportParameter("days", sud.Days.ToString());
            reportParaArr[index++] = new ReportParameter("unit", sud.Unit);

            return reportParaArr;
        }

        /// <summary>
        /// 主函数
        /// </summary>
        /// <param name="args">Arguments. args[0] 为报表参数xml</param>
        static void Main(string[] args)
        {
            String tableName = "tb_sql_rpt_site_usage";
            string reportFilePath = @"..\temp";
            // args[0] is the XML text itself, later passed to LoadXml, not a file path; calling
            // with no arguments throws IndexOutOfRangeException.
            string xml = args[0];
            if (tableName.Equals("tb_sql_rpt_site_usage"))
            {
                //查询Site Usage报表
                SiteUsageDto sud = XMLanalysis.analysisSiteUsage(xml);
                // analysisSiteUsage returns null only for a null string, and then no report is
                // written.
                if (sud!=null)
                {
                    generateSiteUsageReport(reportFilePath, tableName, sud.Format, sud);
                }
            }

        }
    }
}
