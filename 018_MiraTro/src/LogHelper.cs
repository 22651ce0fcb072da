/*
 * Writes one formatted entry per call to a single log file, holding a named mutex while it
 * appends, rotates and prunes so concurrent threads of this process do not interleave those steps.
 * LogToFile returns false only when logging is switched off; any exception inside is swallowed and
 * the call still returns true, so callers cannot tell whether the write succeeded.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.IO;

namespace MiraTro
{
    /// <summary>
    /// Appends entries to ../report/logs/norrezo-export-sheet.log. It rotates the file at 20 MB and
    /// deletes any file in that directory not written for 7 days.
    /// </summary>
    public class LogHelper
    {
        const string mLogFilePath = @"../report/logs";
        private const string prefix = "norrezo-export-sheet.log";

	/// <summary>
	/// When false, LogToFile returns before creating the directory or writing anything.
	/// </summary>
	private static bool m_LogToLogFile = true;
	/// <summary>
	/// 20 * 1024 * 1024 = 20971520 bytes.
	/// </summary>
	private static long m_LogFileSize = 20 * 1024 * 1024;

        /// <INTRODUCTION>
        /// 插入一条日志记录
        /// </INTRODUCTION>
        /// <param name="severity">日志级别</param>
        /// <param name="prifix">日志来源</param>
        /// <param name="msg">日志内容</param>
        public static bool LogToFile(LogSeverity severity, string prifix, string msg)
        {
            try
            {
                if (!m_LogToLogFile)
                {
                    return false;
                }

                if (!Directory.Exists(mLogFilePath))
                {
                    Directory.CreateDirectory(mLogFilePath);
                }

                string logFile = mLogFilePath + @"\" + prefix;//主日志文件路径加fileName
                StringBuilder logHeader = new StringBuilder();
                // A severity outside these four cases gets no level label, and the entry starts
                // with the timestamp.
                switch (severity)
                {
                    case LogSeverity.Error:
                        logHeader.Append("Error\t");
                        break;

                    case LogSeverity.Warn:
                        logHeader.Append("Warn\t");
                        break;

                    case LogSeverity.Info:
                        logHeader.Append("Info\t");
                        break;

                    case LogSeverity.Debug:
                        logHeader.Append("Debug\t");
                        break;
                }

                logHeader.Append(DateTime.Now.ToString());
                logHeader.Append("\t[");
                // An unnamed thread has a null Name, which appends nothing, giving a tag like
                // [-1].
                logHeader.Append(Thread.CurrentThread.Name);
                logHeader.Append("-");
                logHeader.Append(Thread.CurrentThread.ManagedThreadId.ToString());
                logHeader.Append("]\t");
                logHeader.Append(msg);
                logHeader.Append("\r\n");
                logHeader.Append("------------------------------------------------------\r\n");

                //线程安全
                bool bCreatedMutex;
                Mutex ObjMutex = null;
                try
                {
                    // The name joins process name and id, e.g. a process named Report with id 1234
                    // gives Report1234, so the mutex only serializes threads inside this process;
                    // another process gets its own mutex.
                    ObjMutex = new Mutex(true, Process.GetCurrentProcess().ProcessName
                    + Process.GetCurrentProcess().Id.ToString(), out bCreatedMutex);

                    // If the mutex already existed, initial ownership was not granted, so the
                    // thread must wait for it.
                    if (!bCreatedMutex)
                        ObjMutex.WaitOne();

                    File.AppendAllText(logFile, logHeader.ToString());//向主日志文件写入数据
                    FileInfo info = new FileInfo(logFile);//主日志文件信息  目录 文件名 后缀等 ；

                    // The size check follows the append, so the entry that pushes the file past
                    // the limit stays in it before the rename.
                    if (info.Length >= m_LogFileSize)//主日志文件大小达到20M
                    {
                        int i = 1;
                        // Picks the first free suffix: with .1 and .2 present the file becomes .3,
                        // and the next call starts a new main file.
                        while (File.Exists(logFile + "." + i.ToString()))
                        {
                            i++;
                        }
                        File.Move(logFile, logFile + "." + i.ToString());//主日志文件改名成备份日志文件
                    }
                    // Pruning runs on every call and covers rotated files and the main file alike.
                    string[] fs = Directory.GetFiles(mLogFilePath);//日志目录下的所有文件
                    foreach (string f in fs)
                    {
                        info = new FileInfo(f);//日志文件信息
                        if (info.LastWriteTime < DateTime.Now.AddDays(-7))//删除7天内未写入过的日志文件
                        {
                            File.Delete(f);
                        }
                    }

                }
                finally
                {
                    // ReleaseMutex throws when the thread does not own the mutex; that is ignored
                    // here.
                    try { if (ObjMutex != null) ObjMutex.ReleaseMutex(); }
                    catch { }
                }
            }
            catch
            {
            }

            return true;
        }
    }
}
