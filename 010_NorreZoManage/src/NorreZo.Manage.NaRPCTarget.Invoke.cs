using System.Net;

namespace NorreZo.Manage
{
    internal partial class NaRPCTarget
    {
        /// <summary>
        /// Sends the request XML to the ONTAPI servlet of the filer named by HostName over HTTP and
        /// returns the filer's reply XML.
        /// </summary>
        public string Invoke(string xml)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                return client.UploadString("http://" + HostName + "/servlets/netapp.servlets.admin.XMLrequest_filer", xml);
            }
        }
    }
}
