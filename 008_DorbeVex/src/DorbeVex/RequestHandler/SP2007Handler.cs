/*
 * Reads the 12.0 ConfigDB key under HKLM through StdRegProv. DoGetEnviroment reports SP2007 when
 * its dsn value can be read. DoGetConnectionInfo returns dsn as the connection string and the id
 * value as the farm ID. Both methods turn any failure into an Exception prefixed 'No SP2007' and
 * work on a registry class and GetStringValue parameter object passed in by the caller.
 */
using System;
using System.Management;

namespace DorbeVex.RequestHandler
{
    public class SP2007Handler : SPRegistryHandler
    {
        /// <summary>
        /// Sets the next handler directly, for callers that build the chain without SetSuccessor.
        /// </summary>
        public SP2007Handler(Handler handler)
        {
            this.successor = handler;
        }
        public SP2007Handler() :base()
        {
        }
        protected override FarmEnviroment DoGetEnviroment(ManagementBaseObject inParams, ManagementClass registry)
        {
            try
            {
                inParams["sSubKeyName"] = "SOFTWARE\\Microsoft\\Shared Tools\\Web Server Extensions\\12.0\\Secure\\ConfigDB";
                inParams["sValueName"] = "dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;
                using (ManagementBaseObject outParams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    // Only a successful read matters. An absent dsn leaves sValue null, ToString
                    // throws, and the catch reports no SP2007.
                    string connection = outParams["sValue"].ToString();
                    return FarmEnviroment.SP2007;
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(String.Format("No SP2007 : {0}", e.ToString()));
            }
        }
        protected override ConnectionInfo DoGetConnectionInfo(ManagementBaseObject inParams, ManagementClass registry)
        {
            ConnectionInfo connectionInfo = new ConnectionInfo();
            try
            {
                inParams["sSubKeyName"] = "SOFTWARE\\Microsoft\\Shared Tools\\Web Server Extensions\\12.0\\Secure\\ConfigDB";
                inParams["sValueName"] = "dsn";
                inParams["hDefKey"] = mLOCAL_MACHINE;
                using (ManagementBaseObject outParams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    connectionInfo.Connection = outParams["sValue"].ToString();
                }
                // The key and root stay set from the dsn read; only the value name changes to
                // fetch the farm id.
                inParams["sValueName"] = "id";
                using (ManagementBaseObject outParams = registry.InvokeMethod("GetStringValue", inParams, null))
                {
                    connectionInfo.FarmId = outParams["sValue"].ToString();
                }
                return connectionInfo;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(String.Format("No SP2007 : {0}", e.ToString()));
            }
        }
    }
}
