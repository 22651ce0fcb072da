using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>018: the site usage report from export.db, run as installed: from &lt;root&gt;\bin, reading ..\export.db and
    /// ..\report\rdlcs, writing ..\temp (the report engine is stubs/reportviewer).</summary>
    public class SiteUsageReportTests
    {
        const string Parameters = "<siteUsageReportParameters><days>30</days><itemsAll>10</itemsAll><itemsLast>10</itemsLast><listsAll>10</listsAll><listsLast>10</listsLast>"
            + "<pagesAll>10</pagesAll><pagesLast>5</pagesLast><sitesAll>10</sitesAll><sitesLast>5</sitesLast><unit>Day</unit><usersAll>10</usersAll><usersLast>5</usersLast></siteUsageReportParameters>";

        /// <summary>An install root with the report views, a temp folder and (if asked) an export.db holding three rows.</summary>
        static string Root(bool database)
        {
            string root = Runner.NewRunDir();
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            Directory.CreateDirectory(Path.Combine(root, "temp"));
            Directory.CreateDirectory(Path.Combine(root, "report", "rdlcs"));
            foreach (string view in Directory.GetFiles(Path.Combine(Runner.Root, "018_MiraTro", "report", "rdlcs")))
                File.Copy(view, Path.Combine(root, "report", "rdlcs", Path.GetFileName(view)));
            if (database)
                Runner.Tool("sqlite3", "export.db \"CREATE TABLE tb_sql_rpt_site_usage (id TEXT, table_name TEXT, col_siteCollectionUrl TEXT, site_url TEXT, page_url TEXT, user_name TEXT, time_range TEXT, item_order INTEGER, hits INTEGER);"
                    + " INSERT INTO tb_sql_rpt_site_usage VALUES ('1','Total Hits','http://web01/sites/hr','','','','2026-11',1,120),"
                    + "('2','Top Hit Sites(All Time)','http://web01/sites/hr','http://web01/sites/hr/team','','','',1,80),"
                    + "('3','Top Hit Users(All Time)','http://web01/sites/hr','','','NORREZO\\jdoe','',1,42);\"", root);
            return root;
        }

        static void Export(string root, string format, string language)
        {
            Assert.Equal(0, Runner.Run(Path.Combine(root, "bin"), "MiraTro.exe",
                "'<root><format>" + format + "</format><language>" + language + "</language>" + Parameters + "</root>'", out _));
        }

        [Fact]
        public void ExportsTheSiteUsageAsCsv()
        {
            string root = Root(true);
            Export(root, "csv", "EN");
            string csv = File.ReadAllText(Path.Combine(root, "temp", "Site Usage.csv"));
            Assert.Contains("\n\tSites Usage\n\thttp://web01/sites/hr\n\tTime Range,,,Hits\n\t2026-11,,,120\n\t ,Top 10 Hit Sites(All Time)\n\tOrder,,Sites,,,Hits\n\t1,,http://web01/sites/hr/team,,,80\n\t ,Top 5 Hit Sites(Last 30 Day)", csv);
            Assert.Contains("\n\t1,,NORREZO\\jdoe,,,42\n\t", csv);
        }

        [Fact]
        public void ExportsTheSiteUsageAsXml()
        {
            string root = Root(true);
            Export(root, "xml", "EN");
            XElement rows = XElement.Load(Path.Combine(root, "temp", "Site Usage.xml"));
            Assert.Equal(3, rows.Elements("SiteUsage").Count());
            Assert.Equal("42", (string)rows.Elements("SiteUsage").Last().Element("Hits"));
        }

        [Theory]
        [InlineData("PDF", "EN", "Site Usage.pdf", "%PDF-1.4")]
        [InlineData("Excel", "JP", "Site Usage.xls", "<?xml")]
        public void RendersTheReportViewWithItsParametersAndRows(string format, string language, string file, string start)
        {
            string root = Root(true);
            Export(root, format, language);
            string report = File.ReadAllText(Path.Combine(root, "temp", file));
            Assert.StartsWith(start, report);
            Assert.Contains("sitesLast: 5", report);
            Assert.Contains("; TimeRange: ; Order: 1; Hits: 42", report);
        }

        [Fact]
        public void WithoutExportDbWritesNothing()
        {
            string root = Root(false);
            Export(root, "csv", "EN");
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(root, "temp")));
        }
    }
}
