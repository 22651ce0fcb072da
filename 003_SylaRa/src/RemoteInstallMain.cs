using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Threading;
using LogonUserW;

namespace SylaRa
{

    /// <summary>
    /// Console entry point. args[0] selects the action: "0" lists domain computers, "1" reads
    /// computer environments and "4" tests a port. Any other value ("2" install, "3" uninstall, "5"
    /// certificate tool) runs a remote procedure.
    /// </summary>
    sealed class RemoteInstallMain
    {

        static string XmlConfig = string.Empty;
        static void Main(string[] args)
        {
            try
            {
                // Every action except "0" reads its configuration as one XML line from standard
                // input, while "0" takes everything from args. A missing args[0] lands in the
                // catch below.
                if (args[0] != "0")
                {
                    XmlConfig = Console.ReadLine();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("An error occured when receiving the information of configuration file.");
                // Results and errors are written to the console as a single XML element that the
                // caller parses, not as an exit code.
                Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + ex.ToString() + "\" />");
                return;
            }
            new RemoteInstallMain().Run(args);
        }

        string ServerPath = string.Empty;

        /// <summary>
        /// Run action depend on client.
        /// </summary>
        private void Run(string[] args)
        {
            Logger.Info("RemoteInstall process started...");
            try
            {
                if (!CheckForSingleInstance())
                {
                    Logger.Error("An instance of GarsaRia is running now and this one will exit.");
                    Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + Utility.GetString("Unknown_Err_SSL") + "\" />");
                    return;
                }
                // ServerPath is assigned here and prefixes every result file path. When it is
                // empty the process stops without console output.
                if (string.IsNullOrEmpty(ServerPath = Utility.GetServerPath()))
                    return;
                if (!Utility.CheckLocalIP(args[0]))
                    return;
                if (args[0] == "0")
                    LoadComputers(args);
                else if (args[0] == "4")
                    TestPort(args);
                else if (args[0] == "1")
                    LoadComputerInfo(args);
                else
                    ProcessRemoteProcedure(args);
            }
            catch (Exception e)
            {
                try
                {
                    Logger.Error("Unknown error occured while processing this action. Message : " + e.ToString());
                    Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + Utility.GetString("Unknown_Err_SSL") + "\" />");
                }
                catch { }
            }
        }

        #region Check for a single instance

        private static Mutex runFlag;

        /// <summary>
        /// Check whether an instance of GarsaRia is Running
        /// You can only run an istance of GarsaRia
        /// </summary>
        /// <returns>
        /// Whether GarsaRia can Run
        /// </returns>
        private bool CheckForSingleInstance()
        {
            bool creatNew;
            // The mutex name carries today's short date, so only runs started under the same date
            // string exclude each other. Only the process that creates the mutex may continue.
            runFlag = new Mutex(true,
                "GarsaRia_" + DateTime.Now.ToShortDateString().Replace('/', '_'),
                out creatNew);
            return creatNew;
        }

        #endregion


        /// <summary>
        /// Handles each computer in the config in turn and writes one console line per computer.
        /// finished is true only for the last one.
        /// </summary>
        private void ProcessRemoteProcedure(string[] args)
        {
            Logger.Info("Remote Install start...");
            XmlNodeList xmlList = CheckServerXmlFile(XmlConfig);
            if (xmlList == null)
                return;
            RIUIArg argument = new RIUIArg();
            for (int i = 0; i < xmlList.Count; ++i)
            {
                string remotePath = string.Empty;
                NetShareReader reader = null;
                try
                {
                    argument = GetRIUIArgument(xmlList[i] as XmlElement, args[0], ref reader, ref remotePath);
                    //向记录日志中写入安装信息
                    Logger.Info("Start to process [" + GetProcedureType(args[0]) + "] action on computer [" + argument.RemoteDNS + "] with IP : [" + argument.RemoteIP + "].");
                    bool finished = i == xmlList.Count - 1;
                    //判断是否共享成功
                    if (string.IsNullOrEmpty(argument.RemotePath))
                    {
                        Logger.Error("NetShare to [\\\\" + argument.RemoteIP + "\\" + argument.RemotePath + "] with Domain : [" + argument.RemoteDomain + "] username : [" + argument.UserName + "] seems down. Code : [" + reader.ErrorCode + "]");
                        Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + Utility.GetString("Connect_Err_Ins") + "\" dnsName=\"" + argument.RemoteDNS + "\" finished=\"" + finished.ToString().ToLower() + "\" />");
                        continue;
                    }
                    //处理文件夹中内容
                    Utility.CopyFilesToDest(argument.SourceFiles, argument.DestFiles);
                    //调用远程函数
                    string rpResult = RemoteInstaller.RemoteInstall(ref argument);
                    if (rpResult == "0")
                    {
                        // This polls once a second, at most 900 times (about 15 minutes), for the
                        // result file that the remote process writes.
                        int waitMinute = 0;
                        //等待安装完成生成安装结果XML
                        while (waitMinute++ < 900 && !File.Exists(argument.ResultXML))
                            System.Threading.Thread.Sleep(1000);
                        if (File.Exists(argument.ResultXML))
                            ProcessRemoteProcedureResultXML(argument, args[0], finished);
                        else
                        {
                            Logger.Warn("Time out when waiting for file : [" + argument.ResultXML + "].");
                            Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + Utility.GetString("Time_Out_Ins") + "\" dnsName=\"" + argument.RemoteDNS + "\" finished=\"" + finished.ToString().ToLower() + "\" />");
                        }
                    }
                    else
                    {
                        CheckInvokeRemoteProcedureReturnValue(rpResult, finished, argument.RemoteIP);
                    }

                }
                catch (Exception e)
                {
                    Logger.Error("Error occured on computer [" + argument.RemoteIP + "] while processing [" + GetProcedureType(args[0]) + "]. Message : [" + e.ToString() + "]");
                    Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + Utility.GetString("Unknown_Err_SSL") + "\" dnsName=\"" + argument.RemoteDNS + "\" finished=\"" + (i == xmlList.Count - 1).ToString().ToLower() + "\" />");
                }
                finally
                {
                    // Cleanup runs for every computer, whether it succeeded or not. The files and
                    // the GUID folder are deleted through the share before the share is cancelled,
                    // because both deletions need it.
                    ClearTemporaryFiles(argument);
                    if (!string.IsNullOrEmpty(argument.RemotePath))
                        try
                        {
                            Directory.Delete(@"\\" + argument.RemoteIP + "\\" + argument.RemotePath, true);
                        }
                        catch (Exception e)
                        {
                            Logger.Warn("Delete folder [\\\\" + argument.RemoteIP + "\\" + argument.RemotePath + "] error. Message : " + e.ToString());
                        }
                    // remotePath holds the share root (\\ip\D$), while argument.RemotePath holds
                    // the folder below it. The share is cancelled only when a folder was created
                    // on it.
                    if (reader != null && !string.IsNullOrEmpty(argument.RemotePath))
                        reader.CancleNetShare(remotePath);
                }
            }
            try
            {
                // All computers use the same source config XML, so it is deleted once, after the
                // loop.
                File.Delete(argument.SourceConfigXML);
            }
            catch (Exception e)
            {
                Logger.Warn("Delete file [" + argument.SourceConfigXML + "] error. Msg : " + e.ToString());
            }
        }

        private void ProcessRemoteProcedureResultXML(RIUIArg argument, string type, bool finished)
        {
            // Only the file's existence was checked. The pause gives the remote process time to
            // finish writing before the file is read.
            System.Threading.Thread.Sleep(3000);
            // For "5" the result file is not parsed. It is copied to the server's tmp folder and
            // that path is reported.
            if (type != "5")
            {
                bool hasError = false;
                string errMsg = string.Empty;
                ProcessResultXMLFile(argument.ResultXML, ref hasError, ref errMsg);
                Logger.Info("The remote installation result of [" + argument.RemoteDNS + "] is : hasError [" + hasError + "],errMessage [" + errMsg + "]");
                Logger.ToConsole("<RemoteInstall error=\"" + hasError.ToString().ToLower() + "\" errMessage=\"" + errMsg + "\" dnsName=\"" + argument.RemoteDNS + "\" finished=\"" + finished.ToString().ToLower() + "\" />");
            }
            else
            {
                string getCertPath = ServerPath + "ZeusData\\data\\tmp\\RemoteInstall.xml";
                bool pathReady = Utility.CreateFolder(getCertPath);
                if (pathReady)
                    File.Copy(argument.ResultXML, getCertPath, true);
                Logger.ToConsole("<RemoteInstall error=\"" + (!pathReady).ToString() + "\" errMessage=\"" + GlobalEnv.ErrResult + "\" path=\"" + getCertPath + "\" />");
            }
        }

        /// <summary>
        /// This is used only for logging. Any action other than "2" or "3", including "5", is
        /// labelled GetSSL.
        /// </summary>
        private string GetProcedureType(string p)
        {
            switch (p)
            {
                case "2":
                    return "RemoteInstall";
                case "3":
                    return "RemoteUninstall";
                default:
                    return "GetSSL";
            }
        }

        private void ClearTemporaryFiles(RIUIArg argument)
        {
            if (argument.DestFiles != null)
                foreach (string destFile in argument.DestFiles)
                {
                    try
                    {
                        if (File.Exists(destFile))
                            File.Delete(destFile);
                    }
                    catch (Exception e)
                    {
                        Logger.Warn("Delete file [" + destFile + "] error. Message : " + e.ToString());
                    }
                }
        }

        private void CheckInvokeRemoteProcedureReturnValue(string returnStr, bool finished, string dnsName)
        {
            // The message is also kept in GlobalEnv.ErrResult.
            GlobalEnv.ErrResult = returnStr == "2" ? Utility.GetString("Acc_Denied_SSL") :
                                  returnStr == "3" ? Utility.GetString("Priv_Err_SSL") :
                                  returnStr == "21" ? Utility.GetString("Invalid_Param_SSL") :
                                  returnStr == "9" ? Utility.GetString("Path_Not_Found_SSL") : Utility.GetString("Unknown_Err_SSL");
            Logger.Error("Error code [" + returnStr + "] has been returned from RemoteInstall in RemoteInstaller. Message : [" + GlobalEnv.ErrResult + "]");
            Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + GlobalEnv.ErrResult + "\" dnsName=\"" + dnsName + "\" finished=\"" + finished.ToString().ToLower() + "\" />");
        }

        /// <summary>
        /// Load result xml file which generated after invoke remote procedure
        /// </summary>
        /// <param name="resultXmlPath">result xml file's path</param>
        /// <param name="hasError">result</param>
        /// <param name="errMsg">error content</param>
        private void ProcessResultXMLFile(string resultXmlPath, ref bool hasError, ref string errMsg)
        {
            // A file that cannot be read throws to the caller. Only unparsable content or a
            // missing root element becomes No_Result_File.
            XmlDocument doc = new XmlDocument();
            string xmlContent = File.ReadAllText(resultXmlPath);
            try
            {
                doc.LoadXml(xmlContent);
                hasError = doc.DocumentElement.GetAttribute("error").ToLower() == "true";
                errMsg = doc.DocumentElement.GetAttribute("errMessage");
            }
            catch
            {
                hasError = true;
                errMsg = Utility.GetString("No_Result_File");
            }
        }

        /// <summary>
        /// Get Argument for RemoteInstall
        /// </summary>
        private RIUIArg GetRIUIArgument(XmlElement computer, string type, ref NetShareReader reader, ref string remotePath)
        {
            RIUIArg arg = new RIUIArg();
            arg.DestFiles = new List<string>();
            arg.SourceFiles = new List<string>();
            arg.UserName = computer.GetAttribute("userName");
            arg.Password = new CyvaZa().Decrypt(computer.GetAttribute("passWord"));
            arg.RemoteDNS = computer.GetAttribute("dnsName");
            arg.RemoteDomain = computer.GetAttribute("domainName").TrimStart('.');
            // Slashes become backslashes and trailing backslashes are trimmed, so file names can
            // be joined with a single "\".
            string cabPath = computer.GetAttribute("cabPath").Replace('/', '\\');
            string fileSourcePath = cabPath.TrimEnd('\\');
            arg.RemoteIP = Utility.GetHostIPByName(arg.RemoteDNS);
            arg.SourceConfigXML = computer.GetAttribute("configXMLPath").Replace('/', '\\');
            long totalSize = Utility.GetFilesTotalSize(type, fileSourcePath, arg.SourceConfigXML, computer.GetAttribute("uninstallType"));
            List<string> availableLogicDisk = new List<string>();
            // The local machine's disks are read directly instead of through the remote call.
            if (!GlobalEnv.LocalIP.Contains(arg.RemoteIP))
                availableLogicDisk = RemoteRegistry.GetRemoteLogicalDisk(arg.RemoteIP, arg.RemoteDomain, arg.UserName, arg.Password, totalSize);
            else
                availableLogicDisk = RemoteRegistry.GetLocalLogicalDisk(totalSize);
            reader = new NetShareReader(arg.RemoteDomain + "\\" + arg.UserName, arg.Password);
            foreach (string ld in availableLogicDisk)
            {
                remotePath = "\\\\" + arg.RemoteIP + "\\" + ld.Replace(':', '$');
                if (reader.SetupNetShare(remotePath) == 0)
                {
                    // A new GUID folder per computer keeps runs apart. The caller deletes it
                    // together with its contents.
                    string folderName = Guid.NewGuid().ToString();
                    Directory.CreateDirectory(remotePath + "\\" + folderName);
                    arg.RemotePath = ld.Replace(':', '$') + "\\" + folderName;
                    break;
                }
            }
            // If no share connected, RemotePath is null and destPath ends in "\". The caller
            // checks RemotePath before using these paths.
            string destPath = "\\\\" + arg.RemoteIP + "\\" + arg.RemotePath;
            Logger.Info("The remote path is: " + destPath);
            arg.ResultXML = destPath + (type == "5" ? "\\certResult.xml" : "\\result.xml");

            //copy other files
            if (type == "5")
            {
                arg.SourceFiles.Add(fileSourcePath + "\\IxvoZo.exe");
                arg.DestFiles.Add(destPath + "\\IxvoZo.exe");
                arg.ExePath = arg.RemotePath + "\\IxvoZo.exe";
            }
            else if (type == "2")
            {
                arg.SourceFiles.Add(arg.SourceConfigXML);
                arg.DestFiles.Add(destPath + "\\Config.xml");
                arg.SourceFiles.Add(fileSourcePath + "\\NorreZo.exe");
                arg.DestFiles.Add(destPath + "\\NorreZo.exe");
                arg.SourceFiles.Add(fileSourcePath + "\\Data.cab");
                arg.DestFiles.Add(destPath + "\\Data.cab");
                arg.ExePath = arg.RemotePath + "\\NorreZo.exe";
            }
            else if (type == "3")
            {
                arg.SourceFiles.Add(arg.SourceConfigXML);
                arg.DestFiles.Add(destPath + "\\Config.xml");
                string uninstallFileName = "NorreZoUninstall" + computer.GetAttribute("uninstallType") + ".exe";
                arg.SourceFiles.Add(fileSourcePath + "\\" + uninstallFileName);
                arg.DestFiles.Add(destPath + "\\" + uninstallFileName);
                arg.ExePath = arg.RemotePath + "\\" + uninstallFileName;
            }
            // The result file is listed as a destination, so ClearTemporaryFiles deletes it along
            // with the copied files.
            arg.DestFiles.Add(arg.ResultXML);
            // This turns the share path back into a path local to the remote machine, e.g.
            // "D$\<guid>\NorreZo.exe" becomes "D:\<guid>\NorreZo.exe". Every '$' in the path is
            // replaced.
            arg.ExePath = arg.ExePath.Replace('$', ':');
            return arg;
        }

        /// <summary>
        /// Check whether server's xml is valid.
        /// </summary>
        private XmlNodeList CheckServerXmlFile(string p)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(p);
                // Each child of the root element is treated as one computer.
                return doc.DocumentElement.ChildNodes;
            }
            catch
            {
                Logger.Error("The content of XML is not valid.");
                Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + Utility.GetString("No_Result_File") + "\" finished=\"true\" />");
                return null;
            }

        }

        /// <summary>
        /// Load computers'info
        /// </summary>
        private void LoadComputerInfo(string[] args)
        {
            Logger.Info("Start to process [LoadComputerInfo] action.");
            string getCompInfoPath = ServerPath + "ZeusData\\data\\tmp\\RemoteInstall.xml";
            XmlNodeList xmlList = CheckServerXmlFile(XmlConfig);
            if (xmlList == null)
                return;
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("RemoteInstallComputerInfo"));
            foreach (XmlElement childNode in xmlList)
            {
                RIEnv argForEnv = new RIEnv();
                RIArg argu = GetRIArgument(childNode);
                NetShareReader reader = null;
                string remotePath = string.Empty;
                try
                {
                    IPAddress ipAddr = null;
                    // A host name, or an address of this machine, is resolved by dnsName if it
                    // answers a ping and otherwise by the "name" attribute. Any other IP literal
                    // is used as given.
                    if (!IPAddress.TryParse(argu.RemoteDNS, out ipAddr) || GlobalEnv.LocalIP.Contains(argu.RemoteDNS))
                    {
                        if (Utility.Ping(argu.RemoteDNS))
                            argu.RemoteIP = Utility.GetHostIPByName(argu.RemoteDNS);
                        else
                            argu.RemoteIP = Utility.GetHostIPByName(argu.HostName);
                    }
                    else
                        argu.RemoteIP = Utility.CheckPathForIPVersion6(argu.RemoteDNS);
                    if (string.IsNullOrEmpty(argu.HostName))
                        argu.HostName = Utility.GetHostNameFromIPOrDNS(argu);

                    reader = new NetShareReader(argu.RemoteDomain + "\\" + argu.UserName, argu.Password);
                    XmlElement ele = doc.CreateElement("RemoteInstallComputer");

                    List<string> availableLogicDisk = new List<string>();
                    if (!GlobalEnv.LocalIP.Contains(argu.RemoteIP))
                        availableLogicDisk = RemoteRegistry.GetRemoteLogicalDisk(argu.RemoteIP, argu.RemoteDomain, argu.UserName, argu.Password, 0);
                    else
                        availableLogicDisk = RemoteRegistry.GetLocalLogicalDisk(0);

                    // Only the first disk whose share connects is used, and the loop stops after
                    // one environment query whatever its outcome. remotePath stays empty when no
                    // share connected.
                    foreach (string ld in availableLogicDisk)
                    {
                        if (reader.SetupNetShare("\\\\" + argu.RemoteIP + "\\" + ld.Replace(':', '$')) == 0)
                        {
                            remotePath = "\\\\" + argu.RemoteIP + "\\" + ld.Replace(':', '$');
                            RemoteRegistry.GetEnvironment(ref argForEnv, argu);
                            ele.SetAttribute("error", argForEnv.HasError.ToString().ToLower());
                            if (!argForEnv.HasError)
                            {
                                ele.SetAttribute("dnsName", argu.RemoteDNS);
                                ele.SetAttribute("isBlobCom", argForEnv.HasBlobCom.ToString().ToLower());
                                ele.SetAttribute("is64BitSystem", argForEnv.Is64BitSystem.ToString().ToLower());
                                ele.SetAttribute("hasSP2010", argForEnv.HasSP2010.ToString().ToLower());
                                ele.SetAttribute("hasMoss2007", argForEnv.HasMoss2007.ToString().ToLower());
                                ele.SetAttribute("hasShare2003", argForEnv.HasShare2003.ToString().ToLower());
                                ele.SetAttribute("hasSql2005", argForEnv.HasSql2005.ToString().ToLower());
                                ele.SetAttribute("hasSql2000", argForEnv.HasSql2000.ToString().ToLower());
                                ele.SetAttribute("hasNorrezoClient", argForEnv.HasNorrezoClient.ToString().ToLower());
                                ele.SetAttribute("domainName", argu.RemoteDomain);
                                ele.SetAttribute("userName", argu.UserName);
                                ele.SetAttribute("hostName", argu.HostName);
                                // The password is encrypted again before it goes into the result
                                // file.
                                ele.SetAttribute("passWord", new CyvaZa().Encrypt(argu.Password));
                                break;
                            }
                            else
                            {
                                ele.SetAttribute("message", "Error occured when getting environment for computer : [" + argu.RemoteDNS + "], maybe it's down or the information is not correct.");
                                break;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(remotePath))
                    {
                        ele.SetAttribute("error", "true");
                        ele.SetAttribute("message", "NetShare to [\\\\" + argu.RemoteIP + "] with Domain : [" + argu.RemoteDomain + "] username : [" + argu.UserName + "] seems down. Code : [" + reader.ErrorCode + "]");
                        Logger.Error("NetShare to [\\\\" + argu.RemoteIP + "] with Domain : [" + argu.RemoteDomain + "] username : [" + argu.UserName + "] seems down. Code : [" + reader.ErrorCode + "]");
                    }
                    // A computer that throws is only logged and gets no element, so the output may
                    // list fewer computers than the input.
                    doc.DocumentElement.AppendChild(ele);

                }
                catch (Exception e)
                {
                    Logger.Warn("Get environment info for computer : [" + argu.RemoteDNS + "] with ip : [" + argu.RemoteIP + "] error. Reson : " + e.ToString());
                }
                finally
                {
                    if (reader != null && !string.IsNullOrEmpty(remotePath))
                        reader.CancleNetShare(remotePath);
                }
            }
            if (Utility.CreateFolder(getCompInfoPath))
            {
                doc.Save(getCompInfoPath);
                Logger.ToConsole("<RemoteInstall error=\"false\" errMessage=\"\" path=\"" + getCompInfoPath + "\" />");
            }
            else
            {
                Logger.Error("[LoadComputerInfo]Create xml folder error.");
                Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + GlobalEnv.ErrResult + "\" path=\"" + getCompInfoPath + "\" />");
            }
        }

        private RIArg GetRIArgument(XmlElement childNode)
        {
            RIArg argu = new RIArg();
            argu.UserName = childNode.GetAttribute("userName");
            argu.RemoteDomain = childNode.GetAttribute("domainName").TrimStart('.');
            argu.Password = new CyvaZa().Decrypt(childNode.GetAttribute("passWord"));
            argu.RemoteDNS = childNode.GetAttribute("dnsName");
            argu.HostName = childNode.GetAttribute("name");
            return argu;
        }

        private void TestPort(string[] args)
        {
            // args[1] is the host and args[2] the port. A port that doesn't parse throws outside
            // this try, and Run reports it as an unknown error. The connection counts as open once
            // the TcpClient constructor returns.
            int port = int.Parse(args[2]);
            string tgtIP = Utility.GetHostIPByName(args[1]);
            try
            {
                System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient(tgtIP, port);
                Logger.ToConsole("<RemoteInstall test=\"true\"/>");
            }
            catch (Exception e)
            {
                Logger.Warn("Error occured when test connection to [" + args[1] + "] using ip/dns [" + tgtIP + "], port [" + port + "]. Message : [" + e.ToString() + "]");
                Logger.ToConsole("<RemoteInstall test=\"false\"/>");
            }
        }

        /// <summary>
        /// Load all computers of a domain
        /// </summary>
        private void LoadComputers(string[] args)
        {
            RIArg arg = new RIArg();
            Logger.Info("Start to process [LoadComputers] action on domain [" + args[1] + "].");
            arg.RemoteIP = args[1];
            arg.RemoteDomain = args[2].Split('\\')[0].TrimStart('.');
            arg.UserName = args[2].Split('\\')[1];
            arg.Password = args[3].ToString();
            string loadComputerPath = ServerPath + "ZeusData\\data\\tmp\\RemoteInstall.xml";
            XmlDocument doc = LoadADInfo.LoadDomainComputers(ref arg);
            // On error no file is written, but the path is still reported together with the error
            // flag.
            if (!arg.HasError)
            {
                if (Utility.CreateFolder(loadComputerPath))
                    doc.Save(loadComputerPath);
                else
                {
                    Logger.ToConsole("<RemoteInstall error=\"true\" errMessage=\"" + GlobalEnv.ErrResult + "\" path=\"\" />");
                    Logger.Error("Create folder for result xml file : [" + loadComputerPath + "] error.");
                    return;
                }
            }
            Logger.ToConsole("<RemoteInstall error=\"" + arg.HasError.ToString().ToLower() + "\" errMessage=\"" + GlobalEnv.ErrResult + "\" path=\"" + loadComputerPath + "\" />");
        }
    }

}
