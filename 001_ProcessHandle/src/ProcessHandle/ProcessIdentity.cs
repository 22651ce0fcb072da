namespace ProcessHandle
{
    /// <summary>
    /// The process indentity is defined by processId and processName.
    /// </summary>
    internal struct ProcessIdentity
    {
        #region Fields
        /// <summary>
        /// Represents the processId.
        /// </summary>
        public uint m_ProcessId;

        /// <summary>
        /// Represents the processFriendlyName.
        /// </summary>
        public string m_ProcessFriendlyName;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ProcessIdentity struct.
        /// </summary>
        /// <param name="processId">Represents the process ID.</param>
        /// <param name="processFriendlyName">Represents the process friendly name.</param>
        public ProcessIdentity(uint processId, string processFriendlyName)
        {
            m_ProcessId = processId;
            m_ProcessFriendlyName = processFriendlyName;
        }
        #endregion
    }
}
