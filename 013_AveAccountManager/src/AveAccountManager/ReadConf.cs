using System;
using System.IO;

namespace AveAccountManager
{
	/// <summary>
	/// The product's key/value configuration reader: each line of the file is "key" separator "value".
	/// A null file means the default configuration, AveConfig.cfg beside the program.
	/// </summary>
	internal class ReadConf
	{
		private string mFile;
		private char mSeparator;

		public ReadConf(string file, char separator)
		{
			mFile = file ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AveConfig.cfg");
			mSeparator = separator;
		}

		/// <summary>
		/// The value of the first line whose key matches; "" when the key or the file is missing.
		/// </summary>
		public string GetAveConfigValue(string key)
		{
			if (!File.Exists(mFile))
			{
				return "";
			}
			foreach (string line in File.ReadAllLines(mFile))
			{
				int at = line.IndexOf(mSeparator);
				if (at > 0 && line.Substring(0, at).Trim() == key)
				{
					return line.Substring(at + 1).Trim();
				}
			}
			return "";
		}
	}
}
