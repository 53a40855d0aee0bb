// APIs of the shops: products for diamonds, real-money diamonds with the age check and the
// receipt check, the point shop.
using System;
using System.Collections.Generic;
using System.Text;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		private const int SHOP_CATEGORY_STAMINA = 2;
		private const int CP_DESTINATION_USER_RESOURCE = 1;

		private void ShopApis()
		{
			Api("GameShopList", true, c =>
			{
				c["shop_product_list"] = ShopProducts(c.p.Int("shop_category"));
				c["banner_list"] = L();
			});
			Api("GameShopHeartList", true, c =>
			{
				c["shop_product_list"] = ShopProducts(SHOP_CATEGORY_STAMINA);
				c["product_list"] = CpProducts(c);
				c["banner_list"] = L();
			});
			Api("GameShopBuy", true, c =>
			{
				Account a = c.account;
				int id = c.p.Int("product_id");
				ShopProduct product = rules.shop.Find(p => p.product_id == id);
				if (product == null)
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such product.");
				}
				SpendCp(a, product.price_cp);
				Give(a, product.prize_type, product.prize_id, product.prize_num);
				c["user_data"] = UserData(a);
				c["stamina"] = Stamina(c);
			});

			Api("IapCpProductList", true, c =>
			{
				c["product_list"] = CpProducts(c);
				c["banner_list"] = L();
			});
			Api("IapUserAgeCheckRegist", true, c =>
			{
				c["registered"] = c.account.birth_year > 0 ? 1 : 0;
				c["message"] = rules.age_message;
			});
			// The birth month is registered once.
			Api("IapUserAgeChangeExec", true, c =>
			{
				Account a = c.account;
				int year = c.p.Int("year");
				int month = c.p.Int("month");
				DateTime today = DateTimeOffset.FromUnixTimeMilliseconds(c.now).LocalDateTime;
				if (year < 1900 || month < 1 || month > 12 || year * 12 + month > today.Year * 12 + today.Month)
				{
					throw new ApiError(ResCode.BAD_PARAM, "That is no birth month.");
				}
				if (a.birth_year > 0)
				{
					throw new ApiError(ResCode.ALREADY_DONE, "The age is registered already.");
				}
				a.birth_year = year;
				a.birth_month = month;
				c["registered"] = 1;
			});
			Api("IapStartIapPurchaseGoogle", true, c =>
			{
				Account a = c.account;
				CpProduct product = rules.cp_products.Find(p => p.product_id == c.p.Str("product_id"));
				if (product == null)
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such product.");
				}
				if (a.birth_year == 0)
				{
					throw new ApiError(ResCode.AGE_NOT_REGISTERED, "Register your age before buying.");
				}
				Purchase purchase = new Purchase { uniq_id = Guid.NewGuid().ToString("N"), product_id = product.product_id };
				purchase.need_parental_confirm = Age(a, c.now) < rules.adult_age;
				a.purchases.Add(purchase);
				c["need_parental_confirm"] = purchase.need_parental_confirm ? 1 : 0;
				c["item_id"] = purchase.product_id;
				c["uniq_id"] = purchase.uniq_id;
			});
			Api("PaymentConfirmPurchaseUnderAge", true, c =>
			{
				string uniq = c.p.Str("uniq_id");
				Purchase purchase = c.account.purchases.Find(p => p.uniq_id == uniq && p.order_id == null);
				if (purchase == null)
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such purchase.");
				}
				purchase.parental_confirmed = true;
				c["item_id"] = purchase.product_id;
				c["uniq_id"] = purchase.uniq_id;
			});
			Api("IapCompleteIapPurchaseGoogle", true, c =>
			{
				Account a = c.account;
				VerifiedPurchase(a, c.p.Str("transaction_id"), c.p.Str("receipt"));
				c["cp"] = a.cp;
				c["cp_buy"] = a.cp_buy;
				c["cp_free"] = a.cp_free;
				c["cp_destination"] = CP_DESTINATION_USER_RESOURCE;
				c["stamina"] = Stamina(c);
			});

			Api("GamePointShopItemList", true, c =>
			{
				c["shop_item_list"] = PointItems(c.account);
				c["banner_data"] = Banner();
				c["current_point"] = c.account.point;
				c["point_shop_help_url"] = Url(c, rules.login_urls.GetValueOrDefault("help", ""));
			});
			Api("GamePointShopItemBuy", true, c =>
			{
				Account a = c.account;
				int id = c.p.Int("shop_item_id");
				PointItem item = rules.point_items.Find(p => p.shop_item_id == id);
				if (item == null)
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such item.");
				}
				if (a.point < item.price)
				{
					throw new ApiError(ResCode.NOT_ENOUGH_POINT, "Not enough points.");
				}
				a.point -= item.price;
				a.bought_point_items.Add(id);
				AddPresent(a, item.prize_type, item.prize_id, item.prize_num, item.item_name, c.now);
				c["current_point"] = a.point;
				c["shop_item_list"] = PointItems(a);
				c["present_num"] = LivePresents(c).Count;
			});
		}

		private List<object> ShopProducts(int category)
		{
			List<object> list = new List<object>();
			foreach (ShopProduct p in rules.shop.FindAll(x => x.shop_category == category))
			{
				list.Add(D("product_id", p.product_id, "price_cp", p.price_cp, "prize_type", p.prize_type, "prize_id", p.prize_id, "prize_num", p.prize_num,
					"prize_base_num", p.prize_base_num, "prize_bonus_num", p.prize_bonus_num, "sale_flg", 0,
					"bonus_percent", p.prize_base_num > 0 ? p.prize_bonus_num * 100 / p.prize_base_num : 0, "sales_msg", ""));
			}
			return list;
		}

		private List<object> CpProducts(Call c)
		{
			int platform = c.p.Int("platform_id", 0);
			int store = c.p.Int("store_id", 0);
			List<object> list = new List<object>();
			foreach (CpProduct p in rules.cp_products)
			{
				list.Add(D("product_id", p.product_id, "platform_id", platform, "store", store, "price", p.price, "add_cp_total", p.add_cp_buy + p.add_cp_free,
					"add_cp_buy", p.add_cp_buy, "add_cp_free", p.add_cp_free, "group_id", 0, "sale_flg", 0,
					"bonus_percent", p.add_cp_buy > 0 ? p.add_cp_free * 100 / p.add_cp_buy : 0, "sales_msg", "", "product_image", ""));
			}
			return list;
		}

		private List<object> PointItems(Account a)
		{
			List<object> list = new List<object>();
			foreach (PointItem p in rules.point_items)
			{
				list.Add(D("shop_item_id", p.shop_item_id, "item_name", p.item_name, "price", p.price, "new_item_flg", a.bought_point_items.Contains(p.shop_item_id) ? 0 : 1,
					"prize_data", PrizeData(p.prize_type, p.prize_id, p.prize_num)));
			}
			return list;
		}

		private static int Age(Account a, long now)
		{
			DateTime today = DateTimeOffset.FromUnixTimeMilliseconds(now).LocalDateTime;
			return today.Year - a.birth_year - (today.Month < a.birth_month ? 1 : 0);
		}

		/// <summary>
		/// Credits a real-money purchase once its receipt proves it: the receipt (InAppPurchase's
		/// {data, signature, product_id}, data the store's purchase record in base64) must name the
		/// product the purchase was begun for, carry the purchase's id as its developer payload, be a
		/// completed purchase with an order id not credited before, and the purchase must have had
		/// parental consent when it needed it. A purchase credited already is answered again with no
		/// second credit.
		/// </summary>
		private Purchase VerifiedPurchase(Account a, string transactionId, string receiptJson)
		{
			Purchase purchase = a.purchases.Find(p => p.uniq_id == transactionId);
			if (purchase == null)
			{
				foreach (Account other in m_store.accounts)
				{
					if (other.purchases.Exists(p => p.uniq_id == transactionId))
					{
						throw new ApiError(ResCode.RECEIPT_OF_OTHER_ACCOUNT, "This purchase was made by another account.");
					}
				}
				throw new ApiError(ResCode.INVALID_RECEIPT, "No purchase stands behind this receipt.");
			}

			string orderId = null;
			try
			{
				Dictionary<string, object> receipt = (Dictionary<string, object>)Json.Parse(receiptJson);
				Dictionary<string, object> data = (Dictionary<string, object>)Json.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)receipt["data"])));
				if ((string)receipt["product_id"] == purchase.product_id && (string)data["productId"] == purchase.product_id
					&& (string)data["developerPayload"] == purchase.uniq_id && Convert.ToInt64(data["purchaseState"]) == 0)
				{
					orderId = data["orderId"] as string;
				}
			}
			catch (Exception)
			{
			}
			if (string.IsNullOrEmpty(orderId))
			{
				throw new ApiError(ResCode.INVALID_RECEIPT, "The receipt does not prove this purchase.");
			}
			if (purchase.order_id != null)
			{
				if (purchase.order_id != orderId)
				{
					throw new ApiError(ResCode.INVALID_RECEIPT, "The receipt does not prove this purchase.");
				}
				return purchase;
			}
			foreach (Account other in m_store.accounts)
			{
				if (other.purchases.Exists(p => p.order_id == orderId))
				{
					throw new ApiError(ResCode.INVALID_RECEIPT, "This receipt was used already.");
				}
			}
			if (purchase.need_parental_confirm && !purchase.parental_confirmed)
			{
				throw new ApiError(ResCode.INVALID_RECEIPT, "This purchase had no parental consent.");
			}
			CpProduct product = rules.cp_products.Find(p => p.product_id == purchase.product_id);
			a.cp_buy += product.add_cp_buy;
			a.cp_free += product.add_cp_free;
			purchase.order_id = orderId;
			return purchase;
		}
	}
}
