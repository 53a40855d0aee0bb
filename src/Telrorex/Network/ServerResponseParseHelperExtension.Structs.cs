/*
 * Turns nested objects and lists from a decoded reply dictionary into reply data types, one field
 * per key. Each type has a private _Core method that fills an instance that already exists. Its
 * single-form wrapper checks the key, makes a new instance and passes the nested dictionary to
 * _Core. Its array form casts the value to a list and runs _Core on a new instance for each
 * element. _Core methods call other wrappers for nested values, so one StringBuilder passed by ref
 * gathers every convert error line from the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Telrorex.Network
{
	/// <summary>
	/// Struct parsers that the response parsers of the other pieces call and no other piece defines:
	/// one object, or one list of objects, read from the reply into the data classes of this
	/// namespace, every field under its own name, in the form and with the logging of
	/// ServerResponseParseHelperExtension.cs. The nested classes those classes hold get parsers here
	/// too, and the four-argument ParseStructArrayArray_Award that the extension form there forwards to.
	/// </summary>
	public static partial class ServerResponseParseHelperExtension
	{
		//
		// BannerData
		//
		static void ParseStruct_BannerData_Core( Dictionary< string, System.Object > dictionary, ref BannerData target, ref StringBuilder stringBuilder )
		{
			// Fills an existing target with path and param as strings and type and action as ints,
			// read from the banner's own dictionary. It never allocates, so the wrapper that calls
			// it must have created target first. Both the single and the array wrapper below end
			// here.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "path", ref target.path, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "type", ref target.type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "action", ref target.action, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "param", ref target.param, ref stringBuilder );
		}

		/// <summary>
		/// When stName is present, target is replaced by a new BannerData before any field is read,
		/// so values from an earlier parse never carry over. When it is absent, target keeps
		/// whatever it held, possibly null, and one line such as convert error banner_data is
		/// appended.
		/// </summary>
		public static void ParseStruct_BannerData( Dictionary< string, System.Object > dictionary, string stName, ref BannerData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new BannerData();

				// The explicit cast throws InvalidCastException if the value under this key is not
				// a Dictionary<string, object>, for example a list or a string. Nothing here
				// catches it, so it reaches the caller of the wrapper.
				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_BannerData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		/// <summary>
		/// Builds a new array sized to the reply list and fills it in list order. A list of three
		/// banner objects gives an array of length three, with index 0 taken from the first
		/// element. An empty list gives a zero-length array, not null, while a missing key keeps
		/// the old array and logs convert error with the key.
		/// </summary>
		public static void ParseStructArray_BannerData( Dictionary< string, System.Object > dictionary, string stName, ref BannerData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				// The value must be a List<object>. A single object under this key makes the cast
				// throw InvalidCastException. If the key is present but holds null, the cast
				// yields null and reading _list.Count throws NullReferenceException.
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new BannerData[ _list.Count ];

				// A foreach gives no index, so _i is counted alongside it. It runs from 0 to Count
				// - 1, which matches the array length set just above, so every slot is written
				// once.
				int _i = 0;

				foreach( System.Object _data in _list )
				{
					// Each slot gets a fresh instance first and is then passed by ref to _Core,
					// which fills that instance in place.
					target[ _i ] = new BannerData();

					// Every list element must itself be an object. A number or an inner list at
					// this position throws InvalidCastException, and the slots after it in the new
					// array keep their default value.
					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_BannerData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// BoostData
		//
		static void ParseStruct_BoostData_Core( Dictionary< string, System.Object > dictionary, ref BoostData target, ref StringBuilder stringBuilder )
		{
			// BoostData takes only two ints from the reply, enable and remain_time. _Core reads
			// just the keys it names, so any extra key in the object is ignored.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "enable", ref target.enable, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "remain_time", ref target.remain_time, ref stringBuilder );
		}

		/// <summary>
		/// BoostData has only this single-object form. A present key replaces target with a freshly
		/// filled instance, and a missing key logs convert error with the key and leaves target
		/// unchanged.
		/// </summary>
		public static void ParseStruct_BoostData( Dictionary< string, System.Object > dictionary, string stName, ref BoostData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new BoostData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_BoostData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharaLevelCap
		//
		static void ParseStruct_CharaLevelCap_Core( Dictionary< string, System.Object > dictionary, ref CharaLevelCap target, ref StringBuilder stringBuilder )
		{
			// Reads four ints: put_on, need_coin, now_max and next_max. CharacterData and
			// CharacterLevel both reach this under the key level_cap, so a change here alters
			// both.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "put_on", ref target.put_on, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "need_coin", ref target.need_coin, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "now_max", ref target.now_max, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "next_max", ref target.next_max, ref stringBuilder );
		}

		/// <summary>
		/// Each character entry that lacks level_cap adds its own convert error level_cap line,
		/// because the array parsers call _Core once per element. A list of ten such entries
		/// therefore adds ten lines.
		/// </summary>
		public static void ParseStruct_CharaLevelCap( Dictionary< string, System.Object > dictionary, string stName, ref CharaLevelCap target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CharaLevelCap();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CharaLevelCap_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharacterData
		//
		static void ParseStruct_CharacterData_Core( Dictionary< string, System.Object > dictionary, ref CharacterData target, ref StringBuilder stringBuilder )
		{
			// Reads the character's int fields in order, with two nested objects on the way: skill
			// through ParseStruct_SkillStatus after skill_exp, and level_cap through
			// ParseStruct_CharaLevelCap at the end. Each key is looked up on its own, so the order
			// only affects the order of log lines.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "lv", ref target.lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "max_level", ref target.max_level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "exp", ref target.exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "need_exp", ref target.need_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "skill_lv", ref target.skill_lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder );
			// If the skill object is missing, convert error skill is logged and target.skill keeps
			// the value it had on the new CharacterData created by the array parser.
			ParseStruct_SkillStatus( dictionary, "skill", ref target.skill, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "score", ref target.score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "review_stage", ref target.review_stage, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "new_flg", ref target.new_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "new_story_flg", ref target.new_story_flg, ref stringBuilder );
			ParseStruct_CharaLevelCap( dictionary, "level_cap", ref target.level_cap, ref stringBuilder );
		}

		/// <summary>
		/// CharacterData exists only as a list. ParseStruct_CharacterGet_Core reads it under the
		/// key characters.
		/// </summary>
		public static void ParseStructArray_CharacterData( Dictionary< string, System.Object > dictionary, string stName, ref CharacterData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CharacterData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CharacterData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					// Each element gets the full _Core pass, including both nested objects, so a
					// list of n characters creates n SkillStatus and n CharaLevelCap instances
					// when the reply carries them.
					ParseStruct_CharacterData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharacterGet
		//
		static void ParseStruct_CharacterGet_Core( Dictionary< string, System.Object > dictionary, ref CharacterGet target, ref StringBuilder stringBuilder )
		{
			// Mixes four kinds of read. is_character_get is one int, result is a GachaResultData
			// list, enable_character_id_list goes through ParseIntArray, and characters is a
			// CharacterData list. Both struct lists nest further objects of their own.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_character_get", ref target.is_character_get, ref stringBuilder );
			ParseStructArray_GachaResultData( dictionary, "result", ref target.result, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "enable_character_id_list", ref target.enable_character_id_list, ref stringBuilder );
			ParseStructArray_CharacterData( dictionary, "characters", ref target.characters, ref stringBuilder );
		}

		/// <summary>
		/// Top of a three-level tree. CharacterGet holds a CharacterData list, which holds
		/// SkillStatus and CharaLevelCap. It also holds a GachaResultData list, which holds
		/// SkillStatus, SkillExpBase and PrizeData. Every missing key at any level appends to the
		/// stringBuilder passed here.
		/// </summary>
		public static void ParseStruct_CharacterGet( Dictionary< string, System.Object > dictionary, string stName, ref CharacterGet target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CharacterGet();

				// The inner dictionary must be a Dictionary<string, object>; any other value type
				// throws InvalidCastException before _Core runs. Target has already been replaced
				// with a new CharacterGet at that point.
				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CharacterGet_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharacterLevel
		//
		static void ParseStruct_CharacterLevel_Core( Dictionary< string, System.Object > dictionary, ref CharacterLevel target, ref StringBuilder stringBuilder )
		{
			// Reads before_ and after_ values of level, exp, need_exp, score and total_exp, all as
			// ints. Nothing here compares them, so an after value below its before value is stored
			// as given.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "possess", ref target.possess, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "select", ref target.select, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "erase", ref target.erase, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_level", ref target.before_level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_exp", ref target.before_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_need_exp", ref target.before_need_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_score", ref target.before_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_total_exp", ref target.before_total_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_level", ref target.after_level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_exp", ref target.after_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_need_exp", ref target.after_need_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_score", ref target.after_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_total_exp", ref target.after_total_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "max_level", ref target.max_level, ref stringBuilder );
			// level_cap is the only nested object here, and it shares CharaLevelCap and its _Core
			// with CharacterData.
			ParseStruct_CharaLevelCap( dictionary, "level_cap", ref target.level_cap, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "cast_exp_up", ref target.cast_exp_up, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "piece_score_up", ref target.piece_score_up, ref stringBuilder );
		}

		/// <summary>
		/// CharacterLevel exists only as a list. A reply list of k entries gives an array of
		/// exactly k new CharacterLevel instances, in the reply's order.
		/// </summary>
		public static void ParseStructArray_CharacterLevel( Dictionary< string, System.Object > dictionary, string stName, ref CharacterLevel[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CharacterLevel[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CharacterLevel();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					// Each element is read in full, from character_id through piece_score_up,
					// before the loop moves on to the next one.
					ParseStruct_CharacterLevel_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharacterScoreData
		//
		static void ParseStruct_CharacterScoreData_Core( Dictionary< string, System.Object > dictionary, ref CharacterScoreData target, ref StringBuilder stringBuilder )
		{
			// Reads four ints per entry: character_id, score, max_score and sprite_id. Score is an
			// int here, while FriendData and ScoreData read their score keys as long, so the same
			// key name has a different range in different objects.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "score", ref target.score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "max_score", ref target.max_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sprite_id", ref target.sprite_id, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Each element must be an object, and the resulting array keeps
		/// the reply's order.
		/// </summary>
		public static void ParseStructArray_CharacterScoreData( Dictionary< string, System.Object > dictionary, string stName, ref CharacterScoreData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CharacterScoreData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CharacterScoreData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_CharacterScoreData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CoinData
		//
		static void ParseStruct_CoinData_Core( Dictionary< string, System.Object > dictionary, ref CoinData target, ref StringBuilder stringBuilder )
		{
			// Reads five ints, including friend_bonus_percent and item_bonus_rate. They are stored
			// as given and not combined with coin here, so no total is computed in this method.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "coin", ref target.coin, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "friend_bonus", ref target.friend_bonus, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "friend_bonus_percent", ref target.friend_bonus_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_coin_item_bonus", ref target.is_coin_item_bonus, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "item_bonus_rate", ref target.item_bonus_rate, ref stringBuilder );
		}

		/// <summary>
		/// When the key is present, the old CoinData in target is replaced by a new one even if
		/// every inner key turns out to be missing. Fields from an earlier reply are never merged
		/// with the new ones.
		/// </summary>
		public static void ParseStruct_CoinData( Dictionary< string, System.Object > dictionary, string stName, ref CoinData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CoinData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CoinData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CollectionEventDrop
		//
		static void ParseStruct_CollectionEventDrop_Core( Dictionary< string, System.Object > dictionary, ref CollectionEventDrop target, ref StringBuilder stringBuilder )
		{
			// Reads both a single drop_data and status and their list forms, drop_data_list and
			// status_list, plus event_base, through five different wrappers. Each nested key is
			// independent. A reply that carries only the lists gets a convert error line each for
			// drop_data, status and event_base.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_enable", ref target.is_enable, ref stringBuilder );
			ParseStruct_CollectionEventDropData( dictionary, "drop_data", ref target.drop_data, ref stringBuilder );
			ParseStruct_CollectionEventStatus( dictionary, "status", ref target.status, ref stringBuilder );
			ParseStruct_EventBase( dictionary, "event_base", ref target.event_base, ref stringBuilder );
			ParseStructArray_CollectionEventDropData( dictionary, "drop_data_list", ref target.drop_data_list, ref stringBuilder );
			ParseStructArray_CollectionEventStatus( dictionary, "status_list", ref target.status_list, ref stringBuilder );
		}

		/// <summary>
		/// A fully populated reply runs six reads here. The status parsers in turn run the
		/// prize-list and ranking parsers, so this one key can fill many nested objects.
		/// </summary>
		public static void ParseStruct_CollectionEventDrop( Dictionary< string, System.Object > dictionary, string stName, ref CollectionEventDrop target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CollectionEventDrop();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CollectionEventDrop_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CollectionEventDropData
		//
		static void ParseStruct_CollectionEventDropData_Core( Dictionary< string, System.Object > dictionary, ref CollectionEventDropData target, ref StringBuilder stringBuilder )
		{
			// text_drop is a string, and drop_list and bonus_list go through ParseIntArray into
			// plain int arrays. Nothing here pairs their entries or checks that their lengths
			// match.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "text_drop", ref target.text_drop, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "drop_list", ref target.drop_list, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "bonus_list", ref target.bonus_list, ref stringBuilder );
		}

		/// <summary>
		/// Reads the single drop_data object of CollectionEventDrop; a missing key keeps target and
		/// logs convert error drop_data.
		/// </summary>
		public static void ParseStruct_CollectionEventDropData( Dictionary< string, System.Object > dictionary, string stName, ref CollectionEventDropData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CollectionEventDropData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CollectionEventDropData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		/// <summary>
		/// Reads drop_data_list. This form and the single one share one _Core, so a key added there
		/// shows up in both.
		/// </summary>
		public static void ParseStructArray_CollectionEventDropData( Dictionary< string, System.Object > dictionary, string stName, ref CollectionEventDropData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CollectionEventDropData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CollectionEventDropData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					// Each drop entry gets its own text_drop string and its own two int arrays.
					ParseStruct_CollectionEventDropData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CollectionEventDropRate
		//
		static void ParseStruct_CollectionEventDropRate_Core( Dictionary< string, System.Object > dictionary, ref CollectionEventDropRate target, ref StringBuilder stringBuilder )
		{
			// Reads three ints: is_enable, drop_rate and drop_max. They are stored as the reply
			// gives them, and no check relates drop_rate to drop_max.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_enable", ref target.is_enable, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "drop_rate", ref target.drop_rate, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "drop_max", ref target.drop_max, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key replaces target with a new instance, and an absent key
		/// logs convert error followed by the key.
		/// </summary>
		public static void ParseStruct_CollectionEventDropRate( Dictionary< string, System.Object > dictionary, string stName, ref CollectionEventDropRate target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CollectionEventDropRate();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CollectionEventDropRate_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CollectionEventStatus
		//
		static void ParseStruct_CollectionEventStatus_Core( Dictionary< string, System.Object > dictionary, ref CollectionEventStatus target, ref StringBuilder stringBuilder )
		{
			// Reads the round counters now_round, round_max and round_clear, then all_complete,
			// the text_reword string, collection_max and the have_collection_list int array. No
			// counter is checked against another, so now_round above round_max is stored
			// unchanged.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "now_round", ref target.now_round, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "round_max", ref target.round_max, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "round_clear", ref target.round_clear, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "all_complete", ref target.all_complete, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "text_reword", ref target.text_reword, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "collection_max", ref target.collection_max, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "have_collection_list", ref target.have_collection_list, ref stringBuilder );
			// prize_list goes through the PrizeData list parser, three ints per prize.
			// ranking_enable and the single EventRankingData under my_ranking follow.
			ParseStructArray_PrizeData( dictionary, "prize_list", ref target.prize_list, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "ranking_enable", ref target.ranking_enable, ref stringBuilder );
			ParseStruct_EventRankingData( dictionary, "my_ranking", ref target.my_ranking, ref stringBuilder );
		}

		/// <summary>
		/// Reads the single status object of CollectionEventDrop. It shares _Core with the list
		/// form below, so both parse the same ten keys.
		/// </summary>
		public static void ParseStruct_CollectionEventStatus( Dictionary< string, System.Object > dictionary, string stName, ref CollectionEventStatus target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CollectionEventStatus();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CollectionEventStatus_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		/// <summary>
		/// Reads status_list. An empty reply list gives a zero-length array, and a missing key
		/// keeps the old array and logs convert error status_list.
		/// </summary>
		public static void ParseStructArray_CollectionEventStatus( Dictionary< string, System.Object > dictionary, string stName, ref CollectionEventStatus[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CollectionEventStatus[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CollectionEventStatus();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_CollectionEventStatus_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CriticEventComplete
		//
		static void ParseStruct_CriticEventComplete_Core( Dictionary< string, System.Object > dictionary, ref CriticEventComplete target, ref StringBuilder stringBuilder )
		{
			// Reads is_complete and award_id as ints, text_award and text_mission as strings, then
			// a prize_list of PrizeData. A reply without prize_list adds convert error prize_list,
			// and the field keeps the value it had on the new instance.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_complete", ref target.is_complete, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "award_id", ref target.award_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "text_award", ref target.text_award, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "text_mission", ref target.text_mission, ref stringBuilder );
			ParseStructArray_PrizeData( dictionary, "prize_list", ref target.prize_list, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. Target is replaced only when the key exists, so a missing key leaves
		/// the previous CriticEventComplete in place.
		/// </summary>
		public static void ParseStruct_CriticEventComplete( Dictionary< string, System.Object > dictionary, string stName, ref CriticEventComplete target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CriticEventComplete();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CriticEventComplete_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// EventBase
		//
		static void ParseStruct_EventBase_Core( Dictionary< string, System.Object > dictionary, ref EventBase target, ref StringBuilder stringBuilder )
		{
			// The widest event object here: ten int keys, six string keys, an int array and a
			// nested banner. Times such as end_tm and the url_ values are kept as strings, and no
			// date or address parsing happens here.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_complete", ref target.is_complete, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_enable", ref target.is_enable, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "view_flg", ref target.view_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "event_id", ref target.event_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "new_character_id", ref target.new_character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "end_tm", ref target.end_tm, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "root", ref target.root, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "event_type", ref target.event_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "url_help", ref target.url_help, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "url_reward", ref target.url_reward, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "url_reward_ranking", ref target.url_reward_ranking, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "unit_str", ref target.unit_str, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "need_heart_num", ref target.need_heart_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "boost_character_id", ref target.boost_character_id, ref stringBuilder );
			// boost_character_id_list is read separately from the single boost_character_id above.
			// Both are stored, and neither is derived from the other.
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "boost_character_id_list", ref target.boost_character_id_list, ref stringBuilder );
			// banner is one BannerData object, so an event without a banner logs convert error
			// banner and keeps the banner field as constructed.
			ParseStruct_BannerData( dictionary, "banner", ref target.banner, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "dialog_flg", ref target.dialog_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "icon_flg", ref target.icon_flg, ref stringBuilder );
		}

		/// <summary>
		/// Shared by CollectionEventDrop, PreReleaseEventResult and PreReleaseEventStatus, each of
		/// which passes the key event_base.
		/// </summary>
		public static void ParseStruct_EventBase( Dictionary< string, System.Object > dictionary, string stName, ref EventBase target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new EventBase();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_EventBase_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// EventRankingData
		//
		static void ParseStruct_EventRankingData_Core( Dictionary< string, System.Object > dictionary, ref EventRankingData target, ref StringBuilder stringBuilder )
		{
			// Reads rank, user_id, chara and point as ints and name as a string. user_id is an int
			// here, while PresentData reads its uid as a long.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rank", ref target.rank, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "user_id", ref target.user_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "chara", ref target.chara, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "point", ref target.point, ref stringBuilder );
		}

		/// <summary>
		/// Single form, reached from CollectionEventStatus under my_ranking. A missing key logs
		/// convert error my_ranking.
		/// </summary>
		public static void ParseStruct_EventRankingData( Dictionary< string, System.Object > dictionary, string stName, ref EventRankingData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new EventRankingData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_EventRankingData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// FriendData
		//
		static void ParseStruct_FriendData_Core( Dictionary< string, System.Object > dictionary, ref FriendData target, ref StringBuilder stringBuilder )
		{
			// Reads nine keys. user_id, use_character_id, last_access, the two time_till values
			// and new_flg are ints, while name and invite_id are strings.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "user_id", ref target.user_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "use_character_id", ref target.use_character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "last_access", ref target.last_access, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "time_till_present", ref target.time_till_present, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "time_till_onedari", ref target.time_till_onedari, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "new_flg", ref target.new_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "invite_id", ref target.invite_id, ref stringBuilder );
			// score is the only long among the friend's keys, so friend scores keep a 64-bit
			// range.
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "score", ref target.score, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Each friend entry must be an object, and the array follows
		/// the reply's order.
		/// </summary>
		public static void ParseStructArray_FriendData( Dictionary< string, System.Object > dictionary, string stName, ref FriendData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new FriendData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new FriendData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_FriendData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// GachaData
		//
		static void ParseStruct_GachaData_Core( Dictionary< string, System.Object > dictionary, ref GachaData target, ref StringBuilder stringBuilder )
		{
			// Reads 23 keys. Among them are three struct or int lists (lineup_character_id_list,
			// lineup_list and lineup_item_list), a GachaPrice list under price and a single
			// GoldGachaResetData under reset. Every missing nested key adds its own convert error
			// line.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "gacha_group_id", ref target.gacha_group_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "gacha_type", ref target.gacha_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "lineup_character_id_list", ref target.lineup_character_id_list, ref stringBuilder );
			ParseStructArray_GachaLineup( dictionary, "lineup_list", ref target.lineup_list, ref stringBuilder );
			ParseStructArray_PrizeData( dictionary, "lineup_item_list", ref target.lineup_item_list, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "info", ref target.info, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "disp_image_id", ref target.disp_image_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "popup_msg", ref target.popup_msg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "url", ref target.url, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "banner_file", ref target.banner_file, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "now_step", ref target.now_step, ref stringBuilder );
			// price is read as a GachaPrice list, not a single value. An object under this key
			// makes the list cast inside the array parser throw InvalidCastException.
			ParseStructArray_GachaPrice( dictionary, "price", ref target.price, ref stringBuilder );
			// start_tm and end_tm stay strings, and nothing here checks that the start comes
			// before the end.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "start_tm", ref target.start_tm, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "end_tm", ref target.end_tm, ref stringBuilder );
			// The five rarity rates are kept as the strings sent. Nothing here converts them to
			// numbers or checks that they add up to any total.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "rarity_5_rate", ref target.rarity_5_rate, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "rarity_4_rate", ref target.rarity_4_rate, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "rarity_3_rate", ref target.rarity_3_rate, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "rarity_2_rate", ref target.rarity_2_rate, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "rarity_1_rate", ref target.rarity_1_rate, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "number_count", ref target.number_count, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "limit_count", ref target.limit_count, ref stringBuilder );
			// reset is a single GoldGachaResetData and is read last.
			ParseStruct_GoldGachaResetData( dictionary, "reset", ref target.reset, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key replaces target with a new GachaData before its 23
		/// keys are read.
		/// </summary>
		public static void ParseStruct_GachaData( Dictionary< string, System.Object > dictionary, string stName, ref GachaData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new GachaData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_GachaData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		/// <summary>
		/// List form sharing the same _Core, so each entry triggers its own lineup, price and reset
		/// parses.
		/// </summary>
		public static void ParseStructArray_GachaData( Dictionary< string, System.Object > dictionary, string stName, ref GachaData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new GachaData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new GachaData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_GachaData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// GachaLineup
		//
		static void ParseStruct_GachaLineup_Core( Dictionary< string, System.Object > dictionary, ref GachaLineup target, ref StringBuilder stringBuilder )
		{
			// Reads prize_type, prize_id and rarity as ints and rate as a string, the same string
			// form GachaData uses for its rarity rates.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rarity", ref target.rarity, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "desc", ref target.desc, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "rate", ref target.rate, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists, reached from GachaData under lineup_list. An empty list gives
		/// a zero-length array.
		/// </summary>
		public static void ParseStructArray_GachaLineup( Dictionary< string, System.Object > dictionary, string stName, ref GachaLineup[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new GachaLineup[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new GachaLineup();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_GachaLineup_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// GachaPrice
		//
		static void ParseStruct_GachaPrice_Core( Dictionary< string, System.Object > dictionary, ref GachaPrice target, ref StringBuilder stringBuilder )
		{
			// Reads eleven ints and one string. The current and default prices in coin and cp are
			// stored side by side, and no discount is computed here.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "gacha_id", ref target.gacha_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "count", ref target.count, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price_type", ref target.price_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price_coin", ref target.price_coin, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price_cp", ref target.price_cp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "default_price_coin", ref target.default_price_coin, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "default_price_cp", ref target.default_price_cp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "sale_message", ref target.sale_message, ref stringBuilder );
			// have_free_ticket_num, enable, disable_cause and step are stored as sent. Nothing
			// here relates enable to disable_cause.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "have_free_ticket_num", ref target.have_free_ticket_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "enable", ref target.enable, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "disable_cause", ref target.disable_cause, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "step", ref target.step, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists, reached from GachaData under the key price.
		/// </summary>
		public static void ParseStructArray_GachaPrice( Dictionary< string, System.Object > dictionary, string stName, ref GachaPrice[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new GachaPrice[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new GachaPrice();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_GachaPrice_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// GachaResultData
		//
		static void ParseStruct_GachaResultData_Core( Dictionary< string, System.Object > dictionary, ref GachaResultData target, ref StringBuilder stringBuilder )
		{
			// Reads the current and old skill values as flat ints: skill_lv, skill_exp,
			// old_skill_lv and old_skill_exp. The same data also arrives as objects below.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "new_flg", ref target.new_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "skill_lv", ref target.skill_lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "skill_exp", ref target.skill_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "old_skill_lv", ref target.old_skill_lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "old_skill_exp", ref target.old_skill_exp, ref stringBuilder );
			// skill and skill_old are two separate SkillStatus objects read through the same
			// wrapper. A missing skill_old adds its own convert error line even when skill is
			// present.
			ParseStruct_SkillStatus( dictionary, "skill", ref target.skill, ref stringBuilder );
			ParseStruct_SkillStatus( dictionary, "skill_old", ref target.skill_old, ref stringBuilder );
			// skill_exp_base_list is a SkillExpBase list. exp_percent and old_exp_percent follow
			// as ints.
			ParseStructArray_SkillExpBase( dictionary, "skill_exp_base_list", ref target.skill_exp_base_list, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "exp_percent", ref target.exp_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "old_exp_percent", ref target.old_exp_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rarity", ref target.rarity, ref stringBuilder );
			// prize is one PrizeData object, read beside the flat prize_type, prize_id and
			// prize_num above. Both forms are stored, and neither is derived from the other.
			ParseStruct_PrizeData( dictionary, "prize", ref target.prize, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "prize_name", ref target.prize_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "prize_description", ref target.prize_description, ref stringBuilder );
		}

		/// <summary>
		/// Used by CharacterGet and RoomItemGet under the key result. Each entry can create up to
		/// two SkillStatus objects, one SkillExpBase array and one PrizeData.
		/// </summary>
		public static void ParseStructArray_GachaResultData( Dictionary< string, System.Object > dictionary, string stName, ref GachaResultData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new GachaResultData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new GachaResultData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_GachaResultData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// GameExtension
		//
		static void ParseStruct_GameExtension_Core( Dictionary< string, System.Object > dictionary, ref GameExtension target, ref StringBuilder stringBuilder )
		{
			// weekly_high_score and extension_score are read as longs, while extension_cp and the
			// three bonus percentages are ints.
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "weekly_high_score", ref target.weekly_high_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "extension_score", ref target.extension_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "extension_cp", ref target.extension_cp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_score_percent", ref target.bonus_score_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "level_bonus_percent", ref target.level_bonus_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "item_bonus_percent", ref target.item_bonus_percent, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key keeps the old GameExtension and logs convert error
		/// with the key.
		/// </summary>
		public static void ParseStruct_GameExtension( Dictionary< string, System.Object > dictionary, string stName, ref GameExtension target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new GameExtension();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_GameExtension_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// GamePlayData
		//
		static void ParseStruct_GamePlayData_Core( Dictionary< string, System.Object > dictionary, ref GamePlayData target, ref StringBuilder stringBuilder )
		{
			// Reads eight play counters as ints, under the reply's own spellings such as
			// max_comboo and user_timeplus. A key is matched only if its spelling here is exactly
			// the one the reply uses.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "max_comboo", ref target.max_comboo, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "miss_match", ref target.miss_match, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "fever", ref target.fever, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "use_skill", ref target.use_skill, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sp_match", ref target.sp_match, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "user_timeplus", ref target.user_timeplus, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "use_magnet", ref target.use_magnet, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "use_pinball", ref target.use_pinball, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key gives a new GamePlayData, and an absent one keeps
		/// target and logs.
		/// </summary>
		public static void ParseStruct_GamePlayData( Dictionary< string, System.Object > dictionary, string stName, ref GamePlayData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new GamePlayData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_GamePlayData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// GoldGachaResetData
		//
		static void ParseStruct_GoldGachaResetData_Core( Dictionary< string, System.Object > dictionary, ref GoldGachaResetData target, ref StringBuilder stringBuilder )
		{
			// Reads msg as a string, then next_free_seconds and next_free_seconds_time_got as
			// ints, then the prize triple. Both time values are stored as sent, and no countdown
			// is computed here.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "msg", ref target.msg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "next_free_seconds", ref target.next_free_seconds, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "next_free_seconds_time_got", ref target.next_free_seconds_time_got, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
		}

		/// <summary>
		/// Reached from GachaData under the key reset. A gacha entry without reset logs convert
		/// error reset.
		/// </summary>
		public static void ParseStruct_GoldGachaResetData( Dictionary< string, System.Object > dictionary, string stName, ref GoldGachaResetData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new GoldGachaResetData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_GoldGachaResetData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// HirobaPlayResult
		//
		static void ParseStruct_HirobaPlayResult_Core( Dictionary< string, System.Object > dictionary, ref HirobaPlayResult target, ref StringBuilder stringBuilder )
		{
			// Repeats the three HirobaStatus keys (rule_category, text and the long target_score)
			// and adds target_user_name, is_success and a prize_data object. The two types share
			// no code, so a change to the common keys has to be made in both _Core methods.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rule_category", ref target.rule_category, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "text", ref target.text, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "target_score", ref target.target_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "target_user_name", ref target.target_user_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_success", ref target.is_success, ref stringBuilder );
			ParseStruct_PrizeData( dictionary, "prize_data", ref target.prize_data, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. The nested prize_data is parsed only when this outer key is present.
		/// </summary>
		public static void ParseStruct_HirobaPlayResult( Dictionary< string, System.Object > dictionary, string stName, ref HirobaPlayResult target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new HirobaPlayResult();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_HirobaPlayResult_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// HirobaStatus
		//
		static void ParseStruct_HirobaStatus_Core( Dictionary< string, System.Object > dictionary, ref HirobaStatus target, ref StringBuilder stringBuilder )
		{
			// target_score is read as a long here, the same as in HirobaPlayResult.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rule_category", ref target.rule_category, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "text", ref target.text, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "target_score", ref target.target_score, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key keeps target and appends convert error followed by the
		/// key.
		/// </summary>
		public static void ParseStruct_HirobaStatus( Dictionary< string, System.Object > dictionary, string stName, ref HirobaStatus target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new HirobaStatus();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_HirobaStatus_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// MedalBoxData
		//
		static void ParseStruct_MedalBoxData_Core( Dictionary< string, System.Object > dictionary, ref MedalBoxData target, ref StringBuilder stringBuilder )
		{
			// Reads six ints per box: play_id, box_id, base_medal_num, medal_num and the flags
			// open_flg and open_now_flg. No check relates medal_num to base_medal_num.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "play_id", ref target.play_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "box_id", ref target.box_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "base_medal_num", ref target.base_medal_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "medal_num", ref target.medal_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "open_flg", ref target.open_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "open_now_flg", ref target.open_now_flg, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. An array entry is created for every element, including one
		/// with no known keys.
		/// </summary>
		public static void ParseStructArray_MedalBoxData( Dictionary< string, System.Object > dictionary, string stName, ref MedalBoxData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new MedalBoxData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new MedalBoxData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_MedalBoxData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// MissionData
		//
		static void ParseStruct_MissionData_Core( Dictionary< string, System.Object > dictionary, ref MissionData target, ref StringBuilder stringBuilder )
		{
			// Reads eighteen keys. remain_time_milli is the only long, and the prize is kept as
			// flat prize_type, prize_id and prize_num ints rather than a nested PrizeData.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "event_type", ref target.event_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "title", ref target.title, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "message", ref target.message, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "count_type", ref target.count_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "level", ref target.level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_lock", ref target.is_lock, ref stringBuilder );
			// is_lock, is_clear and is_complete are read as three separate ints, and nothing here
			// makes them consistent with each other or with value against clear_value.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear", ref target.is_clear, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_complete", ref target.is_complete, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "value", ref target.value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "clear_value", ref target.clear_value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "remain_time_milli", ref target.remain_time_milli, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sale_flg", ref target.sale_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "poster_id", ref target.poster_id, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form, sharing _Core with the list below.
		/// </summary>
		public static void ParseStruct_MissionData( Dictionary< string, System.Object > dictionary, string stName, ref MissionData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new MissionData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_MissionData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		/// <summary>
		/// List form, reached from PosterData under poster_mission_list. Every mission entry must
		/// be an object.
		/// </summary>
		public static void ParseStructArray_MissionData( Dictionary< string, System.Object > dictionary, string stName, ref MissionData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new MissionData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new MissionData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_MissionData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// MissionDispCriticEvent
		//
		static void ParseStruct_MissionDispCriticEvent_Core( Dictionary< string, System.Object > dictionary, ref MissionDispCriticEvent target, ref StringBuilder stringBuilder )
		{
			// Reads enable and event_type as ints and name and end_tm as strings. end_tm stays
			// text, as it does in EventBase.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "enable", ref target.enable, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "event_type", ref target.event_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "end_tm", ref target.end_tm, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key replaces target, and a missing one logs convert error
		/// with the key.
		/// </summary>
		public static void ParseStruct_MissionDispCriticEvent( Dictionary< string, System.Object > dictionary, string stName, ref MissionDispCriticEvent target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new MissionDispCriticEvent();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_MissionDispCriticEvent_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// OptionVal
		//
		static void ParseStruct_OptionVal_Core( Dictionary< string, System.Object > dictionary, ref OptionVal target, ref StringBuilder stringBuilder )
		{
			// Reads one pair of ints per entry, type and val.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "type", ref target.type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "val", ref target.val, ref stringBuilder );
		}

		/// <summary>
		/// A reply list [{type: 1, val: 5}, {type: 2, val: 0}] becomes an array of two, with index
		/// 0 holding type 1 and val 5. Duplicate types are kept as separate entries.
		/// </summary>
		public static void ParseStructArray_OptionVal( Dictionary< string, System.Object > dictionary, string stName, ref OptionVal[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new OptionVal[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new OptionVal();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_OptionVal_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// OrderCharacterData
		//
		static void ParseStruct_OrderCharacterData_Core( Dictionary< string, System.Object > dictionary, ref OrderCharacterData target, ref StringBuilder stringBuilder )
		{
			// Reads order_character_id, then order_character_info as a string, then four
			// appearance ints: face, body, hair and cloth.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "order_character_id", ref target.order_character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "order_character_info", ref target.order_character_info, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "face", ref target.face, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "body", ref target.body, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "hair", ref target.hair, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "cloth", ref target.cloth, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key keeps target and logs convert error with the key.
		/// </summary>
		public static void ParseStruct_OrderCharacterData( Dictionary< string, System.Object > dictionary, string stName, ref OrderCharacterData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new OrderCharacterData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_OrderCharacterData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// OrderData
		//
		static void ParseStruct_OrderData_Core( Dictionary< string, System.Object > dictionary, ref OrderData target, ref StringBuilder stringBuilder )
		{
			// Reads index, clear_flg, count, count_type and the prize triple as ints, and message
			// as a string.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "index", ref target.index, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "message", ref target.message, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "clear_flg", ref target.clear_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "count", ref target.count, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "count_type", ref target.count_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. Target is replaced only when the key exists.
		/// </summary>
		public static void ParseStruct_OrderData( Dictionary< string, System.Object > dictionary, string stName, ref OrderData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new OrderData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_OrderData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PlayerRank
		//
		static void ParseStruct_PlayerRank_Core( Dictionary< string, System.Object > dictionary, ref PlayerRank target, ref StringBuilder stringBuilder )
		{
			// Reads before_ and after_ values of rank, exp, need_exp and total_exp, plus a single
			// exp. The gain is taken from the reply, not computed as after minus before.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_rank", ref target.before_rank, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_exp", ref target.before_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_need_exp", ref target.before_need_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_total_exp", ref target.before_total_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_rank", ref target.after_rank, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_exp", ref target.after_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_need_exp", ref target.after_need_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "after_total_exp", ref target.after_total_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "exp", ref target.exp, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. When the key is present, every field comes from this reply, with
		/// nothing kept from an earlier PlayerRank.
		/// </summary>
		public static void ParseStruct_PlayerRank( Dictionary< string, System.Object > dictionary, string stName, ref PlayerRank target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PlayerRank();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_PlayerRank_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PosterData
		//
		static void ParseStruct_PosterData_Core( Dictionary< string, System.Object > dictionary, ref PosterData target, ref StringBuilder stringBuilder )
		{
			// Reads the poster's id, difficulty, message and cast_name, the flags is_open,
			// is_active, is_active_once and is_clear, and the comp_prize triple. It then reads the
			// nested mission list and the cleared-id list.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "difficulty", ref target.difficulty, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "message", ref target.message, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "cast_name", ref target.cast_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_open", ref target.is_open, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_active", ref target.is_active, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_active_once", ref target.is_active_once, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear", ref target.is_clear, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "comp_prize_type", ref target.comp_prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "comp_prize_id", ref target.comp_prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "comp_prize_num", ref target.comp_prize_num, ref stringBuilder );
			// poster_mission_list and clear_mission_id_list are read independently. Nothing here
			// ties an id in the second list to an entry in the first.
			ParseStructArray_MissionData( dictionary, "poster_mission_list", ref target.poster_mission_list, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "clear_mission_id_list", ref target.clear_mission_id_list, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Each poster entry runs the MissionData list parser for its
		/// own missions.
		/// </summary>
		public static void ParseStructArray_PosterData( Dictionary< string, System.Object > dictionary, string stName, ref PosterData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PosterData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new PosterData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_PosterData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PreReleaseEventResult
		//
		static void ParseStruct_PreReleaseEventResult_Core( Dictionary< string, System.Object > dictionary, ref PreReleaseEventResult target, ref StringBuilder stringBuilder )
		{
			// Reads event_base through the shared EventBase wrapper, then round and is_clear as
			// ints.
			ParseStruct_EventBase( dictionary, "event_base", ref target.event_base, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "round", ref target.round, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear", ref target.is_clear, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key keeps target and logs.
		/// </summary>
		public static void ParseStruct_PreReleaseEventResult( Dictionary< string, System.Object > dictionary, string stName, ref PreReleaseEventResult target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PreReleaseEventResult();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_PreReleaseEventResult_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PreReleaseEventStatus
		//
		static void ParseStruct_PreReleaseEventStatus_Core( Dictionary< string, System.Object > dictionary, ref PreReleaseEventStatus target, ref StringBuilder stringBuilder )
		{
			// Reads the same event_base and round as PreReleaseEventResult, without is_clear.
			ParseStruct_EventBase( dictionary, "event_base", ref target.event_base, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "round", ref target.round, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key keeps target and logs convert error with the key.
		/// </summary>
		public static void ParseStruct_PreReleaseEventStatus( Dictionary< string, System.Object > dictionary, string stName, ref PreReleaseEventStatus target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PreReleaseEventStatus();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_PreReleaseEventStatus_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PresentCpPurchaseInfo
		//
		static void ParseStruct_PresentCpPurchaseInfo_Core( Dictionary< string, System.Object > dictionary, ref PresentCpPurchaseInfo target, ref StringBuilder stringBuilder )
		{
			// Reads product_id, currency_symbol, order_id and gateway as strings, and amount
			// through ParseDouble, the only double in this file. No price text is assembled from
			// the symbol and the amount here.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "product_id", ref target.product_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "currency_symbol", ref target.currency_symbol, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseDouble( dictionary, "amount", ref target.amount, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "order_id", ref target.order_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "gateway", ref target.gateway, ref stringBuilder );
		}

		/// <summary>
		/// Reached from PresentData under cp_purchase_info, once for every present entry.
		/// </summary>
		public static void ParseStruct_PresentCpPurchaseInfo( Dictionary< string, System.Object > dictionary, string stName, ref PresentCpPurchaseInfo target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PresentCpPurchaseInfo();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_PresentCpPurchaseInfo_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PresentData
		//
		static void ParseStruct_PresentData_Core( Dictionary< string, System.Object > dictionary, ref PresentData target, ref StringBuilder stringBuilder )
		{
			// uid and remain_time are read as longs. prize_type, prize_id, prize_num and
			// is_onedari are ints, and title and date are strings.
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "uid", ref target.uid, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "title", ref target.title, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "date", ref target.date, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_onedari", ref target.is_onedari, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "remain_time", ref target.remain_time, ref stringBuilder );
			// Both nested objects are looked up on every present, and each missing one adds a
			// convert error line. A list of 20 presents with neither object adds 40 lines.
			ParseStruct_PresentTimeBonus( dictionary, "time_bonus", ref target.time_bonus, ref stringBuilder );
			ParseStruct_PresentCpPurchaseInfo( dictionary, "cp_purchase_info", ref target.cp_purchase_info, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Each element makes a new PresentData and runs both nested
		/// wrappers.
		/// </summary>
		public static void ParseStructArray_PresentData( Dictionary< string, System.Object > dictionary, string stName, ref PresentData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PresentData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new PresentData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_PresentData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PresentTimeBonus
		//
		static void ParseStruct_PresentTimeBonus_Core( Dictionary< string, System.Object > dictionary, ref PresentTimeBonus target, ref StringBuilder stringBuilder )
		{
			// Reads sale_flg, the long remain_time and the prize triple.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sale_flg", ref target.sale_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "remain_time", ref target.remain_time, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form, reached from PresentData under time_bonus.
		/// </summary>
		public static void ParseStruct_PresentTimeBonus( Dictionary< string, System.Object > dictionary, string stName, ref PresentTimeBonus target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PresentTimeBonus();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_PresentTimeBonus_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PrizeData
		//
		static void ParseStruct_PrizeData_Core( Dictionary< string, System.Object > dictionary, ref PrizeData target, ref StringBuilder stringBuilder )
		{
			// Reads the prize triple prize_type, prize_id and prize_num. Seven _Core methods here
			// reach this type, through the single or the list wrapper.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form, used by GachaResultData, HirobaPlayResult and TravelEventStageData.
		/// </summary>
		public static void ParseStruct_PrizeData( Dictionary< string, System.Object > dictionary, string stName, ref PrizeData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PrizeData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_PrizeData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		/// <summary>
		/// List form, used by CollectionEventStatus, CriticEventComplete, GachaData and
		/// TravelEventAreaData. An empty reply list gives a zero-length array.
		/// </summary>
		public static void ParseStructArray_PrizeData( Dictionary< string, System.Object > dictionary, string stName, ref PrizeData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PrizeData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new PrizeData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_PrizeData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PuzzleItemData
		//
		static void ParseStruct_PuzzleItemData_Core( Dictionary< string, System.Object > dictionary, ref PuzzleItemData target, ref StringBuilder stringBuilder )
		{
			// Reads base_puzzle_item_id, puzzle_item_id, price, default_price, sale_flg and
			// have_free_ticket_num as ints, and name and description as strings. Price and
			// default_price are stored side by side without comparison.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "base_puzzle_item_id", ref target.base_puzzle_item_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "puzzle_item_id", ref target.puzzle_item_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price", ref target.price, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "default_price", ref target.default_price, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sale_flg", ref target.sale_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "have_free_ticket_num", ref target.have_free_ticket_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "description", ref target.description, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Items keep the reply's order.
		/// </summary>
		public static void ParseStructArray_PuzzleItemData( Dictionary< string, System.Object > dictionary, string stName, ref PuzzleItemData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PuzzleItemData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new PuzzleItemData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_PuzzleItemData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RankingTable
		//
		static void ParseStruct_RankingTable_Core( Dictionary< string, System.Object > dictionary, ref RankingTable target, ref StringBuilder stringBuilder )
		{
			// high_score and before_score are longs, and the ranking and index values are ints.
			// The ranking_tbl_ arrays follow, each through its own array helper.
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "high_score", ref target.high_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "before_score", ref target.before_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_ranking", ref target.before_ranking, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "now_ranking", ref target.now_ranking, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "user_index", ref target.user_index, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "before_index", ref target.before_index, ref stringBuilder );
			// Each ranking_tbl_ array takes its length from its own reply list. Nothing here makes
			// them equal, so their lengths are whatever the reply sends for each key.
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "ranking_tbl_user_id", ref target.ranking_tbl_user_id, ref stringBuilder );
			// ranking_tbl_score is a long array, matching high_score, while ranking_tbl_name is
			// read as strings.
			Framework.ServerResponseParseHelper.ParseLongArray( dictionary, "ranking_tbl_score", ref target.ranking_tbl_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "ranking_tbl_ranking", ref target.ranking_tbl_ranking, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "ranking_tbl_name", ref target.ranking_tbl_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "ranking_tbl_use_character_id", ref target.ranking_tbl_use_character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "ranking_tbl_set_award_id", ref target.ranking_tbl_set_award_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "ranking_tbl_time_till_present", ref target.ranking_tbl_time_till_present, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key replaces target, so all seven arrays come from this
		/// reply.
		/// </summary>
		public static void ParseStruct_RankingTable( Dictionary< string, System.Object > dictionary, string stName, ref RankingTable target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new RankingTable();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_RankingTable_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// ReviewStageInfo
		//
		static void ParseStruct_ReviewStageInfo_Core( Dictionary< string, System.Object > dictionary, ref ReviewStageInfo target, ref StringBuilder stringBuilder )
		{
			// Reads character_id as an int and character_name and fairytale_name as strings.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "character_name", ref target.character_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "fairytale_name", ref target.fairytale_name, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key logs convert error with the key and keeps target.
		/// </summary>
		public static void ParseStruct_ReviewStageInfo( Dictionary< string, System.Object > dictionary, string stName, ref ReviewStageInfo target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new ReviewStageInfo();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_ReviewStageInfo_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomItemBonusData
		//
		static void ParseStruct_RoomItemBonusData_Core( Dictionary< string, System.Object > dictionary, ref RoomItemBonusData target, ref StringBuilder stringBuilder )
		{
			// Reads bonus_type and a param_list of RoomItemBonusParam. A bonus entry with
			// param_list [] gets a zero-length array.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_type", ref target.bonus_type, ref stringBuilder );
			ParseStructArray_RoomItemBonusParam( dictionary, "param_list", ref target.param_list, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Each entry runs the RoomItemBonusParam list parser.
		/// </summary>
		public static void ParseStructArray_RoomItemBonusData( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemBonusData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RoomItemBonusData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RoomItemBonusData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RoomItemBonusData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomItemBonusParam
		//
		static void ParseStruct_RoomItemBonusParam_Core( Dictionary< string, System.Object > dictionary, ref RoomItemBonusParam target, ref StringBuilder stringBuilder )
		{
			// Reads min_param and bonus_value as ints.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "min_param", ref target.min_param, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_value", ref target.bonus_value, ref stringBuilder );
		}

		/// <summary>
		/// The entries are kept in reply order, and nothing here sorts them by min_param or removes
		/// duplicates.
		/// </summary>
		public static void ParseStructArray_RoomItemBonusParam( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemBonusParam[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RoomItemBonusParam[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RoomItemBonusParam();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RoomItemBonusParam_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomItemData
		//
		static void ParseStruct_RoomItemData_Core( Dictionary< string, System.Object > dictionary, ref RoomItemData target, ref StringBuilder stringBuilder )
		{
			// Reads id, x, y, type, num and use_num as ints, name and desc as strings, and four
			// param_ ints, then a param_list of RoomItemParameter. The flat param_ fields and the
			// list are both stored, and nothing reconciles them.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "x", ref target.x, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "y", ref target.y, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "type", ref target.type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "num", ref target.num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "use_num", ref target.use_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "desc", ref target.desc, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "param_exp", ref target.param_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "param_pscore", ref target.param_pscore, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "param_time", ref target.param_time, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "param_score", ref target.param_score, ref stringBuilder );
			ParseStructArray_RoomItemParameter( dictionary, "param_list", ref target.param_list, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Each item allocates its own RoomItemParameter array.
		/// </summary>
		public static void ParseStructArray_RoomItemData( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RoomItemData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RoomItemData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RoomItemData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomItemGet
		//
		static void ParseStruct_RoomItemGet_Core( Dictionary< string, System.Object > dictionary, ref RoomItemGet target, ref StringBuilder stringBuilder )
		{
			// Reads is_room_item_get and a result list of GachaResultData, the same list parser
			// CharacterGet uses for its result key.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_room_item_get", ref target.is_room_item_get, ref stringBuilder );
			ParseStructArray_GachaResultData( dictionary, "result", ref target.result, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key keeps target and logs.
		/// </summary>
		public static void ParseStruct_RoomItemGet( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemGet target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new RoomItemGet();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_RoomItemGet_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomItemParameter
		//
		static void ParseStruct_RoomItemParameter_Core( Dictionary< string, System.Object > dictionary, ref RoomItemParameter target, ref StringBuilder stringBuilder )
		{
			// Reads a type and param int pair.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "type", ref target.type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "param", ref target.param, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists, reached from RoomItemData under param_list.
		/// </summary>
		public static void ParseStructArray_RoomItemParameter( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemParameter[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RoomItemParameter[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RoomItemParameter();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RoomItemParameter_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomItemSetData
		//
		static void ParseStruct_RoomItemSetData_Core( Dictionary< string, System.Object > dictionary, ref RoomItemSetData target, ref StringBuilder stringBuilder )
		{
			// Reads item_id, loc_x and loc_y as ints.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "item_id", ref target.item_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "loc_x", ref target.loc_x, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "loc_y", ref target.loc_y, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form, sharing _Core with the list form below.
		/// </summary>
		public static void ParseStruct_RoomItemSetData( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemSetData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new RoomItemSetData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_RoomItemSetData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		/// <summary>
		/// List form. An empty list gives a zero-length array, and a missing key keeps the old
		/// array and logs.
		/// </summary>
		public static void ParseStructArray_RoomItemSetData( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemSetData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RoomItemSetData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RoomItemSetData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RoomItemSetData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomSaveSlotData
		//
		static void ParseStruct_RoomSaveSlotData_Core( Dictionary< string, System.Object > dictionary, ref RoomSaveSlotData target, ref StringBuilder stringBuilder )
		{
			// Reads save_slot as an int and name and update_time as strings. update_time is not
			// parsed as a time.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "save_slot", ref target.save_slot, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "update_time", ref target.update_time, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Slots keep the reply's order, and no check is made for
		/// duplicate save_slot values.
		/// </summary>
		public static void ParseStructArray_RoomSaveSlotData( Dictionary< string, System.Object > dictionary, string stName, ref RoomSaveSlotData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RoomSaveSlotData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RoomSaveSlotData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RoomSaveSlotData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// ScoreData
		//
		static void ParseStruct_ScoreData_Core( Dictionary< string, System.Object > dictionary, ref ScoreData target, ref StringBuilder stringBuilder )
		{
			// score, high_score and score_current are longs. update_high_score and the three bonus
			// amounts and three bonus percents are ints. The parts are stored as sent and are not
			// summed or checked against score.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "update_high_score", ref target.update_high_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "score", ref target.score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "high_score", ref target.high_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "score_item_bonus", ref target.score_item_bonus, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "score_lv_bonus", ref target.score_lv_bonus, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "score_room_item_bonus", ref target.score_room_item_bonus, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "score_current", ref target.score_current, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "lv_bonus_percent", ref target.lv_bonus_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "item_bonus_percent", ref target.item_bonus_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "room_item_bonus_percent", ref target.room_item_bonus_percent, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key replaces target with a new ScoreData.
		/// </summary>
		public static void ParseStruct_ScoreData( Dictionary< string, System.Object > dictionary, string stName, ref ScoreData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new ScoreData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_ScoreData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// SkillExpBase
		//
		static void ParseStruct_SkillExpBase_Core( Dictionary< string, System.Object > dictionary, ref SkillExpBase target, ref StringBuilder stringBuilder )
		{
			// Reads lv, acc_exp and next_need_exp as ints.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "lv", ref target.lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "acc_exp", ref target.acc_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "next_need_exp", ref target.next_need_exp, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists, reached from GachaResultData under skill_exp_base_list.
		/// </summary>
		public static void ParseStructArray_SkillExpBase( Dictionary< string, System.Object > dictionary, string stName, ref SkillExpBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new SkillExpBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new SkillExpBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_SkillExpBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// SkillStatus
		//
		static void ParseStruct_SkillStatus_Core( Dictionary< string, System.Object > dictionary, ref SkillStatus target, ref StringBuilder stringBuilder )
		{
			// Reads lv, max_lv, exp and need_exp. This is reached from CharacterData under skill
			// and from GachaResultData under skill and skill_old.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "lv", ref target.lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "max_lv", ref target.max_lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "exp", ref target.exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "need_exp", ref target.need_exp, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. Each call site passes its own key, so the convert error line names
		/// the key that was missing.
		/// </summary>
		public static void ParseStruct_SkillStatus( Dictionary< string, System.Object > dictionary, string stName, ref SkillStatus target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new SkillStatus();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_SkillStatus_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// SpecialStageEffects
		//
		static void ParseStruct_SpecialStageEffects_Core( Dictionary< string, System.Object > dictionary, ref SpecialStageEffects target, ref StringBuilder stringBuilder )
		{
			// Reads bg_id as an int and bgm and bgm_fever as strings.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bg_id", ref target.bg_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "bgm", ref target.bgm, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "bgm_fever", ref target.bgm_fever, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A missing key keeps target and appends convert error followed by the
		/// key.
		/// </summary>
		public static void ParseStruct_SpecialStageEffects( Dictionary< string, System.Object > dictionary, string stName, ref SpecialStageEffects target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new SpecialStageEffects();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_SpecialStageEffects_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// StaminaData
		//
		static void ParseStruct_StaminaData_Core( Dictionary< string, System.Object > dictionary, ref StaminaData target, ref StringBuilder stringBuilder )
		{
			// Reads four ints: stamina, stamina_recovery_max, recovery_rest_time and
			// recovery_time_max. The inner stamina key sits inside the object that the shop and
			// purchase parsers look up under the same name.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "stamina", ref target.stamina, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "stamina_recovery_max", ref target.stamina_recovery_max, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "recovery_rest_time", ref target.recovery_rest_time, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "recovery_time_max", ref target.recovery_time_max, ref stringBuilder );
		}

		/// <summary>
		/// The shop buy parser calls this without a key check, while the purchase-complete parsers
		/// call it only after ContainsKey. In the guarded case, a missing object adds no log line.
		/// </summary>
		public static void ParseStruct_StaminaData( Dictionary< string, System.Object > dictionary, string stName, ref StaminaData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new StaminaData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_StaminaData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// TravelEventAreaData
		//
		static void ParseStruct_TravelEventAreaData_Core( Dictionary< string, System.Object > dictionary, ref TravelEventAreaData target, ref StringBuilder stringBuilder )
		{
			// Reads area_id, six status ints and the active_month and active_date ints, then the
			// prize_data_list and sub_prize_data_list PrizeData lists and the area_clear_message
			// string.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "area_id", ref target.area_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear", ref target.is_clear, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_sub_comp", ref target.is_sub_comp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear_now", ref target.is_clear_now, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_sub_comp_now", ref target.is_sub_comp_now, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_active", ref target.is_active, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "active_month", ref target.active_month, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "active_date", ref target.active_date, ref stringBuilder );
			// The two prize lists go through the same list parser, so each missing one logs its
			// own convert error line.
			ParseStructArray_PrizeData( dictionary, "prize_data_list", ref target.prize_data_list, ref stringBuilder );
			ParseStructArray_PrizeData( dictionary, "sub_prize_data_list", ref target.sub_prize_data_list, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "area_clear_message", ref target.area_clear_message, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key replaces target with a new area.
		/// </summary>
		public static void ParseStruct_TravelEventAreaData( Dictionary< string, System.Object > dictionary, string stName, ref TravelEventAreaData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new TravelEventAreaData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_TravelEventAreaData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// TravelEventStageData
		//
		static void ParseStruct_TravelEventStageData_Core( Dictionary< string, System.Object > dictionary, ref TravelEventStageData target, ref StringBuilder stringBuilder )
		{
			// Reads area_id, stage_id, message and the count and value ints. The is_ flags are
			// separate ints, and nothing here checks value against clear_value.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "area_id", ref target.area_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "stage_id", ref target.stage_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "message", ref target.message, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "count_type", ref target.count_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "old_value", ref target.old_value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_value", ref target.bonus_value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "value", ref target.value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "clear_value", ref target.clear_value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_active", ref target.is_active, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_special", ref target.is_special, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear", ref target.is_clear, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_sub_comp", ref target.is_sub_comp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear_now", ref target.is_clear_now, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_sub_comp_now", ref target.is_sub_comp_now, ref stringBuilder );
			// prize_data and sub_prize_data are two single PrizeData objects, and sub_mission_list
			// follows as a list.
			ParseStruct_PrizeData( dictionary, "prize_data", ref target.prize_data, ref stringBuilder );
			ParseStruct_PrizeData( dictionary, "sub_prize_data", ref target.sub_prize_data, ref stringBuilder );
			ParseStructArray_TravelEventSubMissionData( dictionary, "sub_mission_list", ref target.sub_mission_list, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. Each stage parse also parses its sub-missions.
		/// </summary>
		public static void ParseStruct_TravelEventStageData( Dictionary< string, System.Object > dictionary, string stName, ref TravelEventStageData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new TravelEventStageData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_TravelEventStageData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// TravelEventSubMissionData
		//
		static void ParseStruct_TravelEventSubMissionData_Core( Dictionary< string, System.Object > dictionary, ref TravelEventSubMissionData target, ref StringBuilder stringBuilder )
		{
			// Reads area_id, stage_id and sub_mission_id, then the message string and the count,
			// value and clear ints.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "area_id", ref target.area_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "stage_id", ref target.stage_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sub_mission_id", ref target.sub_mission_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "message", ref target.message, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "count_type", ref target.count_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "old_value", ref target.old_value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_value", ref target.bonus_value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "value", ref target.value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "clear_value", ref target.clear_value, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear", ref target.is_clear, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_clear_now", ref target.is_clear_now, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists, reached from TravelEventStageData under sub_mission_list.
		/// </summary>
		public static void ParseStructArray_TravelEventSubMissionData( Dictionary< string, System.Object > dictionary, string stName, ref TravelEventSubMissionData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new TravelEventSubMissionData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new TravelEventSubMissionData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_TravelEventSubMissionData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// URLs
		//
		static void ParseStruct_URLs_Core( Dictionary< string, System.Object > dictionary, ref URLs target, ref StringBuilder stringBuilder )
		{
			// Reads eighteen string keys, each through ParseString. asset_bundle_ver is a string
			// too, so no version comparison happens here.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "asset_bundle_url", ref target.asset_bundle_url, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "asset_bundle_ver", ref target.asset_bundle_ver, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "base_url", ref target.base_url, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "banner_url", ref target.banner_url, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "help", ref target.help, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "info", ref target.info, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "event_info", ref target.event_info, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "credit", ref target.credit, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "contact", ref target.contact, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "notice", ref target.notice, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "help_friend", ref target.help_friend, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "help_hiroba", ref target.help_hiroba, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "applink_playstore", ref target.applink_playstore, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "applink_ios", ref target.applink_ios, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "applink_appota", ref target.applink_appota, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "applink_aptoide", ref target.applink_aptoide, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "privacy", ref target.privacy, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "terms_of_service", ref target.terms_of_service, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. A present key replaces the whole URLs object, so a key missing from
		/// a new reply does not keep an older address.
		/// </summary>
		public static void ParseStruct_URLs( Dictionary< string, System.Object > dictionary, string stName, ref URLs target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new URLs();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_URLs_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// UrlData
		//
		static void ParseStruct_UrlData_Core( Dictionary< string, System.Object > dictionary, ref UrlData target, ref StringBuilder stringBuilder )
		{
			// Reads name and url as strings.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "url", ref target.url, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Entries keep the reply's order, and duplicate names are kept.
		/// </summary>
		public static void ParseStructArray_UrlData( Dictionary< string, System.Object > dictionary, string stName, ref UrlData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new UrlData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new UrlData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_UrlData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// UserAgreement
		//
		static void ParseStruct_UserAgreement_Core( Dictionary< string, System.Object > dictionary, ref UserAgreement target, ref StringBuilder stringBuilder )
		{
			// Reads title and text as strings.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "title", ref target.title, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "text", ref target.text, ref stringBuilder );
		}

		/// <summary>
		/// Only the list form exists. Each agreement entry must be an object.
		/// </summary>
		public static void ParseStructArray_UserAgreement( Dictionary< string, System.Object > dictionary, string stName, ref UserAgreement[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new UserAgreement[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new UserAgreement();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_UserAgreement_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// Award
		//
		public static void ParseStructArrayArray_Award( Dictionary< string, System.Object > dictionary, string stName, ref Award[][] target, ref StringBuilder stringBuilder )
		{
			// Reads a list of lists into a jagged array. The outer reply list sets the row count,
			// and each inner list sets its own row length, so [[a, b], [], [c]] gives rows of
			// length 2, 0 and 1. A missing key logs convert error and keeps the old array.
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list_out = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// Only the outer dimension is set here. Each row is allocated in the loop once its
				// inner list's Count is known.
				target = new Award[ _list_out.Count ][];

				int _i_out = 0;

				// The typed foreach variable casts each outer element to List<object>, so an
				// object or a number at this level throws InvalidCastException.
				foreach( System.Collections.Generic.List< System.Object > _list in _list_out )
				{
					target[ _i_out ] = new Award[ _list.Count ];

					int _i = 0;

					foreach( System.Object _data in _list )
					{
						// ParseStruct_Award_Core fills each new Award in place through the ref to
						// its slot in the jagged array.
						target[ _i_out ][ _i ] = new Award();

						System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

						ParseStruct_Award_Core( _dictionary, ref target[ _i_out ][ _i ], ref stringBuilder );

						_i++;
					}

					// _i_out moves on after a whole row, while _i starts again at 0 for each row.
					_i_out++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}
	}
}
