/*
 * Reads install locations for the relocation tool. GetManagerPath takes the install path from the
 * registry with forward slashes. GetPropertyFile pulls one key from a Java-style properties file
 * under a given install path and turns its value into a usable directory. CompareSourceAndDes
 * decides whether a source and a destination differ, and Callbat runs a batch file from the tools
 * bin folder and collects its output. Paths here are built by plain concatenation onto the install
 * path, so that value must end with a separator.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using System.IO;
using Microsoft.Win32;
using System.ServiceProcess;

using System.Collections;  


namespace ChangeDatabaseLocation
{
    //get string
    class GetString
    {
        public GetString()
        {            
        }

        /// <summary>
        /// All registry reads in this class start from HKLM.
        /// </summary>
        public static RegistryKey regRoot = Microsoft.Win32.Registry.LocalMachine;

        //get manager path
        public static string GetManagerPath()
        {
            try
            {
                // Any failure, including a missing key (null rkpar) or a missing value, is caught
                // and becomes "", so callers can't tell a missing entry from an empty one.
                RegistryKey rkpar = regRoot.OpenSubKey("SOFTWARE\\ralmeno\\NorreZo5");
                string rtn = rkpar.GetValue("installpath").ToString();
                // For example, D:\App\ becomes D:/App/.
                rtn = rtn.Replace('\\', '/');  
                return rtn;
            }
            catch
            {
                return "";
            }
        }

        //get the specific file directory
        public static string GetPropertyFile(string installPath, string dbType)
        {
            // filepath stays empty when the file is absent or the key isn't found, and the default
            // mapping branch then returns that empty string.
            string filepath =string.Empty;
            switch (dbType)
            {
                //get the log file path
                case "log":
                    // The log and data cases both read zeus-job.properties; only the key name
                    // differs.
                    string filedir = installPath + @"ZeusJob\etc\";
                    string file = filedir + "zeus-job.properties";
                    string pName = "Zeus.DBLocation.LogDB";
                    if (File.Exists(file))
                    {
                        StreamReader sr = File.OpenText(file);
                        string str;
                        string[] param;
                        char[] chr = new char[] { '=' };
                        ArrayList abc = new ArrayList();

                        try
                        {
                            // Stops at the first line whose text before the first '=' trims to
                            // pName. A value that itself contains '=' keeps only the part up to
                            // that second '='. A matching line with no '=' makes param[1] throw,
                            // and the catch returns "".
                            while ((str = sr.ReadLine()) != null)
                            {
                                param = str.Split(chr);
                                if (param[0].Trim() == pName)
                                {
                                    // Collapses the doubled backslashes that properties-file
                                    // escaping produces.
                                    filepath = param[1].Trim().Replace(@"\\", @"\");
                                    break;
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                           
                            return string.Empty;
                        }
                        sr.Close();
                    }
                    // The relative values log and data, and the fixed report path, are mapped
                    // under installPath; for example, data gives installPath + "ZeusData/data".
                    switch (filepath)
                    {
                        case @"log":
                            return installPath + "ZeusData/log";
                        case @"data":
                            return installPath + "ZeusData/data";
                        case @"\NorreZo5\Manager\ZeusReportDB\data":
                            return installPath + "ZeusReportDB/data";
                        default:

                            // Undoes the escaped colon: stored text D\:\\db became D\:\db at the
                            // earlier replace and becomes D:\db here.
                            filepath = filepath.Replace("\\:", ":");
                            return filepath;
                    }
                        
 
                //get the data file path
                case "data":
                     // These reuse the variables declared in the log case, because C# switch
                     // sections share one scope.
                     filedir = installPath + @"ZeusJob\etc\";
                     file = filedir + "zeus-job.properties";
                     pName = "Zeus.DBLocation.Data";
                    if (File.Exists(file))
                    {
                        StreamReader sr = File.OpenText(file);
                        string str;
                        string[] param;
                        char[] chr = new char[] { '=' };
                        ArrayList abc = new ArrayList();

                        try
                        {
                            while ((str = sr.ReadLine()) != null)
                            {
                                param = str.Split(chr);
                                if (param[0].Trim() == pName)
                                {
                                    filepath = param[1].Trim().Replace(@"\\", @"\");
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                           
                            return string.Empty;
                        }
                        sr.Close();
                    }
                    switch (filepath)
                    {
                        case @"log":
                            return installPath + "ZeusData/log";
                        case @"data":
                            return installPath + "ZeusData/data";
                        case @"\NorreZo5\Manager\ZeusReportDB\data":
                            return installPath + "ZeusReportDB/data";
                        default:

                            filepath = filepath.Replace("\\:", ":");
                            return filepath;
                    }

                //get the report db file path
                case "report":
                     // Reads derby.system.home from zeus-reportDB.properties under
                     // ZeusReportDB\etc.
                     filedir = installPath + @"ZeusReportDB\etc\";
                     file = filedir + "zeus-reportDB.properties";
                     pName = "derby.system.home";
                    if (File.Exists(file))
                    {
                        StreamReader sr = File.OpenText(file);
                        string str;
                        string[] param;
                        char[] chr = new char[] { '=' };
                        ArrayList abc = new ArrayList();

                        try
                        {
                            while ((str = sr.ReadLine()) != null)
                            {
                                param = str.Split(chr);
                                if (param[0].Trim() == pName)
                                {
                                    filepath = param[1].Trim().Replace(@"\\", @"\");
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                          
                            return string.Empty;
                        }
                        sr.Close();
                    }
                    switch (filepath)
                    {
                        case "log":
                            return installPath + "ZeusData/log";
                        case "data":
                            return installPath + "ZeusData/data";
                        case @"\NorreZo5\Manager\ZeusReportDB\data":
                            return installPath + "ZeusReportDB/data";
                        default:

                            filepath = filepath.Replace("\\:", ":");
                            return filepath;
                    }

                

                 // The database type is sent through the same path mapping, so an ordinary type
                 // name comes back from the default branch unchanged apart from escaped colons.
                 case "datatype":
                     filedir = installPath + @"ZeusJob\etc\";
                     file = filedir + "zeus-job.properties";
                     pName = "Zeus.Jdbc.DatabaseType";
                     if (File.Exists(file))
                     {
                         StreamReader sr = File.OpenText(file);
                         string str;
                         string[] param;
                         char[] chr = new char[] { '=' };

                         try
                         {
                             while ((str = sr.ReadLine()) != null)
                             {
                                 param = str.Split(chr);
                                 if (param[0].Trim() == pName)
                                 {
                                     filepath = param[1].Trim().Replace(@"\\", @"\");
                                     break;
                                 }
                             }
                         }
                         catch (Exception ex)
                         {
                             return string.Empty;
                         }
                         sr.Close();
                     }
                     switch (filepath)
                     {
                         case "log":
                             return installPath + "ZeusData/log";
                         case "data":
                             return installPath + "ZeusData/data";
                         case @"\NorreZo5\Manager\ZeusReportDB\data":
                             return installPath + "ZeusReportDB/data";
                         default:

                             filepath = filepath.Replace("\\:", ":");
                             return filepath;
                     }

                // Any other dbType returns "" without touching the file system.
                default:
                     return "";
            }
        }

       
        //compare two paths
        public static bool CompareSourceAndDes(string source, string des)
        {
            // Exact ordinal comparison: case, slash direction and a trailing separator all count,
            // so C:\db and c:\db\ are different.
            bool flag = false;

            if (source == des)
                flag = true;

            return flag;
        }

        //call the bat file
        public static string Callbat(string Batname, string s)
        {
            // Runs Batname with arguments s from the tools bin folder under GetManagerPath, with
            // no window, capturing standard output.
            string rtn=string.Empty;
           
            Process proc = new Process();
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.WorkingDirectory = GetManagerPath()+"ZeusTools\\bin\\";
            proc.StartInfo.FileName = Batname;
            proc.StartInfo.Arguments = s;

            try
            {
                proc.Start();
                

                do
                {
                    rtn += proc.StandardOutput.ReadLine();
                } while (!proc.StandardOutput.EndOfStream);

                return rtn.Trim();//trim the blank of string
            }
            catch
            {
                // Any exception, such as the batch file failing to start, returns the text "0".
                rtn = "0";
                return rtn;
            }
            finally
            {
                // Close runs on every path, after the return value has been computed.
                proc.Close();
            }  
        }
    }
}
