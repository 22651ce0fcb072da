/*
 * Picks which native helper library to call by reading the processor architecture once, in the
 * static constructor, and caching it in flag. __emruntime_gxxx then forwards to the export of the
 * same name in the X86, IA64 or X64 DLL and returns its int result. The runtime loads a DllImport
 * library only on the first call through it, so only the DLL that matches the architecture needs
 * to be present.
 */
using System;

public class EmRuntime__
{
	/// <summary>
	/// Cached architecture code. It is 0 both for x86 and when GetSystemInfo throws, so a failed
	/// probe falls back to the X86 library.
	/// </summary>
	private static uint flag;
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	static EmRuntime__()
	{
		EmRuntime__.flag = 0u;
		try
		{
			EmRuntime__.SYSTEM_INFO sYSTEM_INFO = default(EmRuntime__.SYSTEM_INFO);
			EmRuntime__.GetSystemInfo(ref sYSTEM_INFO);
			EmRuntime__.flag = sYSTEM_INFO.dwOemId;
		}
		catch (Exception)
		{
			EmRuntime__.flag = 0u;
		}
	}
	[System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetSystemInfo"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static extern void GetSystemInfo(ref EmRuntime__.SYSTEM_INFO cpuinfo);
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static int __emruntime_gxxx()
	{
		int result;
		// The values follow the Windows processor architecture codes: 0 is x86, 6 is IA64 and 9 is
		// x64. For example, flag 9 calls EmRuntime_X64.dll, and any other code returns 0 without
		// loading a DLL.
		if (EmRuntime__.flag == 0u)
		{
			result = EmRuntime__.__emruntime_gxxx_X86();
		}
		else
		{
			if (EmRuntime__.flag == 6u)
			{
				result = EmRuntime__.__emruntime_gxxx_IA64();
			}
			else
			{
				if (EmRuntime__.flag == 9u)
				{
					result = EmRuntime__.__emruntime_gxxx_X64();
				}
				else
				{
					result = 0;
				}
			}
		}
		return result;
	}
	[System.Runtime.InteropServices.DllImport("EmRuntime_X86.dll", EntryPoint = "__emruntime_gxxx"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static extern int __emruntime_gxxx_X86();
	[System.Runtime.InteropServices.DllImport("EmRuntime_X64.dll", EntryPoint = "__emruntime_gxxx"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static extern int __emruntime_gxxx_X64();
	[System.Runtime.InteropServices.DllImport("EmRuntime_IA64.dll", EntryPoint = "__emruntime_gxxx"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static extern int __emruntime_gxxx_IA64();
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
}
