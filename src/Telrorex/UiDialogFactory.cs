/*
 * Opens game dialogs from prefabs and fills in their text and the extra fields each dialog kind
 * needs. Callers use either an OpenXxx shortcut or a builder followed by Create. Each builder's
 * Create passes itself to the Open overload that matches the builder's static type. That overload
 * calls the generic open<T> (or, for a plain Builder, CreateDialog directly) and then sets the
 * fields its dialog component adds. The prefab is found by turning the eDialog value into a name
 * under the UI dialog folder. Text goes through localize_string, and undrawable characters can
 * then be swapped out for the dialog's font.
 */
using Framework;
using Telrorex;
using Telrorex.Network;
using System;
using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// バリエーションボタンダイアログ生成ヘルパー.
	/// </summary>
	static public class UiDialogFactory
	{

		/// <summary>
		/// ダイアログ生成パラメータ.
		/// </summary>
		public class BuildParam
		{
			/// <summary>
			/// Assigned to the dialog's onClose as given, null included, on every Open path.
			/// </summary>
			public System.Action	closeDelegate = null;
			/// <summary>
			/// Reaches CreateDialog only through open&lt;T&gt;; the plain Open(BuildParam) path
			/// passes false instead.
			/// </summary>
			public bool				asPopupWindow = false;
			/// <summary>
			/// When true, the already localized message is passed through
			/// FontUtil.ReplaceUndrawable against the dialog's message_ttf before it is shown.
			/// </summary>
			public bool				purifyMessage = false;
			/// <summary>
			/// Forwarded to CreateDialog on both paths; the network error shortcuts set it to
			/// UiManager.TAG_RESIDENT.
			/// </summary>
			public string			tag = null;
			/// <summary>
			/// Only open&lt;T&gt; forwards this; Open(BuildParam) passes null, so a plain Builder
			/// ignores it.
			/// </summary>
			public UiRuntimeOption	uiRuntimeOption = null;

			/// <summary>
			/// Selects the prefab: getPrefab turns the enum member name into "Dialog" plus that
			/// name.
			/// </summary>
			public eDialog			dialogType = eDialog.Confirmation;
			/// <summary>
			/// Either a localization key or text containing "[D]", which is shown with the marker
			/// removed; null and empty both show as an empty title.
			/// </summary>
			public string			title = string.Empty;
			public string			message = string.Empty;
			/// <summary>
			/// Defaults to Middle, which is why shortcuts such as OpenShare and OpenRating that
			/// never set it still open on the Middle panel.
			/// </summary>
			public UiManager.ePanel	panel = UiManager.ePanel.Middle;
		}

		/// <summary>
		/// ダイアログ生成ビルダー.
		/// </summary>
		public class Builder : BuildParam
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		};



		/// <summary>
		/// ボタンダイアログ生成パラメータ.
		/// </summary>
		public class BuildParamButton : BuildParam
		{
			/// <summary>
			/// Localized through localize_string after the base text is set, so a "[D]" prefix
			/// works here as well.
			/// </summary>
			public string	button = string.Empty;
		}

		/// <summary>
		/// ボタンダイアログ生成ビルダー.
		/// </summary>
		public class BuilderButton : BuildParamButton
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		}



		/// <summary>
		/// ２ボタンダイアログ生成パラメータ.
		/// </summary>
		public class BuildParam2Buttons : BuildParam
		{
			/// <summary>
			/// Localization key for the No button; the YesNo shortcuts default it to "DIALOG_NO".
			/// </summary>
			public string	buttonNo = string.Empty;
			/// <summary>
			/// Localization key for the Yes button; the YesNo shortcuts default it to "DIALOG_YES".
			/// </summary>
			public string	buttonYes = string.Empty;
		}

		/// <summary>
		/// ２ボタンダイアログ生成ビルダー.
		/// </summary>
		public class Builder2Buttons : BuildParam2Buttons
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		}


		/// <summary>
		/// アイテムゲットダイアログ生成パラメータ.
		/// </summary>
		public class BuildParamPrize : BuildParam
		{
			/// <summary>
			/// Passed with prize_id to SetPrizeIcon to choose the icon shown.
			/// </summary>
			public GameDef.ePRIZE_TYPE	prize_type	= GameDef.ePRIZE_TYPE.DP;
			public int					prize_id	= 0;
			/// <summary>
			/// Copied to the dialog as a plain number, not localized.
			/// </summary>
			public int					prize_num = 0;
		}

		/// <summary>
		/// アイテムゲットダイアログ生成ビルダー.
		/// </summary>
		public class BuilderPrize : BuildParamPrize
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		};

		/// <summary>
		/// ゴールドガチャリセット完了ダイアログ生成パラメータ.
		/// </summary>
		public class BuildParamResetGoldGacha : BuildParam
		{
			public GameDef.ePRIZE_TYPE prize_type = GameDef.ePRIZE_TYPE.DP;
			public int prize_id = 0;
			public int prize_num = 0;
			/// <summary>
			/// Copied to the dialog before StartCountTime is called, together with the other two
			/// time fields.
			/// </summary>
			public int time_remain = 0;
			public int time_remain_time_got = 0;
			/// <summary>
			/// Copied as given, without going through localize_string.
			/// </summary>
			public string time_countdown_msg = string.Empty;
		}

		/// <summary>
		/// ゴールドガチャリセット完了ダイアログ生成ビルダー.
		/// </summary>
		public class BuilderResetGoldGacha : BuildParamResetGoldGacha
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		};

		/// <summary>
		/// フキダシダイアログ生成パラメータ.
		/// </summary>
		public class BuildParamTutorialHooBalloon : BuildParam
		{
			/// <summary>
			/// Handed to InitPosition after the dialog has been created.
			/// </summary>
			public DialogTutorialHooBalloon.ePosition	position	= DialogTutorialHooBalloon.ePosition.Middle;
			/// <summary>
			/// Element 0 is looked up and used as the message when the balloon is created; the
			/// whole array then goes to InitLocalizationKey.
			/// </summary>
			public string[]								localizationKeyArray;
			/// <summary>
			/// Copied straight onto the dialog's isKeepOpening after creation.
			/// </summary>
			public bool									isKeepOpening;
			/// <summary>
			/// The four-argument OpenTutorialHooBalloon sets this to true.
			/// </summary>
			public bool									isShowArrow;
		}

		/// <summary>
		/// フキダシダイアログ生成ビルダー.
		/// </summary>
		public class BuilderTutorialHooBalloon : BuildParamTutorialHooBalloon
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		};

		/// <summary>
		/// ルーム共有ダイアログ生成パラメータ.
		/// </summary>
		public class BuildParamShareRoom : BuildParam
		{
			/// <summary>
			/// Copied onto the DialogShare component's chanceDia.
			/// </summary>
			public bool chance_dia	= false;
		}

		/// <summary>
		/// ルーム共有ダイアログ生成ビルダー.
		/// </summary>
		public class BuilderShareRoom : BuildParamShareRoom
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		};

		/// <summary>
		/// ２メッセージ付き２ボタンダイアログ生成パラメータ.
		/// </summary>
		public class BuildParam2Buttons2Msg : BuildParam2Buttons
		{
			/// <summary>
			/// Localized like the first message, but it is not passed through the purifyMessage
			/// replacement.
			/// </summary>
			public string	message2 = string.Empty;
		}

		/// <summary>
		/// ２メッセージ付き２ボタンダイアログ生成ビルダー.
		/// </summary>
		public class Builder2Buttons2Msg : BuildParam2Buttons2Msg
		{
			/// <summary>
			/// ダイアログを生成します.
			/// </summary>
			public UiDialogHandle Create() { return UiDialogFactory.Open( this ); }
		};

		/// <summary>
		/// ダイアログを生成します.
		/// </summary>
		/// <param name="in_open_param">ダイアログ情報.</param>
		/// <returns>生成したダイアログのハンドル.</returns>
		static public UiDialogHandle Open( BuildParam in_open_param )
		{
			// This overload serves every plain Builder. It loads the prefab itself instead of
			// using open<T>, and passes null where open<T> passes the runtime option.
			UiDialogHandle handle = UiManager.CreateDialog( getPrefab( in_open_param.dialogType ), in_open_param.panel, false,/*重なって表示させたいから常にfalse*/
			                                               in_open_param.tag, null );
			// The base UiDialog is used directly, so any prefab whose instance is a UiDialog works
			// here without a GetComponent lookup.
			Framework.UiDialog instance = handle.Instance;

			// テキスト設定.
			instance.title = localize_string( in_open_param.title );

			// Unlike open<T>, there is no already-localized switch: both title and message always
			// go through localize_string.
			string message = localize_string( in_open_param.message );
			if( in_open_param.purifyMessage )
			{
				// Replacement runs after localization, so it checks the text that will actually be
				// shown.
				message = FontUtil.ReplaceUndrawable( instance.message_ttf, message );
			}
			instance.message = message;

			// The close callback is stored last, after all text is in place.
			instance.onClose = in_open_param.closeDelegate;

			return handle;
		}

		/// <summary>
		/// ボタンダイアログを生成します.
		/// </summary>
		/// <param name="in_open_param">ボタンダイアログ情報.</param>
		/// <returns>生成したダイアログのハンドル.</returns>
		static public UiDialogHandle Open( BuildParamButton in_open_param )
		{
			// open<T> fills this from the instance's DialogButton component; the button label is
			// then localized on top of the shared title and message handling.
			DialogButton dialog_button = null;
			// Title, message, close callback and optional purification are handled inside open<T>
			// before this overload adds the button label.
			UiDialogHandle handle = open( out dialog_button, in_open_param );
			dialog_button.button = localize_string( in_open_param.button );
			return handle;
		}

		/// <summary>
		/// ２ボタンダイアログを生成します.
		/// </summary>
		/// <param name="in_open_param">ダイアログ情報.</param>
		/// <returns>生成したダイアログのハンドル.</returns>
		static public UiDialogHandle Open( BuildParam2Buttons in_open_param )
		{
			// Requires the YesNo-family prefabs (YesNo and YesNoBuyCp) to carry a Dialog2Buttons
			// component.
			Dialog2Buttons dialog = null;
			UiDialogHandle handle = open( out dialog, in_open_param );
			// Both button labels are localized independently; an empty key gives an empty label
			// rather than a lookup.
			dialog.buttonNo		= localize_string( in_open_param.buttonNo );
			dialog.buttonYes	= localize_string( in_open_param.buttonYes );
			return handle;
		}

		/// <summary>
		/// アイテム付きダイアログを生成します.
		/// </summary>
		/// <param name="in_open_param">ダイアログ情報.</param>
		/// <returns>生成したダイアログのハンドル.</returns>
		static public UiDialogHandle Open( BuildParamPrize in_open_param )
		{
			// Shared by the item get and item use shortcuts; only the prefab differs between them.
			DialogPrize dialogPrize = null;
			UiDialogHandle handle = open( out dialogPrize, in_open_param );
			// The icon is chosen from type and id together; the count is set separately as a raw
			// number.
			dialogPrize.SetPrizeIcon( in_open_param.prize_type, in_open_param.prize_id );
			dialogPrize.prize_num = in_open_param.prize_num;
			return( handle );
		}

		/// <summary>
		/// ゴールドガチャリセット完了ダイアログを生成します.
		/// </summary>
		/// <param name="in_open_param">ゴールドガチャリセット完了ダイアログ情報.</param>
		/// <returns>生成したダイアログのハンドル.</returns>
		static public UiDialogHandle Open( BuildParamResetGoldGacha in_open_param )
		{
			DialogResetGoldGacha dialogResetGoldGacha = null;
			// Title and message are localized in open<T> before the prize and timer fields are
			// copied.
			UiDialogHandle handle = open( out dialogResetGoldGacha, in_open_param );
			dialogResetGoldGacha.SetPrizeIcon( in_open_param.prize_type, in_open_param.prize_id );
			dialogResetGoldGacha.prize_num = in_open_param.prize_num;
			dialogResetGoldGacha.time_remain = in_open_param.time_remain;
			dialogResetGoldGacha.time_remain_time_got = in_open_param.time_remain_time_got;
			dialogResetGoldGacha.time_countdown_msg = in_open_param.time_countdown_msg;
			// Called last so that prize_num and all three time fields already hold the builder's
			// values when the countdown starts.
			dialogResetGoldGacha.StartCountTime();
			return( handle );
		}

		/// <summary>
		/// フキダシダイアログを生成します.
		/// </summary>
		/// <param name="in_buildParam">ダイアログ情報.</param>
		/// <returns>生成したダイアログのハンドル.</returns>
		static public UiDialogHandle Open( BuildParamTutorialHooBalloon in_buildParam )
		{
			// No initializer is needed because an out argument is always assigned by open<T>
			// before it returns.
			DialogTutorialHooBalloon dialog;
			// is_already_localized is true because the message was already looked up from the
			// first key, and may carry text appended after lookup. As a result the title also
			// skips localize_string and is used exactly as set (empty by default).
			UiDialogHandle handle = open( out dialog, in_buildParam, is_already_localized:true );
			// Position and key list are applied after the base text, so whatever the balloon
			// builds from the key array comes after the message set by open<T>.
			dialog.InitPosition( in_buildParam.position );
			dialog.InitLocalizationKey( in_buildParam.localizationKeyArray );
			dialog.isKeepOpening	= in_buildParam.isKeepOpening;
			dialog.isShowArrow		= in_buildParam.isShowArrow;
			return handle;
		}

		/// <summary>
		/// ２ボタンダイアログを生成します.
		/// </summary>
		/// <param name="in_open_param">ダイアログ情報.</param>
		/// <returns>生成したダイアログのハンドル.</returns>
		static public UiDialogHandle Open( BuildParam2Buttons2Msg in_open_param )
		{
			// Dialog2Buttons2Msg is fetched from the instance; message2 is localized separately
			// from the message handled in open<T>.
			Dialog2Buttons2Msg dialog = null;
			UiDialogHandle handle = open( out dialog, in_open_param );
			dialog.buttonNo		= localize_string( in_open_param.buttonNo );
			dialog.buttonYes	= localize_string( in_open_param.buttonYes );
			// message2 is set only here, after open<T>, and does not receive the purifyMessage
			// treatment.
			dialog.message2		= localize_string( in_open_param.message2 );
			return handle;
		}

		/// <summary>
		/// 確認ダイアログを生成します.
		/// </summary>
		/// <param name="in_title">タイトル.</param>
		/// <param name="in_message">メッセージ.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <param name="in_purifyMessage">使用不能文字を置換するかどうか.</param>
		/// <returns>生成した確認ダイアログのハンドル.</returns>
		static public UiDialogHandle OpenConfirmation( string in_title, string in_message,
		                                              UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false, bool in_purifyMessage = false )
		{
			// A plain Builder resolves to Open(BuildParam), the path that creates the dialog
			// without the runtime option.
			return new Builder
			{
				panel			= in_ePanel,
				dialogType		= eDialog.Confirmation,
				title			= in_title,
				message			= in_message,
				asPopupWindow	= in_bAsPopupWindow,
				purifyMessage	= in_purifyMessage
			}.Create();
		}

		/// <summary>
		/// YesNoダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_buttonNo">Noボタンテキスト.</param>
		/// <param name="in_buttonYes">Yesボタンテキスト.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したYesNoダイアログのハンドル.</returns>
		static public UiDialogHandle OpenYesNo( string in_title, string in_message,
		                                       string in_buttonNo = "DIALOG_NO", string in_buttonYes = "DIALOG_YES",
		                                       UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Default button arguments are localization keys; they are looked up later in
			// Open(BuildParam2Buttons).
			return new Builder2Buttons
			{
				panel			= in_ePanel,
				dialogType		= eDialog.YesNo,
				title			= in_title,
				message			= in_message,
				asPopupWindow	= in_bAsPopupWindow,
				buttonNo		= in_buttonNo,
				buttonYes		= in_buttonYes
			}.Create();
		}

		/// <summary>
		/// ガチャダイアログを生成します.
		/// </summary>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したガチャダイアログのハンドル.</returns>
		static public UiDialogHandle OpenGacha( GameDef.eGACHA_TYPE e_type, int money, int cp, int item_id, string in_message,
		                                       UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Built without a builder: the message is assigned as given, with no localize_string
			// or purification step.
			UiDialogHandle dialogH = UiManager.CreateDialog( getPrefab( eDialog.Gacha ), in_ePanel );
			Framework.UiDialog dialog = dialogH.Instance;
			dialog.message = in_message;
			// The instance must be a HomeGachaDialog, since its fields are set right after the
			// cast.
			HomeGachaDialog gachaDialog = dialog as HomeGachaDialog;
			// The title comes from a fixed key looked up through global::Localization, not from a
			// parameter.
			gachaDialog.title = global::Localization.Get( "GACHA_SELECT_CONFIRMATION_T" );
			// item_id takes precedence over cp. Example: item_id 5, cp 10, money 300 sets Money
			// 300 and ItemId 5. item_id 0, cp 10 sets only Cp 10. item_id 0, cp 0, money 300 sets
			// only Money 300.
			if( item_id != 0 )
			{
				// アイテムガチャ
				gachaDialog.Money = money;
				gachaDialog.ItemId = item_id;
			}
			else if( cp > 0 )
			{
				gachaDialog.Cp = cp;
			}
			else
			{
				// Reached when item_id is 0 and cp is zero or negative.
				gachaDialog.Money = money;
			}
			return dialogH;
		}

		/// <summary>
		/// オーダーダイアログを生成します.
		/// </summary>
		/// <param name="in_missionData">オーダーデータ.</param>
		/// <param name="in_missionType">オーダーの種類.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したオーダーダイアログのハンドル.</returns>
		static public UiDialogHandle OpenOrder( MissionData in_missionData, int in_missionType,
		                                       UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// The message is taken from the mission data as given, without localization.
			UiDialogHandle dialogH = UiManager.CreateDialog( getPrefab( eDialog.Order ), in_ePanel );
			Framework.UiDialog dialog = dialogH.Instance;
			dialog.message = in_missionData.message;
			HomeOrderDialog orderDialog = dialog as HomeOrderDialog;
			// The mission type is set before RefData, and both are set after the message.
			orderDialog.MissionType = in_missionType;
			orderDialog.RefData = in_missionData;
			return dialogH;
		}

		/// <summary>
		/// 1つボタンダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_button">ボタンテキスト.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成した1つボタンダイアログのハンドル.</returns>
		static public UiDialogHandle OpenOneButton( string in_title, string in_message, string in_button,
		                                           UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// The dialog type _1button maps to the prefab name "Dialog_1button".
			return new BuilderButton
			{
				panel			= in_ePanel,
				dialogType		= eDialog._1button,
				title			= in_title,
				message			= in_message,
				asPopupWindow	= in_bAsPopupWindow,
				button			= in_button
			}.Create();
		}

		/// <summary>
		/// キャラ、スキルダイアログを生成します.
		/// </summary>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_button">ボタンテキスト.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したスキルダイアログのハンドル.</returns>
		static public UiDialogHandle OpenSkillLevelUp( string in_title, string in_message, string in_button,
		                                              UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Same builder as OpenOneButton; only the prefab, "Dialog_skill_unlock", differs.
			return new BuilderButton
			{
				panel = in_ePanel,
				dialogType = eDialog._skill_unlock,
				title = in_title,
				message = in_message,
				asPopupWindow = in_bAsPopupWindow,
				button = in_button
			}.Create();
		}

		/// <summary>
		/// エラーダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_button">ボタンテキスト.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したボタンダイアログのハンドル.</returns>
		static public UiDialogHandle OpenError( string in_title, string in_message, string in_button,
		                                       UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// The Error type maps to "DialogError", the same prefab OpenNetworkErrorConfirmation
			// uses.
			return new BuilderButton
			{
				panel			= in_ePanel,
				dialogType		= eDialog.Error,
				title			= in_title,
				message			= in_message,
				asPopupWindow	= in_bAsPopupWindow,
				button			= in_button
			}.Create();
		}

		/// <summary>
		/// アイテムゲットダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_prize_type">current_prize_type.</param>
		/// <param name="in_prize_id">current_prize_id.</param>
		/// <param name="in_num">_num.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したアイテムゲットダイアログのハンドル.</returns>
		static public UiDialogHandle OpenItemGet( string in_title, string in_message, GameDef.ePRIZE_TYPE in_prize_type, int in_prize_id, int in_num,
		                                         UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Goes through Open(BuildParamPrize) with the "Dialog_Itemget" prefab.
			return new BuilderPrize
			{
				panel			= in_ePanel,
				dialogType		= eDialog._Itemget,
				title			= in_title,
				message			= in_message,
				prize_type		= in_prize_type,
				prize_id		= in_prize_id,
				prize_num		= in_num,
				asPopupWindow	= in_bAsPopupWindow
			}.Create();
		}

		/// <summary>
		/// アイテム使用ダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_prize_type">current_prize_type.</param>
		/// <param name="in_prize_id">current_prize_id.</param>
		/// <param name="in_num">_num.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したアイテム使用ダイアログのハンドル.</returns>
		static public UiDialogHandle OpenItemUse( string in_title, string in_message, GameDef.ePRIZE_TYPE in_prize_type, int in_prize_id, int in_num,
		                                         UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Identical to OpenItemGet except for the "Dialog_itemuse" prefab.
			return new BuilderPrize
			{
				panel			= in_ePanel,
				dialogType		= eDialog._itemuse,
				title			= in_title,
				message			= in_message,
				prize_type		= in_prize_type,
				prize_id		= in_prize_id,
				prize_num		= in_num,
				asPopupWindow	= in_bAsPopupWindow
			}.Create();
		}

		/// <summary>
		/// ゴールドガチャリセット完了ダイアログを生成します.
		/// </summary>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したゴールドガチャリセット完了ダイアログのハンドル.</returns>
		static public UiDialogHandle OpenResetGoldGacha( string in_title, string in_message,
		                                                GameDef.ePRIZE_TYPE in_prize_type, int in_prize_id, int in_prize_num,
		                                                UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false,
		                                                string in_time_count_msg = "", int in_time_remain = 0, int in_time_remain_time_got = 0 )
		{
			// The timer arguments default to an empty message and zero values when omitted.
			return new BuilderResetGoldGacha
			{
				panel			= in_ePanel,
				dialogType		= eDialog.ResetGoldGacha,
				title			= in_title,
				message			= in_message,
				prize_type		= in_prize_type,
				prize_id		= in_prize_id,
				prize_num		= in_prize_num,
				asPopupWindow	= in_bAsPopupWindow,
				time_countdown_msg = in_time_count_msg,
				time_remain = in_time_remain,
				time_remain_time_got = in_time_remain_time_got
			}.Create();
		}

		/// <summary>
		/// フキダシを開いたときのハンドルを取得します.
		/// </summary>
		/// <param name="in_position">フキダシを出す位置.</param>
		/// <param name="in_isFade">暗いフェードを出すか.</param>
		/// <param name="in_isKeepOpening">ダイアログフラグがオンの限りダイアログを出したままにするかどうか.</param>
		/// <param name="in_localizationKeyArray">ローカライズキーリスト.</param>
		static public UiDialogHandle OpenTutorialHooBalloon( DialogTutorialHooBalloon.ePosition in_position, bool in_isFade, bool in_isKeepOpening, params string[] in_localizationKeyArray )
		{
			// Forwards with the arrow shown; the params array is passed on as the same array.
			return OpenTutorialHooBalloon( in_position, in_isFade, in_isKeepOpening, true, in_localizationKeyArray );
		}

		/// <summary>
		/// フキダシを開いたときのハンドルを取得します.
		/// </summary>
		/// <param name="in_position">フキダシを出す位置.</param>
		/// <param name="in_isFade">暗いフェードを出すか.</param>
		/// <param name="in_isKeepOpening">ダイアログフラグがオンの限りダイアログを出したままにするかどうか.</param>
		/// <param name="in_isShowArrow">吹き出しの下向き矢印を表示するか?</param>
		/// <param name="in_localizationKeyArray">ローカライズキーリスト.</param>
		static public UiDialogHandle OpenTutorialHooBalloon( DialogTutorialHooBalloon.ePosition in_position, bool in_isFade, bool in_isKeepOpening, bool in_isShowArrow, params string[] in_localizationKeyArray )
		{
			// A fresh option object per balloon, so hiding the background for one call does not
			// carry over to the next.
			var runtimeOption = new UiRuntimeOption();
			// Inverted flag: in_isFade true keeps the dark background, false hides it.
			runtimeOption.UntouchableWall.HideBackground	= ! in_isFade;
			// Always opens on the MiddleHigh panel regardless of caller. in_localizationKeyArray
			// must hold at least one key, because element 0 is read for the message.
			return new BuilderTutorialHooBalloon
			{
				position				= in_position,
				localizationKeyArray	= in_localizationKeyArray,
				panel					= UiManager.ePanel.MiddleHigh,
				dialogType				= eDialog.TutorialHooBalloon,
				message					= LocalizationManager.Get( in_localizationKeyArray[0] ),// +"解放"かもしれないのでis_already_localizedフラグをonにする
				isKeepOpening			= in_isKeepOpening,
				isShowArrow				= in_isShowArrow,
				uiRuntimeOption			= runtimeOption
			}.Create();
		}

		/// <summary>
		/// Sets the new name and the party flag directly on the UIPlayerNameChange instance after
		/// creation; no title or message is set.
		/// </summary>
		static public UiDialogHandle OpenNameChangeComplete( string in_playerNewName, bool in_partyNameChange, UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Opens the "DialogNameChangeComplete" prefab directly through CreateDialog.
			UiDialogHandle dialogH = UiManager.CreateDialog( getPrefab( eDialog.NameChangeComplete ), in_ePanel );
			Framework.UiDialog dialog = dialogH.Instance;
			UIPlayerNameChange nameChangeDialog = dialog as UIPlayerNameChange;
			nameChangeDialog.NewPlayerName = in_playerNewName;
			nameChangeDialog.isPartyNameChage = in_partyNameChange;
			return dialogH;
		}

		/// <summary>
		/// ネットエラーのときに出すための確認ダイアログを生成します.
		/// </summary>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_button">ボタンテキスト.</param>
		/// <returns>生成した確認ダイアログのハンドル.</returns>
		static public UiDialogHandle OpenNetworkErrorConfirmation( string in_message, string in_button, string title = null )
		{
			// Built step by step rather than with an initializer; the result is the same
			// BuilderButton path.
			var builder = new BuilderButton();
			// The Front panel together with the resident tag lets network error dialogs use a
			// placement and tag distinct from ordinary Middle-panel dialogs.
			builder.panel							= UiManager.ePanel.Front;
			builder.dialogType						= eDialog.Error;
			// A null or empty title falls back to the network error title key, which
			// localize_string then looks up.
			builder.title							= string.IsNullOrEmpty( title ) ? "ERROR_NETWORK_DIALOG_TITLE" : title;
			builder.message							= in_message;
			builder.button							= in_button;
			builder.asPopupWindow					= false;
			// UiManager.TAG_RESIDENT is passed to CreateDialog as the dialog's tag.
			builder.tag								= UiManager.TAG_RESIDENT;
			return builder.Create();
		}

		/// <summary>
		/// ネットエラーのときに出すためのYesNoダイアログを生成します.
		/// </summary>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_buttonNo">Noボタンテキスト.</param>
		/// <param name="in_buttonYes">Yesボタンテキスト.</param>
		/// <returns>生成したYesNoダイアログのハンドル.</returns>
		static public UiDialogHandle OpenNetworkErrorYesNo( string in_message, string in_buttonNo = "DIALOG_NO", string in_buttonYes = "DIALOG_YES" )
		{
			// Same Front-panel and resident-tag setup as OpenNetworkErrorConfirmation, but with
			// the YesNo prefab and a fixed title key.
			var builder = new Builder2Buttons();
			builder.panel							= UiManager.ePanel.Front;
			builder.dialogType						= eDialog.YesNo;
			builder.title							= "ERROR_NETWORK_DIALOG_TITLE";
			builder.message							= in_message;
			builder.buttonNo						= in_buttonNo;
			builder.buttonYes						= in_buttonYes;
			builder.asPopupWindow					= false;
			builder.tag								= UiManager.TAG_RESIDENT;
			return builder.Create();
		}

		/// <summary>
		/// シェアダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <returns>生成したシェアダイアログのハンドル.</returns>
		static public UiDialogHandle OpenShare( string in_title, string in_message )
		{
			// No panel is set, so the Middle default from BuildParam applies.
			return new Builder
			{
				dialogType	= eDialog.Share,
				title		= in_title,
				message		= in_message
			}.Create();
		}

		/// <summary>
		/// Reached through BuilderShareRoom.Create; the ShareRoom prefab must carry a DialogShare
		/// component.
		/// </summary>
		static public UiDialogHandle Open( BuildParamShareRoom in_param )
		{
			DialogShare dialog = null;
			UiDialogHandle handle = open( out dialog, in_param );
			// chance_dia is copied only after title and message were set in open<T>.
			dialog.chanceDia = in_param.chance_dia;
			return handle;
		}

		/// <summary>
		/// ルーム共有ダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_chance_dia">チャンスドロップアイテムかどうか.</param>
		/// <returns>生成したルーム共有ダイアログのハンドル.</returns>
		static public UiDialogHandle OpenShareRoom( string in_title, string in_message, bool in_chance_dia )
		{
			// Uses the default Middle panel, like OpenShare.
			return new BuilderShareRoom
			{
				dialogType		= eDialog.ShareRoom,
				title			= in_title,
				message			= in_message,
				chance_dia		= in_chance_dia
			}.Create();
		}

		/// <summary>
		/// YesNoBuyCpダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_buttonNo">Noボタンテキスト.</param>
		/// <param name="in_buttonYes">Yesボタンテキスト.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したYesNoBuyCpダイアログのハンドル.</returns>
		static public UiDialogHandle OpenYesNoBuyCp( string in_title, string in_message,
		                                            string in_buttonNo = "DIALOG_NO", string in_buttonYes = "DIALOG_YES",
		                                            UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Same two-button path as OpenYesNo, but with the "DialogYesNoBuyCp" prefab.
			return new Builder2Buttons
			{
				panel			= in_ePanel,
				dialogType		= eDialog.YesNoBuyCp,
				title			= in_title,
				message			= in_message,
				asPopupWindow	= in_bAsPopupWindow,
				buttonNo		= in_buttonNo,
				buttonYes		= in_buttonYes
			}.Create();
		}

		/// <summary>
		/// YesNoダイアログ(メッセージ２つver)を生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <param name="in_buttonNo">Noボタンテキスト.</param>
		/// <param name="in_buttonYes">Yesボタンテキスト.</param>
		/// <param name="in_ePanel">生成したいパネル.</param>
		/// <param name="in_bAsPopupWindow">ポップアップウィンドウとして生成するかどうか.</param>
		/// <returns>生成したYesNoダイアログ(メッセージ２つver)のハンドル.</returns>
		static public UiDialogHandle OpenYesNo2Msg( string in_title, string in_message, string in_message2,
		                                           string in_buttonNo = "DIALOG_NO", string in_buttonYes = "DIALOG_YES",
		                                           UiManager.ePanel in_ePanel = UiManager.ePanel.Middle, bool in_bAsPopupWindow = false )
		{
			// Resolves to Open(BuildParam2Buttons2Msg), the most specific overload for this static
			// type.
			return new Builder2Buttons2Msg
			{
				panel			= in_ePanel,
				dialogType		= eDialog.YesNo2Msg,
				title			= in_title,
				message			= in_message,
				message2		= in_message2,
				asPopupWindow	= in_bAsPopupWindow,
				buttonNo		= in_buttonNo,
				buttonYes		= in_buttonYes
			}.Create();
		}

		/// <summary>
		/// ゲームレーティングダイアログを生成します.
		/// </summary>
		/// <param name="in_title">ダイアログタイトル.</param>
		/// <param name="in_message">ダイアログメッセージ.</param>
		/// <returns>生成したゲームレーティングダイアログのハンドル.</returns>
		static public UiDialogHandle OpenRating( string in_title, string in_message )
		{
			// A plain Builder, so this goes through Open(BuildParam) on the Middle panel.
			return new Builder
			{
				dialogType	= eDialog.Rating,
				title		= in_title,
				message		= in_message
			}.Create();
		}

		/// <summary>
		/// ダイアログ種類別のダイアログプレハブを取得します.
		/// </summary>
		/// <param name="id">ダイアログの種類.</param>
		/// <returns>ダイアログのプレハブのゲームオブジェクト.</returns>
		static public GameObject getPrefab( eDialog id )
		{
			// Name is "Dialog" plus the enum member name. For example, eDialog.YesNo gives
			// "DialogYesNo" and eDialog._1button gives "Dialog_1button", so renaming a member
			// means renaming its prefab too.
			return getPrefab( string.Format( "Dialog{0}", id.ToString() ) );
		}

		static public GameObject getPrefab( string in_prefabName )
		{
			// Example: "DialogYesNo" becomes
			// Assets\Resources\Prefabs\UI\Dialog\DialogYesNo.prefab. This full asset path,
			// extension included, is what ResourceLoader receives.
			string path	= string.Format( "Assets\\Resources\\Prefabs\\UI\\Dialog\\{0}.prefab", in_prefabName );
			return ResourceLoader.Load<GameObject>( path );
		}

		// ----------------------------------------------
		// Internal Implements.
		// ----------------------------------------------

		/// <summary>
		/// 任意指定のダイアログを生成します.
		/// </summary>
		/// <param name="out_dialog"><see cref="T"/>型のUiDialog.</param>
		/// <param name="in_open_param">生成パラメータ.</param>
		/// <typeparam name="T">UiDialog派生クラス.</typeparam>
		/// <returns>生成したダイアログのハンドル.</returns>
		static private UiDialogHandle open<T>( out T out_dialog, BuildParam in_open_param, bool is_already_localized = false ) where T : Framework.UiDialog
		{
			// Unlike Open(BuildParam), this passes the builder's asPopupWindow and uiRuntimeOption
			// through to CreateDialog.
			UiDialogHandle handle = UiManager.CreateDialog( getPrefab( in_open_param.dialogType ), in_open_param.panel, in_open_param.asPopupWindow,
			                                               in_open_param.tag, in_open_param.uiRuntimeOption );
			// The instance must carry a component of type T, because every caller uses out_dialog
			// right after this returns.
			out_dialog = handle.Instance.GetComponent<T>();

			// テキスト設定.
			string message = in_open_param.message;
			// When true, both title and message are used unchanged. Otherwise each goes through
			// localize_string: a key is looked up, while "[D]Server down" becomes "Server down".
			if( is_already_localized )
			{
				// 引数のログ文字がローカライズ済みならそのまま使う.
				out_dialog.title = in_open_param.title;
			}
			else
			{
				// まだローカライズしていない文字列ならローカライズする.
				out_dialog.title = localize_string( in_open_param.title );
				message = localize_string( message );
			}

			if( in_open_param.purifyMessage )
			{
				// Runs on the final text from either branch, using the font of the component that
				// will display it.
				message = FontUtil.ReplaceUndrawable( out_dialog.message_ttf, message );
			}
			out_dialog.message = message;

			// Stored as given; a null delegate is assigned as null.
			out_dialog.onClose = in_open_param.closeDelegate;

			return handle;
		}

		/// <summary>
		/// プリフィックスのついたローカライズ文字列を正しく処理します.
		/// </summary>
		/// <param name="in_string">string.</param>
		/// <returns>『[D]サーバから送られてくるメッセージ表示する』というローカライズ処理.</returns>
		static private string localize_string( string in_string )
		{
			// Null and empty both give string.Empty without a lookup, so optional text such as an
			// unset title needs no guard.
			if( string.IsNullOrEmpty( in_string ) )
			{
				return( string.Empty );
			}
			// Text carrying "[D]" is a server message: every "[D]" occurrence is removed and the
			// rest is shown as is. Example: "[D]ERR_X" is shown as "ERR_X".
			if( in_string.Contains( "[D]" ) )
			{
				return( in_string.Replace( "[D]", string.Empty ) );
			}
			// Any other text is treated as a localization key.
			return( LocalizationManager.Get( in_string ) );
		}
	}
}
