/*
 * Attribute holding a revision text that the constructor trims and ToString returns.
 */
namespace scom
{
	/// <summary>
	/// DescriptionAttribute로서 버전을 명시해주는 부분 
	/// </summary>
	[AveVersion("$Revision: 162338 $")]
	public class AveVersionAttribute: System.ComponentModel.DescriptionAttribute
	{
		#region 멤버 및 생성자 

		private string version;

		/// <summary>
		/// 기본 생성자 
		/// </summary>
		public AveVersionAttribute(string ver)
		{
			try
			{
				// Cuts 11 leading and 2 trailing characters, so "$Revision: 162338 $" becomes
				// "162338"; null or too-short input falls back to "0.0".
				version = ver.Substring(11, ver.Length - 13);
			}
			catch
			{
				version = "0.0";
			}
		}
		#endregion
		
		#region 오버라이드 부분 
		
		public override string ToString()
		{
			return version;
		}
		#endregion

	}

}
