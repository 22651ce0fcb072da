/*
 * Writes the program's log messages to the Windows event log named RalmeNo, under a source built
 * from the running executable's name. The static constructor opens that log and sets the level to
 * 3, which turns on all four level flags. Callers get a logger from GetInstance for a type. Each
 * message is filtered by level, tagged with the current job id and the logger's prefix,
 * lowercased, masked for pass and pwd values, and split into pieces small enough for one event log
 * entry. Level flags, job id and output switches are static, so every logger shares them.
 */
using System;
using System.Security.Principal;
using System.IO;
using System.Diagnostics;

namespace restart_services
{
    public class EventLogger
    {
        /// <summary>
        /// Largest piece WriteEntry hands to one event log entry; longer text is split into
        /// consecutive pieces of this size.
        /// </summary>
        private const int MAX_MSG_LENGTH = 32766;
        private const string mSMSPS = "SMMOSS";

        /// <summary>
        /// Minus one means not configured; the static constructor replaces it with 3 before
        /// SetLogLevel reads it.
        /// </summary>
        private static int logLevel = -1;
        /// <summary>
        /// Header put on the first line of every Info, Warn and Error entry, built from the type's
        /// full name and the executable's file version.
        /// </summary>
        private String prefix;
        private String version = "0.0";
        /// <summary>
        /// Level switches are set once by SetLogLevel and are only ever turned on in this class.
        /// The Internal methods and the Is...Enabled properties read them.
        /// </summary>
        private static bool mIsDebug = false;
        private static bool mIsInfo = false;
        private static bool mIsWarn = false;
        private static bool mIsError = false;
        /// <summary>
        /// Shared event log handle opened in the static constructor. If that fails it stays null,
        /// SetLogLevel is skipped, and every level flag stays off.
        /// </summary>
        private static EventLog mLog = null;
        public string eventLogSource = "RalmeNo";
        private static string mEventType = String.Empty;
        private static string mSPAndOSVersion = "";
        private static string mLogFilePath = String.Empty;
        private static readonly int DELDAYS = 7;
        /// <summary>
        /// Job id put in brackets ahead of Info, Warn and Error messages while it is not empty. It
        /// is static, so setting it through one logger affects all of them.
        /// </summary>
        private static string mJobid = String.Empty;
        /// <summary>
        /// Once true, GetInstance returns the shared instance instead of a new one; nothing in this
        /// class sets it back to false.
        /// </summary>
        private static bool bSingleton = false;
        private static string mCIID = String.Empty;

        /// <summary>
        /// Built by the parameterless constructor as a static field initializer, which runs before
        /// the static constructor body. Its prefix stays null until SetPrefix fills it.
        /// </summary>
        private static readonly EventLogger sSingleInstance = new EventLogger();
        private static string agentversion = String.Empty;
        private static string historyversion = String.Empty;

        /// <summary>
        /// Console switch checked by every public logging method. Console text is the raw message
        /// without prefix, job id or masking, and it is written whatever the level flags say.
        /// </summary>
        private static bool m_LogToConsole = false;
        private static bool m_LogToEventViewer = true;
        private static bool m_LogToDebugPort = false;
        private static bool m_LogToLogFile = false;



        /// <summary>
        /// Any exception here is only printed to the console. SetLogLevel is then skipped, so no
        /// level flag is set and the Internal methods write nothing.
        /// </summary>
        static EventLogger()
        {
            try
            {
                // The source is the fixed label plus the executable name without its last four
                // characters, as GetApplicationName returns it.
                mLog = new EventLog("RalmeNo", ".", "RestartServerSerices " + GetApplicationName());
                if (logLevel < 0)
                {
                    try
                    {
                        logLevel = 3;
                    }
                    catch (Exception e)
                    {
                        mLog.WriteEntry("Error when create Logger : " + e.Message, EventLogEntryType.Error);
                        logLevel = 3;
                    }
                }
                
                SetLogLevel();
            }
            catch (Exception e)
            {
                System.Console.WriteLine("init Logger error : " + e.StackTrace);
            }

        }

        private EventLogger() { }

        /// <summary>
        /// Per-type logger used while singleton mode is off; its prefix ends with a manager version
        /// tag.
        /// </summary>
        private EventLogger(Type type)
        {
            prefix = GetPrefix(type);
            prefix = prefix + "\t[manager version=" + GetPackageVersion() + "]";
        }


