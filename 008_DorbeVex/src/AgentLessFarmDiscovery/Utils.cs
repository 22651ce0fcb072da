// The product libraries DomainGroupInfo.cs names in using directives: the logon kinds it passes to Impersonator, and (TrustHandler)
// nothing it uses.
namespace Alvovio.NorreZo.AgentLessDiscovery.SharePoint.TrustHandler
{
}

namespace Alvovio.NorreZo.Common.AgentLessDiscovery.Utils
{
    public enum ImpersonationLogonType
    {
        Logon32LogonNewCredentials = 9,
    }

    public enum ImpersonationLogonProvider
    {
        Logon32ProviderWinnt50 = 3,
    }
}
