/*
 * Each type gets a private core, which reads one dictionary's keys into a given target, and a
 * public wrapper, which looks up stName, builds the target from its value and hands it to the
 * core. Array wrappers expect a List<object> of Dictionary<string, object> rows and allocate a new
 * array sized to the list. Single wrappers expect a Dictionary<string, object> and allocate one
 * new object. Cores call other wrappers for nested values, passing the same StringBuilder by ref,
 * so a missing key at any depth is logged in the caller's builder.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Telrorex.Network
{
	/// <summary>
	/// Struct parsers that the response parsers of the home screen, master data, shop and billing,
	/// account and friends, and character, gacha and event pieces call and no other piece defines:
	/// the master data rows, the shop products, and the home screen's login bonus, cast ranking,
	/// friend ranking event and weekly ranking reset, in the form and with the logging of
	/// ServerResponseParseHelperExtension.cs. ParseStructArray_EventRankingData reads each row with
	/// the core that ServerResponseParseHelperExtension.Structs.cs defines for the single form.
	/// </summary>
	public static partial class ServerResponseParseHelperExtension
	{
		//
		// AwardBase
		//
		static void ParseStruct_AwardBase_Core( Dictionary< string, System.Object > dictionary, ref AwardBase target, ref StringBuilder stringBuilder )
		{
			// AwardBase rows take three keys: id as an int, names as a string array and file_name
			// as a string.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "names", ref target.names, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "file_name", ref target.file_name, ref stringBuilder );
		}

		/// <summary>
		/// Reads stName as a list of rows into a new AwardBase array. For a list of three rows, the
		/// array has length three and _i runs 0, 1, 2, with each slot filled by the core in list
		/// order.
		/// </summary>
		public static void ParseStructArray_AwardBase( Dictionary< string, System.Object > dictionary, string stName, ref AwardBase[] target, ref StringBuilder stringBuilder )
		{
			// Checking with ContainsKey before indexing keeps a missing key from raising
			// KeyNotFoundException; that case goes to the else branch instead.
			if( dictionary.ContainsKey( stName ) )
			{
				// The explicit cast throws InvalidCastException when the JSON value under the key
				// is not a List<object>, for example a single object or a number.
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// The array is replaced, not appended to, so earlier contents of target are
				// dropped. An empty list gives a zero-length array and no convert error line.
				target = new AwardBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					// Each slot gets a new AwardBase before the core runs, so every row starts
					// from a fresh instance and keeps nothing from an earlier parse.
					target[ _i ] = new AwardBase();

					// Each row must be a Dictionary<string, object>. Any other element type throws
					// InvalidCastException partway through, after target has already been
					// replaced, so the slots after the failing row stay unfilled.
					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_AwardBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					// _i advances in step with the foreach, so slot order matches list order.
					_i++;
				}
			}
			else
			{
				// The logged line names the missing key, for example convert error
				// award_base_list, and target keeps whatever array it held before the call.
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// BonusItem
		//
		static void ParseStruct_BonusItem_Core( Dictionary< string, System.Object > dictionary, ref BonusItem target, ref StringBuilder stringBuilder )
		{
			// prize is a nested PrizeData object read through its single-object parser before
			// is_mark. A missing prize adds its own convert error line, and is_mark is still read.
			ParseStruct_PrizeData( dictionary, "prize", ref target.prize, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_mark", ref target.is_mark, ref stringBuilder );
		}

		/// <summary>
		/// Reads the item_list rows of a login bonus, with the same allocate, cast and fill steps
		/// as the AwardBase array parser but with BonusItem rows.
		/// </summary>
		public static void ParseStructArray_BonusItem( Dictionary< string, System.Object > dictionary, string stName, ref BonusItem[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new BonusItem[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					// A fresh BonusItem per slot lets the core fill prize and is_mark by ref
					// without touching other rows.
					target[ _i ] = new BonusItem();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_BonusItem_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CastRankingFixData
		//
		static void ParseStruct_CastRankingFixData_Core( Dictionary< string, System.Object > dictionary, ref CastRankingFixData target, ref StringBuilder stringBuilder )
		{
			// character_id and rank are ints, read before score and prize.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rank", ref target.rank, ref stringBuilder );
			// score is read as a long, unlike the int keys beside it, so values above the int
			// range survive the parse.
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "score", ref target.score, ref stringBuilder );
			// Each fixed ranking row carries its own nested prize, read through the PrizeData
			// single-object parser.
			ParseStruct_PrizeData( dictionary, "prize", ref target.prize, ref stringBuilder );
		}

		/// <summary>
		/// Builds fix_ranking_list rows for CastRankingInfo. That caller only reaches this parser
		/// when the key exists, so in that path the else branch does not log.
		/// </summary>
		public static void ParseStructArray_CastRankingFixData( Dictionary< string, System.Object > dictionary, string stName, ref CastRankingFixData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CastRankingFixData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CastRankingFixData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_CastRankingFixData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CastRankingInfo
		//
		static void ParseStruct_CastRankingInfo_Core( Dictionary< string, System.Object > dictionary, ref CastRankingInfo target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseString( dictionary, "term_str", ref target.term_str, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "ranking_character_id_list", ref target.ranking_character_id_list, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "status", ref target.status, ref stringBuilder );
			// banner_data is read unconditionally. A missing banner_data adds a convert error
			// line, but the keys after it are still read.
			ParseStruct_BannerData( dictionary, "banner_data", ref target.banner_data, ref stringBuilder );
			// fix_ranking_list is read only when the reply carries it: NetworkData.isCastRankReset takes a
			// non-null list as the sign that the cast ranking was closed.
			if( dictionary.ContainsKey( "fix_ranking_list" ) )
			{
				ParseStructArray_CastRankingFixData( dictionary, "fix_ranking_list", ref target.fix_ranking_list, ref stringBuilder );
			}
			// now_ranking_list has no presence check, so, unlike fix_ranking_list, a missing key
			// appends a convert error line for it.
			ParseStructArray_NowCastRankingData( dictionary, "now_ranking_list", ref target.now_ranking_list, ref stringBuilder );
		}

		/// <summary>
		/// Replaces target with a new CastRankingInfo when stName exists and then fills it;
		/// GameHomeResponse calls it with cast_ranking. Without the key, the earlier object remains
		/// as it was.
		/// </summary>
		public static void ParseStruct_CastRankingInfo( Dictionary< string, System.Object > dictionary, string stName, ref CastRankingInfo target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CastRankingInfo();

				// The value must be a Dictionary<string, object>; an array or scalar under the key
				// throws InvalidCastException.
				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CastRankingInfo_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharacterBase
		//
		static void ParseStruct_CharacterBase_Core( Dictionary< string, System.Object > dictionary, ref CharacterBase target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			// names, skill_descriptions and skill_effect_description are string arrays, and
			// skill_name is a string; every other key of the row is read as an int.
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "names", ref target.names, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "color", ref target.color, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "fairytale_id", ref target.fairytale_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sprite_id", ref target.sprite_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "shape", ref target.shape, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "skill_id", ref target.skill_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "skill_name", ref target.skill_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "skill_descriptions", ref target.skill_descriptions, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "skill_effect_description", ref target.skill_effect_description, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "skill_level_max", ref target.skill_level_max, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "default_score", ref target.default_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "default_max_level", ref target.default_max_level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "exp_type", ref target.exp_type, ref stringBuilder );
		}

		/// <summary>
		/// Builds the character_base_list table, one CharacterBase per JSON row. Fourteen keys are
		/// read per row, so a table of 20 characters makes 280 field reads in one call.
		/// </summary>
		public static void ParseStructArray_CharacterBase( Dictionary< string, System.Object > dictionary, string stName, ref CharacterBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CharacterBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CharacterBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_CharacterBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharacterExpBase
		//
		static void ParseStruct_CharacterExpBase_Core( Dictionary< string, System.Object > dictionary, ref CharacterExpBase target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			// acc_exp_tbl and exp_tbl are separate int arrays. Each takes its length from its own
			// JSON list, and the two lengths are not compared here.
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "acc_exp_tbl", ref target.acc_exp_tbl, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseIntArray( dictionary, "exp_tbl", ref target.exp_tbl, ref stringBuilder );
		}

		/// <summary>
		/// Builds one CharacterExpBase per character row, each carrying its two experience tables.
		/// </summary>
		public static void ParseStructArray_CharacterExpBase( Dictionary< string, System.Object > dictionary, string stName, ref CharacterExpBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CharacterExpBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CharacterExpBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_CharacterExpBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CollectionEventInfo
		//
		static void ParseStruct_CollectionEventInfo_Core( Dictionary< string, System.Object > dictionary, ref CollectionEventInfo target, ref StringBuilder stringBuilder )
		{
			// is_enable is an int read before the two nested objects.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_enable", ref target.is_enable, ref stringBuilder );
			// status and event_base are nested objects read by their own single-object parsers, so
			// each adds its own convert error line when missing without stopping the other.
			ParseStruct_CollectionEventStatus( dictionary, "status", ref target.status, ref stringBuilder );
			ParseStruct_EventBase( dictionary, "event_base", ref target.event_base, ref stringBuilder );
		}

		/// <summary>
		/// Used for collection_event_info of GameCollectionEventInfoResponse; a new
		/// CollectionEventInfo is built each time the key is present.
		/// </summary>
		public static void ParseStruct_CollectionEventInfo( Dictionary< string, System.Object > dictionary, string stName, ref CollectionEventInfo target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CollectionEventInfo();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_CollectionEventInfo_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CpShopProductData
		//
		static void ParseStruct_CpShopProductData_Core( Dictionary< string, System.Object > dictionary, ref CpShopProductData target, ref StringBuilder stringBuilder )
		{
			// product_id is read as a string here, the same type as the product_id parameter of
			// IapStartIapPurchaseGoogleRequest. ShopProductData below reads its product_id as an
			// int.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "product_id", ref target.product_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "platform_id", ref target.platform_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "store", ref target.store, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price", ref target.price, ref stringBuilder );
			// add_cp_total, add_cp_buy and add_cp_free are read independently, and no sum is
			// checked. A row with 110, 100 and 10 is stored as sent, as would any other
			// combination.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "add_cp_total", ref target.add_cp_total, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "add_cp_buy", ref target.add_cp_buy, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "add_cp_free", ref target.add_cp_free, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "group_id", ref target.group_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sale_flg", ref target.sale_flg, ref stringBuilder );
			// bonus_percent is an int read as sent, with no range check here; sale_flg before it
			// is also a plain int.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_percent", ref target.bonus_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "sales_msg", ref target.sales_msg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "product_image", ref target.product_image, ref stringBuilder );
		}

		/// <summary>
		/// Builds the CP product rows; each row takes twelve keys, from product_id through
		/// product_image.
		/// </summary>
		public static void ParseStructArray_CpShopProductData( Dictionary< string, System.Object > dictionary, string stName, ref CpShopProductData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new CpShopProductData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CpShopProductData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_CpShopProductData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// EventRankingData
		//
		public static void ParseStructArray_EventRankingData( Dictionary< string, System.Object > dictionary, string stName, ref EventRankingData[] target, ref StringBuilder stringBuilder )
		{
			// Uses the same allocate, cast and fill steps as the other array parsers;
			// GameEventRankingInfoResponse reads its event_ranking_list through here.
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new EventRankingData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new EventRankingData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					// Each row is filled by the core shared with the single-object form, so a row
					// in the list and my_ranking are read by the same rules.
					ParseStruct_EventRankingData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// FairytaleBase
		//
		static void ParseStruct_FairytaleBase_Core( Dictionary< string, System.Object > dictionary, ref FairytaleBase target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			// names is the only array in the row; normal_bgm_name and fever_bgm_name are kept as
			// plain strings.
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "names", ref target.names, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "normal_bgm_name", ref target.normal_bgm_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "fever_bgm_name", ref target.fever_bgm_name, ref stringBuilder );
		}

		/// <summary>
		/// Builds the fairytale_base_list table, one FairytaleBase per JSON row, with four keys
		/// each.
		/// </summary>
		public static void ParseStructArray_FairytaleBase( Dictionary< string, System.Object > dictionary, string stName, ref FairytaleBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new FairytaleBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new FairytaleBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_FairytaleBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// FriendRankingEventClearData
		//
		static void ParseStruct_FriendRankingEventClearData_Core( Dictionary< string, System.Object > dictionary, ref FriendRankingEventClearData target, ref StringBuilder stringBuilder )
		{
			// All six keys of a clear level row are ints, read from level through prize_num.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "level", ref target.level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "clear_point", ref target.clear_point, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "point", ref target.point, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
		}

		/// <summary>
		/// Builds the clear_level_list rows inside FriendRankingEventData, so it runs once per
		/// friend_ranking_event object.
		/// </summary>
		public static void ParseStructArray_FriendRankingEventClearData( Dictionary< string, System.Object > dictionary, string stName, ref FriendRankingEventClearData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new FriendRankingEventClearData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new FriendRankingEventClearData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_FriendRankingEventClearData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// FriendRankingEventData
		//
		static void ParseStruct_FriendRankingEventData_Core( Dictionary< string, System.Object > dictionary, ref FriendRankingEventData target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_enable", ref target.is_enable, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "next_clear_point", ref target.next_clear_point, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "point", ref target.point, ref stringBuilder );
			// clear_level_list is read last, as an array of FriendRankingEventClearData rows, so
			// one friend_ranking_event object holds the whole level table alongside its point
			// counters.
			ParseStructArray_FriendRankingEventClearData( dictionary, "clear_level_list", ref target.clear_level_list, ref stringBuilder );
		}

		/// <summary>
		/// Called for friend_ranking_event of GameHomeResponse. It rebuilds the object when the key
		/// exists, and otherwise keeps the old one and logs the key.
		/// </summary>
		public static void ParseStruct_FriendRankingEventData( Dictionary< string, System.Object > dictionary, string stName, ref FriendRankingEventData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new FriendRankingEventData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_FriendRankingEventData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// HomeInformation
		//
		static void ParseStruct_HomeInformation_Core( Dictionary< string, System.Object > dictionary, ref HomeInformation target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "disp_uid", ref target.disp_uid, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "disp_uid_info_list", ref target.disp_uid_info_list, ref stringBuilder );
		}

		/// <summary>
		/// Used for home_information of GameHomeResponse; the object is rebuilt on each call in
		/// which the key is present.
		/// </summary>
		public static void ParseStruct_HomeInformation( Dictionary< string, System.Object > dictionary, string stName, ref HomeInformation target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new HomeInformation();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_HomeInformation_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// HourlyReward
		//
		static void ParseStruct_HourlyReward_Core( Dictionary< string, System.Object > dictionary, ref HourlyReward target, ref StringBuilder stringBuilder )
		{
			// is_get_bonus is an int and bonus_msg a string, the only two keys of the hourly
			// reward.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "is_get_bonus", ref target.is_get_bonus, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "bonus_msg", ref target.bonus_msg, ref stringBuilder );
		}

		/// <summary>
		/// Called for hourly_reward, the last key that GameHomeResponse reads.
		/// </summary>
		public static void ParseStruct_HourlyReward( Dictionary< string, System.Object > dictionary, string stName, ref HourlyReward target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new HourlyReward();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_HourlyReward_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// LoginBonus
		//
		static void ParseStruct_LoginBonus_Core( Dictionary< string, System.Object > dictionary, ref LoginBonus target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "month", ref target.month, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "login_num", ref target.login_num, ref stringBuilder );
			// reward is an array of RewardData rows, read after month and login_num. A missing
			// reward logs a line, and message and item_list are still read.
			ParseStructArray_RewardData( dictionary, "reward", ref target.reward, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "message", ref target.message, ref stringBuilder );
			// item_list rows are BonusItem, each with its own nested prize, so one login bonus can
			// reach three levels of parsing.
			ParseStructArray_BonusItem( dictionary, "item_list", ref target.item_list, ref stringBuilder );
		}

		/// <summary>
		/// login_bonus_list and login_bonus_sp_list both come through here. The two arrays are
		/// independent, and one key missing does not affect the other.
		/// </summary>
		public static void ParseStructArray_LoginBonus( Dictionary< string, System.Object > dictionary, string stName, ref LoginBonus[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new LoginBonus[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new LoginBonus();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_LoginBonus_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// MDBase
		//
		static void ParseStruct_MDBase_Core( Dictionary< string, System.Object > dictionary, ref MDBase target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			// data is the table as JSON text, kept as it is; the master data manager parses it
			// when the table is read.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "data", ref target.data, ref stringBuilder );
		}

		/// <summary>
		/// Builds the md_base rows of GameGetMasterDataResponse; each row is name and data only, so
		/// the cost grows with the number of tables and not with their content.
		/// </summary>
		public static void ParseStructArray_MDBase( Dictionary< string, System.Object > dictionary, string stName, ref MDBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new MDBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new MDBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_MDBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// NowCastRankingData
		//
		static void ParseStruct_NowCastRankingData_Core( Dictionary< string, System.Object > dictionary, ref NowCastRankingData target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
			// Each current ranking row holds only character_id and rank, both ints, with no score
			// or prize.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rank", ref target.rank, ref stringBuilder );
		}

		/// <summary>
		/// Builds now_ranking_list for CastRankingInfo, which calls it whether or not the key is
		/// present.
		/// </summary>
		public static void ParseStructArray_NowCastRankingData( Dictionary< string, System.Object > dictionary, string stName, ref NowCastRankingData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new NowCastRankingData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new NowCastRankingData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_NowCastRankingData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PointShopItemData
		//
		static void ParseStruct_PointShopItemData_Core( Dictionary< string, System.Object > dictionary, ref PointShopItemData target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "shop_item_id", ref target.shop_item_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "item_name", ref target.item_name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price", ref target.price, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "new_item_flg", ref target.new_item_flg, ref stringBuilder );
			// The nested prize is read from the key prize_data here, not from prize as in
			// RewardData, BonusItem and CastRankingFixData.
			ParseStruct_PrizeData( dictionary, "prize_data", ref target.prize_data, ref stringBuilder );
		}

		/// <summary>
		/// Builds PointShopItemData rows with the shared array steps; each row reads four scalar
		/// keys and then its nested prize_data.
		/// </summary>
		public static void ParseStructArray_PointShopItemData( Dictionary< string, System.Object > dictionary, string stName, ref PointShopItemData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PointShopItemData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new PointShopItemData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_PointShopItemData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PuzzleItemBase
		//
		static void ParseStruct_PuzzleItemBase_Core( Dictionary< string, System.Object > dictionary, ref PuzzleItemBase target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "puzzle_item_id", ref target.puzzle_item_id, ref stringBuilder );
			// names and descriptions are string arrays, read between the int keys puzzle_item_id
			// and price.
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "names", ref target.names, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "descriptions", ref target.descriptions, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price", ref target.price, ref stringBuilder );
		}

		/// <summary>
		/// Builds the puzzle_item_base_list table, one PuzzleItemBase per JSON row.
		/// </summary>
		public static void ParseStructArray_PuzzleItemBase( Dictionary< string, System.Object > dictionary, string stName, ref PuzzleItemBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PuzzleItemBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new PuzzleItemBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_PuzzleItemBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RewardData
		//
		static void ParseStruct_RewardData_Core( Dictionary< string, System.Object > dictionary, ref RewardData target, ref StringBuilder stringBuilder )
		{
			// A RewardData row holds only the nested prize, so a missing prize leaves the row's
			// field as a new RewardData gives it and logs prize.
			ParseStruct_PrizeData( dictionary, "prize", ref target.prize, ref stringBuilder );
		}

		/// <summary>
		/// Builds the reward array of a login bonus row.
		/// </summary>
		public static void ParseStructArray_RewardData( Dictionary< string, System.Object > dictionary, string stName, ref RewardData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RewardData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RewardData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RewardData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RoomItemBase
		//
		static void ParseStruct_RoomItemBase_Core( Dictionary< string, System.Object > dictionary, ref RoomItemBase target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rarity", ref target.rarity, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "type", ref target.type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "kind", ref target.kind, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "x", ref target.x, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "y", ref target.y, ref stringBuilder );
			// names and descs are string arrays; x, y and the other keys before them are ints.
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "names", ref target.names, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseStringArray( dictionary, "descs", ref target.descs, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price", ref target.price, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "not_sale_flg", ref target.not_sale_flg, ref stringBuilder );
			// param_list is an array of RoomItemParameter rows read inside each room item, so a
			// table of n items calls that parser n times.
			ParseStructArray_RoomItemParameter( dictionary, "param_list", ref target.param_list, ref stringBuilder );
		}

		/// <summary>
		/// Builds the room_item_base_list table; each row reads ten scalar or array keys and then
		/// its nested param_list.
		/// </summary>
		public static void ParseStructArray_RoomItemBase( Dictionary< string, System.Object > dictionary, string stName, ref RoomItemBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new RoomItemBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RoomItemBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_RoomItemBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// ShopProductData
		//
		static void ParseStruct_ShopProductData_Core( Dictionary< string, System.Object > dictionary, ref ShopProductData target, ref StringBuilder stringBuilder )
		{
			// product_id is an int here, unlike the string product_id of CpShopProductData.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "product_id", ref target.product_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "price_cp", ref target.price_cp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_type", ref target.prize_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_id", ref target.prize_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_num", ref target.prize_num, ref stringBuilder );
			// prize_num, prize_base_num and prize_bonus_num are read separately and not compared.
			// A row with 12, 10 and 2 is stored exactly as sent.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_base_num", ref target.prize_base_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "prize_bonus_num", ref target.prize_bonus_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "sale_flg", ref target.sale_flg, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_percent", ref target.bonus_percent, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "sales_msg", ref target.sales_msg, ref stringBuilder );
		}

		/// <summary>
		/// Builds ShopProductData rows, ten keys each, with the same allocate, cast and fill steps
		/// as the other array parsers.
		/// </summary>
		public static void ParseStructArray_ShopProductData( Dictionary< string, System.Object > dictionary, string stName, ref ShopProductData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new ShopProductData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new ShopProductData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_ShopProductData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// UserRankBase
		//
		static void ParseStruct_UserRankBase_Core( Dictionary< string, System.Object > dictionary, ref UserRankBase target, ref StringBuilder stringBuilder )
		{
			// lv, acc_exp and next_need_exp are ints per row, and row order follows the JSON list,
			// with no sort by lv.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "lv", ref target.lv, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "acc_exp", ref target.acc_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "next_need_exp", ref target.next_need_exp, ref stringBuilder );
		}

		/// <summary>
		/// Builds the user_rank_base_list table, one UserRankBase per JSON row.
		/// </summary>
		public static void ParseStructArray_UserRankBase( Dictionary< string, System.Object > dictionary, string stName, ref UserRankBase[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new UserRankBase[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new UserRankBase();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;

					ParseStruct_UserRankBase_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// WeeklyRankingReset
		//
		static void ParseStruct_WeeklyRankingReset_Core( Dictionary< string, System.Object > dictionary, ref WeeklyRankingReset target, ref StringBuilder stringBuilder )
		{
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "reset", ref target.reset, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "ranking", ref target.ranking, ref stringBuilder );
			// score and bonus_high_score are longs, while the reward and bonus type, sub and num
			// triples are ints.
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "score", ref target.score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "reward_type", ref target.reward_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "reward_sub", ref target.reward_sub, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "reward_num", ref target.reward_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "bonus_high_score", ref target.bonus_high_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_type", ref target.bonus_type, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_sub", ref target.bonus_sub, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "bonus_num", ref target.bonus_num, ref stringBuilder );
		}

		/// <summary>
		/// Called for weekly_ranking_reset of GameHomeResponse. A missing key keeps the earlier
		/// object and only logs the key.
		/// </summary>
		public static void ParseStruct_WeeklyRankingReset( Dictionary< string, System.Object > dictionary, string stName, ref WeeklyRankingReset target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new WeeklyRankingReset();

				// The value must be a Dictionary<string, object>; anything else under the key
				// throws InvalidCastException after target has already been replaced with a new
				// WeeklyRankingReset.
				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];

				ParseStruct_WeeklyRankingReset_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				// As in every wrapper here, the line is convert error plus the key, for example
				// convert error weekly_ranking_reset.
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}
	}
}
