namespace MiraTro
{
    /// <summary>
    /// Simple log severity enum.
    /// </summary>
    public enum LogSeverity
    {
        /// <summary>
        /// Members take 0 to 3 in declared order, so reordering changes their numeric values.
        /// </summary>
        Error,
        Warn,
        Info,
        Debug
    }
}
