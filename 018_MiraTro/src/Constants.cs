/*
 * Holds shared static settings: query texts for two tables, a default row count, relative paths to
 * the properties file and the SQLite export database, and runs of commas that ReportHelper uses to
 * place CSV columns.
 */
namespace MiraTro
{
    class Constants
    {
        //tb_history_user_storage
        public static string SQL_COMMAND_USER_STORAGE = "select * from tb_history_user_storage";
        //tb_sql_rpt_site_usage 
        public static string SQL_COMMAND_SITE_USAGE = "select * from tb_sql_rpt_site_usage";
        //宏定义默认导出Excel表中数据的条数
        public static int DEFUALT_NUM = 10000;
        //宏定义默认配置文件路径
        public static string CONFIG_FILE_PATH = @"..\etc\norrezo_report.properties";
        //宏定义数据库文件路径
        public static string RPT_DATABASE_PATH = @"..\export.db";

        //以('csv','csv','csv')的格式写csv
        public static string CSV_FORMT_1COMMA = ",";
        public static string CSV_FORMT_2COMMA = ",,";
        public static string CSV_FORMT_3COMMA = ",,,";


    }
}