        /// <summary>
        /// In singleton mode every call points the shared instance's prefix at the given type, so
        /// code still holding that instance logs with the latest caller's type. Any exception while
        /// building the prefix, for example from a null type, makes this return null, so callers
        /// must handle null.
        /// </summary>
        public static EventLogger GetInstance(Type type)
        {
            try
            {
                if (bSingleton)
                {
                    SetPrefix(type);
                    return sSingleInstance;
                }
                else
                {
                    return new EventLogger(type);
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static void EnableSingleton()
        {
            bSingleton = true;
        }

        /// <summary>
        /// Rebuilds the shared prefix as type name, comma and file version, then adds a current
        /// version tag read again from the executable's file version.
        /// </summary>
        public static void SetPrefix(Type type)
        {
            sSingleInstance.prefix = sSingleInstance.GetPrefix(type);
            string version = string.Empty;
            FileInfo info = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
            version = FileVersionInfo.GetVersionInfo(info.FullName).FileVersion;
            sSingleInstance.prefix = sSingleInstance.prefix + "\t[current version=" + version + "]";
        }

        private string GetPrefix(Type type)
        {
            // Also stores the version in the instance field, overwriting the 0.0 default.
            version = GetPackageVersion();
            string prefix = type.FullName + "," + version;
            return prefix;
        }

        /// <summary>
        /// Reads and trims the FileVersion of the running executable, so every logger in the
        /// process reports the same version.
        /// </summary>
        private string GetPackageVersion()
        {

            string version = string.Empty;
            FileInfo info = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
            version = FileVersionInfo.GetVersionInfo(info.FullName).FileVersion;
            return version.Trim();
        }

        /// <summary>
        /// Drops the last four characters of the app domain's friendly name; a null name or one
        /// under five characters gives NoName. Example: restart.exe has 11 characters and becomes
        /// restart.
        /// </summary>
        private static String GetApplicationName()
        {
            String strName = "NoName";
            try
            {
                strName = AppDomain.CurrentDomain.FriendlyName;
                if (strName == null || strName.Length < 5)
                {
                    strName = "NoName";
                }
                else
                {
                    strName = strName.Substring(0, strName.Length - 4);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + "\n" + e.StackTrace);
            }
            return strName;
        }

        /// <summary>
        /// Each level turns on its own flag and every more severe one. 0 enables error only, 1 adds
        /// warn, 2 adds info, 3 adds debug, and 4 also sets the log file switch. Any other value
        /// leaves the flags as they are.
        /// </summary>
        private static void SetLogLevel()
        {
            switch (logLevel)
            {
                case 4:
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

        /// <summary>
        /// Masks the text first, then writes it as one entry or as consecutive pieces. Example: a
        /// 70000-character message gives pieces of 32766, 32766 and 4468 characters; pos then
        /// reaches 98298, count turns negative and the loop ends. Failures, including a null
        /// handle, are swallowed, so this method never throws.
        /// </summary>
        private void WriteEntry(string msg, EventLogEntryType type)
        {
            try
            {
                msg = ChangeMessage(msg);

                if (msg.Length > MAX_MSG_LENGTH)
                {
                    int count = MAX_MSG_LENGTH;
                    int pos = 0;

                    while (count > 0)
                    {
                        mLog.WriteEntry(msg.Substring(pos, count), type);

                        pos = pos + MAX_MSG_LENGTH;
                        count = msg.Length - pos;
                        if (count > MAX_MSG_LENGTH)
                        {
                            count = MAX_MSG_LENGTH;
                        }
                    }
                }
                else
                {
                    mLog.WriteEntry(msg, type);
                }
            }
            catch (Exception e)
            {

            }
        }






        public bool IsDebugEnabled
        {
            get { return mIsDebug; }
        }

        /// <summary>
        /// The console branch ignores the level flags, so with console logging on the message is
        /// printed at any level.
        /// </summary>
        public void Debug(string msg)
        {
            try
            {
                DebugInternal(msg);

                if (m_LogToConsole)
                {
                    Console.WriteLine(msg);
                }
            }
            catch (Exception e)
            {

            }
        }

        public void Debug(string msg, Exception e)
        {
            try
            {
                DebugInternal(msg, e);
                if (m_LogToConsole)
                {
                    Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch (Exception x)
            {

            }
        }

        private void DebugInternal(string msg)
        {
            if (!mIsDebug)
            {
                return;
            }
        }

        private void DebugInternal(string msg, Exception e)
        {

        }



        public bool IsInfoEnabled
        {
            get { return mIsInfo; }
        }
        public void Info(string msg)
        {
            try
            {
                InfoInternal(msg);
                if (m_LogToConsole)
                {
                    Console.WriteLine(msg);
                }
            }
            catch (Exception e)
            {

            }
        }

        public void Info(string msg, Exception e)
        {
            try
            {
                InfoInternal(msg, e);
                if (m_LogToConsole)
                {
                    Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch (Exception x)
            {

            }
        }

        /// <summary>
        /// Drops the message when info is off. Otherwise the entry is the prefix, a newline, an
        /// optional [jobid] and tab, then the text, logged as Information. Example: with prefix P
        /// and job id 42, "started" becomes P, newline, [42], tab, started, all lowercased later by
        /// WriteEntry.
        /// </summary>
        private void InfoInternal(String msg)
        {
            if (!mIsInfo)
            {
                return;
            }
            if (mJobid != String.Empty)
            {
                msg = "[" + mJobid + "]\t" + msg;
            }
            WriteEntry(String.Format("{0}\n{1}", prefix, msg), EventLogEntryType.Information);
        }

        /// <summary>
        /// Folds the exception's message and stack trace into the text. A null exception throws
        /// here, and the public Info method swallows it, so nothing is logged.
        /// </summary>
        private void InfoInternal(String msg, Exception e)
        {
            InfoInternal(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
        }

        public bool IsWarnEnabled
        {
            get { return mIsWarn; }
        }
        public void Warn(string msg)
        {
            try
            {
                WarnInternal(msg);
                if (m_LogToConsole)
                {
                    Console.WriteLine(msg);
                }
            }
            catch (Exception e)
            {
            }
        }

        public void Warn(string msg, Exception e)
        {
            try
            {
                WarnInternal(msg, e);
                if (m_LogToConsole)
                {
                    Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch (Exception x)
            {

            }
        }

        /// <summary>
        /// Same flow as InfoInternal, gated by the warn flag and written as a Warning entry.
        /// </summary>
        private void WarnInternal(string msg)
        {
            if (!mIsWarn)
            {
                return;
            }
            if (mJobid != String.Empty)
            {
                msg = "[" + mJobid + "]\t" + msg;
            }
            WriteEntry(String.Format("{0}\n{1}", prefix, msg), EventLogEntryType.Warning);
        }

        private void WarnInternal(string msg, Exception e)
        {
            WarnInternal(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
        }

        public bool IsErrorEnabled
        {
            get { return mIsError; }
        }

        public void Error(string msg)
        {
            try
            {
                ErrorInternal(msg);
                if (m_LogToConsole)
                {
                    Console.WriteLine(msg);
                }
            }
            catch (Exception e)
            {
            }
        }

        public void Error(string msg, Exception e)
        {
            try
            {
                ErrorInternal(msg, e);
                if (m_LogToConsole)
                {
                    Console.WriteLine(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
                }
            }
            catch (Exception x)
            {

            }
        }

        /// <summary>
        /// Same flow again, gated by the error flag and written as an Error entry.
        /// </summary>
        private void ErrorInternal(string msg)
        {
            if (!mIsError)
            {
                return;
            }
            if (mJobid != String.Empty)
            {
                msg = "[" + mJobid + "]\t" + msg;
            }
            WriteEntry(String.Format("{0}\n{1}", prefix, msg), EventLogEntryType.Error);
        }

        private void ErrorInternal(string msg, Exception e)
        {
            ErrorInternal(String.Format("{0} : {1}\n{2}", msg, e.Message, e.StackTrace));
        }


        /// <summary>
        /// Instance method that sets a static switch, so it turns console output on or off for
        /// every logger.
        /// </summary>
        public void EnableConsoleLogging(bool enable)
        {
            m_LogToConsole = enable;
        }

        public void EnableEventViewerLogging(bool enable)
        {
            m_LogToEventViewer = enable;
        }






        public void EnableDebugPortLogging(bool enable)
        {
            m_LogToDebugPort = enable;
        }

        /// <summary>
        /// Turning this on also makes GetInstance return the shared instance for all later calls;
        /// turning it off leaves singleton mode on.
        /// </summary>
        public void EnableLogFileLogging(bool enable)
        {
            if (enable)
            {
                EnableSingleton();
            }
            m_LogToLogFile = enable;
        }

        /// <summary>
        /// Shared by every logger; an empty string removes the job tag.
        /// </summary>
        public void SetCurrentJobid(string jobid)
        {
            mJobid = jobid;
        }

        /// <summary>
        /// Sets the size limit of the whole event log, not of single entries; exceptions from the
        /// setter reach the caller because there is no try here.
        /// </summary>
        public void SetLogSize(long size)
        {//KB
            mLog.MaximumKilobytes = size;
        }

        /// <summary>
        /// Lowercases the whole entry, prefix included, before masking, so event log entries come
        /// out in lower case. If a step throws, the text is returned as far as it got.
        /// </summary>
        private string ChangeMessage(string msg)
        {
            try
            {
                msg = msg.ToLower();

                // pass also matches inside longer words: "user password=x" becomes "user
                // pass=******".
                msg = Replace(msg, "pass");
                msg = Replace(msg, "pwd");
            }
            catch (Exception e)
            {

            }
            return msg;
        }

        /// <summary>
        /// Walks each match of key and cuts the text into slices that end 18 characters after the
        /// match start, masking each slice and leaving out the rest of its word. When a match lies
        /// closer than 18 characters to the end, the rest of the text goes through as one slice, and
        /// bEmpty stops that tail being appended again. Example: "login pass=abc123 done" has the key at 6 but only 22
        /// characters, so it becomes "login pass=******".
        /// </summary>
        private string Replace(string msg, string key)
        {
            // Whatever was built before a failure is returned, which may be empty.
            string output = "";
            try
            {
                int start = 0;
                int msgLength = msg.Length;
                int index = msg.IndexOf(key, start, StringComparison.OrdinalIgnoreCase);
                bool bEmpty = true;
                string tmp;

                // The loop runs only for matches after the first character. A message with no
                // match, or one that begins with the key, passes through unchanged via the code
                // after the loop.
                while (index > 0)
                {
                    if (index + 18 > msgLength)
                    {
                        bEmpty = false;
                        tmp = msg.Substring(start, msgLength - start);
                        output = output + ReplacePassword(tmp, key);
                        start = index;
                        break;
                    }
                    // Worked case with room to spare: in "a pwd=0123456789abcdefgh rest" the key
                    // is at 2, so this slice is characters 0 to 19, "a pwd=0123456789abcd", which
                    // masks to "a pwd=******".
                    tmp = msg.Substring(start, index + 18 - start);
                    output = output + ReplacePassword(tmp, key);
                    start = index + 18;
                    // Skips the rest of the secret up to the next whitespace. In the example,
                    // start moves from 20 past efgh to 24, no further match is found, and " rest"
                    // is appended, giving "a pwd=****** rest".
                    while (start < msgLength && !char.IsWhiteSpace(msg[start]))
                    {
                        start++;
                    }
                    index = msg.IndexOf(key, start, StringComparison.OrdinalIgnoreCase);
                }
                string last = "";
                if (bEmpty)
                {
                    last = msg.Substring(start, msg.Length - start);
                    output = output + last;
                }

            }
            catch (Exception e)
            {

            }
            return output;
        }

        /// <summary>
        /// Works on the first match in the slice; a slice without a match is returned as it is.
        /// </summary>
        private string ReplacePassword(string msg, string key)
        {
            int index = msg.IndexOf(key, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
            {
                return msg;
            }
            int count = msg.Length - (index + 18);

            if (count > 0)
            {
                string tmp = msg.Substring(index + 1, 18);
                msg = msg.Replace(tmp, key + "=******");
            }
            else
            {
                // Everything from the match to the end of the slice becomes key=******. For a
                // slice from Replace, this covers the key, the separator and the secret characters
                // inside the slice.
                string tmpmsg = msg.Substring(index);
                msg = msg.Replace(tmpmsg, key + "=******");
            }
            return msg;
          
        }
    }
   
    
    /// <summary>
    /// Attribute that keeps part of its constructor string as a version and returns it from
    /// ToString.
    /// </summary>
    public class AveVersionAttribute : System.ComponentModel.DescriptionAttribute
    {
        private string version;

        public AveVersionAttribute(string ver)
        {
            try
            {
                // Drops the first 11 and last 2 characters. A null string or one under 13
                // characters throws and falls back to 0.0, and exactly 13 gives an empty version.
                // Example: a 16-character input keeps the 3 characters at indexes 11 to 13.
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
}
