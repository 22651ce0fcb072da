/*
 * Static checks for installer input: IP text, port numbers and whether a port is free, a path on
 * the local fixed drives, whether a host name means this machine, and how a JDBC URL
 * authenticates. The methods share no state. CheckPort starts netstat and reads its output,
 * CheckFilePath queries WMI, and CheckLocalhost does a DNS lookup, while the rest work on the text
 * alone.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Text.RegularExpressions;
namespace ElbeTix
{
	public class RegeXCheck
	{
		public RegeXCheck()
		{
		}
		/// <summary>
		/// True when word holds port after a colon as a whole number: ":80" is in ":80  " but not in
		/// ":8080 ".
		/// </summary>
		internal static bool NamesPort(string word, string port)
		{
			return Regex.IsMatch(word, ":" + Regex.Escape(port) + "(?!\\d)");
		}
		public static bool CheckIPAddress(string textbox)
		{
			if (!RegeXCheck.IsNum(textbox))
			{
				return true;
			}
			string pattern = "^(([1-9]?[0-9]|1[0-9]{2}|2([0-4][0-9]|5[0-5]))\\.){0,3}([1-9]?[0-9]|1[0-9]{2}|2([0-4][0-9]|5[0-5]))$";
			return Regex.IsMatch(textbox, pattern);
		}
		/// <summary>
		/// char.IsNumber also accepts non-ASCII numeric characters, and an empty string returns
		/// true.
		/// </summary>
		public static bool IsNum(string str)
		{
			for (int i = 0; i < str.Length; i++)
			{
				if (!char.IsNumber(str, i) && str[i] != '.')
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Accepts 1 to 65535 written without a sign or leading zero: "65535" passes, while
		/// "65536", "0" and "080" fail. Convert.ToInt32 runs only after the pattern matched, so it
		/// only ever sees digits.
		/// </summary>
		public static bool CheckInputNum(string textbox)
		{
			string pattern = "^([1-9][0-9]{0,3}|[1-5][0-9]{4}|6[0-4][0-9]{3}|65[0-4][0-9]{2}|655[0-2][0-9]{1}|6553[0-5])$";
			bool flag = Regex.IsMatch(textbox, pattern);
			bool result;
			if (flag)
			{
				int num = Convert.ToInt32(textbox);
				if (num < 0 || num > 65535)
				{
					result = false;
					return result;
				}
			}
			result = flag;
			return result;
		}
		/// <summary>
		/// Returns false when netstat lists the port on a LISTENING or ESTABLISHED line, or when it
		/// equals any alist entry by ToString; otherwise it returns true. Reading stops at the
		/// first netstat hit.
		/// </summary>
		public static bool CheckPort(string port, System.Collections.ArrayList alist)
		{
			Process process = new Process();
			process.StartInfo = new ProcessStartInfo("netstat", "-nao");
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.RedirectStandardOutput = true;
			process.Start();
			string checkword = "";
			bool isNotexist = true;
			string text;
			while ((text = process.StandardOutput.ReadLine()) != null)
			{
				bool flag = text.IndexOf(":") > 0 && text.IndexOf("LISTENING") > 0;
				if (flag)
				{
					// Seven characters from the first colon cover the colon, up to five digits and
					// one more character, so NamesPort sees the port of the first address on the
					// line.
					string word = text.Substring(text.IndexOf(":"), 7);
					bool flag2 = RegeXCheck.NamesPort(word, port);
					if (flag2)
					{
						checkword = port;
						break;
					}
				}
				bool flag3 = text.IndexOf(":") > 0 && text.IndexOf("ESTABLISHED") > 0;
				if (flag3)
				{
					string word = text.Substring(text.IndexOf(":"), 7);
					bool flag4 = RegeXCheck.NamesPort(word, port);
					if (flag4)
					{
						checkword = port;
						break;
					}
				}
			}
			process.Dispose();
			bool flag5 = checkword == "" || checkword == null;
			if (flag5)
			{
				for (int i = 0; i < alist.Count; i++)
				{
					bool flag6 = port == alist[i].ToString();
					if (flag6)
					{
						isNotexist = false;
					}
				}
				return isNotexist;
			}
			return false;
		}
		/// <summary>
		/// Builds the allowed drive letters from the first and last fixed disks (DriveType 3) that
		/// WMI returns: drives C: and E: turn "c-zC-Z" into "c-eC-E". The path must start with such
		/// a drive and a colon, or with a backslash, then a backslash and one allowed character.
		/// The pattern has no end anchor, so only that start is checked: "D:\data" passes, "C:"
		/// fails.
		/// </summary>
		public static bool CheckFilePath(string path)
		{
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
			ManagementObjectCollection collection = searcher.Get();
			System.Collections.ArrayList alist = new System.Collections.ArrayList();
			foreach (ManagementObject item in collection)
			{
				bool flag = int.Parse(item["DriveType"].ToString()) == 3;
				if (flag)
				{
					alist.Add(item["Name"]);
				}
			}
			string before = alist[0].ToString().ToLower().Substring(0, 1);
			string behind = alist[alist.Count - 1].ToString().ToLower().Substring(0, 1);
			string before2 = alist[0].ToString().Substring(0, 1);
			string behind2 = alist[alist.Count - 1].ToString().Substring(0, 1);
			string pattern = "^([c-zC-Z]\\:|\\\\)\\\\([^\\\\]+\\\\)*[^\\/:*?<>|]";
			string Replace = before + "-" + behind + before2 + "-" + behind2;
			pattern = pattern.Replace("c-zC-Z", Replace);
			bool test = Regex.IsMatch(path, pattern);
			return test;
		}
		public static bool CheckLocalhost(string hostname, EventLogger mylog)
		{
			try
			{
				string localipname = "";
				string pcname = "";
				pcname = Environment.MachineName;
				System.Net.IPHostEntry localIp = System.Net.Dns.Resolve(pcname);
				bool flag = localIp.AddressList.Length > 0;
				if (flag)
				{
					localipname = localIp.AddressList[0].ToString();
				}
				bool flag2 = hostname.ToLower() == pcname.ToLower() || hostname == localipname || hostname == "127.0.0.1" || hostname == "localhost";
				bool result;
				if (flag2)
				{
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}
			catch (Exception e)
			{
				mylog.Error(ServerInstallation.log.GetString("L0251", ServerInstallation.culture) + e.Message);
				return false;
			}
		}
		/// <summary>
		/// Returns 0 for integrated security written with no spaces or one space on each side of
		/// the equals sign. It returns -1 when the URL still holds the placeholder prefix below or
		/// when the check throws, as on null, and 1 otherwise. The integrated security test wins
		/// when both appear.
		/// </summary>
		public static int CheckSqlJdbcurlMethod(string jdbcurl)
		{
			try
			{
				bool flag = jdbcurl.Contains("integratedSecurity = true") || jdbcurl.Contains("integratedSecurity=true");
				int result;
				if (flag)
				{
					result = 0;
				}
				else
				{
					bool flag2 = jdbcurl.Contains("${Zeus.Report.SqlServer.");
					if (flag2)
					{
						result = -1;
					}
					else
					{
						result = 1;
					}
				}
				return result;
			}
			catch
			{
				return -1;
			}
		}
	}
}
