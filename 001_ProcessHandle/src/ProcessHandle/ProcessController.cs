namespace ProcessHandle
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Security.Principal;
    using System.Xml;
    using Process;

    /// <summary>
    /// This class determine how to control processes.
    /// </summary>
    internal class ProcessController
    {
        #region Fields
        // Cache a process CPUTime Dictionary to calculate CPUTime latter.
        /// <summary>
        /// Represents the Dictionary used to resolve process cpu data.
        /// </summary>
        private Dictionary<ProcessIdentity, ProcessOldDataState> m_CpuDataDictionary = new Dictionary<ProcessIdentity, ProcessOldDataState>();

        // Cache a process MemUsage Dictionary to calculate MemUsage latter.
        /// <summary>
        /// Represents the Dictionary used to resolve process MemDelta data.
        /// </summary>
        private Dictionary<ProcessIdentity, long> m_MemDeltaDictionary = new Dictionary<ProcessIdentity, long>();

        // Cache a process PFDelta Dictionary to calculate PFDelta latter.
        /// <summary>
        /// Represents the Dictionary used to resolve process PFDelta data.
        /// </summary>
        private Dictionary<ProcessIdentity, long> m_PageDeltaDictionary = new Dictionary<ProcessIdentity, long>();

        /// <summary>
        /// Represents the Dictionary used to offer CIMV2 Process and Perf_Proc_Process.
        /// </summary>
        private Dictionary<ROOT.CIMV2.Win32.Process, ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process> m_ProcessDictionary = new Dictionary<ROOT.CIMV2.Win32.Process, ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process>();
        #endregion

        #region Methods
        /// <summary>
        /// Get the GUI resoures about Object.
        /// </summary>
        /// <param name="hProcess">Represents the Process's Handle.</param>
        /// <param name="uiFlags">Means get GDI Object(0) or User Object(1)</param>
        /// <returns>Return the value of GDI Object(GDI) or User Object(USER)</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
        public static extern uint GetGuiResources(
            [System.Runtime.InteropServices.In] IntPtr hProcess,
            uint uiFlags);

        /// <summary>
        /// Get the Details about Process.
        /// </summary>
        /// <returns>Return the process information.</returns>
        public IList<Process.IProcessNewInfo> GetDetailsInfoWithReturnValue()
        {
            IList<Process.IProcessNewInfo> processInfoList = new List<Process.IProcessNewInfo>();

            // Translate CIMV2Win32Process and PerfRawDataPerfProcProcess to Dictionary, Key is CIMV2Win32Process , Value is PerfRawDataPerfProcProcess.
            //// -------------------------------------------------------------------------------------
            ROOT.CIMV2.Win32.Process.ProcessCollection processCollection = ROOT.CIMV2.Win32.Process.GetInstances();
            ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process.PerfRawData_PerfProc_ProcessCollection performanceProcessCollection =
                ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process.GetInstances();

            MatchProcess(processCollection, performanceProcessCollection);

            foreach (KeyValuePair<ROOT.CIMV2.Win32.Process, ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process> processEntry in m_ProcessDictionary)
            {
                // Skip the idle process and this program itself.
                try
                {
                    if (processEntry.Value.IDProcess == 0)
                    {
                        continue;
                    }
                    if (processEntry.Key.Name.ToLowerInvariant().Contains("belvirix"))
                    {
                        continue;
                    }
                }
                catch (Exception)
                {
                }

                Process.IProcessNewInfo processInfo = new Process.ProcessNewInfo();

                System.Diagnostics.Process.EnterDebugMode();
                System.Diagnostics.Process process = null;
                try
                {
                    // A process that exited between the WMI query and this call throws here and is
                    // dropped from the output.
                    process = System.Diagnostics.Process.GetProcessById((Int32)processEntry.Key.ProcessId);
                }
                catch (Exception)
                {
                    // Current process was closed, skip it.
                    continue;
                }
                // Any exception in this block drops the whole process, because the Add to the list
                // is the last step. A failing GDI count is caught separately and leaves an empty
                // value, but a failing User object count drops the process.
                try
                {
                    processInfo.BasePri = GetBasePriority(process.BasePriority);
                    // Calculate the CPU needs use processorTime of two time.
                    ProcessIdentity processIdentity = new ProcessIdentity(processEntry.Key.ProcessId, processEntry.Key.Name);
                    ProcessOldDataState newDataState = new ProcessOldDataState(
                        processEntry.Value.PercentProcessorTime,
                        processEntry.Value.Timestamp_Sys100NS);
                    // The key pairs the PID with the name, so a PID reused by another image starts
                    // with a fresh baseline. The new sample always replaces the stored one, so the
                    // next call measures only the gap since this call.
                    if (m_CpuDataDictionary.ContainsKey(processIdentity))
                    {
                        processInfo.CPU = GetCpuUsage(
                            newDataState.OldCpuPercentProcessorTime,
                            newDataState.OldTimeStampSys100Ns,
                            m_CpuDataDictionary[processIdentity]);
                        m_CpuDataDictionary[processIdentity] = newDataState;
                    }
                    else
                    {
                        // A default ProcessOldDataState, all zeros, acts as the "no earlier
                        // sample" baseline.
                        processInfo.CPU = GetCpuUsage(
                            newDataState.OldCpuPercentProcessorTime,
                            newDataState.OldTimeStampSys100Ns,
                            new ProcessOldDataState());
                        m_CpuDataDictionary.Add(processIdentity, newDataState);
                    }

                    // Get the Total CPU time.
                    try
                    {
                        processInfo.CPUTime = GetTimeSpan(process.TotalProcessorTime.TotalSeconds);
                    }
                    catch (Exception)
                    {
                        // if get error value, set the dafault value.
                        processInfo.CPUTime = "00:00:00";
                    }

                    // Get the value of GDI Object need use Method GetGuiResources(uiFlags = 0) to obtain.
                    try
                    {
                        processInfo.GDIObjects =
                            GetGuiResources(process.Handle,
                                            0).ToString(CultureInfo.InvariantCulture.NumberFormat);
                    }
                    catch (Exception)
                    {
                        // if get error value, set the null value.
                        processInfo.GDIObjects = "";
                    }

                    // Get the handle count of processs.
                    processInfo.Handles = process.HandleCount.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the name of Process.
                    processInfo.ImageName = process.ProcessName;

                    // Get the number of I/O OTHER Per Sec for process.
                    processInfo.IOOther = processEntry.Value.IOOtherOperationsPersec.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the number of bytes used for I/O OTHER operations process.
                    processInfo.IOOtherBytes = processEntry.Value.IOOtherBytesPersec.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the number of I/O READ Bytes Per Sec for process.
                    processInfo.IOReadBytes = processEntry.Value.IOReadBytesPersec.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the number of I/O READ Operations Per Sec for process.
                    processInfo.IOReads = processEntry.Value.IOReadOperationsPersec.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the number of I/O WRITE Bytes Per Sec for process.
                    processInfo.IOWriteBytes = processEntry.Value.IOWriteBytesPersec.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the number of I/O WRITE Operations Per Sec for process.
                    processInfo.IOWrites = processEntry.Value.IOWriteOperationsPersec.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Calculate MemDelta.
                    if (m_MemDeltaDictionary.ContainsKey(processIdentity))
                    {
                        // The working set is in bytes and is stored raw, so the delta is turned
                        // into KB by integer division, truncating toward zero. It is negative when
                        // the set shrank. For example, 10,485,760 to 12,582,912 gives 2048.
                        processInfo.MemDelta = ((process.WorkingSet64 - m_MemDeltaDictionary[processIdentity]) / 1024).ToString(CultureInfo
                            .InvariantCulture.NumberFormat);
                        m_MemDeltaDictionary[processIdentity] = process.WorkingSet64;
                    }
                    else
                    {
                        // The first sight of a process reports no change and stores its working
                        // set as the baseline.
                        processInfo.MemDelta = "0";
                        m_MemDeltaDictionary.Add(processIdentity, process.WorkingSet64);
                    }

                    // Get the Mem usage of process.
                    processInfo.MemUsage = (process.WorkingSet64 / 1024).ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the pool of non process used.
                    processInfo.NPPool = (processEntry.Value.PoolNonpagedBytes).ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the pool of Page Process used.
                    processInfo.PagedPool = (processEntry.Value.PoolPagedBytes).ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the page Faults of process.
                    processInfo.PageFaults = (processEntry.Key.PageFaults).ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the peak Memory of process.
                    processInfo.PeakMemUsage = (process.PeakWorkingSet64 / 1024).ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Calculate the pageDelta.
                    if (m_PageDeltaDictionary.ContainsKey(processIdentity))
                    {
                        // This is the page fault growth since the last call on this instance. The
                        // stored count is replaced so the next delta starts from now.
                        processInfo.PFDelta = (processEntry.Key.PageFaults - m_PageDeltaDictionary[processIdentity]).ToString(CultureInfo.InvariantCulture.NumberFormat);
                        m_PageDeltaDictionary[processIdentity] = processEntry.Key.PageFaults;
                    }
                    else
                    {
                        processInfo.PFDelta = "0";
                        m_PageDeltaDictionary.Add(processIdentity, processEntry.Key.PageFaults);
                    }

                    // Get the process ID.
                    processInfo.PID = process.Id.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the SessionID.
                    processInfo.SessionId = process.SessionId.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the thread count of process.
                    processInfo.Threads = processEntry.Key.ThreadCount.ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the Windows User Name to which the process was assigned.
                    string domain = string.Empty;
                    string user = string.Empty;
                    // Only the user part of the owner is kept; the domain is discarded.
                    processEntry.Key.GetOwner(out domain, out user);
                    processInfo.UserName = user;

                    // Get the value of User Object need use Method GetGuiResources(uiFlags = 1) to obtain.
                    processInfo.UserObjects =
                        GetGuiResources(process.Handle,
                                        1).ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Get the virtual memory size of process.
                    processInfo.VMSize = (process.VirtualMemorySize64 / 1024).ToString(CultureInfo.InvariantCulture.NumberFormat);

                    // Add the process to the collection.
                    processInfoList.Add(processInfo);
                }
                catch (Exception)
                {
                }
                System.Diagnostics.Process.LeaveDebugMode();
            }

            return processInfoList;
        }

        /// <summary>
        /// Generate process information to xml.
        /// </summary>
        /// <param name="element">Represnets xml elemnet.</param>
        /// <returns>Return the document elment of process info xml.</returns>
        public string GenerateXml(XmlElement element)
        {
            // Each call appends new ProcessInfo children to the given element and returns all of
            // its XML, including children added by earlier calls.
            IList<Process.IProcessNewInfo> processInfoList = GetDetailsInfoWithReturnValue();
            foreach (Process.IProcessNewInfo processInfo in processInfoList)
            {
                XmlElement xmlEleProcess = element.OwnerDocument.CreateElement("ProcessInfo");
                xmlEleProcess.SetAttribute(ProcessConst.BasePri, processInfo.BasePri);
                xmlEleProcess.SetAttribute(ProcessConst.CPU, processInfo.CPU);
                xmlEleProcess.SetAttribute(ProcessConst.CPUTime, processInfo.CPUTime);
                xmlEleProcess.SetAttribute(ProcessConst.GDIObjects, processInfo.GDIObjects);
                xmlEleProcess.SetAttribute(ProcessConst.Handles, processInfo.Handles);
                xmlEleProcess.SetAttribute(ProcessConst.ImageName, processInfo.ImageName);
                xmlEleProcess.SetAttribute(ProcessConst.IOOther, processInfo.IOOther);
                xmlEleProcess.SetAttribute(ProcessConst.IOOtherBytes, processInfo.IOOtherBytes);
                xmlEleProcess.SetAttribute(ProcessConst.IOReadBytes, processInfo.IOReadBytes);
                xmlEleProcess.SetAttribute(ProcessConst.IOReads, processInfo.IOReads);
                xmlEleProcess.SetAttribute(ProcessConst.IOWriteBytes, processInfo.IOWriteBytes);
                xmlEleProcess.SetAttribute(ProcessConst.IOWrites, processInfo.IOWrites);
                xmlEleProcess.SetAttribute(ProcessConst.MemDelta, processInfo.MemDelta);

                if (processInfo.MemUsage.Equals(null))
                {
                    processInfo.MemUsage = "0";
                }

                xmlEleProcess.SetAttribute(ProcessConst.MemUsage, processInfo.MemUsage);
                xmlEleProcess.SetAttribute(ProcessConst.NPPool, processInfo.NPPool);
                xmlEleProcess.SetAttribute(ProcessConst.PagedPool, processInfo.PagedPool);
                xmlEleProcess.SetAttribute(ProcessConst.PageFaults, processInfo.PageFaults);
                xmlEleProcess.SetAttribute(ProcessConst.PeakMemUsage, processInfo.PeakMemUsage);
                xmlEleProcess.SetAttribute(ProcessConst.PFDelta, processInfo.PFDelta);
                xmlEleProcess.SetAttribute(ProcessConst.PID, processInfo.PID);
                xmlEleProcess.SetAttribute(ProcessConst.SessionID, processInfo.SessionId);
                xmlEleProcess.SetAttribute(ProcessConst.Threads, processInfo.Threads);
                xmlEleProcess.SetAttribute(ProcessConst.UserName, processInfo.UserName);
                xmlEleProcess.SetAttribute(ProcessConst.UserObjects, processInfo.UserObjects);
                xmlEleProcess.SetAttribute(ProcessConst.VMSize, processInfo.VMSize);
                // Every process element repeats the machine name, so merged output from many hosts
                // stays attributable.
                xmlEleProcess.SetAttribute(ProcessConst.HostName, System.Environment.MachineName);
                element.AppendChild(xmlEleProcess);
            }

            return element.OuterXml;
        }

        /// <summary>
        /// Match Process from two Condition.
        /// </summary>
        /// <param name="processCollection">Represents the Collection of ROOT.CIMV2.Win32.Process .</param>
        /// <param name="performanceProcessCollection">Represents the Collection of ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process .</param>
        private void MatchProcess(ROOT.CIMV2.Win32.Process.ProcessCollection processCollection, ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process.PerfRawData_PerfProc_ProcessCollection performanceProcessCollection)
        {
            m_ProcessDictionary.Clear();
            if (processCollection != null &&
                processCollection.Count != 0 &&
                performanceProcessCollection != null &&
                performanceProcessCollection.Count != 0)
            {
                // For each Win32_Process, the first perf entry with the same PID is paired and the
                // search stops. Processes without a perf entry never reach the output. If either
                // collection is null or empty, nothing is added.
                foreach (ROOT.CIMV2.Win32.Process item in processCollection)
                {
                    foreach (ROOT.CIMV2.Win32.PerfRawData_PerfProc_Process iPerfItem in performanceProcessCollection)
                    {
                        if (item.ProcessId == iPerfItem.IDProcess)
                        {
                            m_ProcessDictionary.Add(item, iPerfItem);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the value of Base Priority.
        /// </summary>
        /// <param name="basePriority">Represnets the base priority.</param>
        /// <returns>Return the name of BasePriority .</returns>
        private string GetBasePriority(int basePriority)
        {
            string result = string.Empty;
            // Windows base priorities 0 to 31 are bucketed into the enum names, and the name is
            // returned as text. For example, 8 or 9 gives "Normal" and 13 to 23 gives "High".
            // Anything outside 0 to 31 gives "NotAvailable", the same as 0.
            if (basePriority == 0)
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.NotAvailable);
            }
            else if (basePriority >= 1 && basePriority <= 4)
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.Low);
            }
            else if (basePriority >= 5 && basePriority <= 7)
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.BelowNormal);
            }
            else if (basePriority >= 8 && basePriority <= 9)
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.Normal);
            }
            else if (basePriority >= 10 && basePriority <= 12)
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.AboveNormal);
            }
            else if (basePriority >= 13 && basePriority <= 23)
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.High);
            }
            else if (basePriority >= 24 && basePriority <= 31)
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.RealTime);
            }
            else
            {
                result = Enum.GetName(typeof(ProcessBasePrority), ProcessBasePrority.NotAvailable);
            }
            return result;
        }

        /// <summary>
        /// Convert DataTime String to InvariantString by second.
        /// </summary>
        /// <param name="totalSeconds">Rperesents the total seconds.</param>
        /// <returns>Return an empty string.</returns>
        private string ConvertDataTime(double totalSeconds)
        {
            return string.Empty;
        }

        /// <summary>
        /// Calculate the CPU Uage.
        /// </summary>
        /// <param name="newPercentProcessorTime">Represents the new PercentProcessorTime.</param>
        /// <param name="newTimeStampSys100Ns">Represents the new TimeStamp.</param>
        /// <param name="oldDataState">Represents the old ProcessDataState.</param>
        /// <returns>Return the CPU usage.</returns>
        private string GetCpuUsage(ulong newPercentProcessorTime, ulong newTimeStampSys100Ns, ProcessOldDataState oldDataState)
        {
            decimal cpuUsage = new decimal(0);
            decimal percentProcessorTime = Convert.ToDecimal(newPercentProcessorTime);
            decimal timeStampSys100Ns = Convert.ToDecimal(newTimeStampSys100Ns);
            decimal oldPercentProcessorTime = Convert.ToDecimal(oldDataState.OldCpuPercentProcessorTime);
            decimal oldtimeStampSys100Ns = Convert.ToDecimal(oldDataState.OldTimeStampSys100Ns);
            // A zero timestamp gap would divide by zero, so a repeated sample reports 0.
            if ((timeStampSys100Ns - oldtimeStampSys100Ns) == new decimal(0))
            {
                cpuUsage = new decimal(0);
            }
            else
            {
                // The raw processor time and the timestamp both count in 100 ns units, so the
                // ratio of their growth is the busy fraction. For example, a growth of 2,000,000
                // over 10,000,000 gives 0.2, which prints as 20.00. With a zeroed baseline, the
                // result is the total processor time over the whole timestamp value.
                cpuUsage = ((percentProcessorTime - oldPercentProcessorTime) / (timeStampSys100Ns - oldtimeStampSys100Ns)) * 100;
            }

            // "N" formats with the current culture and two decimals, unlike the invariant culture
            // used for the other numbers.
            return cpuUsage.ToString("N");
        }

        /// <summary>
        /// Get the time span format to HH:MM:SS.
        /// </summary>
        /// <param name="totalSecond">Recpresents  the value of the total seconds.</param>
        /// <returns>Return the time span string.</returns>
        private string GetTimeSpan(double totalSecond)
        {
            int second = 0;
            int minute = 0;
            int hour = 0;
            // Fractions of a second are truncated, and hours are not wrapped at 24. For example,
            // 3725.9 gives "01:02:05" and 90000 gives "25:00:00".
            if (totalSecond >= 3600)
            {
                hour = (int)(totalSecond / 3600);
                totalSecond = totalSecond % 3600;
                if (totalSecond >= 60)
                {
                    minute = (int)(totalSecond / 60);
                    second = (int)(totalSecond % 60);
                }
                else
                {
                    second = (int)totalSecond;
                }
            }
            else if (totalSecond >= 60 && totalSecond < 3600)
            {
                minute = (int)(totalSecond / 60);
                second = (int)(totalSecond % 60);
            }
            else
            {
                second = (int)totalSecond;
            }

            return GetTimeString(hour) + ":" + GetTimeString(minute) + ":" + GetTimeString(second);
        }

        /// <summary>
        /// Get the String of value like 0 to 00, 01 to 01.
        /// </summary>
        /// <param name="value">Represents the value.</param>
        /// <returns>Return String.</returns>
        private string GetTimeString(int value)
        {
            string result = string.Empty;
            // Values 0 to 9 are zero-padded to two digits. Larger and negative values print as is,
            // so 123 hours stays "123".
            if (value == 0)
            {
                result = "00";
            }
            else if (value > 0 && value < 10)
            {
                result = "0" + value.ToString(CultureInfo.InvariantCulture.NumberFormat);
            }
            else
            {
                result = value.ToString(CultureInfo.InvariantCulture.NumberFormat);
            }
            return result;
        }
        #endregion
    }
}
