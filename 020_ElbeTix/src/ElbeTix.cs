/*
 * Reads and writes key=value properties files, keeps one cached StaticProperties per known file,
 * and writes masked, level-filtered messages to the Windows event log. StaticProperties loads a
 * file into a Hashtable through PropertiesHandler. Update changes entries in memory, and Save
 * hands the table back to PropertiesHandler, which rewrites only the lines whose values differ.
 * Clone deep-copies an instance by a BinaryFormatter round trip whose binder resolves just three
 * type names. EventLogger's static constructor opens the event log and fixes the level flags, and
 * all loggers share static switches and the job id; in singleton mode they also share one instance
 * whose prefix each GetInstance call resets.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

namespace ElbeTix
{
    /// <summary>
    /// 解析properties类
    /// 把properties文件的键值对放到静态类里面
    /// 从静态类可以得到指定键值
    /// </summary>
    class PropertiesHandler
    {
        /// <summary>
        /// 从properties文件中把key value对放入Hashtable
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static System.Collections.Hashtable GetHashtableFromFile(string filename)
        {
            // Builds the table line by line from a UTF-8 read. Any failure to read the file, such
            // as a missing path, is swallowed and yields an empty table rather than an exception,
            // so callers cannot tell a missing file from an empty one.
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            string key_line = string.Empty;
            string value_line = string.Empty;
            try
            {
                string[] lines = File.ReadAllLines(filename, System.Text.Encoding.UTF8);
                foreach (string line in lines)
                {
                    // The "#" test runs on the untrimmed line, so an indented line like "  #a=b"
                    // is still parsed as key "#a". Lines with no "=" at all are skipped.
                    if (line.Trim().Contains("=") && !line.StartsWith("#"))
                    {
                        // Splitting at the first "=" lets values contain "=": "url=a=b" gives key
                        // "url" and value "a=b".
                        int pos = line.IndexOf("=");
                        try
                        {
                            key_line = line.Substring(0, pos).Trim();
                            value_line = line.Substring(pos + 1).Trim();
                            // Hashtable.Add throws on a repeated key, and the inner catch drops
                            // that line, so the first occurrence of a key wins. A line such as
                            // "=x" has an empty key and is skipped.
                            if (!string.IsNullOrEmpty(key_line))
                                ht.Add(key_line, value_line);
                        }
                        catch (Exception)
                        {
                            key_line = string.Empty;
                            value_line = string.Empty;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return ht;
        }
        /// <summary>
        /// 把Hashtable写到properties文件里去
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="ht"></param>
        public static int SaveHashtableToFile(string filename, System.Collections.Hashtable ht)
        {
            // Returns 2 if the file is missing, 1 if no line differs, -1 if writing fails, and 0
            // otherwise, even when reading fails. Only keys already in the file are rewritten.
            // Keys that exist only in ht are never added, and lines keep their original order.
            string key_line = string.Empty;
            string value_line = string.Empty;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            int changecount = 0;
            // Checked before the try so that a missing file gets its own return code instead of
            // falling into the swallowed read error.
            if (!File.Exists(filename))
                return 2;
            try
            {
                string[] lines = File.ReadAllLines(filename, System.Text.Encoding.UTF8);

                for (int line_index = 0; line_index < lines.Length; line_index++)
                {
                    // Uses the same parsing rules as GetHashtableFromFile, so the lines matched
                    // here are the same lines that filled the table.
                    if (lines[line_index].Trim().Contains("=") && !lines[line_index].StartsWith("#"))
                    {
                        int pos = lines[line_index].IndexOf("=");
                        try
                        {
                            key_line = lines[line_index].Substring(0, pos).Trim();
                            value_line = lines[line_index].Substring(pos + 1).Trim();
                            // If ht lacks the key, ht[key_line] is null and Equals throws; the
                            // inner catch then leaves that line untouched. The comparison is
                            // object Equals against a string, so a non-string value in ht never
                            // compares equal and is rewritten on every save.
                            if (!string.IsNullOrEmpty(key_line))
                                if (!ht[key_line].Equals(value_line))
                                {
                                    strBuilder.AppendLine(ChangeLog(key_line, value_line, ht[key_line].ToString()));
                                    // Only changed lines are rebuilt, without spacing around "=":
                                    // "port = 80" updated to 81 becomes "port=81", while unchanged
                                    // and comment lines keep their exact text.
                                    lines[line_index] = key_line + "=" + ht[key_line];
                                    changecount++;
                                }
                        }
                        catch (Exception)
                        {
                            key_line = string.Empty;
                            value_line = string.Empty;
                        }
                    }
                }
                // With nothing to change, the file is not opened for writing at all.
                if (changecount == 0)
                {
                    return 1;
                }
                // The change report goes to the console before the write, so it is printed even
                // when the write then fails.
                System.Console.WriteLine(filename + " change place(s): " + changecount);
                System.Console.Write(strBuilder.ToString());
                StreamWriter swriter = null;
                try
                {
                    // Opening with append set to false truncates the file before writing.
                    // Encoding.UTF8 writes a byte-order mark, and WriteLine ends every line with
                    // Environment.NewLine.
                    swriter = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
                    for (int line_index = 0; line_index < lines.Length; line_index++)
                        swriter.WriteLine(lines[line_index]);
                    swriter.Close();
                }
                catch (System.Exception)
                {
                    // Disposes the writer so its file handle is released before reporting -1.
                    if (swriter != null)
                    {
                        try { swriter.Dispose(); }
                        catch (System.Exception) { }
                    }
                    return -1;
                }
            }
            catch (System.Exception)
            {
            }
            // Reached after a successful write, and also when reading or parsing threw inside the
            // outer try.
            return 0;
        }
        /// <summary>
        /// Builds one console line per changed key. Keys that look like passwords print only their
        /// name, so no secret value reaches the console.
        /// </summary>
        private static string ChangeLog(string key, string value_old, string value_new)
        {
            string log;
            try
            {
                string folterkey = key.ToLower().Trim();
                // The key is lower-cased first, so "DbPassWord" matches and logs just "Changed
                // DbPassWord". The "pass" test alone already covers "password".
                if (folterkey.Contains("password") || folterkey.Contains("pwd") || folterkey.Contains("pass"))
                {
                    log = "Changed " + key;
                }
                else
                {
                    log = "Changed " + key + " : " + value_old + " ==> " + value_new;
                }
            }
            catch
            {
                log = "";
            }
            return log;
        }
    }
    /// <summary>
    /// 静态参数器，取得各种系统属性
    /// 可以用get来取其中的设置
    /// </summary>
    [Serializable]
    public class StaticProperties
    {
        /// <summary>
        /// Lazily filled caches, one per properties file, each set by its matching Get method on
        /// first use and returned on later calls.
        /// </summary>
        public static StaticProperties ZeusJobPro;
        public static StaticProperties ZeusAuditPro;
        public static StaticProperties ZeusWebPro;
        public static StaticProperties ZeusMediaPro;
        public static StaticProperties ZeusSearchPro;
        public static StaticProperties ZeusReportPro;
        public static StaticProperties ZeusReportDBPro;

        private string _filename;
        /// <summary>
        /// Records whether the file existed when the instance was built. Save writes only when it
        /// is true, and nothing refreshes it later.
        /// </summary>
        private bool _hasfile;
        private System.Collections.Hashtable _hasht;

        public StaticProperties()
        {
            this.Filename = "";
            this.Hasfile = false;
            this.Hasht = new System.Collections.Hashtable();
        }

        /// <summary>
        /// Loads the table only when the file exists; otherwise the instance starts with an empty
        /// table, and Save on it does nothing.
        /// </summary>
        public StaticProperties(string filename)
        {
            this.Filename = filename;
            try
            {
                if (System.IO.File.Exists(filename))
                {
                    this.Hasfile = true;
                }
                else
                {
                    this.Hasfile = false;
                }

                if (this.Hasfile)
                {
                    this.Hasht = PropertiesHandler.GetHashtableFromFile(filename);
                }
                else
                {
                    this.Hasht = new System.Collections.Hashtable();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deep-copies the instance through a serialize/deserialize round trip, so Update on the
        /// copy leaves the cached instance and its Hashtable unchanged. Serialization errors are
        /// printed and rethrown by CloneSers.
        /// </summary>
        public StaticProperties Clone()
        {
            return (StaticProperties)CloneSers.DeSerialize(CloneSers.Serialize(this));
        }

        public string Filename
        {
            get { return this._filename; }
            set { this._filename = value; }
        }

        public bool Hasfile
        {
            get { return this._hasfile; }
            set { this._hasfile = value; }
        }

        public System.Collections.Hashtable Hasht
        {
            get { return this._hasht; }
            set { this._hasht = value; }
        }

        /// <summary>
        /// Returns "" both for a missing key (null ToString throws) and for a null key (the indexer
        /// throws). An empty value therefore cannot be told apart from an absent key.
        /// </summary>
        public string GetValue(string key)
        {
            try
            {
                return (this.Hasht[key]).ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The result code of SaveHashtableToFile is dropped, so a failed or skipped write is
        /// silent to the caller.
        /// </summary>
        public void Save()
        {
            try
            {
                if (this.Hasfile)
                {
                    PropertiesHandler.SaveHashtableToFile(this.Filename, this.Hasht);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the same instance so calls can be chained, as in
        /// Update("a","1").Update("b","2").Save(). A null key throws inside the indexer and is
        /// silently ignored. New keys live only in memory, because Save rewrites only keys already
        /// in the file.
        /// </summary>
        public StaticProperties Update(string key, string value)
        {
            try
            {
                this.Hasht[key] = value;
            }
            catch
            {
            }
            return this;
        }

        /// <summary>
        /// The first call builds and caches the instance. Every later call returns that same
        /// object, so Updates made by one caller are seen by all others until Save. A file missing
        /// at the first call stays marked missing for the process lifetime.
        /// </summary>
        public static StaticProperties GetZeusJob()
        {
            if (StaticProperties.ZeusJobPro == null)
            {
                StaticProperties.ZeusJobPro = new StaticProperties(GetParameter.path + "\\ZeusJob\\etc\\zeus-job.properties");
            }
            return StaticProperties.ZeusJobPro;
        }

        public static StaticProperties GetZeusAudit()
        {
            if (StaticProperties.ZeusAuditPro == null)
            {
                StaticProperties.ZeusAuditPro = new StaticProperties(GetParameter.path + "\\ZeusAudit\\etc\\zeus-audit.properties");
            }
            return StaticProperties.ZeusAuditPro;
        }

        public static StaticProperties GetZeusWeb()
        {
            if (StaticProperties.ZeusWebPro == null)
            {
                StaticProperties.ZeusWebPro = new StaticProperties(GetParameter.path + "\\WasCE\\repository\\ralmeno\\zeus\\1.0\\zeus-1.0.war\\WEB-INF\\zeus-web.properties");

            }
            return StaticProperties.ZeusWebPro;
        }

        public static StaticProperties GetZeusMedia()
        {
            if (StaticProperties.ZeusMediaPro == null)
            {
                StaticProperties.ZeusMediaPro = new StaticProperties(GetParameter.path + "\\ZeusMedia\\etc\\zeus-media.properties");
            }
            return StaticProperties.ZeusMediaPro;
        }

        public static StaticProperties GetZeusSearch()
        {
            if (StaticProperties.ZeusSearchPro == null)
            {
                StaticProperties.ZeusSearchPro = new StaticProperties(GetParameter.path + "\\ZeusSearch\\etc\\zeus-search.properties");
            }
            return StaticProperties.ZeusSearchPro;
        }

        public static StaticProperties GetZeusReport()
        {
            if (StaticProperties.ZeusReportPro == null)
            {
                StaticProperties.ZeusReportPro = new StaticProperties(GetParameter.path + "\\ZeusReport\\etc\\zeus-report.properties");
            }
            return StaticProperties.ZeusReportPro;
        }

        public static StaticProperties GetZeusReportDB()
        {
            if (StaticProperties.ZeusReportDBPro == null)
            {
                StaticProperties.ZeusReportDBPro = new StaticProperties(GetParameter.path + "\\ZeusReportDB\\etc\\zeus-reportDB.properties");
            }
            return StaticProperties.ZeusReportDBPro;
        }
    }

    /// <summary>
    /// Serialization helpers used by StaticProperties.Clone. Both methods print any exception to
    /// the console and then rethrow it unchanged.
    /// </summary>
    class CloneSers
    {
        public static byte[] Serialize(object obj)
        {
            try
            {
                // Writes the object graph into an in-memory stream and returns the stream's bytes.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                bf.Serialize(ms, obj);

                return ms.ToArray();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
                throw;
            }
        }

        public static object DeSerialize(byte[] buf)
        {
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder limits which type names the formatter may resolve while reading the
                // buffer back.
                bf.Binder = new CloneSersBinder();
                MemoryStream ms = new MemoryStream(buf);
                return bf.Deserialize(ms);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
                throw;
            }
        }
    }

    /// <summary>
    /// 只允许反序列化StaticProperties及其包含的类型
    /// </summary>
    class CloneSersBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Matches on the type's full name only, with assemblyName ignored. Any other name throws
        /// SerializationException, which aborts the whole deserialization.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(StaticProperties).FullName)
                return typeof(StaticProperties);
            if (typeName == typeof(System.Collections.Hashtable).FullName)
                return typeof(System.Collections.Hashtable);
            if (typeName == typeof(string).FullName)
                return typeof(string);
            throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
        }
    }

    #region EventLogger.cs
    /// <summary>
    /// Logger that tags each message with a class-and-version prefix and an optional job id. It
    /// masks password-like text and writes the result to the RalmeNo event log. Level flags and
    /// output switches are static, so every instance shares them.
    /// </summary>
    public class EventLogger
    {
        // Windows Event Log只能存储32K的数据量
        private const int MAX_MSG_LENGTH = 32766;
        //smms's PS
        private const string mSMSPS = "SMMOSS";
        /// <summary>
        /// -1 marks the level as not yet set. The static constructor replaces it with 3.
        /// </summary>
        private static int logLevel = -1;
        private static bool mIsDebug = false;
        private static bool mIsInfo = false;
        private static bool mIsWarn = false;
        private static bool mIsError = false;
        private static System.Diagnostics.EventLog mLog = null;

        private string prefix;
        private static string mEventType = string.Empty;
        private static string mSPAndOSVersion = "";
        private static string mLogFilePath = string.Empty;
        private static readonly int DELDAYS = 7;
        private static string mJobid = string.Empty;
        private static bool bSingleton = false;
        private static string mCIID = string.Empty;

        /// <summary>
        /// Static field initializers, including sSingleInstance and the m_LogTo flags, run before
        /// this body, so SetLogLevel's changes are not overwritten by them afterwards.
        /// </summary>
        static EventLogger()
        {
            try
            {
                // Log name "RalmeNo" on the local machine, with "ManagerConfiguration" as the
                // event source.
                mLog = new System.Diagnostics.EventLog("RalmeNo", ".", "ManagerConfiguration");

                // Always true on first load, so the level becomes 3 and Debug, Info, Warn and
                // Error are all enabled.
                if (logLevel < 0)
                {
                    try
                    {
                        //the logger default level is 3
                        logLevel = 3;
                    }
                    catch (Exception e)
                    {
                        mLog.WriteEntry("Error when create Logger : " + e.Message, EventLogEntryType.Error);
                        logLevel = 3; // 不指定则记录全部信息
                    }
                }
                // Any failure above, such as a missing event source, is only printed to the
                // console. In that case mLog may stay null and later writes fail inside their own
                // catch blocks.
                SetLogLevel();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("init Logger error : " + e.StackTrace);
            }
        }
        /// <summary>
        /// for record the current manager version
        /// </summary>
        private string version = "0.0";
        /// <summary>
        /// 事件来源字符串
        /// </summary>
        public string eventLogSource = "RalmeNo";
        /// <summary>
        /// Built by a static initializer with no prefix. SetPrefix fills the prefix each time
        /// GetInstance runs in singleton mode.
        /// </summary>
        private static readonly EventLogger sSingleInstance = new EventLogger();
        private static string agentversion = string.Empty;
        private static string historyversion = string.Empty;

        private EventLogger() { }

        private EventLogger(System.Type type)
        {
            prefix = GetPrefix(type);
            prefix = prefix + "\t[manager version=" + GetPackageVersion() + "]";
        }

        /// <summary>
        /// 获取日志记录器
        /// </summary>
        /// <param name="type">日志记录者所代表的类</param>
        /// <returns>日志记录器</returns>
        public static EventLogger GetInstance(System.Type type)
        {
            // In singleton mode every call rewrites the shared instance's prefix, so all holders
            // of that instance log under the class passed last. Otherwise each call returns a new
            // logger with its own prefix. Any exception, such as an executable with no file
            // version, yields null.
            try
            {
                if(bSingleton)
                {
                    SetPrefix(type);
                    return sSingleInstance;
                }
                else
                return new EventLogger(type);
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 允许单实例模式
        /// </summary>
        public static void EnableSingleton()
        {
            EventLogger.bSingleton = true;
        }
        /// <summary>
        /// 设置头文件
        /// 格式为：prefix = "classname,version\t[current version=FileVersion]"
        /// </summary>
        /// <param name="type"></param>
        public static void SetPrefix(System.Type type)
        {
            // Same form as the per-type constructor but tagged "current version". This version
            // string is not trimmed, unlike the one from GetPackageVersion.
            sSingleInstance.prefix = sSingleInstance.GetPrefix(type);
            string current_version = System.String.Empty;
            System.IO.FileInfo file = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath);
            current_version = System.Diagnostics.FileVersionInfo.GetVersionInfo(file.FullName).FileVersion;

            sSingleInstance.prefix = (sSingleInstance.prefix) + "\t[current version=" + (current_version) + "]";
        }

        //得到日志输出头信息：类名，版本信息
        private string GetPrefix(System.Type type)
        {
            // Also stores the version in the instance field as a side effect.
            version = GetPackageVersion();
            string classname = type.FullName;
            return classname + "," + version;
        }

        /// <summary>
        /// 获取当前版本（文件版本号）
        /// </summary>
        /// <returns></returns>
        private string GetPackageVersion()
        {
            // Reads the FileVersion of the running executable. A null FileVersion makes Trim
            // throw, and the exception reaches the caller.
            string ret = String.Empty;
            System.IO.FileInfo file = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath);
            ret = System.Diagnostics.FileVersionInfo.GetVersionInfo(file.FullName).FileVersion;
            return ret.Trim();
        }

        //获取当前程序名
        private static string GetApplicationName()
        {
            // Drops the last four characters of the domain's friendly name, so "ElbeTix.exe" gives
            // "ElbeTix". Names shorter than five characters, or a null name, give "NoName".
            string appname = "NoName";

            try
            {
                appname = AppDomain.CurrentDomain.FriendlyName;
                if (appname == null || appname.Length < 5)
                    appname = "NoName";
                else
                {
                    appname = appname.Substring(0, appname.Length - 4);
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message + "\n" + e.StackTrace);
            }
            return appname;
        }

        private static void SetLogLevel()
        {
            // The levels are cumulative: a higher level turns on every flag a lower one does, and
            // level 4 also sets m_LogToLogFile. Flags are only ever set to true here, and any
            // unlisted level, such as -1, leaves all of them false.
            switch (logLevel)
            {
                case 4:
                    //Only in Debug level ,the logger will generate logfile!
                    m_LogToLogFile = true;
                    mIsDebug = true;
                    mIsInfo = true;
                    mIsWarn = true;
                    mIsError = true;
                    break;

                case 3:
                    mIsDebug = true;
                    mIsInfo = true;
                    mIsWarn = true;
                    mIsError = true;
                    break;

                case 2:
                    mIsInfo = true;
                    mIsWarn = true;
                    mIsError = true;
                    break;

                case 1:
                    mIsWarn = true;
                    mIsError = true;
                    break;

                case 0:
                    mIsError = true;
                    break;

                default:
                    break;
            }
        }
        //日志过长时分段写入
        private void WriteEntry(string msg, System.Diagnostics.EventLogEntryType type)
        {
            try
            {
                // Masking runs before the length check, so the chunks are cut from the already
                // masked, lower-cased text.
                msg = ChangeMessage(msg);
                //LogLength is too large and must cut!
                if (msg.Length > MAX_MSG_LENGTH)
                {
                    // Example: a 70000-character message is written as three entries of 32766,
                    // 32766 and 4468 characters. Then max_length becomes 70000 - 98298, which is
                    // negative, and the loop stops. An exception while writing one chunk skips the
                    // remaining chunks.
                    int max_length = MAX_MSG_LENGTH;
                    int begin_index = 0;

                    while (max_length > 0)
                    {
                        mLog.WriteEntry(msg.Substring(begin_index, max_length), type);
                        begin_index += MAX_MSG_LENGTH;
                        max_length = msg.Length - begin_index;
                        if (max_length > MAX_MSG_LENGTH)
                            max_length = MAX_MSG_LENGTH;
                    }
                }
                else
                    mLog.WriteEntry(msg, type);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 当前类是否打印Debug信息
        /// </summary>
        public bool IsDebugEnabled
        {
            // Reads the shared static flag, so every instance reports the same answer.
            get { return mIsDebug; }
        }
        /// <summary>
        /// 记录Debug类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        public void Debug(string msg)
        {
            try
            {
                DebugInternal(msg);
                // The console echo ignores the level flags and prints the original message,
                // without prefix, job id or masking.
                if (m_LogToConsole)
                {
                    System.Console.WriteLine(msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 记录Debug类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        /// <param name="e">异常对象</param>
        public void Debug(string msg, System.Exception e)
        {
            try
            {
                DebugInternal(msg, e);
                if (m_LogToConsole)
                {
                    // A null exception makes e.Message throw. The catch then swallows it, so
                    // neither the console nor the log gets this message.
                    System.Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch
            {
            }
        }

        private void DebugInternal(string msg)
        {
            if (!mIsDebug)
                return;
        }

        private void DebugInternal(string msg, System.Exception e)
        {

        }

        /// <summary>
        /// 当前类是否打印Info信息
        /// </summary>
        public bool IsInfoEnabled
        {
            get { return mIsInfo; }
        }
        /// <summary>
        /// 记录Info类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        public void Info(string msg)
        {
            try
            {
                InfoInternal(msg);
                if (m_LogToConsole)
                {
                    System.Console.WriteLine(msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 记录Info类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        /// <param name="e">异常对象</param>
        public void Info(string msg, System.Exception e)
        {
            try
            {
                InfoInternal(msg, e);
                if (m_LogToConsole)
                {
                    System.Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The level check comes first, so a disabled level costs no formatting. The entry text is
        /// the prefix, a newline, then the message.
        /// </summary>
        private void InfoInternal(string msg)
        {
            if (!mIsInfo)
                return;
            // An empty job id adds no tag. A null job id passes this test and produces an "[]"
            // tag.
            if (mJobid != String.Empty)
                msg = "[" + mJobid + "]\t" + msg;
            WriteEntry(prefix + "\n" + msg, EventLogEntryType.Information);
        }

        private void InfoInternal(string msg, System.Exception e)
        {
            // Flattens the exception into "msg : message\nstacktrace" and passes it through the
            // plain overload, so it gets the same level check and job id tag.
            InfoInternal(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
        }

        /// <summary>
        /// 当前类是否打印Warn信息
        /// </summary>
        public bool IsWarnEnabled
        {
            get { return mIsWarn; }
        }
        /// <summary>
        /// 记录Warn类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        public void Warn(string msg)
        {
            try
            {
                WarnInternal(msg);
                if (m_LogToConsole)
                {
                    System.Console.WriteLine(msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 记录Warn类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        /// <param name="e">异常对象</param>
        public void Warn(string msg, System.Exception e)
        {
            try
            {
                WarnInternal(msg, e);
                if (m_LogToConsole)
                {
                    System.Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same steps as InfoInternal, using the warn flag and the Warning entry type.
        /// </summary>
        private void WarnInternal(string msg)
        {
            if (!mIsWarn)
                return;
            if (mJobid != String.Empty)
                msg = "[" + mJobid + "]\t" + msg;
            WriteEntry(prefix + "\n" + msg, EventLogEntryType.Warning);
        }

        private void WarnInternal(string msg, System.Exception e)
        {
            WarnInternal(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));

        }

        /// <summary>
        /// 当前类是否打印Error信息
        /// </summary>
        public bool IsErrorEnabled
        {
            get { return mIsError; }
        }
        /// <summary>
        /// 记录Error类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        public void Error(string msg)
        {
            try
            {
                ErrorInternal(msg);
                if (m_LogToConsole)
                {
                    System.Console.WriteLine(msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 记录Error类型的信息
        /// </summary>
        /// <param name="msg">记录信息</param>
        /// <param name="e">异常对象</param>
        public void Error(string msg, System.Exception e)
        {
            try
            {
                ErrorInternal(msg, e);
                if (m_LogToConsole)
                {
                    System.Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same steps as InfoInternal, using the error flag and the Error entry type.
        /// </summary>
        private void ErrorInternal(string msg)
        {
            if (!mIsError)
                return;
            if (mJobid != String.Empty)
                msg = "[" + mJobid + "]\t" + msg;
            WriteEntry(prefix + "\n" + msg, EventLogEntryType.Error);
        }

        private void ErrorInternal(string msg, System.Exception e)
        {
            ErrorInternal(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
        }

        /// <summary>
        /// 设置是否将日志记录到控制台，默认为false
        /// </summary>
        /// <param name="enable">是否将日志记录到控制台，true则记录，false则不记录</param>
        public void EnableConsoleLogging(bool enable)
        {
            // The setter is on an instance but changes a static field, so it switches console echo
            // for every logger at once.
            m_LogToConsole = enable;
        }

        private static bool m_LogToConsole = false;

        /// <summary>
        /// 设置是否将日志记录到Windows事件查看器，默认为true
        /// </summary>
        /// <param name="enable">是否将日志记录到Windows事件查看器，true则记录，false则不记录</param>
        public void EnableEventViewerLogging(bool enable)
        {
            m_LogToEventViewer = enable;
        }

        private static bool m_LogToEventViewer = true;

        /// <summary>
        /// 设置是否将日志记录到debugview端口，默认为false
        /// </summary>
        /// <param name="enable">是否将日志记录到debugview端口，true则记录，false则不记录</param>
        public void EnableDebugPortLogging(bool enable)
        {
            m_LogToDebugPort = enable;
        }

        private static bool m_LogToDebugPort = false;

        /// <summary>
        /// 设置是否将日志记录到固定文件中，默认为false
        /// </summary>
        /// <param name="enable">是否将日志记录到固定文件中，true则记录，false则不记录</param>
        public void EnableLogFileLogging(bool enable)
        {
            // Turning file logging on also switches all later GetInstance calls to the shared
            // instance. Turning it off does not leave singleton mode.
            if (enable == true)
            {
                //当需要写文档日志的时候，默认为此日志记录在EventLogger单实例中
                EnableSingleton();
            }
            m_LogToLogFile = enable;
        }

        private static bool m_LogToLogFile = false;

        /// <summary>
        /// 设置当前记录的jobid号，该值存在可能进行jobid回填
        /// </summary>
        /// <param name="jobid"></param>
        public void SetCurrentJobid(string jobid)
        {
            // Stored statically, so the job id tags messages from every logger until it is
            // changed. An empty string removes the tag.
            mJobid = jobid;
        }
        /// <summary>
        /// Set the log size 
        /// </summary>
        /// <param name="size"></param>
        public void SetLogSize(long size)
        {
            // Sets the maximum size, in kilobytes, of the whole RalmeNo log, not just this
            // source. A log that has no size policy (Mono's local log) says so in an entry.
            try
            {
                mLog.MaximumKilobytes = size;
            }
            catch (NotSupportedException e)
            {
                mLog.WriteEntry("Set log size: " + e.Message, EventLogEntryType.Warning);
            }
        }
        /// <summary>
        /// Changes the log message to protect password.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <returns></returns>
        private string ChangeMessage(string msg)
        {
            try
            {
                // Lower-cases the whole message before masking, so every event log entry is
                // lower-case. Masking runs for "pass" and then for "pwd" on the result of the
                // first pass. On a null message ToLower throws and null is returned.
                msg = msg.ToLower();
                msg = Replace(msg, "pass");
                msg = Replace(msg, "pwd");
            }
            catch (Exception)
            {
            }
            return msg;
        }
        /// <summary>
        /// Replaces the password.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        private string Replace(string msg, string key)
        {
            // Matches ignore case and rebuild the message piece by piece. If an exception occurs,
            // whatever has been built so far is returned.
            string returnMsg = "";
            try
            {
                // The message is cut into pieces that each end 18 characters after a match, and
                // each piece is masked on its own. Searching resumes after the piece and the rest
                // of its word, so any second key inside those 18 characters is covered by the first.
                // Example: "login pwd=abc123, host=abc" has 26 characters and a match at 6. The
                // piece is characters 0 to 23, and the result is "login pwd=******".
                int beginIndex = 0;
                int beginLegth = msg.Length;
                int index = msg.IndexOf(key, beginIndex, StringComparison.OrdinalIgnoreCase);//找出每个pass/pwd出现的首位置
                bool boolReplace = true;
                // The loop ends when IndexOf returns -1, that is, when no further match is found.
                while (index > 0)
                {
                    // Fewer than 18 characters follow the match, so the rest of the message is
                    // masked in one piece. Example: "user datapassword" with "pass" at 9 becomes
                    // "user datapass=******".
                    if (index + 18 > beginLegth)//pass/pwd之后不足18位，例如到末尾为DataPassword
                    {
                        boolReplace = false;
                        string tmp = msg.Substring(beginIndex);
                        returnMsg += ReplacePassword(tmp, key);
                        beginIndex = index;
                        break;
                    }
                    else
                    {
                        // The piece runs from the end of the previous piece to 18 characters past
                        // this match, so any text before the match is kept unmasked.
                        string tmp = msg.Substring(beginIndex, index + 18 - beginIndex);//取出第一个pass/pwd为首位（含），到18位（不含）为止
                        returnMsg += ReplacePassword(tmp, key);//检测并替换（如果匹配返回匹配结果，不匹配返回原文）
                        beginIndex = index + 18;
                        // Skips the rest of the word that crosses the 18-character mark, so that
                        // word is dropped rather than kept half masked.
                        while (beginIndex < beginLegth && !char.IsWhiteSpace(msg[beginIndex]))
                        {
                            beginIndex++;
                        }
                        index = msg.IndexOf(key, beginIndex, StringComparison.OrdinalIgnoreCase);//再继续
                    }
                }
                string lastString = "";
                // The unmatched tail is appended only when the loop ended by finding no further
                // match. The short-tail branch has already included the tail.
                if (boolReplace)
                {
                    lastString = msg.Substring(beginIndex);
                    returnMsg += lastString;//加上结尾不匹配的传输
                }
            }
            catch (Exception)
            {
            }
            return returnMsg;
        }
        private string ReplacePassword(string msg, string key)
        {
            // A piece with no match is returned unchanged.
            int pos = msg.IndexOf(key, StringComparison.OrdinalIgnoreCase);
            if (pos < 0)
            {
                return msg;
            }
            int last = msg.Length - (pos + 18);//匹配得到pass/pwd距离最后字母数；  
            if (last > 0)
            {
                
                string replaceString = msg.Substring(pos + 1, 18);
                msg = msg.Replace(replaceString, key+"=******");   
            }
            else
            {
                // Everything from the match to the end of the piece becomes key + "=******". For
                // example, "a pwd=x" gives "a pwd=******".
                string replaceString = msg.Substring(pos);
                msg = msg.Replace(replaceString, key+"=******");
                
            }

            return msg;
        }


    }
    #endregion

    #region AveUtilAttribute.cs
    /// <summary>
    /// Description-style attribute whose ToString returns a version cut out of the string passed to
    /// it. The base Description is not set.
    /// </summary>
    public class AveVersionAttribute : DescriptionAttribute
    {
        private string version;
        public AveVersionAttribute(string ver)
        {
            try
            {
                // Drops the first 11 and last 2 characters, so a 20-character input keeps
                // characters 11 to 17. Exactly 13 characters give "", while a shorter or null
                // input throws and falls back to "0.0".
                version = ver.Substring(11, ver.Length - 13);
            }
            catch
            {
                version = "0.0";
            }
        }
        public override string ToString()
        {
            return version;
        }
    }
    #endregion
}
