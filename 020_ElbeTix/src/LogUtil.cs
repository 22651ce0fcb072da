namespace ElbeTix
{
    /// <summary>
    /// Severity of each log
    /// </summary>
    public enum LogSeverity
    {
        /// <summary>
        /// Declared order gives Error 0 up to Debug 3; lower is more severe.
        /// </summary>
        Error,
        Warn,
        Info,
        Debug
    }

    struct LogStruct
    {
        public int level;
        public int parcount;
        public string message;
    }
}
