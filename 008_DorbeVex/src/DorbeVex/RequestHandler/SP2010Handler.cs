/*
 * Detects a SharePoint 2010 farm on a machine through a WMI registry class, and reads the farm's
 * configuration database connection string and farm id. Each override fills inParams for
 * GetStringValue under the 14.0 ConfigDB key in the local machine hive and reads back sValue. A
 * missing value surfaces as an exception whose message starts with "No SP2010". The constructors
 * only choose the next handler kept in successor: either a given one or a NullHandler.
 */
using System;
using System.Management;

namespace DorbeVex.RequestHandler
{
    public class SP2010Handler : SPRegistryHandler
    {
        public SP2010Handler(Handler handler)
        {
            this.successor = handler;
        }

        public SP2010Handler()
        {
            this.successor = new NullHandler();
        }

        /// <summary>
        /// Only the presence of the dsn value matters. When it is missing, sValue is null and
        /// reading it throws, so SP2010 is returned only when dsn exists.
        /// </summary>
        protected override FarmEnviroment DoGetEnviroment(ManagementBaseObject inParams, ManagementClass registry)
        {
            try
            {
                inParams["sSubKeyName"] = "SOFTWARE\\Microsoft\\Shared Tools\\Web Server Extensions\\14.0\\Secure\\ConfigDB";
                inParams["sValueName"] = "dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;
                using (var valueResult = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    string dbstring = valueResult["sValue"].ToString();

                    return FarmEnviroment.SP2010;
                }
            }
            catch (Exception ex)
            {
                // The original exception text is kept in the message, but every failure, including
                // a WMI connection error, is reported as "No SP2010".
                throw new Exception(string.Format("No SP2010 : {0}", ex.ToString()));
            }
        }

        protected override ConnectionInfo DoGetConnectionInfo(ManagementBaseObject inParams, ManagementClass registry)
        {
            ConnectionInfo info = new ConnectionInfo();

            try
            {
                //connection and farmId for SP2010
                inParams["sSubKeyName"] = "SOFTWARE\\Microsoft\\Shared Tools\\Web Server Extensions\\14.0\\Secure\\ConfigDB";
                inParams["sValueName"] = "dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;

                using (var valueResult = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    info.Connection = valueResult["sValue"].ToString();
                }

                // Only the value name changes. The subkey and root key set above stay in inParams,
                // so the second read comes from the same ConfigDB key.
                inParams["sValueName"] = "id";

                using (var valueResult = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    info.FarmId = valueResult["sValue"].ToString();
                }

                // If either read fails, control goes to the catch, so a half-filled ConnectionInfo
                // is never returned.
                return info;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("No SP2010 : {0}", ex.ToString()));
            }
        }
    }
}
