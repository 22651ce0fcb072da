/*
 * Copies up to two fixed-name files from the executable's own folder into a fixed folder under
 * Program Files, then deletes both originals. The first command-line argument carries two
 * '|'-separated flags, and each flag chooses whether one of the files is copied. Main first calls
 * JudgeX64, which reads the processor architecture through the native GetSystemInfo call, to
 * choose between the " (x86)" Program Files folder and the plain one. If the target folder is
 * missing, it is created before copying.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace CopyTIVTSMMSP
{
    class Program
    {
        /// <summary>
        /// Folder of the running executable; source files are both read from and deleted from here.
        /// </summary>
        private static string path = Application.StartupPath;
        [DllImport("kernel32")]
        public static extern void GetSystemInfo(ref SYSTEM_INFO cpuinfo);
        /// <summary>
        /// Passed by ref to the native call, so field order and sizes must match the native layout.
        /// dwOemId shares its storage with the processor-architecture word.
        /// </summary>
        public struct SYSTEM_INFO
        {
            public uint dwOemId;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public uint dwProcessorLevel;
            public uint dwProcessorRevision;
        }
        static void Main(string[] args)
        {
            string[] sArray = null;
            string fileName,fileName1;
            string destpath, destpath1, destpath2;
            // Only args[0] is used. For example, "true|false" splits into ["true", "false"], so
            // only the first file is copied.
            if (args.Length > 0)
            {
                var value = args[0];
                sArray = value.Split('|');
            }
            // Fewer than two fields, or no arguments at all, ends the program before any file is
            // copied or deleted.
            if (sArray == null || sArray.Length < 2)
                return;
            // The flags are compared with == "true", so "True" or "1" counts as false.
            fileName = sArray[0];
            fileName1 = sArray[1];
            installpath();

            if (JudgeX64())
            {
                // On a 64-bit system the target folder is built by appending " (x86)" to the
                // Program Files path.
                destpath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + " (x86)" + @"\Tivoli\TSM\TIVINV";
                if (Directory.Exists(destpath))
                {
                    if (fileName == "true")
                    {
                        if (File.Exists(path + "\\TIVTSMMSPS0601.SYS2"))
                            File.Copy(path + "\\TIVTSMMSPS0601.SYS2", destpath + "\\TIVTSMMSPS0601.SYS2", true);
                    }
                    if (fileName1 == "true")
                    {
                        if (File.Exists(path + "\\TIVTSMMSPMS0601.SYS2"))
                            File.Copy(path + "\\TIVTSMMSPMS0601.SYS2", destpath + "\\TIVTSMMSPMS0601.SYS2", true);
                    }
                }
                else
                {
                    // CreateDirectory also creates missing parent folders. The Exists check that
                    // follows decides whether the copies run.
                    Directory.CreateDirectory(destpath);
                    if (Directory.Exists(destpath))
                    {
                        if (fileName == "true")
                        {
                            if (File.Exists(path + "\\TIVTSMMSPS0601.SYS2"))
                                File.Copy(path + "\\TIVTSMMSPS0601.SYS2", destpath + "\\TIVTSMMSPS0601.SYS2", true);
                        }
                        if (fileName1 == "true")
                        {
                            if (File.Exists(path + "\\TIVTSMMSPMS0601.SYS2"))
                                File.Copy(path + "\\TIVTSMMSPMS0601.SYS2", destpath + "\\TIVTSMMSPMS0601.SYS2", true);
                        }
                    }
                }
                // Both source files are deleted whether or not they were copied, so a file whose
                // flag was not "true" is removed without being placed.
                if (File.Exists(path + "\\TIVTSMMSPS0601.SYS2"))
                    File.Delete(path + "\\TIVTSMMSPS0601.SYS2");
                if (File.Exists(path + "\\TIVTSMMSPMS0601.SYS2"))
                    File.Delete(path + "\\TIVTSMMSPMS0601.SYS2");
            }

            else
            {
                // On other systems the target folder is under the plain Program Files path, and
                // the steps are otherwise the same as in the 64-bit branch.
                destpath1 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Tivoli\TSM\TIVINV";
                if (Directory.Exists(destpath1))
                {
                    if (fileName == "true")
                    {
                        if (File.Exists(path + "\\TIVTSMMSPS0601.SYS2"))
                            File.Copy(path + "\\TIVTSMMSPS0601.SYS2", destpath1 + "\\TIVTSMMSPS0601.SYS2", true);
                    }
                    if (fileName1 == "true")
                    {
                        if (File.Exists(path + "\\TIVTSMMSPMS0601.SYS2"))
                            File.Copy(path + "\\TIVTSMMSPMS0601.SYS2", destpath1 + "\\TIVTSMMSPMS0601.SYS2", true);
                    }
                }
                else
                {
                    Directory.CreateDirectory(destpath1);
                    if (Directory.Exists(destpath1))
                    {
                        if (fileName == "true")
                        {
                            if (File.Exists(path + "\\TIVTSMMSPS0601.SYS2"))
                                File.Copy(path + "\\TIVTSMMSPS0601.SYS2", destpath1 + "\\TIVTSMMSPS0601.SYS2", true);
                        }
                        if (fileName1 == "true")
                        {
                            if (File.Exists(path + "\\TIVTSMMSPMS0601.SYS2"))
                                File.Copy(path + "\\TIVTSMMSPMS0601.SYS2", destpath1 + "\\TIVTSMMSPMS0601.SYS2", true);
                        }
                    }
                }
                if (File.Exists(path + "\\TIVTSMMSPS0601.SYS2"))
                    File.Delete(path + "\\TIVTSMMSPS0601.SYS2");
                if (File.Exists(path + "\\TIVTSMMSPMS0601.SYS2"))
                    File.Delete(path + "\\TIVTSMMSPMS0601.SYS2");
            }
        }

        /// <summary>
        /// Returns true only when dwOemId equals 9, the Windows architecture code for x64. Every
        /// other value gives false.
        /// </summary>
        public static bool JudgeX64()
        {
            SYSTEM_INFO sysinfo = new SYSTEM_INFO();
            GetSystemInfo(ref sysinfo);
            if (sysinfo.dwOemId == 9)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads "installpath" from the named key under HKEY_LOCAL_MACHINE. A missing key or value
        /// makes the ToString chain throw, and the catch turns any such failure into an empty
        /// string.
        /// </summary>
        public static string installpath()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine;
                RegistryKey productKey = key.OpenSubKey(@"Software\ralmeno\IBM_NorreZo5");
                return productKey.GetValue("installpath").ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}
