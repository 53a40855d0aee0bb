/*
 * Fills shop, in-app purchase, age-check and point-shop response objects from a decoded reply
 * dictionary, with one coroutine per response type. Each coroutine first calls
 * ServerResponseParseHelper.ParseClass_ServerWebResponse for the fields shared by every reply. It
 * then reads its own keys one at a time and yields null after each, so the caller spreads the work
 * over several MoveNext calls. Nested objects and lists go through the ParseStruct and
 * ParseStructArray parsers of this partial class, and all calls in one coroutine append to one
 * local StringBuilder. Nothing is read until enumeration starts, and the target stays partly
 * filled until it ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ショップ・課金
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		/// <summary>
		/// Four MoveNext calls run this coroutine to its end. The first three stop at the yields
		/// after the common fields, the product list and the banner list, and the fourth returns
		/// false. If shop_product_list or banner_list is missing, that field keeps its previous
		/// value and a convert error line naming the key is added to strBld.
		/// </summary>
		public static IEnumerator ParseClass_GameShopListResponse(Dictionary<string, object> dictionary, GameShopListResponse target)
		{
			// A new builder is made for each call, so log lines from one response never mix with
			// another's. It is handed by ref to every helper below, and nested parsers append to
			// this same instance.
			StringBuilder strBld = new StringBuilder();
			// This runs before the first yield, so the first MoveNext fills the common reply
			// fields before any shop list is touched.
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_ShopProductData(dictionary, "shop_product_list", ref target.shop_product_list, ref strBld);
			yield return null;
			ParseStructArray_BannerData(dictionary, "banner_list", ref target.banner_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Same shape as the shop list parser, with an optional product_list between the shop
		/// products and the banners.
		/// </summary>
		public static IEnumerator ParseClass_GameShopHeartListResponse(Dictionary<string, object> dictionary, GameShopHeartListResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_ShopProductData(dictionary, "shop_product_list", ref target.shop_product_list, ref strBld);
			yield return null;
			// The key check stops ParseStructArray_CpShopProductData from logging convert error
			// product_list when the reply has no such list, and it leaves target.product_list
			// untouched. The yield is inside the branch. A reply with the key needs five MoveNext
			// calls to finish, and one without it needs four.
			if (dictionary.ContainsKey("product_list"))
			{
				ParseStructArray_CpShopProductData(dictionary, "product_list", ref target.product_list, ref strBld);
				yield return null;
			}
			ParseStructArray_BannerData(dictionary, "banner_list", ref target.banner_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Unlike the purchase-complete parsers below, stamina is read here without a key check. A
		/// reply without it adds convert error stamina to strBld, and target.stamina keeps its old
		/// value.
		/// </summary>
		public static IEnumerator ParseClass_GameShopBuyResponse(Dictionary<string, object> dictionary, GameShopBuyResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Reads the same product_list key as the optional branch of the heart shop parser, but
		/// here the key is expected, so a reply without it logs convert error product_list.
		/// </summary>
		public static IEnumerator ParseClass_IapCpProductListResponse(Dictionary<string, object> dictionary, IapCpProductListResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_CpShopProductData(dictionary, "product_list", ref target.product_list, ref strBld);
			yield return null;
			ParseStructArray_BannerData(dictionary, "banner_list", ref target.banner_list, ref strBld);
			yield return null;
		}

		/// <summary>
		/// need_parental_confirm, item_id and uniq_id are top-level keys of the reply and are read
		/// with the scalar helpers, not as a nested object.
		/// </summary>
		public static IEnumerator ParseClass_IapStartIapPurchaseGoogleResponse(Dictionary<string, object> dictionary, IapStartIapPurchaseGoogleResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "item_id", ref target.item_id, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "uniq_id", ref target.uniq_id, ref strBld);
			yield return null;
		}

		/// <summary>
		/// Takes the same item_id and uniq_id pair as the Google start-purchase parser, but without
		/// need_parental_confirm.
		/// </summary>
		public static IEnumerator ParseClass_PaymentConfirmPurchaseUnderAgeResponse(Dictionary<string, object> dictionary, PaymentConfirmPurchaseUnderAgeResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "item_id", ref target.item_id, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "uniq_id", ref target.uniq_id, ref strBld);
			yield return null;
		}

		/// <summary>
		/// The four cp values are top-level ints of the reply. The nested stamina object is written
		/// to target.stamina_data, not to a field named stamina.
		/// </summary>
		public static IEnumerator ParseClass_IapCompleteIapPurchaseGoogleResponse(Dictionary<string, object> dictionary, IapCompleteIapPurchaseGoogleResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp", ref target.cp, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp_free", ref target.cp_free, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp_destination", ref target.cp_destination, ref strBld);
			yield return null;
			// Stamina is optional in this reply. Without the key, nothing is logged,
			// target.stamina_data is not replaced, and the coroutine ends after the cp_destination
			// yield.
			if (dictionary.ContainsKey("stamina"))
			{
				ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina_data, ref strBld);
				yield return null;
			}
		}

		/// <summary>
		/// Same steps as the Google complete parser except that cp_destination is not read, so a
		/// full reply finishes in six MoveNext calls.
		/// </summary>
		public static IEnumerator ParseClass_IapCompleteIapPurchaseAppleResponse(Dictionary<string, object> dictionary, IapCompleteIapPurchaseAppleResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp", ref target.cp, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "cp_free", ref target.cp_free, ref strBld);
			yield return null;
			if (dictionary.ContainsKey("stamina"))
			{
				ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina_data, ref strBld);
				yield return null;
			}
		}

		/// <summary>
		/// registered is read as an int and message as a string, both from the top level of the
		/// reply.
		/// </summary>
		public static IEnumerator ParseClass_IapUserAgeCheckRegistResponse(Dictionary<string, object> dictionary, IapUserAgeCheckRegistResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "registered", ref target.registered, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "message", ref target.message, ref strBld);
			yield return null;
		}

		public static IEnumerator ParseClass_IapUserAgeChangeExecResponse(Dictionary<string, object> dictionary, IapUserAgeChangeExecResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "registered", ref target.registered, ref strBld);
			yield return null;
		}

		/// <summary>
		/// banner_data here is one object read with ParseStruct_BannerData, while the shop list
		/// parsers read banner_list as an array. Passing an array under banner_data would make the
		/// cast inside that parser throw.
		/// </summary>
		public static IEnumerator ParseClass_GamePointShopItemListResponse(Dictionary<string, object> dictionary, GamePointShopItemListResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_PointShopItemData(dictionary, "shop_item_list", ref target.shop_item_list, ref strBld);
			yield return null;
			ParseStruct_BannerData(dictionary, "banner_data", ref target.banner_data, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "current_point", ref target.current_point, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "point_shop_help_url", ref target.point_shop_help_url, ref strBld);
			yield return null;
		}

		/// <summary>
		/// current_point is read before shop_item_list here, the reverse of the list parser. The
		/// order only decides which field is filled before which yield, because each key is looked
		/// up on its own.
		/// </summary>
		public static IEnumerator ParseClass_GamePointShopItemBuyResponse(Dictionary<string, object> dictionary, GamePointShopItemBuyResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "current_point", ref target.current_point, ref strBld);
			yield return null;
			ParseStructArray_PointShopItemData(dictionary, "shop_item_list", ref target.shop_item_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref strBld);
			yield return null;
		}
	}
}
