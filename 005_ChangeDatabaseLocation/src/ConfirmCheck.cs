/*
 * Decides whether a relocation is pending for the data, log or report store. Check picks that
 * type's source and destination paths from static fields on ChangeDatabase, StartCheck sets the
 * matching change flag on ChangeDatabase when the two differ, and Check then reports whether any
 * of the three flags is set.
 */
using System.ServiceProcess;

using System.Windows.Forms;

namespace ChangeDatabaseLocation
{
    //check the source and destination path
    class ConfirmCheck
    {
        public ConfirmCheck()
        {
        }

        //accord the input type to determin wich path to  be checked
        public static bool Check(string type)
        {
            int index = 0;
            if (type == "data")
                index += StartCheck(ChangeDatabase.dataSourcePath, ChangeDatabase.dataDesPath, type);
            if (type == "log")
                index += StartCheck(ChangeDatabase.logSourcePath, ChangeDatabase.logDesPath, type);
            if (type == "report")
                index += StartCheck(ChangeDatabase.reportSourcePath, ChangeDatabase.reportDesPath, type);

            // The flags are only ever set to true here, so once one type differs, later calls for
            // any type also return true.
            bool flag = ChangeDatabase.isDataChange || ChangeDatabase.isLogChange || ChangeDatabase.isReportChange;

            // StartCheck returns 0 on every path, so index stays 0 and the result rests on the
            // flags alone.
            if (index == 0)
            {
                if (flag)
                {
                    return true;
                }
            }

            return false;
        }

        //check the source and destination path
        public static int StartCheck(string source, string destination, string type)
        {
            bool flag = GetString.CompareSourceAndDes(source, destination);
            if (!flag)
            {
                switch (type)
                {
                    case "data":
                        ChangeDatabase.isDataChange = true;
                        break;
                    case "log":
                        ChangeDatabase.isLogChange = true;
                        break;
                    case "report":
                        ChangeDatabase.isReportChange = true;
                        break;
                    default:
                        return 0;
                }
                return 0;
            }
            else
            {
                return 0;
            }
        }
    }
}
