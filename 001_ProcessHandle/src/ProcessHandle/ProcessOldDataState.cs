namespace ProcessHandle
{
    /// <summary>
    /// All of old datas are obtained by processor, time and so on.
    /// </summary>
    internal struct ProcessOldDataState
    {
        #region Fields
        /// <summary>
        /// Represents the old value of process CPU.
        /// </summary>
        public ulong OldCpuPercentProcessorTime;

        /// <summary>
        /// Represnets the old Timestamp of proces.
        /// </summary>
        public ulong OldTimeStampSys100Ns;
        #endregion

        #region Construtor
        /// <summary>
        /// Initializes a new instance of the ProcessDataState struct.
        /// </summary>
        /// <param name="processorTime">Represents the old value of CPU processor.</param>
        /// <param name="timeStampSys100Ns">Represnets the old value of processor timestamp.</param>
        public ProcessOldDataState(ulong processorTime, ulong timeStampSys100Ns)
        {
            OldCpuPercentProcessorTime = processorTime;
            OldTimeStampSys100Ns = timeStampSys100Ns;
        }
        #endregion
    }
}
