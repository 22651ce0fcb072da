/*
 * Gathers facts about the host machine: OS name and edition, processor architecture, physical
 * memory, free disk space, installed .NET and SharePoint versions, registered owner and
 * organization, and standard folder paths. It also writes one registry value, the retention
 * setting of a named event log. Every member is static and no state is kept between calls, so each
 * call queries Windows afresh through P/Invoke, the registry, WMI or reflection, and the calls can
 * be made in any order. Several methods catch failures and return an empty string, false or a
 * fallback text instead. The memory and disk-space methods have no handler, so their exceptions
 * reach the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using ServerUninstall;
using ElbeTix;
namespace ServerUninstall
{
	public class CheckInstall
	{


		/// <summary>
		/// Sequential-layout class passed to GetVersionEx, which fills it in place.
		/// dwOSVersionInfoSize must be set to the marshalled size before the call. szCSDVersion is
		/// marshalled as a fixed 128-character inline buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class OSVERSIONINFO
		{
			public int dwOSVersionInfoSize;
			public int dwMajorVersion;
			public int dwMinorVersion;
			public int dwBuildNumber;
			public int dwPlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
		}//OSVERSIONINFO（5个）－－操作系统版本信息 System.Diagnostics.OperatingSystem  

		/// <summary>
		/// Derives from OSVERSIONINFO so that the base fields come first and the service pack,
		/// suite mask and product type follow. GetVersionEx fills these extra fields only when the
		/// size field reports this larger layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class OSVERSIONINFOEX : OSVERSIONINFO
		{
			public Int16 wServicePackMajor;
			public Int16 wServicePackMinor;
			public Int16 wSuiteMask;
			public byte wProductType;
			public byte wReserved;
		}//OSVERSIONINFOEX（9个）－－操作系统版本信息 System.Diagnostics.OperatingSystem

		[DllImport("kernel32.dll", EntryPoint = "GetVersionEx")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GetVersionEx([In, Out] OSVERSIONINFO versionInfo);

		/// <summary>
		/// Values compared with dwPlatformId, wProductType and the wSuiteMask bits in
		/// GetOperationSystemName.
		/// </summary>
		private const Int32 VER_PLATFORM_WIN32s = 0;
		private const Int32 VER_PLATFORM_WIN32_WINDOWS = 1;
		private const Int32 VER_PLATFORM_WIN32_NT = 2;
		private const Int32 VER_NT_WORKSTATION = 1;
		private const Int32 VER_NT_DOMAIN_CONTROLLER = 2;
		private const Int32 VER_NT_SERVER = 3;
		private const Int32 VER_SUITE_SMALLBUSINESS = 0x0001;
		private const Int32 VER_SUITE_ENTERPRISE = 0x0002;
		private const Int32 VER_SUITE_TERMINAL = 0x0010;
		private const Int32 VER_SUITE_DATACENTER = 0x0080;
		private const Int32 VER_SUITE_SINGLEUSERTS = 0x0100;
		private const Int32 VER_SUITE_PERSONAL = 0x0200;
		private const Int32 VER_SUITE_BLADE = 0x0400;


		[StructLayout(LayoutKind.Sequential)]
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
			public uint dwProcessorLevel;
			public uint dwProcessorRevision;
		}//SYSTEMINFO（10个）－－操作系统版本信息
		
		[DllImport("kernel32", EntryPoint = "GetSystemInfo")]
		public static extern void GetSystemInfo(ref SYSTEM_INFO cpuinfo);

		/// <summary>
		/// Filled by GlobalMemoryStatus. Sizes are in bytes, held in 32-bit fields, and MemorySize
		/// and MemoryExtSize divide them down to megabytes.
		/// </summary>
		public struct MEMORY_INFO
		{
			public uint dwLength;
			public uint dwMemoryLoad;
			public uint dwTotalPhys;
			public uint dwAvailPhys;
			public uint dwTotalPageFile;
			public uint dwAvailPageFile;
			public uint dwTotalVirtual;
			public uint dwAvailVirtual;
		}//MEMORYSTATUS（8个）－－内存使用情况
		[DllImport("kernel32", EntryPoint = "GlobalMemoryStatus")]
		public static extern void GlobalMemoryStatus(ref MEMORY_INFO meminfo);

		/// <summary>
		/// Reads RegisteredOwner from the Windows NT CurrentVersion key. If the key cannot be
		/// opened or the value is missing, the resulting exception is caught and an empty string is
		/// returned.
		/// </summary>
		public static string GetUserInfoUser()
		{
			string username = "";
			try
			{
				Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey reg2 = reg.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", true);
				username = reg2.GetValue("RegisteredOwner").ToString();
				return username;
			}
			catch (System.Exception)
			{
				return username;
			}
			

		}//GetUserInfoUser

		/// <summary>
		/// Fills SYSTEM_INFO through GetSystemInfo and returns true only when dwOemId is exactly 9.
		/// Any other value, or an exception, gives false.
		/// </summary>
		public static Boolean JudgeX64()
		{
			try
			{
				CheckInstall.SYSTEM_INFO sys = new CheckInstall.SYSTEM_INFO();
				CheckInstall.GetSystemInfo(ref sys);

				String ProgFile = GetParameter.path;

				if (sys.dwOemId == 9)//X64
				{
					return true;

				}
				else
				{

					return false;

				}
			}
			catch (System.Exception)
			{
				return false;
			}


		}//JudgeX64

		/// <summary>
		/// Uses the same key as GetUserInfoUser but reads RegisteredOrganization; any failure
		/// yields an empty string.
		/// </summary>
		public static string GetUserInfoUserCompany()
		{
			string usercompany = "";
			try
			{

				Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey reg2 = reg.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", true);
				usercompany = reg2.GetValue("RegisteredOrganization").ToString();
				return usercompany;
			}
			catch (System.Exception)
			{
				return usercompany;
			}
			
			

			


		}//获取公司信息




		/// <summary>
		/// Returns true only when HKLM\Software\&lt;ProductSeriName&gt;\&lt;ProductName&gt; exists
		/// and holds an installpath value, so an existing key without that value still gives false.
		/// Exceptions are logged with the L003 text from ServerInstallation.log in
		/// ServerInstallation.culture, and false is returned.
		/// </summary>
		public static Boolean JudgeHasProduct(string ProductSeriName, string ProductName, EventLogger mylog)
		{

			Boolean flag = false;
			try
			{
				

				Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey reg2 = reg.OpenSubKey(@"Software\" + ProductSeriName + "\\" + ProductName, true);
				if (reg2 != null)//代表以前有安装过的
				{

					if (reg2.GetValue("installpath") != null)
					{
						flag = true;
					}
				}
			}
			catch (System.Exception es)
			{
                mylog.Error(ServerInstallation.log.GetString("L003", ServerInstallation.culture), es);
				
			}
			return flag;
		}//判断是否有以前安装过的在服务器上

		/// <summary>
		/// Checks four registry locations in ascending version order, and each match overwrites
		/// needver, so the last one found wins. For example, with 1.1 and 2.0 both marked "1" the
		/// result is ".Net FrameWork 2.0". If none match, the result is an empty string. A missing
		/// value throws inside its own try, so that version is simply skipped.
		/// </summary>
		public static string GetdotnetVersion()
		{
			String errstr = "";
			String needver = "";
			Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine;
			Microsoft.Win32.RegistryKey reg2 = reg.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework\policy\v1.0");
			if (reg2 != null)
			{
				try
				{
					if (reg2.GetValue("Install").ToString() == "1")
					{
						needver = ".Net FrameWork 1.0";
					}

				}
				catch
				{
				}
			}


			reg2 = reg.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v1.1.4322");
			if (reg2 != null)
			{
				try
				{
					if (reg2.GetValue("Install").ToString() == "1")
					{
						needver = ".Net FrameWork 1.1";
					}

				}
				catch
				{
				}
			}

			reg2 = reg.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v2.0.50727");
			if (reg2 != null)
			{
				try
				{
					if (reg2.GetValue("Install").ToString() == "1")
					{
						needver = ".Net FrameWork 2.0";
					}

				}
				catch
				{
				}
			}

			reg2 = reg.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.0\Setup");
			if (reg2 != null)
			{
				try
				{
					if (reg2.GetValue("InstallSuccess").ToString() == "1")
					{
						needver = ".Net FrameWork 3.0";
					}

				}
				catch
				{
					errstr = "v2.0.50727";
				}
			}
			errstr =needver;
			return errstr;
		}//检测.net 版本


		/// <summary>
		/// Loads Microsoft.SharePoint.dll from the version 12 ISAPI folder under the common program
		/// files path, creates SPGlobalAdmin by reflection and returns its Version property as
		/// text. An absent file gives an empty string, while any exception from loading, creating
		/// or reading gives "MOSS2007".
		/// </summary>
		public static string GetmossVersion()
		{
			String retstr = "";


			try
			{

				String commonfilepath = System.Environment.GetEnvironmentVariable("CommonProgramFiles");
				string smossDllPath = commonfilepath + "\\Microsoft Shared\\Web Server Extensions\\12\\ISAPI\\Microsoft.SharePoint.dll";

				if (System.IO.File.Exists(smossDllPath))
				{

					Assembly action1Assembly = Assembly.LoadFile(smossDllPath);
					object action1TObject = action1Assembly.CreateInstance("Microsoft.SharePoint.Administration.SPGlobalAdmin", false);

					Type action1Type = action1Assembly.GetType("Microsoft.SharePoint.Administration.SPGlobalAdmin", false);
					System.Reflection.PropertyInfo propertyInfo = action1Type.GetProperty("Version");
					string strvision = propertyInfo.GetValue(action1TObject, null).ToString();
					retstr = strvision;

				}
			}
			catch 
			{
				retstr = "MOSS2007";
			}
			
			return retstr;





		}//获取mosss版本


		static public int MemorySize()
		{

			CheckInstall.MEMORY_INFO meminfo = new CheckInstall.MEMORY_INFO();
			CheckInstall.GlobalMemoryStatus(ref meminfo);
			// 1048576 is 1024 × 1024, so bytes become whole megabytes with truncation; for
			// example, 2147483648 bytes gives 2048.
			return (int)(meminfo.dwTotalPhys / 1048576);
		}//内存大小（MB）

		static public int MemoryExtSize()
		{

			CheckInstall.MEMORY_INFO meminfo = new CheckInstall.MEMORY_INFO();
			CheckInstall.GlobalMemoryStatus(ref meminfo);


			// Applies the same byte-to-megabyte conversion to the physical memory currently
			// available.
			return (int)(meminfo.dwAvailPhys / 1048576);

		}//内存剩余大小（MB）

		public static String getSystemDirectoryPath()
		{

			String directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
			return directory;

		}//获取系统文件夹
		public static String getSystemDirectoryPathX64()
		{

			// Appends \SysWow64 to the windir environment variable instead of using a special
			// folder, and does not check that the folder exists.
			string systemx64=System.Environment.GetEnvironmentVariable("windir")+"\\SysWow64";
			return systemx64;

		}//获取系统文件夹x64



		public static String getMyDocumentPath()
		{

			String directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			return directory;


		}//获取我的文档文件夹

		public static String GetDesktopPath()
		{

			String directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
			return directory;
		}//返回桌面文件夹地址
		public static String GetQuickPath()
		{



			String directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu);
			return directory;


		}//返回默认启动文件夹
		public static String GetProgramPath()
		{
             String directory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
			 return directory;

		}//返回默认安装文件夹

		public static String GetUserTempPath()
		{

			// Reads TEMP from the process environment only; the call returns null when the
			// variable is not set.
			string temp = System.Environment.GetEnvironmentVariable("TEMP", System.EnvironmentVariableTarget.Process);
			return temp;
		}//返回默认临时文件夹




		public static String GetCpuID()
		{

			try
			{
				//获取CPU序列号代码
				string cpuInfo = null;//cpu序列号

				ManagementClass mc = new ManagementClass("Win32_Processor");
				ManagementObjectCollection moc = mc.GetInstances();
				// Takes the ProcessorId of the first Win32_Processor instance only. With no
				// instances the result stays null, and any WMI or null-value exception yields an
				// empty string.
				foreach (ManagementObject mo in moc)
				{

					cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
					break;

				}
				return cpuInfo;
			}
			catch
			{
				return "";
			}





		}//获取CPU ID


		public static string GetOperationSystemName()
		{
			string OSName = String.Empty;

			Boolean OsVersionInfoExGot = true;

			// Tries the extended structure first. The size field tells GetVersionEx which layout
			// it was given, so it must equal the marshalled size of the object actually passed.
			OSVERSIONINFO osvi = new OSVERSIONINFOEX();
			osvi.dwOSVersionInfoSize = Marshal.SizeOf(osvi);

			OsVersionInfoExGot = GetVersionEx(osvi);

			// On failure it falls back to the basic structure. OsVersionInfoExGot stays false, so
			// the edition checks below, which cast to OSVERSIONINFOEX, are skipped.
			if (!OsVersionInfoExGot)
			{
				osvi = new OSVERSIONINFO();
				osvi.dwOSVersionInfoSize = Marshal.SizeOf(osvi);

				Boolean OsVersionInfoGot = GetVersionEx(osvi);

				if (!OsVersionInfoGot)
				{
					return "Cannot get system version information";
				}
			}

			switch (osvi.dwPlatformId)
			{
				case VER_PLATFORM_WIN32_NT://对NT系操作系统的处理

					// Base names are chosen by major.minor: 6.0, 5.2, 5.1 and 5.0. Any other NT
					// version, including 4.x, leaves OSName empty before edition text is appended.
					if (osvi.dwMajorVersion == 6 && osvi.dwMinorVersion == 0)
					{
						OSName = "Microsoft Windows Vista ";
					}

					if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 2)
					{
						OSName = "Microsoft Windows Server 2003, ";
					}

					if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 1)
					{
						OSName = "Microsoft Windows XP ";
					}

					if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 0)
					{
						OSName = "Microsoft Windows 2000 ";
					}

					if (OsVersionInfoExGot)
					{
						// For workstation products, 4.x gets "Workstation 4.0", and otherwise the
						// personal suite bit picks Home over Professional. For example, 5.1
						// without that bit gives "Microsoft Windows XP Professional Edition "
						// before the CSD text.
						if (((OSVERSIONINFOEX)osvi).wProductType == VER_NT_WORKSTATION)
						{
							if (osvi.dwMajorVersion == 4)
							{
								OSName += "Workstation 4.0 ";
							}
							else if ((((OSVERSIONINFOEX)osvi).wSuiteMask & VER_SUITE_PERSONAL) == VER_SUITE_PERSONAL)
							{
								OSName += "Home Edition ";
							}
							else
							{
								OSName += "Professional Edition ";
							}
						}
						else if (((OSVERSIONINFOEX)osvi).wProductType == VER_NT_DOMAIN_CONTROLLER || ((OSVERSIONINFOEX)osvi).wProductType == VER_NT_SERVER)
						{
							// Server and domain controller editions are picked by suite bits in a
							// fixed priority: Datacenter, then Enterprise, then Blade (shown as
							// Web), else Standard. A mask with several bits set takes the first
							// match.
							if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 2)
							{
								if ((((OSVERSIONINFOEX)osvi).wSuiteMask & VER_SUITE_DATACENTER) == VER_SUITE_DATACENTER)
								{
									OSName += "Datacenter Edition ";
								}
								else if ((((OSVERSIONINFOEX)osvi).wSuiteMask & VER_SUITE_ENTERPRISE) == VER_SUITE_ENTERPRISE)
								{
									OSName += "Enterprise Edition ";
								}
								else if ((((OSVERSIONINFOEX)osvi).wSuiteMask & VER_SUITE_BLADE) == VER_SUITE_BLADE)
								{
									OSName += "Web Edition ";
								}
								else
								{
									OSName += "Standard Edition ";
								}
							}

							else if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 0)
							{
								if ((((OSVERSIONINFOEX)osvi).wSuiteMask & VER_SUITE_DATACENTER) == VER_SUITE_DATACENTER)
								{
									OSName += "Datacenter Server ";
								}
								else if ((((OSVERSIONINFOEX)osvi).wSuiteMask & VER_SUITE_ENTERPRISE) == VER_SUITE_ENTERPRISE)
								{
									OSName += "Advanced Server ";
								}
								else
								{
									OSName += "Server ";
								}
							}

							else if (osvi.dwMajorVersion == 4)
							{
								if ((((OSVERSIONINFOEX)osvi).wSuiteMask & VER_SUITE_ENTERPRISE) == VER_SUITE_ENTERPRISE)
								{
									OSName += "Server 4.0, Enterprise Edition ";
								}
								else
								{
									OSName += "Server 4.0 ";
								}
							}
						}
					}

					break;

				case VER_PLATFORM_WIN32_WINDOWS://对9X系操作系统的处理

					// 9x versions are told apart by minor version 0, 10 and 90. The second
					// character of szCSDVersion marks OSR2 or SE.
					if (osvi.dwMajorVersion == 4 && osvi.dwMinorVersion == 0)
					{
						OSName = "Microsoft Windows 95 ";
						if (osvi.szCSDVersion[1] == 'C' || osvi.szCSDVersion[1] == 'B')
						{
							OSName += "OSR2 ";
						}
					}
					if (osvi.dwMajorVersion == 4 && osvi.dwMinorVersion == 10)
					{
						OSName = "Microsoft Windows 98 ";
						if (osvi.szCSDVersion[1] == 'A')
						{
							OSName += "SE ";
						}
					}
					if (osvi.dwMajorVersion == 4 && osvi.dwMinorVersion == 90)
					{
						OSName = "Microsoft Windows Millennium Edition";
					}
					break;

				case VER_PLATFORM_WIN32s:

					OSName = "Microsoft Win32s";
					break;
				default:

					OSName = "Unknown System";
					break;

			}

			// The service pack text is appended on every path that reaches here, so it always
			// follows the name and edition.
			OSName += osvi.szCSDVersion;

			return OSName;

		}//检测操作系统系统



		/// <summary>
		/// driver is placed inside a WMI object path and is expected to be a device id such as
		/// "C:", and num is in megabytes. Returns false only when free whole megabytes fall below
		/// num, so an exact match counts as enough. For example, 10737418240 free bytes is 10240
		/// MB, which fails for num 20000.
		/// </summary>
		public static Boolean CheckFreeSpace(string driver, long num)
		{
			long diskFreeSize;
			ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid='" + driver + "'");
			disk.Get();
			diskFreeSize = Convert.ToInt64(disk["FreeSpace"]) / 1048576;
			if (diskFreeSize < num)
				return false;
			return true;

		}//监测磁盘空间是否够安装

		/// <summary>
		/// 检测是否安装SharePoint
		/// </summary>
		/// <returns></returns>
		public static string CheckSharePoint()
		{
			string result = "";
			try
			{
				int Sharepointversion = 0;//微软的上线文件的改版 如果是2008 年9月30号以前的安装的版本 这个build 是小于6023 的
				String commonfilepath = System.Environment.GetEnvironmentVariable("CommonProgramFiles");
				string smossDllPath = commonfilepath + "\\Microsoft Shared\\Web Server Extensions\\12\\ISAPI\\Microsoft.SharePoint.dll";
				if (System.IO.File.Exists(smossDllPath))
				{
					FileVersionInfo myFileVersion = FileVersionInfo.GetVersionInfo(smossDllPath);
					Sharepointversion = myFileVersion.ProductBuildPart;
				}
				else
				{

					result = "true";//表示没安装
				}
				// result stays empty only when the DLL exists with a product build of 6023 or
				// more. A missing file leaves the build at 0, so both branches give "true", as
				// does any exception. For example, build 6219 returns "" and build 6000 returns
				// "true".
				if (Sharepointversion < 6023)//如果是微软的2008/09/30 release版本之前
				{
					result = "true";//表示需要安装

				}
			}
			catch (Exception)
			{
				result = "true";//表示没安装

			}
			return result;

		}//检测版本号是否合法

		/// <summary>
		/// 设置eventlog的日志文件的retention属性
		/// </summary>
		/// <param name="EventlogName"></param>
		public static void SetEventLog(string EventlogName)
		{

			try
			{
				RegistryKey reg = Registry.LocalMachine;
				// Sets Retention to 0 for the named log under ControlSet001. If the key is
				// missing, the null key throws and the catch swallows it, as it does any other
				// failure.
				RegistryKey reg3 = reg.OpenSubKey(@"SYSTEM\ControlSet001\Services\Eventlog\" + EventlogName, true);
				reg3.SetValue("Retention", 0);
				reg3.Close();
				reg.Close();
			}
			catch
			{

			}

		}//重置eventlog内容
	}
}
