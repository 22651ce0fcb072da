/*
 * Defines camelCase string keys for process attributes such as image name, PID, CPU, memory,
 * handle, I/O and host-name values. They are static readonly fields, so they are read without
 * creating an instance.
 */
using Microsoft.VisualBasic;

namespace ProcessHandle
{
	class ProcessConst
	{
		/// <summary>
		/// The constructor is empty and every field is static, so an instance holds no state of its
		/// own.
		/// </summary>
		public ProcessConst()
		{
		}

		// Fields for information about process
		public static readonly string ImageName = "imageName";
		/// <summary>
		/// Being static readonly rather than const, these values are read at run time instead of
		/// being copied into other assemblies at compile time.
		/// </summary>
		public static readonly string PID = "pid";
		public static readonly string UserName = "userName";
		public static readonly string SessionID = "sessionID";
		public static readonly string CPU = "cpu";
		public static readonly string CPUTime = "cpuTime";
		public static readonly string MemUsage = "memUsage";
		public static readonly string PeakMemUsage = "peakMemUsage";
		public static readonly string MemDelta = "memDelta";
		public static readonly string PageFaults = "pageFaults";
		public static readonly string PFDelta = "pfDelta";
		public static readonly string VMSize = "vmSize";
		public static readonly string PagedPool = "pagedPool";
		public static readonly string NPPool = "npPool";
		public static readonly string BasePri = "basePri";
		public static readonly string Handles = "handles";
		public static readonly string Threads = "threads";
		public static readonly string UserObjects = "userObjects";
		public static readonly string GDIObjects = "gdiObjects";
		public static readonly string IOReads = "ioReads";
		public static readonly string IOWrites = "ioWrites";
		public static readonly string IOOther = "ioOther";
		public static readonly string IOReadBytes = "ioReadBytes";
		public static readonly string IOWriteBytes = "ioWriteBytes";
		public static readonly string IOOtherBytes = "ioOtherBytes";
		/// <summary>
		/// The key spellings are unique across all fields.
		/// </summary>
		public static readonly string HostName = "hostName";
	}
}
