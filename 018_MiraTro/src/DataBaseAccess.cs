/*
 * Reads the site usage export database through one static SQLite connection that every method
 * shares, so connectDatabase must run before any query and closeDatabase after the last one. Each
 * query builds its SQL by appending the table name to fixed text, and row reads page through a
 * table with Limit and Offset. Failures are handled three ways: connecting logs and rethrows,
 * counting logs and returns -1, and the list queries print the error and return the rows read so
 * far.
 */
using System.Data.SQLite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;


namespace MiraTro
{
    public class DataBaseAccess
    {
        //连接对象
        private static SQLiteConnection conn;

        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <param name="dbFile">数据库文件地址  如：@"..\rpt.db"</param>
        public static void connectDatabase(string dbFile)
        {
            try{
            // A new connection object replaces conn on each call, so later queries use whichever
            // file was opened last.
            conn = new SQLiteConnection();
            // Only Data Source is set; a relative path such as ..\export.db resolves against the
            // process working directory.
            conn.ConnectionString = "Data Source=" + dbFile;
            conn.Open();
            }catch (Exception ex){
                LogHelper.LogToFile(LogSeverity.Error, "DataBaseAccess.connectDatabase", ex.Message);
                // Rethrowing lets generateSiteUsageReport stop before any query runs on an
                // unopened connection.
                throw ex;
            }
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public static void closeDatabase()
        {
            // If connectDatabase never assigned conn, nothing is closed or logged.
            if (conn != null)
            {
                conn.Close();
                LogHelper.LogToFile(LogSeverity.Info, "DataBaseAccess.closeDatabase", "Close database successfully.");
            }

        }

        /// <summary>
        /// 拼sql
        /// </summary>
        /// <param name="table">数据表名称</param>
        /// <param name="offset">偏移量</param>
        /// <param name="limit">导出数据量</param>
        /// <returns>返回相应的sql语句</returns>
        private static string genSQLcmd(string table,int offset,int limit)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select * from ");
            sb.Append(table);
            // Example: table tb_sql_rpt_site_usage, offset 10000 and limit 10000 give "select *
            // from tb_sql_rpt_site_usage Limit 10000 Offset 10000", the second block of 10000
            // rows.
            sb.Append(" Limit ").Append(limit);
            sb.Append(" Offset "). Append(offset);
            return sb.ToString();
        }


        /// <summary>
        /// 获得数据库中数据表的信息条数
        /// </summary>
        /// <param name="table">数据库中的数据表名称</param>
        /// <returns>返回相应数据表的数据条数，出错时返回-1</returns>
        public static int queryTotalCount(string table)
        {
            StringBuilder sb = new StringBuilder();
            int count = 0;
            sb.Append("select count(*) from ").Append(table);
            try{
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sb.ToString();

                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        count = reader.GetInt32(0);
                    }
                }
            }
            }catch(Exception ex){
                LogHelper.LogToFile(LogSeverity.Error, "DataBaseAccess.queryTotalCount", ex.Message);
                // The -1 reaches caculateSheetNum in Program, which turns it into one sheet.
                return -1;
            }

            return count;
        }

        /// <summary>
        /// 查询数据库中的site usage数据
        /// </summary>
        /// <param name="table">数据表名称</param>
        /// <param name="offset">导出的数据 偏移量.</param>
        /// <param name="limit">每张表中导出的数据量，查询需要</param>
        /// <returns>数据库中的site usage 类型数据</returns>
        public static List<SiteUsage> querySiteUsageData(string table, int offset,int limit)
        {
            List<SiteUsage> reports = new List<SiteUsage>();
            try{
            using (DbCommand cmd = conn.CreateCommand())
            {
                // Columns are read by position below, so the table's columns must come in the
                // order id, table name, site collection URL, site URL, page URL, user name, time
                // range, order, hits.
                cmd.CommandText = genSQLcmd(table, offset,limit);
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SiteUsage siteRPT = new SiteUsage();

                        // A NULL column leaves the property at its default: null for strings, 0
                        // for numbers.
                        if (reader.IsDBNull(0) == false)
                            siteRPT.Id = reader.GetString(0);

                        if (reader.IsDBNull(1) == false)
                            siteRPT.TableName = reader.GetString(1);

                        if (reader.IsDBNull(2) == false) 
                            siteRPT.SiteCollectionURL = reader.GetString(2);

                         if (reader.IsDBNull(3) == false)
                             siteRPT.SiteUrl = reader.GetString(3);

                        if (reader.IsDBNull(4) == false)
                            siteRPT.PageURL = reader.GetString(4);

                        if (reader.IsDBNull(5) == false)
                            siteRPT.UserName = reader.GetString(5);

                        if (reader.IsDBNull(6) == false)
			    siteRPT.TimeRange = reader.GetString(6);

                        // The unboxing cast only succeeds when the value arrives as a 64-bit
                        // integer; any other type throws, and the catch below ends the read with
                        // the rows gathered so far.
                        if (reader.IsDBNull(7) == false)
			    siteRPT.Order = (long)reader.GetValue(7);

                        if (reader.IsDBNull(8) == false)
			    siteRPT.Hits = (long)reader.GetValue(8);

                        reports.Add(siteRPT);
                    }
                }

            }
            }catch(Exception ex){
                Console.WriteLine("Can not query user storage data, error message : " + ex.Message);
            }
            return reports;
        }


        /// <summary>
        /// 获取数据库中不同的 SiteCollectionUrl
        /// </summary>
        /// <returns>不同的名字</returns>
        public static List<string> queryAllSitesURL(string table)
        {
            List<string> allSitesURL = new List<string>();
            try{
            using (DbCommand cmd = conn.CreateCommand())
            {
                // Each distinct site collection URL later becomes one section of the CSV export.
                cmd.CommandText = "select distinct(col_siteCollectionUrl) from " + table;
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A NULL URL makes GetString throw, which ends the loop through the catch
                        // with a partial list.
                        allSitesURL.Add(reader.GetString(0));
                    }
                }
            }
            }catch(Exception ex){
                Console.WriteLine("Can not query user storage data, error message : " + ex.Message);
            }
            return allSitesURL;
        }
    }
}
