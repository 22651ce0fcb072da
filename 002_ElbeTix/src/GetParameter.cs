/*
 * Gathers installation helpers for a service. It reads the install directory from the registry,
 * loads and saves three XML files under it, checks installed Windows services and a registry
 * subkey, connects a network share through the Windows networking API, edits an event log's
 * registry values, and returns DES ciphertext as hex. It also sends an AgentInfo request to a
 * manager server. The static fields are set once, when the class is first used: path comes from
 * installpath, and the service list is a snapshot. Each XmlDocument is shared by its read method
 * and its save method, so callers load a file, edit the returned element, then save.
 * SendMessageToManager gets its connection from SocketUtil and puts a 16-byte header before the
 * XML.
 */
using System;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.ServiceProcess;
using Microsoft.Win32;
using System.IO;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
namespace ElbeTix
{
    /// <summary>
    /// All fields and methods are static, so the shared documents and the service list act as one
    /// process-wide state.
    /// </summary>
    public class GetParameter
    {
        /// <summary>
        /// Calls the wide-character WNetAddConnection2W in mpr.dll. The array is passed as a
        /// pointer to its first NETRESOURCEW, and the function returns a Win32 error code, 0 on
        /// success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("mpr.dll")]
        public static extern int WNetAddConnection2W([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] NETRESOURCEW[] lpNetResource, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string lpPassword, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string UserName, int dwFlags);

