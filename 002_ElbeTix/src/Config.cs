/*
 * Uninstall and cleanup helpers for a SharePoint 2007 add-on, meant to be called one by one by a
 * host that supplies an EventLog. They stop a fixed list of processes by name, remove icon
 * mappings and image files that the product added to the site's DOCICON.XML, retract and delete a
 * SharePoint solution with STSADM, unregister and un-GAC a COM assembly, and clear the farm's
 * external binary store class id through reflection. They also restart IIS and the SharePoint
 * timer service, and run an external feature uninstaller. Each method catches its own exceptions
 * and writes them to the log, so one failing step never stops the caller from running the next.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.ServiceProcess;

namespace ElbeTix
{
    public class Config
    {
        /// <summary>
        /// Kills every running process whose name is in the list below and pauses one second after
        /// each kill. A name with no running process yields an empty array, so nothing happens for
        /// it.
        /// </summary>
        public void killprocess(EventLog mylog)
        {
            ArrayList arrayforkill = new ArrayList();
            arrayforkill.Add("NorreZoContentManager2007");
            arrayforkill.Add("NorreZoPatch");
            arrayforkill.Add("NorreZoCPatch");
            arrayforkill.Add("RalmenoProcProxy");
            arrayforkill.Add("NorreZoContentManager2007Browser");
            arrayforkill.Add("NorreZoPFMigrator2007SPBrowser");
            arrayforkill.Add("NorreZoPFMigratorCheckCompatible2007");
            arrayforkill.Add("NorreZoPublicFolderMigrator2007");
            arrayforkill.Add("NorreZoAPVCService");
            arrayforkill.Add("NorreZoContentReplicator2007");
            arrayforkill.Add("NorreZoLotusNotesBrowser");
            arrayforkill.Add("NorreZoLotusNotesWorker");
            arrayforkill.Add("NorreZoSP2003To2007ItemRestore");
            arrayforkill.Add("NorreZoSP2007ArchBackup");
            arrayforkill.Add("NorreZoSP2007ArchiveBackup");
            arrayforkill.Add("NorreZoSP2007ArchiveRestore");
            arrayforkill.Add("NorreZoSP2007ArchRestore");
            arrayforkill.Add("NorreZoSP2007ArchServ");
            arrayforkill.Add("NorreZoSP2007Browser");
            arrayforkill.Add("NorreZoSP2007ComArchBackup");
            arrayforkill.Add("NorreZoSP2007ItemBackup");
            arrayforkill.Add("NorreZoSP2007ItemDiscover");
            arrayforkill.Add("NorreZoSP2007ItemRestore");
            arrayforkill.Add("NorreZoSP2007NewAuditorBrowser");
            arrayforkill.Add("NorreZoSP2007SiteBackup");
            arrayforkill.Add("NorreZoSP2007SiteRestore");
            arrayforkill.Add("NorreZoSP2007SubSiteMigrator");
            arrayforkill.Add("NorreZoSP2007WebBackup");
            arrayforkill.Add("NorreZoSP2007WebRestore");
            arrayforkill.Add("NorreZoSPFarm2007ControlBackup");
            arrayforkill.Add("NorreZoSPFarm2007ControlRestore");
            arrayforkill.Add("NorreZoSPFarm2007DbBackup");
            arrayforkill.Add("NorreZoSPFarm2007DbRestore");
            arrayforkill.Add("NorreZoSPFarm2007FEWBackup");
            arrayforkill.Add("NorreZoSPFarm2007FEWBrowser");
            arrayforkill.Add("NorreZoSPFarm2007FEWRestore");
            arrayforkill.Add("NorreZoSPFarm2007ItemBrowser");
            arrayforkill.Add("NorreZoSPFarm2007ItemRestore");
            arrayforkill.Add("NorreZoContentReplicator2007Browser");
            arrayforkill.Add("NorreZoContentReplicatorBackup");
            arrayforkill.Add("NorreZoContentReplicatorBrowser");
            arrayforkill.Add("NorreZoContentReplicatorMain");
            arrayforkill.Add("NorreZoContentReplicatorRestore");
            arrayforkill.Add("DocAveeRoomMigratorBrowser");
            arrayforkill.Add("DocAveeRoomMigratorWorker");
            arrayforkill.Add("NorreZoLotusNotesBrowser");
            arrayforkill.Add("NorreZoMigratorDirect2007Browser");
            arrayforkill.Add("NorreZoPublicFolderMigrator2007");
            arrayforkill.Add("NorreZoReplicatorBrowser");
            arrayforkill.Add("NorreZoReplicatorListener");
            arrayforkill.Add("NorreZoSmsAveSPFarm2007Browser");
            arrayforkill.Add("NorreZoSmsAveSPFarm2007CentralAdmin");
            arrayforkill.Add("NorreZoSP2007AuditBrowser");
            arrayforkill.Add("NorreZoSP2007AuditWorker");
            arrayforkill.Add("NorreZoSPDR2007Action");
            arrayforkill.Add("NorreZoSPDR2007Discover");
            arrayforkill.Add("NorreZoConfigVaultClient");
            arrayforkill.Add("NorreZoAgent_Tool");
            arrayforkill.Add("DocAverestart client services");
            arrayforkill.Add("NorreZoSharePoint Site Counter");
            // The try is inside the loop, so a failure on one name is logged and the next name is
            // still tried. Any processes of the same name left after the one that failed are not
            // killed.
            foreach (string de in arrayforkill)
            {
                try
                {
                    Process[] mypros = Process.GetProcessesByName(de);
                    foreach (Object myo in mypros)
                    {
                        if (myo != null)
                        {
                            Process mypro = (Process)myo;
                            mypro.Kill();
                            Thread.Sleep(1000);
                        }
                    }
                }
                catch (Exception ex)
                {
                    mylog.WriteEntry("Kill process error:" + ex.Message, EventLogEntryType.Error);
                }
            }
        }
        /// <summary>
        /// Removes each ByExtension entry in the site's DOCICON.XML whose Value attribute equals
        /// the name of a file in the install's data\archimg folder, deletes the matching image
        /// under TEMPLATE\IMAGES, and saves the XML back. It returns silently when no web site path
        /// is found. The path is joined by plain string concatenation, so WebSitePath must already
        /// end with a separator.
        /// </summary>
        public static void savedociconxml(EventLog mylog)
        {
            try
            {
                string WebSitePath = RegReadWrite.GetWebSitePhysicalPath();
                if (WebSitePath == null )
                {
                    return;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(WebSitePath + "TEMPLATE\\XML\\DOCICON.XML");
                XmlNode root = doc.SelectSingleNode("DocIcons");

                foreach (XmlElement node in root.ChildNodes)
                {
                    if (node.Name == "ByExtension")
                    {

                        XmlNodeList list = node.ChildNodes;
                        int count = list.Count;
                        // count is copied from the live XmlNodeList, which shrinks as children are
                        // removed. It is lowered by hand so the loop does not run past the new
                        // end.
                        for (int i = 0; i < count; i++)
                        {
                            XmlElement node2 = (XmlElement)list[i];
                            try
                            {
                                // The folder is listed again for every entry. An error on one
                                // entry is logged and the loop moves on to the next entry.
                                string[] files = Directory.GetFiles(GetParameter.installpath() + "\\data\\archimg");
                                foreach (string file in files)
                                {
                                    int index = file.LastIndexOf("\\");
                                    if (node2.GetAttribute("Value") == file.Substring(index + 1))
                                    {
                                        // Stepping i back makes the loop look at the same index
                                        // again, which now holds the next sibling. For example,
                                        // with 5 entries and a match at i=2, i becomes 1 and count
                                        // 4, and the next pass reads index 2, the former third
                                        // entry.
                                        i--;
                                        count--;
                                        node.RemoveChild(node2);
                                        // The substring from index keeps the leading backslash, so
                                        // the name is joined directly onto TEMPLATE\IMAGES.
                                        File.Delete(WebSitePath + "TEMPLATE\\IMAGES" + file.Substring(index));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                mylog.WriteEntry("Remove TEMPLATE File Error:" + ex.ToString());
                            }
                        }
                    }
                }
                // The file is saved once, after all entries have been processed, including any
                // that failed.
                doc.Save(WebSitePath + "TEMPLATE\\XML\\DOCICON.XML");
            }
            catch (Exception ex)
            {
                mylog.WriteEntry("Remove TEMPLATE File Error:" + ex.ToString());
            }
        }
        /// <summary>
        /// Retracts ArchiveBrowser.wsp from all content URLs and then deletes it from the solution
        /// store, using STSADM from the SharePoint 12 hive under CommonProgramFiles. The current
        /// directory is first changed to the install's SP2007Arch config folder.
        /// </summary>
        public static void uninstallwebpart(EventLog mylog)
        {
            try
            {
                System.IO.Directory.SetCurrentDirectory(GetParameter.installpath() + "\\bin\\SP2007Arch\\Config\\");
                string streamProgramFiles = System.Environment.GetEnvironmentVariable("CommonProgramFiles");
                string stsadmPath = streamProgramFiles + "\\Microsoft Shared\\web server extensions\\12\\BIN\\STSADM.EXE";
                string arguments = @"-o retractsolution -local -allcontenturls -name ArchiveBrowser.wsp";
                Process p = new Process();
                p.StartInfo.FileName = stsadmPath;
                p.StartInfo.Arguments = arguments;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                if (p != null)
                {
                    // The retract is awaited before the delete is started, because a solution that
                    // is still deployed cannot be deleted.
                    p.WaitForExit();
                    p.Close();
                }

                string arguments1 = @"-o deletesolution -name ArchiveBrowser.wsp";
                Process p1 = new Process();
                p1.StartInfo.FileName = stsadmPath;
                p1.StartInfo.Arguments = arguments1;
                p1.StartInfo.CreateNoWindow = true;
                p1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p1.Start();
                if (p1 != null)
                {
                    p1.WaitForExit();
                    p1.Close();
                }
            }
            catch (Exception ex)
            {
                mylog.WriteEntry(ex.ToString());
            }
        }
        /// <summary>
        /// First unregisters the COM types and type library of AveSPBlobCom with RegAsm, using the
        /// runtime directory as the working directory. Then it removes the assembly from the GAC
        /// with the gacutil shipped in the install's bin folder. Each tool is awaited before the
        /// next starts, and an exception in the first step skips the second.
        /// </summary>
        public static void uninstallGAC(EventLog mylog)
        {
            try
            {
                Process p = new Process();
                string v1Path = RuntimeEnvironment.GetRuntimeDirectory();
                p.StartInfo.FileName = "RegAsm.exe";
                p.StartInfo.Arguments = "/unregister AveSPBlobCom.dll /tlb:AveSPBlobCom.tlb";
                p.StartInfo.WorkingDirectory = v1Path;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                p.WaitForExit();
                p.Close();

                Process p1 = new Process();
                p1.StartInfo.FileName = GetParameter.installpath() + "bin\\gacutil.exe";
                p1.StartInfo.Arguments = "/u AveSPBlobCom";
                p1.StartInfo.CreateNoWindow = true;
                p1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p1.Start();
                p1.WaitForExit();
                p1.Close();
            }
            catch (Exception ex)
            {
                mylog.WriteEntry("uninstall gac" + ex.Message, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Loads Microsoft.SharePoint.dll by reflection and reads the static SPFarm.Local property.
        /// It then sets the farm's ExternalBinaryStoreClassId to Guid.Empty and persists the change
        /// with Update(false). If the DLL is not present, nothing is changed, yet the success
        /// message is still written. Any exception is reduced to a generic failure entry with no
        /// details.
        /// </summary>
        public static void UninstallBlobCom(EventLog mylog)
        {
            try
            {
                string streamProgramFiles = System.Environment.GetEnvironmentVariable("CommonProgramFiles");
                string path = streamProgramFiles + "\\Microsoft Shared\\Web Server Extensions\\12\\ISAPI\\Microsoft.SharePoint.dll";
                if (System.IO.File.Exists(path))
                {
                    Assembly webAssembly = Assembly.LoadFile(path);
                    object keyObj = webAssembly.CreateInstance("Microsoft.SharePoint.Administration.SPFarm", false);
                    Type keyType = webAssembly.GetType("Microsoft.SharePoint.Administration.SPFarm", false);
                    object farmObj = keyType.InvokeMember("Local", BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty, null, keyObj, null, System.Globalization.CultureInfo.InvariantCulture);

                    Type farmType = farmObj.GetType();

                    System.Reflection.PropertyInfo classIDPropInfo = farmType.GetProperty("ExternalBinaryStoreClassId");
                    object value = new object();
                    value = classIDPropInfo.GetValue(farmObj, null);
                    classIDPropInfo.SetValue(farmObj, Guid.Empty, null);
                    // Passing the parameter types picks the Update(bool) overload explicitly.
                    Type[] argType = new Type[] { false.GetType() };
                    System.Reflection.MethodInfo method = farmType.GetMethod("Update", argType);
                    method.Invoke(farmObj, new Object[] { false });
                }

                mylog.WriteEntry("Unregister BlobCom succeed!");
            }
            catch (Exception)
            {
                mylog.WriteEntry("Unregister BlobCom failed!");
            }
        }
        /// <summary>
        /// Runs iisreset.exe hidden and blocks until it exits. Errors such as the executable not
        /// being found are logged.
        /// </summary>
        public static void RestartIIS(EventLog mylog)
        {
            try
            {
                ProcessStartInfo processinfo = new ProcessStartInfo();
                processinfo.FileName = "iisreset.exe";
                processinfo.UseShellExecute = false;
                processinfo.CreateNoWindow = true;
                processinfo.WindowStyle = ProcessWindowStyle.Hidden;


                Process process = Process.Start(processinfo);
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                mylog.WriteEntry("Reset IIS error:" + ex.Message);
            }
        }
        /// <summary>
        /// Stops the timer service and waits until it has fully stopped before starting it again.
        /// Stop throws when the service is not running, and in that case Start is never reached.
        /// </summary>
        public static void RestartTimerService(EventLog mylog)
        {
            try
            {
                ServiceController svc = new ServiceController("Windows SharePoint Services Timer");
                svc.Stop();
                svc.WaitForStatus(ServiceControllerStatus.Stopped);
                svc.Start();
                svc.WaitForStatus(ServiceControllerStatus.Running);
            }
            catch (Exception ex)
            {
                mylog.WriteEntry("RestartTimerService error:" + ex.Message);
            }
        }
        /// <summary>
        /// Runs the install's SP2007UnInstallFeature.exe without a window and waits for it to
        /// finish.
        /// </summary>
        public static void UninstallFeature(EventLog mylog)
        {
            try
            {
                Process Process1 = new Process();
                Process1.StartInfo.FileName = GetParameter.installpath() + "bin\\SP2007UnInstallFeature.exe";
                Process1.StartInfo.CreateNoWindow = true;
                Process1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process1.Start();
                Process1.WaitForExit();
                Process1.Close();
            }
            catch (Exception ex)
            {
                mylog.WriteEntry(ex.Message);
            }
        }
    }
}
