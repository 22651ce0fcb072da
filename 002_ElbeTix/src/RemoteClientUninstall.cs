/*
 * Removes an installed agent from the local machine and records the outcome in result.xml beside
 * the running assembly. Uninstall is the main sequence: it clears the old result file, seeds an
 * XML result document, reads the list of paths to keep, runs an external uninstaller and an IIS
 * reset, then deletes unkept files under the install path, registry entries and, if configured,
 * the whole data folder. UninstallService separately notifies a manager, runs a feature
 * uninstaller, unregisters a service with installutil and kills processes. The static xDoc and the
 * location field are shared by Uninstall and SaveErrortoResult, so location must be trimmed to a
 * directory before any error is saved. Many steps catch and log their own failures so later steps
 * still run.
 */
using System;
using System.IO;
using System.Xml;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Diagnostics;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace ElbeTix
{
    class RemoteClientUninstall
    {
        /// <summary>
        /// Full paths of preserved entries that are files, meaning lines of file.ini not ending
        /// with a backslash.
        /// </summary>
        private ArrayList dataFileCollection = new ArrayList();
        /// <summary>
        /// Every preserved path with all slashes and backslashes removed; DeleteFiles strips
        /// FullName the same way before comparing, and ArrayList.Contains compares
        /// case-sensitively.
        /// </summary>
        private ArrayList filecollection = new ArrayList();
        /// <summary>
        /// Counts files whose deletion was attempted; it rises even when Delete throws.
        /// </summary>
        private int filenum; //files number
        private static EventLog mylog = new EventLog("Ralmeno", ".", "AgentBlobComRemoteUninstall");
        /// <summary>
        /// Starts as the assembly's full file path; Uninstall trims it to its directory, keeping
        /// the trailing backslash.
        /// </summary>
        private string location = Assembly.GetExecutingAssembly().Location;
        private static object objLock = new object ();
        private static bool done = false;
        /// <summary>
        /// Created unsignaled; being manual-reset, once set it stays set until reset.
        /// </summary>
        public static EventWaitHandle myEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        /// <summary>
        /// Static, so every DeleteFiles call, recursive ones included, overwrites this same field.
        /// </summary>
        private static FileInfo file = null;
        
        /// <summary>
        /// Result document written to result.xml; Uninstall seeds its root and SaveErrortoResult
        /// edits it.
        /// </summary>
        private static XmlDocument xDoc = new XmlDocument();
        /// <summary>
        /// Set from Config.xml during Uninstall; when true the whole data folder is deleted after
        /// registry cleanup.
        /// </summary>
        public static bool RemoveConfigData = false;
        /// <summary>
        /// Set by UninstallService from socketMode 0, 1 or 2; any other value leaves the previous
        /// value.
        /// </summary>
        public static string SSLtype = "";

        public void Uninstall()
        {
            // Any exception escaping the steps below, including the rethrow from
            // GetFileCollection, ends the method silently and skips the final save.
            try
            {
                // For example "C:\Agent\bin\x.exe" becomes "C:\Agent\bin\". With no backslash
                // LastIndexOf gives -1, plus one is 0, so location becomes empty and file names
                // resolve against the current directory.
                location = location.Substring(0, location.LastIndexOf("\\")+1);

                // A stale result is removed so the file reflects only this run.
                if (File.Exists(location + "result.xml"))
                {
                    File.Delete(location + "result.xml");
                }
                // The root starts with error="false"; only SaveErrortoResult flips it.
                xDoc.LoadXml("<RemoteInstall error=\"false\" errMessage=\"\"/>");
                // The preserved list must be built before DeleteFiles runs. If file.ini is missing,
                // the list is empty and every file under the install path is deleted; if it cannot
                // be read, the error goes to result.xml and nothing is uninstalled.
                GetFileCollection();
                
                // Failures here are logged, not rethrown, so the pause and file deletion still
                // follow.
                UninstallBlobCom();

                System.Threading.Thread.Sleep(5000);
                try
                {
                  

                    // Without Config.xml, RemoveConfigData keeps its current value, false unless
                    // set earlier.
                    if (File.Exists(location + "Config.xml"))
                    {
                        XmlDocument configxDoc = new XmlDocument();
                        configxDoc.Load(location + "Config.xml");
                        if (configxDoc.DocumentElement.HasAttribute("RemoveConfigData"))
                        {
                            // bool.Parse accepts only "true" or "false" (any case, surrounding
                            // spaces allowed); anything else throws into the catch below, which
                            // also skips DeleteFiles.
                            RemoveConfigData = bool.Parse(configxDoc.DocumentElement.GetAttribute("RemoveConfigData"));
                        }
                    }

 
                    DirectoryInfo di = new DirectoryInfo(GetParameter.installpath());
                    // Removes every file under the install path that is not in the preserved list.
                    DeleteFiles(di);
                }
                catch (Exception e)
                {
                    mylog.WriteEntry("Failed to delete files.Reason: " + e.ToString(), EventLogEntryType.Error);
                    // The error is recorded, yet registry cleanup and the data-folder removal
                    // below still run.
                    SaveErrortoResult("Failed to delete files.Reason: " + e.Message);
                }
                // Runs whether or not file deletion succeeded.
                new RegReadWrite().DeleteRegedit(AgentUninstall.myLog);
                
                if (RemoveConfigData)
                {
                    // This deletes the whole data folder, including any files file.ini asked to
                    // preserve.
                    del();
                }


                // Reached only without an escaping exception; if no error was saved the root still
                // says error="false".
                xDoc.Save(location + "result.xml");
            }
            catch (Exception)
            {
                
            }

        }


        /// <summary>
        /// Four independent steps, each in its own try: notify the manager, run the feature
        /// uninstaller, unregister the service, then kill processes.
        /// </summary>
        public void UninstallService()
        {

            try
            {
                XmlNode node = GetParameter.Readdocave();
                // A missing socketMode attribute throws here, is caught below and skips the
                // manager notification.
                if (node.Attributes["socketMode"].Value.ToString() == "0")
                {
                    SSLtype = "NorreZo";
                }
                else if (node.Attributes["socketMode"].Value.ToString() == "1")
                {
                    SSLtype = "NorreZoSSL";
                }
                else if (node.Attributes["socketMode"].Value.ToString() == "2")
                {
                    SSLtype = "UserSSL";
                }
                string updateAgent = node.Attributes["host"].Value;
                string updateAgentName = node.Attributes["hostFullName"].Value;
                string agenttype = node.Attributes["agentType"].Value;


                // The manager's host and port come from the first child element of the node.
                string managerIP = node.ChildNodes[0].Attributes["host"].Value;
                string managerPort = node.ChildNodes[0].Attributes["port"].Value;

                GetParameter.SendMessageToManager(managerIP, managerPort, updateAgent, updateAgentName, managerPort, agenttype, SSLtype, mylog);

            }
            catch (Exception e)
            {
                mylog.WriteEntry("Failed to uninstall message to manager" + e.Message, EventLogEntryType.Error);
            }
            try
            {
                //uninstall feature
                Process uninstallapp = new Process();
                // Waits for this uninstaller without a timeout.
                uninstallapp.StartInfo.FileName = GetParameter.installpath() + "bin\\NorreZoSP2007UnInstallFeature.exe";
                uninstallapp.StartInfo.CreateNoWindow = true;
                uninstallapp.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                uninstallapp.Start();
                uninstallapp.WaitForExit();
                uninstallapp.Close();
            }
            catch (Exception e)
            {
                mylog.WriteEntry("Uninstall Feature error:" + e.ToString());
            }
            try
            {
                Process process = new Process();
                string installPath = GetParameter.installpath();
                // With the default shell-execute start, WorkingDirectory is where installutil.exe
                // is looked up, so it resolves to the runtime directory's copy.
                string dotnetPath = RuntimeEnvironment.GetRuntimeDirectory();
                process.StartInfo.FileName = "installutil.exe";
                // "/u" makes installutil uninstall the quoted service executable.
                process.StartInfo.Arguments = "/u \"" + installPath + "bin\\NorreZoAPVCService.exe" + "\"";
                process.StartInfo.WorkingDirectory = dotnetPath;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                // Waits at most 20 seconds; if installutil is still running, the method moves on
                // without stopping it.
                process.WaitForExit(20000);
                process.Dispose();
            }
            catch (Exception e)
            {
                mylog.WriteEntry("Failed to uninstall APVCService service" + e.Message, EventLogEntryType.Error);
            }

            
            try
            {
                //kill process
                Config kill = new Config();
                // Killing processes comes last, after service removal; any failure here is ignored
                // without logging.
                kill.killprocess(mylog);
            }
            catch
            {

            }
        }


        /// <summary>
        /// Reads the Location value under the "12.0" key; if the key or value is missing, the
        /// resulting exception returns null, and finally closes the root key either way.
        /// </summary>
        public static string GetWebSitePhysicalPath()
        {
            RegistryKey key = null;
            try
            {
                key = Registry.LocalMachine;
                RegistryKey skey = key.OpenSubKey(@"Software\Microsoft\Shared Tools\Web Server Extensions\12.0");
                string dir = skey.GetValue("Location").ToString();
                return dir;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
            
        }




        /// <summary>
        /// Runs the uninstaller with the verb "uninstall" and the quoted install path, waiting
        /// indefinitely, then runs iisreset; if the first process fails to start, iisreset is
        /// skipped.
        /// </summary>
        public void UninstallBlobCom()
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = GetParameter.installpath() + "bin\\NorreZoBlobComInstall.exe";
                process.StartInfo.Arguments ="uninstall \"" + GetParameter.installpath() + "\"";
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                process.WaitForExit();

                Process iisresetProcess = new Process();
                iisresetProcess.StartInfo.FileName = "iisreset";
                // Shell execute is off so CreateNoWindow takes effect.
                iisresetProcess.StartInfo.UseShellExecute = false;
                iisresetProcess.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                iisresetProcess.StartInfo.CreateNoWindow = true;
                iisresetProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                iisresetProcess.Start();
                iisresetProcess.WaitForExit();
                iisresetProcess.Dispose();
            }
            catch (Exception e)
            {
                mylog.WriteEntry("uninstall BlobCom error:" + e.Message, EventLogEntryType.Error);
            }

        }



        /// <summary>
        /// If the Manager Tools folder exists, only the Agent Tools folder is removed so the shared
        /// program group survives; otherwise the whole group folder is deleted.
        /// </summary>
        public void DeleteShortCut()
        {
            try
            {
                RegistryKey localmachine = Microsoft.Win32.Registry.LocalMachine;
                RegistryKey rg = localmachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
                string dir = rg.GetValue("Common Programs").ToString();

                if (Directory.Exists(dir + "\\RalmeNo NorreZo v5\\NorreZo v5 Manager Tools\\"))
                {
                    if (Directory.Exists(dir + "\\RalmeNo NorreZo v5\\NorreZo v5 Agent Tools\\"))
                    {
                        Directory.Delete(dir + "\\RalmeNo NorreZo v5\\NorreZo v5 Agent Tools\\", true);
                    }
                }
                else if (Directory.Exists(dir + "\\RalmeNo NorreZo v5\\"))
                {

                    Directory.Delete(dir + "\\RalmeNo NorreZo v5\\", true);

                }
            }
            catch (Exception e)
            {
                mylog.WriteEntry("delete shortct:" + e.Message, EventLogEntryType.Error); 
            }
        }


        public  void DeleteRegedit()
        {
            // These lookups sit outside the try, so a missing Shell Folders key throws to the
            // caller.
            RegistryKey localmachine = Microsoft.Win32.Registry.LocalMachine;
            RegistryKey rg = localmachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
            string dir = rg.GetValue("Common Programs").ToString();
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);


            RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            bool singaleSql = false;

            try
            {
                // Opened writable; if the key is missing, key is null and the next line throws
                // into the outer catch.
                RegistryKey key = hklm.OpenSubKey(@"Software\ralmeno\NorreZo5", true);
                if (key.GetValue("path") != null)
                {
                    key.DeleteValue("path");
                }

                // An "installpath" value keeps the NorreZo5 key from being deleted below.
                if (key.GetValue("installpath") != null)
                {
                    singaleSql = true;
                }

                try
                {

                    RegistryKey key2 = Microsoft.Win32.Registry.LocalMachine;
                    if (key2.OpenSubKey(@"Software\ralmeno\NorreZo5\ArchAudit") != null)
                    {
                        // false means no exception if the subkey has already gone.
                        key2.DeleteSubKey(@"Software\ralmeno\NorreZo5\ArchAudit",false);
                    }
                    key2.Close();
                   
                }
                catch (Exception)
                {
                    mylog.WriteEntry("Failed to delete ArchAudit registry.", EventLogEntryType.Error);
                }

                if (!singaleSql)
                {
                    // Registry DeleteSubKey throws if the key still has subkeys, which ends up in
                    // the outer catch before the Uninstall entry is removed.
                    hklm.DeleteSubKey(@"Software\ralmeno\NorreZo5", false);
                }

                RegistryKey key1 = localmachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",true);
                if (key1 != null)
                {
                    // Without the false flag this throws when the NorreZo5Agent entry is missing.
                    key1.DeleteSubKey(@"NorreZo5Agent");
                }

            }
            catch (Exception e)
            {
                mylog.WriteEntry("Failed to delete registry." + e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Recurses through directories, deleting files but never the directories themselves; a
        /// preserved directory is skipped with everything inside it, and a failure to delete one
        /// file is ignored.
        /// </summary>
        public void DeleteFiles(FileSystemInfo info)
        {
            if (!info.Exists) return;
            DirectoryInfo dir = info as DirectoryInfo;
            //not a directory
            if (dir == null) return;

            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                file = files[i] as FileInfo;
                //is a file
                if (file != null)
                {
                    if (filecollection.Contains(file.FullName.Replace("\\", string.Empty).Replace("/", string.Empty)))
                        continue;
                    else
                    {
                        try
                        {
                           file.Delete();
                        }
                        catch
                        { }
                        filenum++;
                    }
                }
                else
                {
                    //is a directory
                    if (filecollection.Contains(files[i].FullName.Replace("\\", string.Empty).Replace("/", string.Empty)))
                        continue;
                    else
                        DeleteFiles(files[i]);
                }
            }

        }

        

        /// <summary>
        /// Each line of temp\file.ini is prefixed with GetParameter.path. For path "C:\Data\" and
        /// line "logs\", the entry is "C:\Data\logs\", stored stripped as "C:Datalogs", which
        /// matches the stripped FullName of directory "C:\Data\logs".
        /// </summary>
        public void GetFileCollection()
        {
            dataFileCollection.Clear();
            filecollection.Clear();
            try
            {
                string path = GetParameter.path;
                string fileStr = path + "temp\\file.ini";
                if (File.Exists(fileStr))
                {
                    string line = string.Empty;
                    StreamReader strRead = null;
                    strRead = File.OpenText(fileStr);
                    while ((line = strRead.ReadLine()) != null)
                    {
                        line = path + line;
                        // A trailing backslash marks a directory, so it goes only into the
                        // stripped list.
                        if (!line.EndsWith("\\"))
                        {
                            dataFileCollection.Add(line);
                        }
                        string temp = line.ToString().Replace("\\", string.Empty).Replace("/", string.Empty);
                        filecollection.Add(temp);
                    }
                    // If ReadLine throws, this Close is skipped and the exception reaches the
                    // catch.
                    strRead.Close();
                }
            }
            catch (Exception e)
            {
                mylog.WriteEntry("Failed to read the preserved file list.Reason: " + e.ToString(), EventLogEntryType.Error);
                SaveErrortoResult("Failed to read the preserved file list.Reason: " + e.Message);
                throw;
            }
        }
        /// <summary>
        /// Checks two service registry keys and returns "sp03&amp;sp07", "sp03" or "sp07" by which
        /// exist, or null when neither exists or the lookup throws.
        /// </summary>
        public static string HasSharepoint()
        {
            try
            {
                RegistryKey loc = Registry.LocalMachine;

                RegistryKey key2003 = loc.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\SPTimer");
                RegistryKey key2007 = loc.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\SPTimerV3");
                if (key2003 != null && key2007 != null)
                {
                    return "sp03&sp07";
                }
                else if (key2003 != null && key2007 == null)
                {
                    return "sp03";
                }
                else if (key2003 == null && key2007 != null)
                {
                    return "sp07";
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                mylog.WriteEntry("Failed in HasSharepoint():" + e.Message, EventLogEntryType.Error);
            }
            return null;
        }

        /// <summary>
        /// Deletes the data folder recursively; on failure waits three seconds, forces a garbage
        /// collection and retries once, logging a second failure.
        /// </summary>
        private void del()
        {
            try
            {
                if (Directory.Exists(GetParameter.path))
                {
                    Directory.Delete(GetParameter.path, true);
                }
            }
            catch
            {
                Thread.Sleep(3000);
                try
                {
                    GC.Collect();
                    if (Directory.Exists(GetParameter.path))
                    {
                        Directory.Delete(GetParameter.path, true);
                    }
                }
                catch (Exception e)
                {
                    mylog.WriteEntry(e.Message, EventLogEntryType.Error);
                }
            }
        }


         /// <summary>
         /// Overwrites errMessage, so only the last saved error remains, and saves at once so the
         /// file exists even if later steps throw.
         /// </summary>
         private void SaveErrortoResult(string errorMsg)
         {
             XmlElement root = xDoc.DocumentElement;
             root.SetAttribute("error", "true");
             root.SetAttribute("errMessage",errorMsg);
             xDoc.Save(location + "result.xml");
         }
    }
}
