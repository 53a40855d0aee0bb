// APIs of the players around: friends and hearts, invitations, events (none on this server), the room.
using System;
using System.Collections.Generic;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		/// <summary>How long a player waits before sending another heart to the same player (GameDef.FRIEND_PRESENT_REC_TIME).</summary>
		private const long FRIEND_PRESENT_MSEC = 3600000;

		private void OtherApis()
		{
			// The player's friends are the other players of this server (as in the friend ranking), each with the
			// time since they were last seen and the wait before hearts may be asked of them again.
			Api("GameFriendList", true, c =>
			{
				Account a = c.account;
				List<object> list = new List<object>();
				foreach (Account other in WeeklyOrder())
				{
					if (other != a)
					{
						long asked = a.hearts_sent.GetValueOrDefault(other.user_id);
						list.Add(D("user_id", other.user_id, "name", other.name, "use_character_id", other.use_character_id,
							"last_access", (int)Math.Min(int.MaxValue, c.now - other.last_access_ms), "time_till_present", 0,
							"time_till_onedari", (int)Math.Max(0, FRIEND_PRESENT_MSEC - (c.now - asked)), "new_flg", 0,
							"invite_id", other.user_id.ToString(), "score", other.weekly_high_score));
					}
				}
				c["friend_list"] = list;
			});
			Api("GameUpdateFacebookFriend", true, c => c.p.Str("access_token"));
			Api("GameUpdateGoogleFriend", true, c => c.p.Str("access_token"));
			// Hearts to other players of this server (those of the rankings), or with present_type 1 a request for one: a
			// request mail, which sends the player a heart when the other receives it.
			Api("GameFriendPresents", true, c =>
			{
				Account a = c.account;
				bool ask = c.p.Int("present_type") == 1;
				foreach (long userId in c.p.Longs("user_id_list"))
				{
					Account to = m_store.FindByUserId(userId);
					if (to == null || to == a)
					{
						throw new ApiError(ResCode.NOT_FOUND, "There is no such player.");
					}
					long last = a.hearts_sent.GetValueOrDefault(to.user_id);
					if (c.now - last < FRIEND_PRESENT_MSEC)
					{
						throw new ApiError(ResCode.NOT_ALLOWED, "A heart was sent to " + to.name + " within the hour.");
					}
					a.hearts_sent[to.user_id] = c.now;
					AddPresent(to, PRIZE_STAMINA, 0, 1, ask ? a.name + " asks for a heart" : "A heart from " + a.name, c.now).asker_user_id = ask ? a.user_id : 0;
				}
			});
			// The inviter is named by the account id that the invite link carries.
			Api("GameInvite", true, c =>
			{
				Account a = c.account;
				Account inviter = m_store.Find(c.p.Str("inviter"));
				if (inviter == null || inviter == a)
				{
					throw new ApiError(ResCode.INVITE_UNKNOWN, "There is no such invitation.");
				}
				if (a.invited)
				{
					throw new ApiError(ResCode.INVITE_USED, "An invitation was taken already.");
				}
				a.invited = true;
				foreach (Prize p in rules.invite_prizes)
				{
					AddPresent(a, p.prize_type, p.prize_id, p.prize_num, p.title, c.now);
					AddPresent(inviter, p.prize_type, p.prize_id, p.prize_num, p.title, c.now);
				}
				c["prizepack_id"] = 1;
				c["info_msg"] = "";
			});

			Api("GameCollectionEventInfo", true, c =>
			{
				NoEventOrPlaza(c);
				c["collection_event_info"] = rules.collection_event != null && c.p.Int("event_id") == rules.collection_event.event_id
					? D("is_enable", 1, "status", CollectionStatus(c.account, false), "event_base", EventBase(c))
					: D("is_enable", 0, "status", NoCollectionStatus(), "event_base", NoEvent());
			});
			// The collection event's ranking: the top 100, or the places around the player's (ranking_type 1).
			Api("GameEventRankingInfo", true, c =>
			{
				NoEventOrPlaza(c);
				List<Account> order = EventOrder();
				int mine = order.FindIndex(x => x.user_id == c.account.user_id);
				int from = c.p.Int("ranking_type") == 1 ? Math.Max(0, mine - 5) : 0;
				int to = c.p.Int("ranking_type") == 1 ? (mine < 0 ? 0 : Math.Min(order.Count, mine + 6)) : Math.Min(order.Count, 100);
				List<object> list = new List<object>();
				for (int i = from; i < to; i++)
				{
					list.Add(EventRanking(order[i], i + 1));
				}
				c["event_ranking_list"] = list;
				c["my_ranking"] = EventRanking(c.account, mine + 1);
			});

			Api("GameRoomEditStart", true, c =>
			{
				Account a = c.account;
				List<object> items = new List<object>();
				foreach (KeyValuePair<int, int> owned in a.room_items)
				{
					RoomItemBase ri = m_data.roomItems.Find(r => r.id == owned.Key);
					Func<int, int> param = type => { RoomItemParam p = ri.param_list.Find(x => x.type == type); return p != null ? p.param : 0; };
					List<object> paramList = new List<object>();
					ri.param_list.ForEach(p => paramList.Add(D("type", p.type, "param", p.param)));
					items.Add(D("id", ri.id, "x", ri.x, "y", ri.y, "type", ri.type, "num", owned.Value, "use_num", 0,
						"name", Localized(ri.names, a), "desc", Localized(ri.descs, a), "param_exp", param(0), "param_pscore", param(1),
						"param_time", param(2), "param_score", param(3), "param_list", paramList));
				}
				c["room_max_x"] = 8;
				c["room_max_y"] = 8;
				c["award_max_x"] = 4;
				c["floor_max_y"] = 4;
				c["wall_max_y"] = 4;
				c["active_save_slot"] = 0;
				c["room_item_list"] = items;
				c["room_item_bonus_list"] = L();
				c["rality_price_list"] = L();
				c["is_post_reward_enable"] = 0;
				c["help_url"] = Url(c, rules.login_urls.GetValueOrDefault("help", ""));
				c["tutorial_flg"] = HasFlag(a, TUTORIAL_ROOM_EDIT) ? 0 : 1;
			});
			// Owned room items (none is placed on this server) become points.
			Api("GameSellRoomItem", true, c =>
			{
				Account a = c.account;
				int id = c.p.Int("item_id");
				int num = c.p.Int("num");
				RoomItemBase ri = m_data.roomItems.Find(r => r.id == id);
				if (ri == null || num <= 0 || a.room_items.GetValueOrDefault(id) < num)
				{
					throw new ApiError(ResCode.NOT_FOUND, "You do not have those room items.");
				}
				a.room_items[id] -= num;
				if (a.room_items[id] == 0)
				{
					a.room_items.Remove(id);
				}
				a.point += ri.price * num;
			});
			Api("GameUserRoomPostSNS", true, c =>
			{
				c["is_reword_get"] = 0;
				c["present_num"] = LivePresents(c).Count;
			});
		}
	}
}
