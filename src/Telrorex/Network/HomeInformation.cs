/*
 * Two int values, disp_uid and disp_uid_info_list, for home information.
 */
namespace Telrorex.Network
{
	#region データ項目
	//! ホーム画面INFORMATIONデータ
	public class HomeInformation
	{
		public int		disp_uid;
		
		public int		disp_uid_info_list;
	}
	
	#endregion
}