        /// <summary>
        /// Returns true only if the key exists and has a direct subkey named exactly "ArchAudit";
        /// Equals is case-sensitive. The key is opened with write access, so a caller without write
        /// rights gets false through the catch, as it does for a missing key.
        /// </summary>
        public static bool HasArchiver()
        {
            bool hasArchiver = false;
            try
            {
                RegistryKey regkey = Registry.LocalMachine;
                RegistryKey regKey = regkey.OpenSubKey("Software\\ralmeno\\NorreZo5\\", true);
                if (regKey != null)
                    foreach (string sName in regKey.GetSubKeyNames())
                    {
                        if (sName.Equals("ArchAudit"))
                        {
                            hasArchiver = true;
                            break;
                        }

                    }
                else
                {
                    hasArchiver = false;
                }
            }
            catch (Exception)
            {
                hasArchiver = false;
            }
            return hasArchiver;
        }
        /// <summary>
        /// Mirrors the Win32 NETRESOURCE structure for the wide API. The fields must stay in this
        /// order, and the four strings are marshalled as LPWStr pointers.
        /// </summary>
        public struct NETRESOURCEW
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]public string lpLocalName;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]public string lpRemoteName;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]public string lpComment;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]public string lpProvider;

            public override string ToString()
            {
                string ret = "LocalName: " + this.lpLocalName + " RemoteName: " + this.lpRemoteName +
                    " Comment: " + this.lpComment + " lpProvider: " + this.lpProvider;

                return ret;
            }
        }
        /// <summary>
        /// This list is taken once at type initialization, so IsInstalled does not see services
        /// added or removed later.
        /// </summary>
        public static ServiceController[] myServicesArray = ServiceController.GetServices();
        public static XmlDocument doc = new XmlDocument();
        public static XmlDocument doctomcat = new XmlDocument();
        public static XmlDocument docwasce = new XmlDocument();
        /// <summary>
        /// Static field initializers run in textual order when the class is first used. If the
        /// registry value is missing, path is "" and the file paths below begin with a backslash,
        /// so they resolve against the root of the current drive.
        /// </summary>
        public static string path = installpath();

        /// <summary>
        /// Loads Tomcat's server.xml into doctomcat and returns its root element. Returns null if
        /// the file is missing or invalid. doctomcatsave writes the same document back.
        /// </summary>
        public static XmlElement ReadTomcatXml()
        {
            XmlElement myroot = null;
            try
            {
                doctomcat.Load(path + "\\Tomcat\\conf\\server.xml");
                myroot = doctomcat.DocumentElement;
            }
            catch (Exception)
            {
            }
            return myroot;
        }

        /// <summary>
        /// Unlike the other two readers, this one does not catch load errors, so a missing or
        /// invalid config.xml throws to the caller.
        /// </summary>
        public static XmlElement ReadWasCEXml()
        {
            docwasce.Load(path + "\\WasCE\\var\\config\\config.xml");
            XmlElement myroot = docwasce.DocumentElement;
            return myroot;
        }
        
        /// <summary>
        /// Returns the root of VCEnv.cfg as loaded into doc, or null on any failure. Changes made
        /// through that root are written back by docsave.
        /// </summary>
        public static XmlNode Readdocave()
        {
            XmlNode myroot = null;
            try
            {
                doc.Load(path + "\\data\\VCEnv.cfg");
                myroot = doc.DocumentElement;

            }
            catch (Exception)
            {

            }
            return myroot;
        }
        /// <summary>
        /// A missing key gives "". A missing "path" value makes ToString throw on null, and the
        /// catch also turns that into "".
        /// </summary>
        public static string installpath()
        {
            string path = "";
            try
            {
                RegistryKey root = Registry.LocalMachine;
                RegistryKey software = root.OpenSubKey("Software\\ralmeno\\NorreZoBlobCom");

                if (software != null)
                {
                    path = software.GetValue("path").ToString();
                }
            }
            catch (Exception )
            {
            }
            return path;
        }

        /// <summary>
        /// Compares ServiceName exactly and case-sensitively against the snapshot in
        /// myServicesArray, so "Spooler" matches but "spooler" does not.
        /// </summary>
        public static bool IsInstalled(string service)
        {
            bool status = false;
            try
            {
                foreach (ServiceController sc in myServicesArray)
                {
                    if (sc.ServiceName == service)
                    {
                        status = true;
                        break;
                    }
                }
            }
            catch
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Save errors are written to mylog instead of being thrown, so mylog must not be null when
        /// a save fails.
        /// </summary>
        public static void docsave(System.Diagnostics.EventLog mylog)
        {

            try
            {
                doc.Save(path + "\\data\\VCEnv.cfg");
            }
            catch (Exception er)
            {
                mylog.WriteEntry("docsave save" + er.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Encrypts pToEncrypt with DES and returns the ciphertext as uppercase hex, two characters
        /// per byte. sKey is used as both key and IV and must be exactly 8 ASCII characters;
        /// otherwise setting Key throws and the result is "". With the provider's defaults (CBC,
        /// PKCS7 padding), a 5-byte input gives 8 cipher bytes (16 hex characters), and an 8-byte
        /// input gives 16 bytes (32 characters).
        /// </summary>
        public static string Encrypt(string pToEncrypt, string sKey)
        {
            StringBuilder ret = new StringBuilder();

            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                // Encoding.Default is the system ANSI code page, so the same text can give
                // different bytes, and different hex, on machines with different code pages.
                byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
                des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(),
                    CryptoStreamMode.Write);

                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the final padded block into ms. Without it, ms.ToArray()
                // would lack that last 8-byte block.
                cs.FlushFinalBlock();

                foreach (byte b in ms.ToArray())
                {
                    ret.AppendFormat("{0:X2}", b);
                }

                ret.ToString ();

            }
            catch (Exception)
            {

            }
            return ret.ToString();

        }
        /// <summary>
        /// Waits one second, then sets Retention and MaxSize under the RalmeNo event log's service
        /// key, with MaxSize = 4194304 (4 × 1024 × 1024). A missing key leaves Regkey null, and the
        /// exception that follows is swallowed like any other.
        /// </summary>
        public static void ChangeRalmeNoEventLog()
        {
            //Change the RalmeNo eventlog daytime and size;
            try
            {
                System.Threading.Thread.Sleep(1000);
                RegistryKey regkey = Registry.LocalMachine;
                RegistryKey Regkey = regkey.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\Eventlog\\RalmeNo", true);
                Regkey.SetValue("Retention", 0);
                Regkey.SetValue("MaxSize", 4194304);
                Regkey.Close();
                regkey.Close();
            }
            catch { }

        }

        /// <summary>
        /// Unlike docsave, neither this method nor docwascesave catches errors. Each writes the
        /// document last loaded by its matching read method.
        /// </summary>
        public static void doctomcatsave()
        {
            doctomcat.Save(path + "\\Tomcat\\conf\\server.xml");
        }

        public static void docwascesave()
        {
            docwasce.Save(path + "\\WasCE\\var\\config\\config.xml");
        }
        /// <summary>
        /// Returns true for an empty string and throws on null. Char.IsNumber also accepts Unicode
        /// numerals such as '½' and superscript digits, not only 0–9. For "12a", the loop returns
        /// false at index 2.
        /// </summary>
        public static bool IsNum(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsNumber(str, i)) return false;
            }
            return true;
        }

        /// <summary>
        /// Connects remotepath as a disk resource with no local drive letter (lpLocalName null) and
        /// lets Windows choose the network provider (lpProvider null). Note that the API takes the
        /// password before the user name. Returns the API's result, 0 on success.
        /// </summary>
        public static int SetupNetShare(string remotepath, string username, string password)
        {
            GetParameter.NETRESOURCEW[] ap = new GetParameter.NETRESOURCEW[1];
            ap[0] = new NETRESOURCEW();
            ap[0].dwType = 0x00000001;//RESOURCETYPE_DISK
            int flag = 0x00000001;//CONNECT_UPDATE_PROFILE
            ap[0].lpLocalName = null;
            ap[0].lpRemoteName = remotepath;
            ap[0].lpProvider = null;
            Console.WriteLine(ap[0].ToString());
            int ret = GetParameter.WNetAddConnection2W(ap, password, username, flag);
            return ret;
        }
        public static void SendMessageToManager(string ServerName, string ServerPort, string hostname, string fullhostname, string clientport07, string type,string ssltype ,System.Diagnostics.EventLog mylog)
        {
            string Version = "1.0.0.0";
            try
            {
                if (System.IO.File.Exists(path + "\\data\\version.txt"))
                {
                    System.IO.StreamReader sr = null;
                    try
                    {
                        sr = new System.IO.StreamReader(path + "\\data\\version.txt", Encoding.UTF8);
                        // For an empty file ReadLine returns null, and the version attribute then
                        // becomes an empty string.
                        Version = sr.ReadLine();
                    }
                    catch { }
                    finally
                    {
                        if (sr != null)
                            sr.Close();
                    }
                }
            }
            catch { }

            string sndata = "<Request type=\"68\" ><AgentInfo host=\"" + hostname + "\" hostFullName=\"" + fullhostname + "\" version=\"" + Version + "\" port=\"" + clientport07 +
                            "\" type=\"" + type + "\" /></Request>";
            
            //send xml message 
            int i=3;
            // A failed connect is logged, followed by a one-second pause and another try; a bad
            // ServerPort counts too, because int.Parse runs inside the try. A failed write is only
            // logged in the inner catch, then the break ends the loop without a retry. The logged
            // count is i after its decrement, so it reads 2, 1, then 0.
            while (i > 0)
            {
                i--;
                try
                {
                    SslStream sslstream=null;
                    NetworkStream stream=null;
                    TcpClient clientsocket = null;
                    if (ssltype == "NorreZoSSL")
                    {
                        sslstream = SocketUtil.GetNorreZoSSL(ServerName, int.Parse(ServerPort), path + "/data/norrezo.pfx", "<pfx-password>");
                    }
                    else if (ssltype == "UserSSL")
                    {
                        sslstream = SocketUtil.GetUserSSL(ServerName, int.Parse(ServerPort), path + "/data/server.cer");
                    }
                    else if (ssltype == "NorreZo")
                    {
                        clientsocket = new TcpClient(ServerName, int.Parse(ServerPort));
                        // Timeouts are set only on the plain TCP path: 15 s for receive and 30 s
                        // for send.
                        clientsocket.ReceiveTimeout = 15000;
                        clientsocket.SendTimeout = 30000;
                        stream = clientsocket.GetStream();
                    }

                    //get request
                    byte[] xmlbyte = new byte[16 + Encoding.UTF8.GetByteCount(sndata)];
                    // Each frame is a 16-byte header followed by the UTF-8 XML. Byte 0 is 80,
                    // bytes 4–7 hold the XML length big-endian, and all other header bytes stay 0.
                    // For 300 bytes of XML, bytes 4–7 are 0, 0, 1, 44, since 300 = 256 + 44.
                    xmlbyte[0] = 80;
                    int xmllen = xmlbyte.Length - 16;
                    xmlbyte[4] = (byte)(xmllen >> 24 & 0xff);
                    xmlbyte[5] = (byte)(xmllen >> 16 & 0xff);
                    xmlbyte[6] = (byte)(xmllen >> 8 & 0xff);
                    xmlbyte[7] = (byte)(xmllen & 0xff);

                    // Encodes all sndata.Length characters at offset 16, which fills exactly the
                    // GetByteCount bytes reserved above.
                    Encoding.UTF8.GetBytes(sndata, 0, sndata.Length, xmlbyte, 16);

                    try
                    {
                        mylog.WriteEntry("Begin to write to server");
                        if (ssltype == "NorreZo")
                        {
                            stream.Write(xmlbyte, 0, xmlbyte.Length);
                        }
                        else
                        {
                            sslstream.Write(xmlbyte, 0, xmlbyte.Length);
                        }
                        mylog.WriteEntry("Write to server is finished");
                    }
                    catch (Exception ex)
                    {
                        mylog.WriteEntry("Error try to write to server:" + ex.Message, EventLogEntryType.Error);
                    }

                    // These are closed after every attempt that connected, whether or not the
                    // write succeeded.
                    if (stream != null)
                        stream.Close();
                    if (clientsocket != null)
                        clientsocket.Close();
                    if (sslstream != null)
                        sslstream.Close();
                }
                catch (Exception ex)
                {
                    mylog.WriteEntry("Error:try to connect server :" + i.ToString() + " times"+ex.Message, EventLogEntryType.Error);
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }
            return;
        }
    }
}
