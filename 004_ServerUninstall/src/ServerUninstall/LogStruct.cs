/*
 * Declares LogSeverity, ordered from Error 0 to Debug 3, and LogStruct, an internal three-field
 * record.
 */
namespace ServerUninstall
{
    public enum LogSeverity
    {
        Error = 0,
        Warn = 1,
        Info = 2,
        Debug = 3
    }

    internal struct LogStruct
    {
        public int level;
        public int parcount;
        public string message;
    }
}
