namespace Telrorex
{
	/// <summary>
	/// Dialogs that UiDialogFactory opens. Each member names its prefab: "Dialog" and the member's
	/// name, e.g. YesNo loads DialogYesNo and _1button loads Dialog_1button.
	/// </summary>
	public enum eDialog
	{
		Confirmation,
		YesNo,
		YesNo2Msg,
		YesNoBuyCp,
		Error,
		_1button,
		_skill_unlock,
		_Itemget,
		_itemuse,
		Gacha,
		Order,
		ResetGoldGacha,
		TutorialHooBalloon,
		NameChangeComplete,
		Share,
		ShareRoom,
		Rating,
	}
}
