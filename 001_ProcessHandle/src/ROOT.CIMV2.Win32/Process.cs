namespace ROOT.CIMV2.Win32
{
    using System.Collections;
    using System.Management;

    /// <summary>
    /// Early-bound class of the WMI class root\CIMV2:Win32_Process, with the members ProcessController uses.
    /// </summary>
    public class Process
    {
        private readonly ManagementObject instance;

        public Process(ManagementObject instance)
        {
            this.instance = instance;
        }

        public uint ProcessId { get { return (uint)instance["ProcessId"]; } }

        public string Name { get { return (string)instance["Name"]; } }

        public uint PageFaults { get { return (uint)instance["PageFaults"]; } }

        public uint ThreadCount { get { return (uint)instance["ThreadCount"]; } }

        /// <summary>The method GetOwner: the domain and user the process runs as; returns WMI's ReturnValue.</summary>
        public uint GetOwner(out string Domain, out string User)
        {
            ManagementBaseObject outParams = instance.InvokeMethod("GetOwner", null, null);
            Domain = (string)outParams["Domain"];
            User = (string)outParams["User"];
            return (uint)outParams["ReturnValue"];
        }

        public static ProcessCollection GetInstances()
        {
            return new ProcessCollection(new ManagementClass("Win32_Process").GetInstances());
        }

        public class ProcessCollection : IEnumerable
        {
            private readonly ManagementObjectCollection instances;

            public ProcessCollection(ManagementObjectCollection instances)
            {
                this.instances = instances;
            }

            public int Count { get { return instances.Count; } }

            public IEnumerator GetEnumerator()
            {
                foreach (ManagementObject instance in instances)
                {
                    yield return new Process(instance);
                }
            }
        }
    }
}
