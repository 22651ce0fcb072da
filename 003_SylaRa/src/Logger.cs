using System;
using System.Diagnostics;

namespace SylaRa
{
    /// <summary>
    /// Writes to the RalmeNo event log on the local machine under the SylaRa source; ToConsole
    /// writes to standard output instead.
    /// </summary>
    internal static class Logger
    {
        static EventLog logger;
        static Logger()
        {
            logger = new EventLog("RalmeNo", ".", "SylaRa");
        }

        public static void Error(String message)
        {
            logger.WriteEntry(message, EventLogEntryType.Error);
        }
        public static void Warn(String message)
        {
            logger.WriteEntry(message, EventLogEntryType.Warning);
        }
        public static void Info(String message)
        {
            logger.WriteEntry(message, EventLogEntryType.Information);
        }
        public static void ToConsole(String message)
        {
            Console.WriteLine(message);
        }
    }
}
