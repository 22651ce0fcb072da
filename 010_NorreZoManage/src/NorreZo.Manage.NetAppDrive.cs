/*
 * Holds a per-instance result cache and report name, plus a static sdcli path and log shared by
 * all instances.
 */
using System.Xml.XPath;
using System.Collections.Generic;
using NorreZo.CommonUtil;

namespace NorreZo.Manage
{
    public class NetAppDrive
    {
        private List<string> mProcessResultCache = new List<string>();
        private static string mSdcliPath = string.Empty;
        private string reportFileName = string.Empty;
        public static AveServerEventLog mLog = new AveServerEventLog(null);
    }
}
