namespace ROOT.CIMV2.Win32
{
    using System.Collections;
    using System.Management;

    /// <summary>
    /// Early-bound class of the WMI class root\CIMV2:Win32_PerfRawData_PerfProc_Process (raw, cumulative counters), with the
    /// members ProcessController uses.
    /// </summary>
    public class PerfRawData_PerfProc_Process
    {
        private readonly ManagementObject instance;

        public PerfRawData_PerfProc_Process(ManagementObject instance)
        {
            this.instance = instance;
        }

        public uint IDProcess { get { return (uint)instance["IDProcess"]; } }

        public ulong PercentProcessorTime { get { return (ulong)instance["PercentProcessorTime"]; } }

        public ulong Timestamp_Sys100NS { get { return (ulong)instance["Timestamp_Sys100NS"]; } }

        public ulong IOOtherOperationsPersec { get { return (ulong)instance["IOOtherOperationsPersec"]; } }

        public ulong IOOtherBytesPersec { get { return (ulong)instance["IOOtherBytesPersec"]; } }

        public ulong IOReadBytesPersec { get { return (ulong)instance["IOReadBytesPersec"]; } }

        public ulong IOReadOperationsPersec { get { return (ulong)instance["IOReadOperationsPersec"]; } }

        public ulong IOWriteBytesPersec { get { return (ulong)instance["IOWriteBytesPersec"]; } }

        public ulong IOWriteOperationsPersec { get { return (ulong)instance["IOWriteOperationsPersec"]; } }

        public uint PoolNonpagedBytes { get { return (uint)instance["PoolNonpagedBytes"]; } }

        public uint PoolPagedBytes { get { return (uint)instance["PoolPagedBytes"]; } }

        public static PerfRawData_PerfProc_ProcessCollection GetInstances()
        {
            return new PerfRawData_PerfProc_ProcessCollection(new ManagementClass("Win32_PerfRawData_PerfProc_Process").GetInstances());
        }

        public class PerfRawData_PerfProc_ProcessCollection : IEnumerable
        {
            private readonly ManagementObjectCollection instances;

            public PerfRawData_PerfProc_ProcessCollection(ManagementObjectCollection instances)
            {
                this.instances = instances;
            }

            public int Count { get { return instances.Count; } }

            public IEnumerator GetEnumerator()
            {
                foreach (ManagementObject instance in instances)
                {
                    yield return new PerfRawData_PerfProc_Process(instance);
                }
            }
        }
    }
}
