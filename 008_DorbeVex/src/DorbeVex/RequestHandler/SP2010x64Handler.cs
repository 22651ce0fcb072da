/*
 * Performs the same reads as the SP2007 handler, but under the Wow6432Node 14.0 ConfigDB key. A
 * readable dsn yields SP2010, and DoGetConnectionInfo returns dsn and id as the connection string
 * and farm ID. Failures are rethrown as Exceptions whose messages start 'No SP2010x64' or 'No
 * SP2010X64'. RegistryHandlerContext builds it as the last real handler, with a NullHandler as its
 * successor.
 */
using System;
using System.Management;

namespace DorbeVex.RequestHandler
{
    public class SP2010x64Handler:SPRegistryHandler
    {
        /// <summary>
        /// RegistryHandlerContext uses this constructor to attach the closing NullHandler.
        /// </summary>
        public SP2010x64Handler(Handler handler)
        {
            this.successor = handler;
        }
        public SP2010x64Handler():base()
        {
        }
        protected override FarmEnviroment DoGetEnviroment(ManagementBaseObject inParams, ManagementClass registry)
        {
            try
            {
                inParams["sSubKeyName"] = "SOFTWARE\\Wow6432Node\\Microsoft\\Shared Tools\\Web Server Extensions\\14.0\\Secure\\ConfigDB";
                inParams["sValueName"] = "dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;
                using (ManagementBaseObject outParams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    // An absent dsn leaves sValue null, so ToString throws and the catch reports
                    // no SP2010x64 instead of returning SP2010.
                    string connection=outParams["sValue"].ToString();
                    return FarmEnviroment.SP2010;
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(String.Format("No SP2010x64 : {0}", e.ToString()));
            }
        }
        protected override ConnectionInfo DoGetConnectionInfo(ManagementBaseObject inParams, ManagementClass registry)
        {
            ConnectionInfo connectionInfo = new ConnectionInfo();
            try
            {
                inParams["sSubKeyName"] = "SOFTWARE\\Wow6432Node\\Microsoft\\Shared Tools\\Web Server Extensions\\14.0\\Secure\\ConfigDB";
                inParams["sValueName"] = "dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;
                using (ManagementBaseObject outParams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    connectionInfo.Connection = outParams["sValue"].ToString();
                }
                // Reuses the key and root from the dsn read and changes only the value name to
                // read the farm id.
                inParams["sValueName"] = "id";
                using (ManagementBaseObject outParams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    connectionInfo.FarmId = outParams["sValue"].ToString();
                }
                return connectionInfo;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(String.Format("No SP2010X64 : {0}", e.ToString()));
            }
        }
    }
}
