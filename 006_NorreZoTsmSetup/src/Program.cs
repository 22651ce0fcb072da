/*
 * Entry point: it picks the 64-bit or 32-bit TSM API install routine from the processor
 * architecture and writes any exception that escapes it to the Windows event log.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
namespace NorreZoTsmSetup
{
    class Program
    {
        /// <summary>
        /// GetParameter also writes to this log. It targets the local machine (".") under the given
        /// log and source names.
        /// </summary>
        public static System.Diagnostics.EventLog mylog = new System.Diagnostics.EventLog("IBM TSM For SP", ".", "PatchTSMSetup");
        static void Main(string[] args)
        {


            string systemfolder = GetParameter.getSystemDirectoryPath();
            string systemfolderX64 = GetParameter.getSystemDirectoryPathX64();
            try
            {
                // On 64-bit Windows the runtime goes to SysWow64, not the native system folder.
                if (GetParameter.JudgeX64())
                {
                    isx_86 = false;
                    GetParameter.copyfileX64(systemfolderX64);

                }
                else
                {
                    GetParameter.copyfileX86(systemfolder);
                }




            }
            catch (System.Exception ex)
            {
              mylog.WriteEntry(@"copy file error" +ex.Message,EventLogEntryType.Error);
            }


        }
        public static bool isx_86 = true;


    }
}
