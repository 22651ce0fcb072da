/*
 * Validation helpers for user input: IP text, port numbers, port availability and file paths.
 * CheckIPAddress and CheckInputNum test the text against fixed patterns. CheckPort looks for the
 * port in netstat output and in a caller-supplied list of taken ports. CheckFilePath builds its
 * pattern from the fixed disks that WMI reports.
 */
using System;
using System.Text.RegularExpressions;//including Regex class
using System.Diagnostics;
using System.Collections;


namespace ChangeDatabaseLocation
{
    //use RegeX to verify
    public class RegeXCheck
    {
        public RegeXCheck()
        { 
        }

        //check the input IP address
        public static bool CheckIPAddress(string textbox)
        {
            if (IsNum(textbox))
            {
                string r = @"^(([1-9]?[0-9]|1[0-9]{2}|2([0-4][0-9]|5[0-5]))\.){0,3}([1-9]?[0-9]|1[0-9]{2}|2([0-4][0-9]|5[0-5]))$";
                return Regex.IsMatch(textbox, r);
            }
            else
                return true;
        }

        //to determin if the input string is all number
        public static bool IsNum(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                // Dots are accepted here, which GetParameter.IsNum does not allow.
                if (!Char.IsNumber(str, i) && str[i] != '.')
                    return false;
            }
            return true;
        }
        
        //check the number
        public static bool CheckInputNum(string textbox)
        {
            // Accepts 1 to 65535 with no leading zero or sign, so 0 and 65536 fail. At most five
            // digits can match, so Convert.ToInt32 below cannot overflow.
            string r = @"^([1-9][0-9]{0,3}|[1-5][0-9]{4}|6[0-4][0-9]{3}|65[0-4][0-9]{2}|655[0-2][0-9]{1}|6553[0-5])$";
            bool temp = Regex.IsMatch(textbox, r);
            if (temp)
            {
                //to determin if the input number is over the limitation 
                int num = Convert.ToInt32(textbox);
                if (num < 0 || num > 65535)
                    return false;
                else
                    return true;
            }
            return temp;
        }

        //check the port
        public static bool CheckPort(string port, ArrayList alist)
        {
            // Returns false when netstat shows the port on a LISTENING or ESTABLISHED line or when
            // the port appears in alist; otherwise it returns true.
            Process proc = new Process(); 
            //set netstat -nao
            proc.StartInfo = new ProcessStartInfo("netstat", "-nao");
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.Start();

            string line = "";
            bool flag = true;
            while ((line = proc.StandardOutput.ReadLine()) != null)
            {

                if ((line.IndexOf(":") > 0 && line.IndexOf("LISTENING") > 0) ||
                     (line.IndexOf(":") > 0 && line.IndexOf("ESTABLISHED") > 0))
                {

                    string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    string a = parts.Length > 1 ? parts[1].Substring(parts[1].LastIndexOf(":") + 1) : "";
                    if (a == port)
                    {
                        // Setting line to the port marks a hit. When the output ends without a
                        // hit, line is null.
                        line = port;
                        break;
                    }
                }

            }
            proc.Dispose();

            if (line == "" || line == null)
            {
                // alist entries are compared by their ToString text, exactly.
                for (int i = 0; i < alist.Count; i++)
                {
                    if (port == alist[i].ToString())
                        flag = false;
                }
            }
            else
                return false;

            return flag;
        }

        //check the file path
        public static bool CheckFilePath(string path)
        {
            //initialize a Win32_LogicalDisk object to store the host disks
            string query = "SELECT * From Win32_LogicalDisk ";
            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(query);
            System.Management.ManagementObjectCollection moc = searcher.Get();
            ArrayList alist = new ArrayList();

            //store the disk names
            foreach (System.Management.ManagementObject mo in moc)
            {
                   // DriveType 3 selects local fixed disks, and Name holds the letter and colon,
                   // such as C:.
                   if(int.Parse(mo["DriveType"].ToString())==3)
                    alist.Add(mo["Name"]);
            }

            
                // Needs at least one fixed disk, because alist[0] throws otherwise. Only the first
                // and last disks in WMI's order are used, so any letter between them is accepted.
                string a = alist[0].ToString().ToLower().Substring(0, 1);
                string b = alist[alist.Count - 1].ToString().ToLower().Substring(0, 1);

                string a_ = alist[0].ToString().Substring(0, 1);
                string b_ = alist[alist.Count - 1].ToString().Substring(0, 1);
                
                // Accepts a drive root X:\ or a UNC start \\, then any number of name\ segments,
                // then one character that isn't / : * ? < > |. The match is anchored only at the
                // start.
                string r = @"^([c-zC-Z]\:|\\)\\([^\\]+\\)*[^\/:*?<>|]";
                string flag = a + "-" + b + a_ + "-" + b_;
                // For example, disks C: and E: give c-eC-E, so D:\x passes and F:\x fails.
                r = r.Replace("c-zC-Z", flag);
                bool temp = Regex.IsMatch(path, r);
                return temp;
                }
            
        }
    }
