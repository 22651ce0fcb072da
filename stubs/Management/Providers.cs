// The WMI classes and methods the parts use, answered from this machine: Win32_Process (processes from /proc; Create starts a
// command line, GetOwner names a process's user), Win32_PerfRawData_PerfProc_Process (raw cumulative counters: CPU time in
// 100 ns units from /proc/<pid>/stat, I/O operations and bytes from /proc/<pid>/io, the page tables as the non-paged pool),
// Win32_LogicalDisk, Win32_ComputerSystem, Win32_NetworkAdapterConfiguration (this machine's addresses), and
// StdRegProv.GetStringValue on the registry of the run. The machine's disk is C:, the folder C$ of the run folder (RUN_DIR,
// set by stubs/run): the share stand-in (win32's WNetAddConnection2W) gives \\<this machine>\C$ as that folder, and
// Win32_Process.Create runs a program named by C:\... from it, in its own folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace System.Management
{
    static class Providers
    {
        /// <summary>The instances of a class that satisfy a WQL condition ("p=v [AND p!=v ...]", null for all).</summary>
        internal static List<ManagementObject> Instances(string className, string where)
        {
            List<ManagementObject> all;
            switch (className.ToLowerInvariant())
            {
                case "win32_process": all = Processes(false); break;
                case "win32_perfrawdata_perfproc_process": all = Processes(true); break;
                case "win32_logicaldisk": all = Disks(); break;
                case "win32_computersystem": all = new List<ManagementObject> { ComputerSystem() }; break;
                case "win32_networkadapterconfiguration": all = Adapters(); break;
                default: throw new ManagementException("Invalid class");
            }
            return all.FindAll(instance => Matches(instance, where));
        }

        static bool Matches(ManagementObject instance, string where)
        {
            if (where == null) return true;
            foreach (string condition in Regex.Split(where, @"\s+and\s+", RegexOptions.IgnoreCase))
            {
                Match test = Regex.Match(condition, @"^\s*(\w+)\s*(!=|<>|=)\s*'?([^']*?)'?\s*$");
                if (!test.Success) throw new ManagementException("Invalid query");
                object value;
                instance.values.TryGetValue(test.Groups[1].Value, out value);
                bool equal = string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture), test.Groups[3].Value, StringComparison.OrdinalIgnoreCase);
                if (equal != (test.Groups[2].Value == "=")) return false;
            }
            return true;
        }

        static ManagementObject New(string className)
        {
            return new ManagementObject { className = className };
        }

        static List<ManagementObject> Processes(bool performance)
        {
            var list = new List<ManagementObject>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                uint pid;
                if (!uint.TryParse(Path.GetFileName(dir), out pid)) continue;
                try
                {
                    // /proc/<pid>/stat: "pid (comm) state ...": fields[n - 3] is field n of proc(5).
                    string stat = File.ReadAllText(dir + "/stat");
                    string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                    string name = System.Diagnostics.Process.GetProcessById((int)pid).ProcessName;
                    ManagementObject instance;
                    if (performance)
                    {
                        Dictionary<string, ulong> io = Numbers(dir + "/io"), status = Numbers(dir + "/status");
                        instance = New("Win32_PerfRawData_PerfProc_Process");
                        instance["IDProcess"] = pid;
                        instance["Name"] = name;
                        // utime + stime in clock ticks of 10 ms.
                        instance["PercentProcessorTime"] = (ulong.Parse(fields[11]) + ulong.Parse(fields[12])) * 100000UL;
                        instance["Timestamp_Sys100NS"] = (ulong)DateTime.UtcNow.ToFileTimeUtc();
                        instance["IOReadOperationsPersec"] = Get(io, "syscr");
                        instance["IOReadBytesPersec"] = Get(io, "rchar");
                        instance["IOWriteOperationsPersec"] = Get(io, "syscw");
                        instance["IOWriteBytesPersec"] = Get(io, "wchar");
                        instance["IOOtherOperationsPersec"] = 0UL;
                        instance["IOOtherBytesPersec"] = 0UL;
                        instance["PoolNonpagedBytes"] = (uint)(Get(status, "VmPTE") * 1024);
                        // Linux keeps no pageable kernel pool per process.
                        instance["PoolPagedBytes"] = 0U;
                    }
                    else
                    {
                        instance = New("Win32_Process");
                        instance["ProcessId"] = pid;
                        instance["Name"] = name;
                        instance["PageFaults"] = (uint)(ulong.Parse(fields[7]) + ulong.Parse(fields[9]));
                        instance["ThreadCount"] = uint.Parse(fields[17]);
                    }
                    list.Add(instance);
                }
                catch (Exception e) when (e is IOException || e is ArgumentException || e is InvalidOperationException)
                {
                    // The process ended meanwhile.
                }
            }
            return list;
        }

        /// <summary>The "name: number" lines of a /proc file (a file the process may not let us read gives none).</summary>
        static Dictionary<string, ulong> Numbers(string file)
        {
            var numbers = new Dictionary<string, ulong>();
            try
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    Match pair = Regex.Match(line, @"^(\w+):\s*(\d+)");
                    if (pair.Success) numbers[pair.Groups[1].Value] = ulong.Parse(pair.Groups[2].Value);
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            return numbers;
        }

        static ulong Get(Dictionary<string, ulong> numbers, string name)
        {
            ulong value;
            return numbers.TryGetValue(name, out value) ? value : 0;
        }

        /// <summary>The folder that stands for a drive of this machine ("C:" or "C$"): the run folder's C$.</summary>
        internal static string Drive(string letter)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("RUN_DIR") ?? Environment.CurrentDirectory, letter.Substring(0, 1).ToUpperInvariant() + "$");
        }

        static List<ManagementObject> Disks()
        {
            Directory.CreateDirectory(Drive("C:"));
            var drive = new DriveInfo(Drive("C:"));
            ManagementObject instance = New("Win32_LogicalDisk");
            instance["Name"] = "C:";
            instance["DeviceID"] = "C:";
            instance["DriveType"] = 3U;
            instance["FreeSpace"] = (ulong)drive.AvailableFreeSpace;
            instance["Size"] = (ulong)drive.TotalSize;
            return new List<ManagementObject> { instance };
        }

        static List<ManagementObject> Adapters()
        {
            var list = new List<ManagementObject>();
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback) continue;
                var addresses = new List<string>();
                foreach (var address in adapter.GetIPProperties().UnicastAddresses) addresses.Add(address.Address.ToString());
                ManagementObject instance = New("Win32_NetworkAdapterConfiguration");
                instance["IPEnabled"] = adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up && addresses.Count > 0;
                instance["IPAddress"] = addresses.ToArray();
                instance["ServiceName"] = adapter.Name;
                list.Add(instance);
            }
            return list;
        }

        static ManagementObject ComputerSystem()
        {
            ManagementObject instance = New("Win32_ComputerSystem");
            instance["Name"] = Environment.MachineName;
            instance["Domain"] = Environment.UserDomainName;
            // The architecture the win32 stand-in's GetSystemInfo reports (stubs/run).
            instance["SystemType"] = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "x86" ? "X86-based PC" : "x64-based PC";
            return instance;
        }

        internal static ManagementBaseObject Invoke(string className, string methodName, ManagementBaseObject inParameters, ManagementObject instance)
        {
            var result = new ManagementBaseObject();
            switch ((className + "." + methodName).ToLowerInvariant())
            {
                case "win32_process.create":
                    string command = ((string)inParameters["CommandLine"]).Trim();
                    int end = command.StartsWith("\"") ? command.IndexOf('"', 1) + 1 : command.IndexOf(' ');
                    if (end <= 0) end = command.Length;
                    string program = command.Substring(0, end).Trim('"');
                    if (Regex.IsMatch(program, @"^[A-Za-z]:\\")) program = Path.Combine(Drive(program), program.Substring(3).Replace('\\', '/'));
                    // The started program finds the product's assemblies where the caller's are (this machine's install).
                    var start = new ProcessStartInfo(program, command.Substring(end).Trim()) { UseShellExecute = false };
                    start.EnvironmentVariables["MONO_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
                    object folder;
                    // Without CurrentDirectory the program runs in its own folder (on Windows, in WMI's: the program
                    // finds its files by its own location, which Mono gives without backslashes).
                    inParameters.values.TryGetValue("CurrentDirectory", out folder);
                    start.WorkingDirectory = (string)folder ?? Path.GetDirectoryName(Path.GetFullPath(program));
                    try
                    {
                        result["ProcessId"] = (uint)System.Diagnostics.Process.Start(start).Id;
                        result["ReturnValue"] = 0U;
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // Path not found.
                        result["ReturnValue"] = 9U;
                    }
                    break;
                case "win32_process.getowner":
                    string uid = Regex.Match(File.ReadAllText("/proc/" + instance["ProcessId"] + "/status"), @"Uid:\s*(\d+)").Groups[1].Value;
                    result["User"] = null;
                    foreach (string entry in File.ReadAllLines("/etc/passwd"))
                    {
                        string[] user = entry.Split(':');
                        if (user.Length > 2 && user[2] == uid) result["User"] = user[0];
                    }
                    result["Domain"] = Environment.MachineName;
                    result["ReturnValue"] = result["User"] != null ? 0U : 8U;
                    break;
                case "stdregprov.getstringvalue":
                    RegistryKey hive;
                    switch (Convert.ToInt64(inParameters["hDefKey"]) & 0xFFFFFFFF)
                    {
                        case 0x80000000: hive = Registry.ClassesRoot; break;
                        case 0x80000001: hive = Registry.CurrentUser; break;
                        case 0x80000003: hive = Registry.Users; break;
                        default: hive = Registry.LocalMachine; break;
                    }
                    RegistryKey key = hive.OpenSubKey((string)inParameters["sSubKeyName"]);
                    object value = key == null ? null : key.GetValue((string)inParameters["sValueName"]);
                    result["sValue"] = value == null ? null : value.ToString();
                    // 2: the key or value is not there (ERROR_FILE_NOT_FOUND).
                    result["ReturnValue"] = value == null ? 2U : 0U;
                    break;
                default:
                    throw new ManagementException("Invalid method");
            }
            return result;
        }
    }
}
