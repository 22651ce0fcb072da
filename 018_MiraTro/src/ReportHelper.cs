/*
 * Writes site usage rows to disk in three ways: through the RDLC engine, as a single file or as
 * one TIFF file per page; as serialized XML; or as hand-built CSV text. For engine output the page
 * layout comes from the DeviceInfo strings below, picked by format name, directly for image
 * formats and through reflection for the others. The CSV path builds one text block per site
 * collection, filtering rows by their TableName category, and hands each block to write2File,
 * which creates the file for the first block and appends the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.Reporting.WinForms;
using System.Reflection;
using System.ComponentModel;
using System.Xml.Serialization;
using MiraTro.dtos;
namespace MiraTro
{
    class ReportHelper
    {

        #region 报表工具常量字符串

        /// <summary>
        /// {0} receives the image subtype taken from the format name; pages are 21 x 29.70 cm with
        /// 2 cm top and bottom and 1 cm side margins.
        /// </summary>
        private readonly string ImageDeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat>{0}</OutputFormat>" +
                "  <PageWidth>21cm</PageWidth>" +
                "  <PageHeight>29.70cm</PageHeight>" +
                "  <MarginTop>2cm</MarginTop>" +
                "  <MarginLeft>1cm</MarginLeft>" +
                "  <MarginRight>1cm</MarginRight>" +
                "  <MarginBottom>2cm</MarginBottom>" +
                "  <StartPage>0</StartPage>" +
                "</DeviceInfo>";

        /// <summary>
        /// Found by reflection under the name &lt;format&gt;DeviceInfo ignoring case, so format PDF
        /// resolves to this field; renaming it would silently drop these page settings.
        /// </summary>
        private readonly string PdfDeviceInfo = "<DeviceInfo>" +
                "  <OutputFormat>PDF</OutputFormat>" +
                "  <PageWidth>21cm</PageWidth>" +
                "  <PageHeight>29.70cm</PageHeight>" +
                "  <MarginTop>2cm</MarginTop>" +
                "  <MarginLeft>1cm</MarginLeft>" +
                "  <MarginRight>1cm</MarginRight>" +
                "  <MarginBottom>2cm</MarginBottom>" +
                "</DeviceInfo>";

        /// <summary>
        /// Picked up for format Excel by the same name lookup.
        /// </summary>
        private readonly string ExcelDeviceInfo = "<DeviceInfo>" +
                "  <SimplePageHeaders>True</SimplePageHeaders>" +
                "</DeviceInfo>";
        #endregion

        #region 输出格式

        /// <summary>
        /// RenderReportByReportEngine compares the format against the member name ImageTIFFAll, so
        /// that name, not its number, is what selects the per-page branch.
        /// </summary>
        public enum ReportRenderEnum
        {
            Text = 1,
            Pdf = 2,
            Excel = 3,
            ImageTIFF = 4,
            ImageBMP = 5,
            ImageEMF = 6,
            ImageJPEG = 7,
            ImageGIF = 8,
            ImagePNG = 9,
            ImageGIFAll = 10,
            ImageTIFFAll = 11,
        }

        #endregion

        #region 报表类型
        public enum ReportTypeEnum
        {
            NotesMailBoxDetail = 0,
            JobReport = 1,
            JobReportDetail = 2,
            UserMappingProfile = 3,
            JobOptionInformation = 4
        }
        #endregion

        private BackgroundWorker reportWorker;

        /// <summary>
        /// 生成报表实例
        /// </summary>
        /// <param name="reportPath">报表文件路径</param>
        /// <param name="dataSourceList">数据源列表</param>
        /// <returns>报表实例</returns>
        public LocalReport getLocalReport(string reportPath, List<ReportDataSource> dataSourceList)
        {
            try
            {
                // Every data source is attached before the path is set; the returned report is not
                // disposed here, so the caller owns it.
                LocalReport lr = new LocalReport();

                foreach (ReportDataSource rds in dataSourceList)
                {
                    lr.DataSources.Add(rds);
                }

                lr.ReportPath = reportPath;

                return lr;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 调用报表引擎生成各种类型的报表
        /// </summary>
        /// <param name="localReport">报表引擎</param>
        /// <param name="exportFileNameWithoutExt"></param>
        /// <param name="format">报表的格式</param>
        public void RenderReportByReportEngine(LocalReport localReport, string exportFileNameWithoutExt, string format)
        {
            // deviceInfo stays null unless an image format or a matching DeviceInfo field supplies
            // it.
            string deviceInfo = null;
            Warning[] warnings;
            // Every format except ImageTIFFAll, compared ignoring case, produces one output file.
            if (!string.Equals(format, ReportRenderEnum.ImageTIFFAll.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                // The prefix "image" is matched in any letter case. So both "imageJPEG" and
                // "ImageJPEG" match here.
                if (format.StartsWith("Image", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: ImagePNG yields PNG for OutputFormat, and the engine is asked for
                    // the generic Image format.
                    var imageFormat = format.Substring(5);
                    format = "Image";
                    deviceInfo = string.Format(ImageDeviceInfo, imageFormat);
                }
                else
                {
                    try
                    {
                        //动态取输出的属性设置  如：Excel     ExcelDeviceInfo
                        var fieldName = string.Format("{0}DeviceInfo", format);
                        // Example: Excel becomes ExcelDeviceInfo. When no field has that name,
                        // GetField returns null, the next line throws, the catch swallows it and
                        // deviceInfo stays null for Render.
                        var fieldInfo = this.GetType().GetField(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.NonPublic);
                        deviceInfo = fieldInfo.GetValue(this).ToString();

                    }
                    catch
                    {
                    }
                }

                string mimeType, encoding, extension;
                string[] streamids;   
                //一定要执行该 方法生成报表  否则文件是空的   大坑
                byte[] bytes = localReport.Render(format, deviceInfo, out mimeType,
                    out encoding, out extension, out streamids, out warnings);

                // The renderer supplies the extension, so a PDF render of ..\temp\Site Usage lands
                // in ..\temp\Site Usage.pdf.
                var exportFileName = string.Format("{0}.{1}", exportFileNameWithoutExt, extension);
                // FileMode.Create replaces any existing file of that name.
                using (var fs = new FileStream(exportFileName, FileMode.Create))
                {
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Close();
                }
            }
            else
            {
                //每页生成一个文件，放在以导出文件名命名的目录中
                deviceInfo = string.Format(ImageDeviceInfo, "TIFF");
                List<Stream> streamsList = new List<Stream>();
                // The output directory is deleted with its contents and recreated, so pages from
                // an earlier run cannot mix with the new ones.
                if (Directory.Exists(exportFileNameWithoutExt))
                {
                    Directory.Delete(exportFileNameWithoutExt, true);
                }
                Directory.CreateDirectory(exportFileNameWithoutExt);
                // The engine calls this factory for each stream it renders, one per page, and
                // writes into the returned stream during the Render call.
                localReport.Render("Image", deviceInfo, (name, fileNameExtension, streamEncoding, streamMimeType, willSeek) =>
                {
                    // Each page file is named by the engine's stream name with a .tif extension
                    // inside the export directory.
                    Stream pageStream = new FileStream(string.Format("{0}\\{1}.{2}", exportFileNameWithoutExt, name, "tif"), FileMode.Create);
                    streamsList.Add(pageStream);
                    return pageStream;
                }, out warnings);
                // Streams are closed only after Render returns, because the engine still writes to
                // them until then.
                streamsList.ForEach(stream =>
                {
                    using (stream)
                    {
                        stream.Position = 0;
                        stream.Close();
                    }
                });
            }
        }

        /// <summary>
        /// Serializes the whole row list with SerializerHelper and overwrites Site Usage.xml in
        /// filePath as UTF-8; unlike write2File it does not create the directory, so filePath must
        /// exist.
        /// </summary>
        public void RenderXMLReport(string filePath, List<SiteUsage> datas, SiteUsageDto sud)
        {
            File.WriteAllText(filePath + "\\" + "Site Usage" + ".xml", SerializerHelper.SerializeToXmlString(datas), Encoding.UTF8);
        }


        /// <summary>
        /// 生成CSV格式的报表
        /// </summary>
        /// <param name="filePath">导出位置</param>
        /// <param name="allSites">站点集合URL</param>
        /// <param name="datas">数据</param>
        /// <param name="fileFormat">csv</param>
        /// <param name="sud">site usage报表参数</param>
        public void RenderCSVReport(string filePath,List<string> allSites,List<SiteUsage> datas, string fileFormat, SiteUsageDto sud)
        {
		//第一次将标题写进导出文件的key
                bool append = false;
		//生成整个文件的字符串
                StringBuilder sb;
		//遍历allSites 
                foreach (string siteUrl in allSites)
                {
			//初始化字符串
                    sb = new StringBuilder();
                    // Each block begins with a line break, and since every line ends with a
                    // newline plus a tab, each following line begins with a tab.
                    sb.Append("\n\t");

		//生成Sites Usage固定字段

		    sb.Append("Sites Usage").Append("\n\t").Append(siteUrl).Append("\n\t");
		    // Three commas put Hits in the fourth column, matching the time range rows below.
		    sb.Append("Time Range").Append(Constants.CSV_FORMT_3COMMA).Append("Hits").Append("\n\t");
		    //从datas中遍历出相应字段的数据
                    foreach(SiteUsage u in datas)
                    {
                        // The non-short-circuit & evaluates both Equals calls, so a row whose
                        // TableName or SiteCollectionURL is null throws NullReferenceException
                        // here.
                        if (u.TableName.Equals("Total Hits") & u.SiteCollectionURL.Equals(siteUrl)) {
			    sb.Append(u.TimeRange).Append(Constants.CSV_FORMT_3COMMA).Append(u.Hits).Append("\n\t");
			}
		    }
		//生成固定字段

		    sb.Append(" ,").Append("Top ").Append(sud.SitesAll).Append(" Hit Sites(All Time)").Append("\n\t");
		    // Order sits in the first column, the site URL in the third and Hits in the sixth,
		    // e.g. 1,,<url>,,,120.
		    sb.Append("Order").Append(Constants.CSV_FORMT_2COMMA).Append("Sites").Append(Constants.CSV_FORMT_3COMMA).Append("Hits").Append("\n\t");
                    foreach(SiteUsage u in datas)
                    {
                        // Category names are compared case-sensitively with the TableName text
                        // stored in the database.
                        if (u.TableName.Equals("Top Hit Sites(All Time)") & u.SiteCollectionURL.Equals(siteUrl))
                        {
				sb.Append(u.Order).Append(Constants.CSV_FORMT_2COMMA).Append(u.SiteUrl).Append(Constants.CSV_FORMT_3COMMA).
				   Append(u.Hits).Append("\n\t");
                        }
                    }
		//生成最后一个月-点击/Hits
		    sb.Append(" ,").Append("Top ").Append(sud.SitesLast).Append(" Hit Sites(Last ").
		       Append(sud.Days).Append(" ").Append(sud.Unit).Append(")").Append("\n\t");
		    // The title uses the requested period, e.g. SitesLast 5, Days 30 and Unit days give
		    // Top 5 Hit Sites(Last 30 days), while the rows are still selected by the fixed Last
		    // Month category.
		    sb.Append("Order").Append(Constants.CSV_FORMT_2COMMA).Append("Sites URL").Append(Constants.CSV_FORMT_3COMMA).Append("Hits").Append("\n\t");
                    foreach(SiteUsage u in datas)
                    {
                        if (u.TableName.Equals("Top Hit Sites(Last Month)") & u.SiteCollectionURL.Equals(siteUrl))
                        {
				sb.Append(u.Order).Append(Constants.CSV_FORMT_2COMMA).Append(u.SiteUrl).
				   Append(Constants.CSV_FORMT_3COMMA).Append(u.Hits).Append("\n\t");
                        }
                    }
		//全部-点击/Hits 排前N的点击pages
		    sb.Append(" ,").Append("Top ").Append(sud.PagesAll).Append(" Hit Pages(All Time)").Append("\n\t");
		    sb.Append("Order").Append(Constants.CSV_FORMT_2COMMA).Append("Page URL").Append(Constants.CSV_FORMT_3COMMA).Append("Hits").Append("\n\t");
                    foreach(SiteUsage u in datas)
                    {
                        // Page sections print PageURL in the third column instead of SiteUrl.
                        if (u.TableName.Equals("Top Hit Pages(All Time)") & u.SiteCollectionURL.Equals(siteUrl))
                        {
				sb.Append(u.Order).Append(Constants.CSV_FORMT_2COMMA).Append(u.PageURL).
				   Append(Constants.CSV_FORMT_3COMMA).Append(u.Hits).Append("\n\t");
                        }
                    }
		//最后一段时间-点击/Hits 排前N的点击pages
		    sb.Append(" ,").Append("Top ").Append(sud.PagesLast).Append(" Hit Pages(Last ").Append(sud.Days).Append(" ").Append(sud.Unit).Append(")").Append("\n\t");
		    sb.Append("Order").Append(Constants.CSV_FORMT_2COMMA).Append("Page URL").Append(Constants.CSV_FORMT_3COMMA).Append("Hits").Append("\n\t");
                    foreach(SiteUsage u in datas)
                    {
                        if (u.TableName.Equals("Top Hit Pages(Last Month)") & u.SiteCollectionURL.Equals(siteUrl))
                        {
				sb.Append(u.Order).Append(Constants.CSV_FORMT_2COMMA).Append(u.PageURL).
				   Append(Constants.CSV_FORMT_3COMMA).Append(u.Hits).Append("\n\t");
                        }
                    }
		//全部-点击/Hits 排前N的用户
		    sb.Append(" ,").Append("Top ").Append(sud.UsersAll).Append(" Hit Users(All Time)").Append("\n\t");
		    sb.Append("Order").Append(Constants.CSV_FORMT_2COMMA).Append("Username").Append(Constants.CSV_FORMT_3COMMA).Append("Hits").Append("\n\t");
                    foreach(SiteUsage u in datas)
                    {
                        // User sections print UserName in the third column.
                        if (u.TableName.Equals("Top Hit Users(All Time)") & u.SiteCollectionURL.Equals(siteUrl))
                        {
				sb.Append(u.Order).Append(Constants.CSV_FORMT_2COMMA).Append(u.UserName).
				   Append(Constants.CSV_FORMT_3COMMA).Append(u.Hits).Append("\n\t");
                        }
                    }
		//最后一段时间-点击/Hits 排前N的用户
		    sb.Append(" ,").Append("Top ").Append(sud.UsersLast).Append(" Hit Users(Last ").Append(sud.Days).Append(" ").Append(sud.Unit).Append(")").Append("\n\t");
		    sb.Append("Order").Append(Constants.CSV_FORMT_2COMMA).Append("Username").Append(Constants.CSV_FORMT_3COMMA).Append("Hits").Append("\n\t");
                    foreach(SiteUsage u in datas)
                    {
                        if (u.TableName.Equals("Top Hit Users(Last Month)") & u.SiteCollectionURL.Equals(siteUrl))
                        {
				sb.Append(u.Order).Append(Constants.CSV_FORMT_2COMMA).Append(u.UserName).
				   Append(Constants.CSV_FORMT_3COMMA).Append(u.Hits).Append("\n\t");
                        }
                    }

                    //将拼好的字符串写到文件中
                    write2File(filePath, "Site Usage", fileFormat, sb.ToString(), append);
                    // After the first site the flag stays true, so the first block recreates the
                    // file and every later block is appended; with no sites nothing is written and
                    // an existing file is left as it was.
                    if(!append){
                    	append=true;
		    }
                }

        }
        /// <summary>
        /// 将创建好的字符串写入到CSV文件中
        /// </summary>
        /// <param name="filePath">导出文档地址</param>
        /// <param name="fileName">导出文档名</param>
        /// <param name="fileFormat">csv</param>
        /// <param name="content">写入的字符串</param>
        /// <param name="append">是否追加写入（否则新建文档）</param>
        private void write2File(string filePath, string fileName, string fileFormat, string content, bool append)
        {
            // Missing directories are created, so CSV export works even when filePath does not
            // exist yet.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // Example: filePath ..\temp, name Site Usage and format csv give ..\temp\Site
            // Usage.csv.
            string saveName = filePath + "\\" + fileName + "." + fileFormat;

            if (append)
            {
                File.AppendAllText(saveName, content, Encoding.UTF8);
            }
            else
            {
                using(StreamWriter sw = File.CreateText(saveName))
                {
                    sw.Write(content);
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Joins every public property value followed by the separator, null becoming empty; with
        /// separator , and values a, b, c the result is a,b,c, with a trailing separator. A getter
        /// that throws drops its value, shifting the remaining columns left.
        /// </summary>
        private string GetTypeAllPropertiesToStringValueLine(object data, string separator)
        {
            string result = string.Empty;

            PropertyInfo property;
            PropertyInfo[] propertyArray = data.GetType().GetProperties();
            for (int i = 0; i < propertyArray.Length; i++)
            {
                property = propertyArray[i];
                try
                {
                    result += (property.GetValue(data, null) ?? string.Empty).ToString() + separator;
                }
                catch { }
            }
            return result;
        }

        /// <summary>
        /// Produces the matching header line of property names, each followed by the separator, in
        /// the same order GetProperties returns for the type.
        /// </summary>
        private string GetTypeAllPropertiesNameLine(Type dataType, string separator)
        {
            string result = string.Empty;

            PropertyInfo property;
            PropertyInfo[] propertyArray = dataType.GetProperties();
            for (int i = 0; i < propertyArray.Length; i++)
            {
                property = propertyArray[i];
                try
                {
                    result += property.Name + separator;
                }
                catch { }
            }

            return result;
        }
    }

}
