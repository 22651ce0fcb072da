/*
 * Declares only private fields, with no methods; the AveServerEventLog type comes from
 * NorreZo.CommonUtil.
 */
using NorreZo.CommonUtil;

namespace NorreZo.Manage
{
    class HTTPClient
    {
        private string Content;
        private string CredString;
        private string Name;
        private bool Reserved;
        private int TimeOut;
        private string URI;
        private bool DisableProxy;
        AveServerEventLog mLog;
    }
}
