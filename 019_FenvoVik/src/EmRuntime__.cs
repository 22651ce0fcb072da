/*
 * Picks one of three native libraries by processor architecture and forwards one call to it. The
 * static constructor runs once, before any member is used. It stores the first field filled by
 * GetSystemInfo in flag. __emruntime_gxxx then branches on that value and calls the matching
 * import. Each import is bound to its own DLL under the same entry point name.
 */
using System;
using System.Runtime.InteropServices;

public class EmRuntime__
{
    /// <summary>
    /// Only dwOemId, the first field, is read after GetSystemInfo fills this struct.
    /// </summary>
    private struct SYSTEM_INFO
    {
        public uint dwOemId;
        public uint dwPageSize;
        public uint lpMinimumApplicationAddress;
        public uint lpMaximumApplicationAddress;
        public uint dwActiveProcessorMask;
        public uint dwNumberOfProcessors;
        public uint dwProcessorType;
        public uint dwAllocationGranularity;
        public uint dwProcessorLevel;
        public uint dwProcessorRevision;
    }

    [DllImport("kernel32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static extern void GetSystemInfo(ref SYSTEM_INFO cpuinfo);

    /// <summary>
    /// A DllImport library is loaded only when its stub is first called, so only the library
    /// matching flag has to be present.
    /// </summary>
    [DllImport("EmRuntime_X86.dll", EntryPoint = "__emruntime_gxxx")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static extern int __emruntime_gxxx_X86();
    [DllImport("EmRuntime_X64.dll", EntryPoint = "__emruntime_gxxx")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static extern int __emruntime_gxxx_X64();
    [DllImport("EmRuntime_IA64.dll", EntryPoint = "__emruntime_gxxx")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static extern int __emruntime_gxxx_IA64();

    private static uint flag;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static EmRuntime__()
    { 
        flag = 0;
        // If GetSystemInfo throws, for example because kernel32 cannot be loaded, flag stays 0 and
        // calls go to the X86 library.
        try
        {
            SYSTEM_INFO sinfo = new SYSTEM_INFO();
            GetSystemInfo(ref sinfo);
            flag = sinfo.dwOemId;
        }
        catch (Exception)
        { 
            flag = 0;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int __emruntime_gxxx()
    {
        // "0"表示当前为32位程序
        if(flag == 0)
        {
            return __emruntime_gxxx_X86();
        }
        // "9"表示当前为64位程序(64位上的.NET)
        else if(flag == 9)
        {
            return __emruntime_gxxx_X64();
        }
        // "6"表示当前为64位程序(IA64上的.NET)
        else if(flag == 6)
        {
            return __emruntime_gxxx_IA64();
        }
        else
        {
            // Any value other than 0, 9 or 6 returns 0 without loading any native library.
            return 0;
        }
    }
}
