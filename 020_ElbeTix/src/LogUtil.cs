namespace ElbeTix
{
    /// <summary>
    /// Severity of each log
    /// </summary>
    public enum JallaZa
    {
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
