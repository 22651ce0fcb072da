using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class EmRuntime__ {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EmRuntime__() { }

    private static uint flag;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static EmRuntime__()
    {
        EmRuntime__.flag = 0u;
        try
        {
            EmRuntime__.SYSTEM_INFO info = default(EmRuntime__.SYSTEM_INFO);
            EmRuntime__.GetSystemInfo(ref info);
            EmRuntime__.flag = info.dwOemId;
        }
        catch
        {
            EmRuntime__.flag = 0u;
        }
        return;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int __emruntime_gxxx()
    {
        bool notMatched = (EmRuntime__.flag == 0u ? false : true);
        if (!notMatched)
        {
            return EmRuntime__.__emruntime_gxxx_X86();
        }
        notMatched = (EmRuntime__.flag == 6u ? false : true);
        if (!notMatched)
        {
            return EmRuntime__.__emruntime_gxxx_IA64();
        }
        notMatched = (EmRuntime__.flag == 9u ? false : true);
        if (!notMatched)
        {
            return EmRuntime__.__emruntime_gxxx_X64();
        }
        return 0;
    }

    [StructLayout(LayoutKind.Sequential)]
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

    [DllImportAttribute("kernel32", ExactSpelling=false, EntryPoint="GetSystemInfo", PreserveSig=true, CallingConvention=CallingConvention.Winapi, SetLastError=false), MethodImpl(MethodImplOptions.NoInlining)]
    private static extern void GetSystemInfo(ref EmRuntime__.SYSTEM_INFO cpuinfo);
    [DllImportAttribute("EmRuntime_X86.dll", ExactSpelling=false, EntryPoint="__emruntime_gxxx", PreserveSig=true, CallingConvention=CallingConvention.Winapi, SetLastError=false), MethodImpl(MethodImplOptions.NoInlining)]
    private static extern int __emruntime_gxxx_X86();
    [DllImportAttribute("EmRuntime_X64.dll", ExactSpelling=false, EntryPoint="__emruntime_gxxx", PreserveSig=true, CallingConvention=CallingConvention.Winapi, SetLastError=false), MethodImpl(MethodImplOptions.NoInlining)]
    private static extern int __emruntime_gxxx_X64();
    [DllImportAttribute("EmRuntime_IA64.dll", ExactSpelling=false, EntryPoint="__emruntime_gxxx", PreserveSig=true, CallingConvention=CallingConvention.Winapi, SetLastError=false), MethodImpl(MethodImplOptions.NoInlining)]
    private static extern int __emruntime_gxxx_IA64();
}
