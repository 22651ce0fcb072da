namespace Process
{
    /// <summary>
    /// Defines the base priority of a process is changed.
    /// </summary>
    internal enum ProcessBasePrority : int
    {
        /// <summary>
        /// Not available.
        /// </summary>
        NotAvailable = 0,

        /// <summary>
        /// Low priority.
        /// </summary>
        Low = 4,

        /// <summary>
        /// Below normal priority.
        /// </summary>
        BelowNormal = 6,

        /// <summary>
        /// Normal priority.
        /// </summary>
        Normal = 8,

        /// <summary>
        /// Above normal priority.
        /// </summary>
        AboveNormal = 10,

        /// <summary>
        /// High priority.
        /// </summary>
        High = 13,

        /// <summary>
        /// Real time priority.
        /// </summary>
        RealTime = 24
    }
}
