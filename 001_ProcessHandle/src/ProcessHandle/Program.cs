namespace ProcessHandle
{
    using System;
    using System.Xml;
    using System.IO;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// This class is used to determine how to get the information of process and cpu and memory.
    /// </summary>
    class Program
    {
        #region Fields
        private static string m_Elements = "<ProcessInfos/>";

        private static string m_CpuAndMemElement = "<CPUAndMemoryUsage/>";

        /// <summary>
        /// Represents the XmlDocument.
        /// </summary>
        private static XmlDocument m_Document = new XmlDocument();

        /// <summary>
        /// The arguments are the log name, the local machine ".", and the entry source.
        /// </summary>
        public static EventLog logger = new EventLog("Ralmeno", ".", "BelviRixMonitor");
        #endregion

        #region Methods
        /// <summary>
        /// This method is used to get two kinds of infomations that on of information is CPU and Memory and the other is Process.
        /// </summary>
        /// <param name="args">The param should be order. </param>
        static void Main(string[] args)
        {
            // first we wait for a sleep to be over
            while (System.IO.File.Exists("c://FarmDiscovery.sleep"))
            {
                // we will recheck every second:
                Thread.Sleep(1000);
            }

            try
            {
                if (args.Length > 0)
                {
                    // The argument is matched case-insensitively. An unknown first argument prints
                    // nothing and does not show the help.
                    if (args[0].ToLowerInvariant() == "cm") // CPU and Memory
                    {
                        m_Document.LoadXml(m_CpuAndMemElement);
                        CpuAndMemoryController control = new CpuAndMemoryController();
                        // Only the second of the two calls is printed. Both calls get the same
                        // document element, 100 ms apart.
                        for (int i = 0; i <= 1; i++)
                        {
                            if (i != 0)
                            {
                                Console.WriteLine(control.GenerateXml(m_Document.DocumentElement));
                            }
                            else
                            {
                                control.GenerateXml(m_Document.DocumentElement);
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    else if (args[0].ToLowerInvariant() == "p") // Process
                    {
                        // A new controller makes a single call here, so its per-process delta
                        // dictionaries start empty for every sample.
                        m_Document.LoadXml(m_Elements);
                        ProcessController controller = new ProcessController();
                        Console.WriteLine(controller.GenerateXml(m_Document.DocumentElement));
                    }
                }
                else
                {
                    ShowHelp();
                }

            }
            catch (Exception ex)
            {
                // Only the exception message is written; the stack trace is not recorded.
                logger.WriteEntry(ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Show the help details.
        /// </summary>
        private static void ShowHelp()
        {
            Console.WriteLine("***********************************");
            Console.WriteLine("***                             ***");
            Console.WriteLine("***    Help    Details          ***");
            Console.WriteLine("***                             ***");
            Console.WriteLine("***********************************");
            Console.WriteLine(" p is for process!");
            Console.WriteLine(" cm is for cpu and memory!");
        }
        #endregion
    }
}
