namespace Process
{
    /// <summary>
    /// One process of the process table, as ProcessController writes it out: every value is text.
    /// </summary>
    internal interface IProcessNewInfo
    {
        string BasePri { get; set; }
        string CPU { get; set; }
        string CPUTime { get; set; }
        string GDIObjects { get; set; }
        string Handles { get; set; }
        string ImageName { get; set; }
        string IOOther { get; set; }
        string IOOtherBytes { get; set; }
        string IOReadBytes { get; set; }
        string IOReads { get; set; }
        string IOWriteBytes { get; set; }
        string IOWrites { get; set; }
        string MemDelta { get; set; }
        string MemUsage { get; set; }
        string NPPool { get; set; }
        string PagedPool { get; set; }
        string PageFaults { get; set; }
        string PeakMemUsage { get; set; }
        string PFDelta { get; set; }
        string PID { get; set; }
        string SessionId { get; set; }
        string Threads { get; set; }
        string UserName { get; set; }
        string UserObjects { get; set; }
        string VMSize { get; set; }
    }

    internal class ProcessNewInfo : IProcessNewInfo
    {
        public string BasePri { get; set; }
        public string CPU { get; set; }
        public string CPUTime { get; set; }
        public string GDIObjects { get; set; }
        public string Handles { get; set; }
        public string ImageName { get; set; }
        public string IOOther { get; set; }
        public string IOOtherBytes { get; set; }
        public string IOReadBytes { get; set; }
        public string IOReads { get; set; }
        public string IOWriteBytes { get; set; }
        public string IOWrites { get; set; }
        public string MemDelta { get; set; }
        public string MemUsage { get; set; }
        public string NPPool { get; set; }
        public string PagedPool { get; set; }
        public string PageFaults { get; set; }
        public string PeakMemUsage { get; set; }
        public string PFDelta { get; set; }
        public string PID { get; set; }
        public string SessionId { get; set; }
        public string Threads { get; set; }
        public string UserName { get; set; }
        public string UserObjects { get; set; }
        public string VMSize { get; set; }
    }
}
