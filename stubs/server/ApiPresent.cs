// APIs of the present box: the list, receiving (each present once), redeeming a code.
using System;
using System.Collections.Generic;

namespace Telrorex.ServerStandIn
{
	public partial class Game
	{
		private void PresentApis()
		{
			Api("GamePresentList", true, c =>
			{
				List<object> list = new List<object>();
				LivePresents(c).ForEach(p => list.Add(PresentData(p)));
				c["present_list"] = list;
				c["pre_registration_redeem"] = rules.codes.Count > 0 ? 1 : 0;
			});
			Api("GamePresentRecv", true, c =>
			{
				Account a = c.account;
				List<Present> live = LivePresents(c);
				List<long> uids = c.p.Longs("uid_list");
				if (uids.Count == 0 && c.p.Int("all", 0) == 1)
				{
					uids = live.ConvertAll(p => p.uid);
				}
				if (uids.Count == 0)
				{
					throw new ApiError(ResCode.BAD_PARAM, "No present is named.");
				}
				List<object> characters = new List<object>(), roomItems = new List<object>(), hearts = new List<object>();
				bool newRoomItem = false;
				foreach (long uid in uids)
				{
					Present present = live.Find(p => p.uid == uid);
					if (present == null)
					{
						throw new ApiError(ResCode.ALREADY_DONE, "That present is received already.");
					}
					live.Remove(present);
					if (present.asker_user_id != 0)
					{
						// A request mail gives the asker a heart, unless the player declines it.
						if (c.p.Int("onedari_ng", 0) == 0)
						{
							AddPresent(m_store.FindByUserId(present.asker_user_id), PRIZE_STAMINA, 0, 1, "A heart from " + a.name, c.now);
							hearts.Add(present.asker_user_id);
						}
						continue;
					}
					Dictionary<string, object> got = Give(a, present.prize_type, present.prize_id, present.prize_num);
					if (present.prize_type == PRIZE_CHARACTER)
					{
						characters.Add(got);
					}
					else if (present.prize_type == PRIZE_ROOM_ITEM)
					{
						roomItems.Add(got);
						newRoomItem |= (int)got["new_flg"] == 1;
					}
				}
				List<object> rest = new List<object>();
				live.ForEach(p => rest.Add(PresentData(p)));
				c["user_data"] = UserData(a);
				c["present_num"] = live.Count;
				c["stamina"] = Stamina(c);
				c["character_get"] = D("is_character_get", characters.Count > 0 ? 1 : 0, "result", characters,
					"enable_character_id_list", EnableCharacterIds(), "characters", Characters(a));
				c["is_character_convert_ticket"] = 0;
				c["room_item_get"] = D("is_room_item_get", roomItems.Count > 0 ? 1 : 0, "result", roomItems);
				c["present_list"] = rest;
				c["skill_up_ticket_num"] = a.skill_up_ticket;
				c["send_heart_user_id_list"] = hearts;
				c["is_new_room_item"] = newRoomItem ? 1 : 0;
			});
			// The outcome is the reply's code (HomeMailBox): 0 given, 107001 no such code, 107030 used.
			Api("GamePreRegistration", true, c =>
			{
				string text = c.p.Str("code").Trim();
				Code code = rules.codes.Find(x => string.Equals(x.code, text, StringComparison.OrdinalIgnoreCase));
				if (code == null)
				{
					c["code"] = ResCode.CODE_UNKNOWN;
					c["info_msg"] = "";
				}
				else if (c.account.used_codes.Contains(code.code))
				{
					c["code"] = ResCode.CODE_USED;
					c["info_msg"] = "";
				}
				else
				{
					c.account.used_codes.Add(code.code);
					code.presents.ForEach(p => AddPresent(c.account, p.prize_type, p.prize_id, p.prize_num, p.title, c.now));
					c["code"] = ResCode.OK;
					c["info_msg"] = code.info;
				}
			});
		}
	}
}
