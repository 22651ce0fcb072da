/*
 * Builds a StdRegProv class bound to the target's root/default namespace. The connection is
 * remote, as Domain\Username with no timeout limit, when request.IsWm is set, and local otherwise.
 */
using System;
using System.Management;

namespace DorbeVex.RequestHandler
{
    public class HandlerHelper
    {
        public static ManagementClass GetRegistry(Request request)
        {
            ManagementScope mScope = null;
            if (request.IsWm)
            {
                ConnectionOptions oConnection = new ConnectionOptions();
                oConnection.Username = request.Domain + "\\" + request.Username;
                oConnection.Password = request.Password;
                oConnection.Timeout = TimeSpan.MaxValue;
                mScope = new ManagementScope("//" + request.Dnsname + "/root/default", oConnection);
            }
            else
            {
                // The local scope ignores the request's credentials and runs as the current
                // process identity.
                mScope = new ManagementScope("//./root/default");
            }
            return new ManagementClass(mScope, new ManagementPath("StdRegProv"), null);
        }
    }
}
