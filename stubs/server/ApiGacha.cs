// APIs of the gachas: the list, a draw, giving the day's draws back.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		private const int GACHA_TYPE_NORMAL = 1;

		private void GachaApis()
		{
			Api("GameGachaBanner", true, c =>
			{
				c["gacha_list"] = GachaList(c.account);
				c["gacha_badge_event"] = 0;
				c["gacha_badge_normal"] = 0;
				c["banner_list"] = L();
			});
			Api("GameGachaExec", true, c =>
			{
				Account a = c.account;
				GachaPrice price;
				Gacha g = m_data.GachaByPrice(c.p.Int("gacha_id"), out price);
				if (g == null || price.count != c.p.Int("exec_count"))
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such gacha.");
				}
				if (g.daily_limit > 0 && a.daily_draws.GetValueOrDefault(g.gacha_group_id) + price.count > g.daily_limit)
				{
					throw new ApiError(ResCode.NOT_ALLOWED, "No more draws of this gacha today.");
				}
				// The one draw of the purchase tutorial (a normal gacha) is free, and brings the cast chosen
				// there when it has not joined.
				bool lesson = c.p.Int("is_tutorial") == 1 && g.gacha_type == GACHA_TYPE_NORMAL && a.tutorial_step < 2 && a.tutorial_character_id > 0 && !a.lesson_draw_done;
				a.lesson_draw_done |= lesson;
				if (!lesson)
				{
					SpendCp(a, price.price_cp);
					SpendCoin(a, price.price_coin);
				}
				List<object> result = new List<object>();
				bool newRoomItem = false;
				for (int i = 0; i < price.count; i++)
				{
					GachaItem item = lesson && i == 0 && a.Character(a.tutorial_character_id) == null
						? new GachaItem { prize_type = PRIZE_CHARACTER, prize_id = a.tutorial_character_id, prize_num = 1 }
						: Draw(g);
					Dictionary<string, object> got = Give(a, item.prize_type, item.prize_id, Math.Max(item.prize_num, 1));
					newRoomItem |= item.prize_type == PRIZE_ROOM_ITEM && (int)got["new_flg"] == 1;
					result.Add(got);
				}
				a.draws[g.gacha_group_id] = a.draws.GetValueOrDefault(g.gacha_group_id) + price.count;
				a.daily_draws[g.gacha_group_id] = a.daily_draws.GetValueOrDefault(g.gacha_group_id) + price.count;

				c["result"] = result;
				GachaState(c, a, g);
				c["present_num"] = LivePresents(c).Count;
				c["is_new_room_item"] = newRoomItem ? 1 : 0;
				c["is_room_item_over"] = 0;
				c["stamina"] = Stamina(c);
			});
			Api("GameGoldGachaReset", true, c =>
			{
				Account a = c.account;
				int id = c.p.Int("gacha_id");
				GachaPrice price;
				Gacha g = m_data.GachaByPrice(id, out price) ?? rules.gachas.Find(x => x.gacha_group_id == id);
				if (g == null || g.reset_cp <= 0)
				{
					throw new ApiError(ResCode.NOT_FOUND, "There is no such gacha.");
				}
				if (a.daily_draws.GetValueOrDefault(g.gacha_group_id) == 0)
				{
					throw new ApiError(ResCode.ALREADY_DONE, "Today's draws are all left.");
				}
				SpendCp(a, g.reset_cp);
				a.daily_draws[g.gacha_group_id] = 0;
				c["result"] = L();
				GachaState(c, a, g);
				c["stamina"] = Stamina(c);
			});
		}

		/// <summary>What a draw and a reset both answer: the player's casts and balances, the gacha and the gacha list.</summary>
		private void GachaState(Call c, Account a, Gacha g)
		{
			c["characters"] = Characters(a);
			c["enable_character_id_list"] = EnableCharacterIds();
			c["gacha_data"] = GachaData(a, g);
			c["user_data"] = UserData(a);
			c["gacha_list"] = GachaList(a);
			c["banner_list"] = L();
		}

		private static GachaItem Draw(Gacha g)
		{
			int total = 0;
			g.lineup.ForEach(i => total += i.weight);
			int r = RandomNumberGenerator.GetInt32(total);
			foreach (GachaItem item in g.lineup)
			{
				r -= item.weight;
				if (r < 0)
				{
					return item;
				}
			}
			return g.lineup[g.lineup.Count - 1];
		}
	}
}
