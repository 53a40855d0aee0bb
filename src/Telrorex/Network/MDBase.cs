namespace Telrorex.Network
{
	/// <summary>
	/// 基本マスタデータ
	/// </summary>
	public class MDBase
	{
		/// マスターデータ名
		public string		name		= null;
		/// JSON文字列
		public string		data		= null;
	}
}
