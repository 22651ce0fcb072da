using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace SylaRa
{
    /// <summary>
    /// Outcome for one host: the result file path and whether it appeared or the wait timed out.
    /// </summary>
    internal struct RemoteProcedureResult
    {
        public String ResultFilePath;
        public FinishReason Reason;

        internal RemoteProcedureResult(String p, FinishReason r)
        {
            ResultFilePath = p;
            Reason = r;
        }
    }

    /// <summary>
    /// Waits on one thread per remote IP for the result file to be created in that host's share,
    /// then records the outcome and raises TaskFinished.
    /// </summary>
    internal class AveFileSystemWatchers
    {
        private Dictionary<String,Thread> mWatchers = new Dictionary<string,Thread>();
        private Dictionary<String,RemoteProcedureResult> mSucceeded = new Dictionary<string,RemoteProcedureResult>();
        private Dictionary<String,RemoteProcedureResult> mFailed = new Dictionary<string,RemoteProcedureResult>();
        
        private EventHandler TaskFinishedHander;

        public Dictionary<String,Thread> Watchers { get { return mWatchers; } }
        public Dictionary<String, RemoteProcedureResult> Succeeded { get { return mSucceeded; } }
        public Dictionary<String, RemoteProcedureResult> Failed { get { return mFailed; } }

        public event EventHandler TaskFinished
        {
            // Add and remove lock the instance, so handlers can subscribe from several threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { TaskFinishedHander += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { TaskFinishedHander -= value; }
        }

        public void AddWatcher(RIUIArg arg)
        {
            // Keyed by RemoteIP; a second request for an IP already being watched is ignored.
            if (!mWatchers.ContainsKey(arg.RemoteIP))
            {
                FileSystemWatcher watcher = new FileSystemWatcher("\\\\"+arg.RemoteIP+"\\"+arg.RemotePath);
                watcher.Filter = Path.GetFileName(arg.ResultXML);
                watcher.EnableRaisingEvents = true;
                Thread t = new Thread(new ParameterizedThreadStart(StartWaitingForResult));
                mWatchers.Add(arg.RemoteIP,t);
                t.Start(watcher);
            }
        }

        private void StartWaitingForResult(Object obj)
        {
            FileSystemWatcher watcher = obj as FileSystemWatcher;
            // Waits up to 600000 ms (10 minutes), and only a newly created file ends the wait;
            // changes to an existing file do not.
            WaitForChangedResult result = watcher.WaitForChanged(WatcherChangeTypes.Created, 600000);

            String ip = GetIPFromPath(watcher.Path);

            // The IP is taken off the watch list before the result is stored, so the host can be
            // watched again at once.
            mWatchers.Remove(ip);
                        
            if (result.TimedOut)
            {
                // Add throws on a duplicate key, so an IP's old entry in Succeeded or Failed must
                // be removed before that IP finishes again.
                mFailed.Add(ip, new RemoteProcedureResult(watcher.Path + @"\" + watcher.Filter, FinishReason.Timeout));
            }
            else
            {
                mSucceeded.Add(ip, new RemoteProcedureResult(watcher.Path + watcher.Filter, FinishReason.Finished));
            }
            TaskFinishedHander.Invoke(this, null);
        }

        private String GetIPFromPath(String p)
        {
            if (p.StartsWith(@"\"))
            {
                if (p.IndexOf('\\',2) <= 0)
                {
                    return p.Substring(2);
                }
                return p.Substring(2, p.IndexOf('\\', 2) - 2);
            }
            else
            {
                return p;
            }
        }
    }
}
