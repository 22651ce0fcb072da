/*
 * Declares four log severity levels, from Error at zero to Debug at three.
 */
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using System.Diagnostics;

namespace StartService
{
    public enum LogSeverity
    {
        Error,
        Warn,
        Info,
        Debug
    }
}
