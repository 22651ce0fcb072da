using System;
using System.Diagnostics;
using System.Management;
using System.Xml;
/// <summary>
/// This Class is responsible for getting Hardware Performance.
/// It being used by another class to generate xml string.
/// </summary>
namespace ProcessHandle
{
    class CpuAndMemoryController
    {
        public static readonly string MEMORY = "Memory";
        public static readonly string MEMORY_AVEILABLE_MBYTES = "Available MBytes";

        public static readonly string PORCESSOR = "Processor";
        public static readonly string CPU_USAGE_PERCENT = "% Processor Time";
        public static readonly string TOTAL = "_Total";
        
        //CPU Usage
        private PerformanceCounter m_PCounterTotalCPU;

        //PhysicalMemory AvailableMBytes (Memory 物理内存对象)
        private PerformanceCounter m_PCounterMemAvaliableMBytes;
        private Microsoft.VisualBasic.Devices.ComputerInfo m_ComputerInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
        private string m_MemPercent = string.Empty;

        //Constructor
        public CpuAndMemoryController()
        {
            m_PCounterTotalCPU = new PerformanceCounter(PORCESSOR, CPU_USAGE_PERCENT, TOTAL);
            m_PCounterMemAvaliableMBytes = new PerformanceCounter(MEMORY, MEMORY_AVEILABLE_MBYTES);
        }

        /// <summary>
        /// This method is responsible for getting CPU Usage
        /// CPU 当前负荷占有率
        /// </summary>
        /// <returns></returns>
        public string GetCurrentCpuValueString()
        {
            // A rate counter like % Processor Time gives 0 on its first NextValue call, so the
            // first reading from a new instance reports 0.
            return Convert.ToInt32(m_PCounterTotalCPU.NextValue()).ToString();
        }

        /// <summary>
        /// This method is responsible for getting physical memory usage
        /// 物理内存使用量
        /// </summary>
        /// <returns></returns>
        public string GetCurrentMemAvailableValueString()
        {
            double dTotalPhysicalMemory = m_ComputerInfo.TotalPhysicalMemory / Math.Pow(1024, 2);

            // Skipping the division when the total is zero leaves m_MemPercent at its earlier
            // value, or empty before any reading.
            if (dTotalPhysicalMemory != 0)
            {
                // With 8192 MB total and 2048 MB available: (8192 - 2048) / 8192 * 100 = 75.
                m_MemPercent = Convert.ToInt32(((dTotalPhysicalMemory - m_PCounterMemAvaliableMBytes.NextValue()) / dTotalPhysicalMemory) * 100).ToString();
            }

            // Each NextValue call takes its own sample.
            return Convert.ToInt32(dTotalPhysicalMemory - m_PCounterMemAvaliableMBytes.NextValue()).ToString();
        }

        /// <summary>
        /// This method is responsible for gennerate xml string.
        /// </summary>
        /// <param name="cpuAndMemoryElement"></param>
        /// <returns></returns>
        public string GenerateXml(XmlElement cpuAndMemoryElement)
        {
            cpuAndMemoryElement.SetAttribute("cpuUsage", GetCurrentCpuValueString());
            cpuAndMemoryElement.SetAttribute("memoryUsage", GetCurrentMemAvailableValueString());
            cpuAndMemoryElement.SetAttribute("host", Environment.MachineName);
            // Runs after the memoryUsage attribute on purpose, because m_MemPercent is only
            // refreshed inside GetCurrentMemAvailableValueString.
            cpuAndMemoryElement.SetAttribute("memPercent", m_MemPercent);

            return cpuAndMemoryElement.OuterXml;
        }
    }
}
