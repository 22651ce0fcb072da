using System;
using System.Runtime.InteropServices;
using NorreZo.CommonUtil;

namespace NorreZo.Manage
{
    internal interface NaInvokable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string Invoke(string xml);
    }

    /// <summary>
    /// Class which sends the request xml to the filer and 
    /// receives the output produced by filer to the xml request.
    /// </summary>
    internal partial class NaRPCTarget : NaInvokable
    {
        // Structures and constants of DLLs.

        private const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 256;
        /// <summary>
        /// Each flag is a single bit of the Win32 FormatMessage API, so flags can be OR-ed together
        /// in one call.
        /// </summary>
        private const uint FORMAT_MESSAGE_FROM_HMODULE = 2048;
        private const uint FORMAT_MESSAGE_FROM_SYSTEM = 4096;
        private const uint FORMAT_MESSAGE_IGNORE_INSERTS = 512;

        /// <summary>
        /// LoadLibraryEx flag that maps a module only to read its resources, such as message
        /// tables, without running its code.
        /// </summary>
        private const uint LOAD_LIBRARY_AS_DATAFILE = 2;


        /// <summary>
        /// Sequential layout keeps fields in declared order, which must match the native
        /// SYSTEM_INFO struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SYSTEM_INFO
        {
            public uint dwOemId;
            public uint dwPageSize;
            public UIntPtr lpMinimumApplicationAddress;
            public UIntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort dwProcessorLevel;
            public ushort dwProcessorRevision;
        }
        //Functions that are imported using pinvoke...
        [DllImport("kernel32")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static extern void GetSystemInfo(ref SYSTEM_INFO cpuinfo);

        ///<summary>

        /// Hostname or IP address of the filer that we are trying to connect to.
        /// </summary>
        protected string HostName;
    }

}
