namespace Telrorex
{
	/// <summary>
	/// Windows that UiWindowFactory opens. Each member names its prefab: "Window" and the member's
	/// name, e.g. CharaInfo loads WindowCharaInfo.
	/// </summary>
	public enum eWindow
	{
		WebView,
		WebView2,
		CharaInfo,
		RankingUp,
		MissionList,
		GachaListInformation,
	}
}
