/*
 * The dialog's properties are all write-only and push values straight into its widgets. Picture
 * shows one sprite per gacha type, Money and Cp format an amount into the same label, and the item
 * and price setters take sprite names from HomeStatics.
 */
namespace Telrorex
{
	using UnityEngine;
	using DayOfWeek	= System.DayOfWeek;
	using DateTime	= System.DateTime;
	using Telrorex.Network;
	using Framework;

	/// <summary>
	/// ガチャダイアログ
	/// </summary>
	public class HomeGachaDialog : Framework.UiDialog
	{
		public GameDef.eGACHA_TYPE Picture
		{
			set {
				foreach (var item in _pic_sprites) {
					if (item) {
						item.enabled = false;
					}
				}
				// Every sprite is disabled first and then the one at the enum's integer value is
				// enabled, so the array order must follow eGACHA_TYPE.
				_pic_sprites [(int)value].enabled = true;
			}
		}
		public int Money
		{
			set {
				// "#,0" adds thousands separators, for example 12345 becomes "12,345".
				var text = value.ToString( "#,0" );
				_label_money.text = text;
			}
		}
		public int Cp
		{
			set {
				var text = value.ToString( "#,0" );
				// Cp writes to the same label as Money and also switches the item sprite to the CP
				// icon.
				_label_money.text = text;
				_sprite_item.spriteName = HomeStatics.PrizeNameToSpriteName( GameDef.ePRIZE_TYPE.CP, 0 );
			}
		}
		public int ItemId
		{
			set {
				_sprite_item.spriteName = HomeStatics.PrizeNameToSpriteName( GameDef.ePRIZE_TYPE.ITEM, value );
			}
		}
		public GameDef.ePRICE_TYPE PriceType
		{
			set{
				_money_icon.spriteName = HomeStatics.PriceTypeToSpriteName(value);
			}
		}
		[SerializeField]
		[ArrayEnumLabel( typeof( GameDef.eGACHA_TYPE ) )]
		private UISprite[] _pic_sprites;
		[SerializeField]
		private UILabel _label_money;
		[SerializeField]
		private UISprite _sprite_item;
		[SerializeField]
		private UISprite _money_icon;
	}
}
