// The product libraries AgentUninstall.cs and RegReadWrite.cs name in using directives; nothing of them is used.
namespace ElbeTix.AveAESCrypt
{
}

namespace ElbeTix.AveSSL
{
}

namespace RegResourceLibrary
{
}
