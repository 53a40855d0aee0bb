/*
 * Converts a loosely typed response tree of nested Dictionary<string, object> maps and
 * List<object> lists into typed records, one record type per section. In each section, a _Core
 * method copies named keys into the target's fields. Three entry points wrap _Core: one reads a
 * single object stored under a key, one reads a list of objects, and one reads a list of lists.
 * Each entry point has an extension overload on Framework.ServerResponseParseHelper that ignores
 * the helper and forwards to the plain static overload. A missing key appends a "convert error
 * <key>" line to the StringBuilder, which is passed by ref through every call, so one builder
 * gathers the report for a whole response in parse order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Telrorex.Network
{
	public static partial class ServerResponseParseHelperExtension
	{
		//
		// ClearSubMissionData
		//
		static void ParseStruct_ClearSubMissionData_Core( Dictionary< string, System.Object > dictionary, ref ClearSubMissionData target, ref StringBuilder stringBuilder )
		{
			// The keys are read in this order, so any lines the parse calls append to
			// stringBuilder appear in the same order as the fields.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "order_character_id", ref target.order_character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "info", ref target.info, ref stringBuilder );
			// order_data holds a nested object. ParseStruct_OrderData looks it up by key inside
			// this same map and writes into target.order_data through the shared builder.
			ParseStruct_OrderData( dictionary, "order_data", ref target.order_data, ref stringBuilder );
		}

		/// <summary>
		/// This extension form is for callers that hold a ServerResponseParseHelper. helper itself
		/// is never read. The four-argument call below binds to the static overload, because this
		/// overload needs five arguments.
		/// </summary>
		public static void ParseStruct_ClearSubMissionData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref ClearSubMissionData target, ref StringBuilder stringBuilder )
		{
			// target and stringBuilder are passed on by ref, so the static overload can replace
			// the caller's variable and append to the caller's builder.
			ParseStruct_ClearSubMissionData( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStruct_ClearSubMissionData( Dictionary< string, System.Object > dictionary, string stName, ref ClearSubMissionData target, ref StringBuilder stringBuilder )
		{
			// Only the presence of the key is checked. When the key is absent, target keeps the
			// value the caller passed in, and the error line is the only trace.
			if( dictionary.ContainsKey( stName ) )
			{
				// target is replaced with a fresh instance before any field is read. Fields whose
				// keys are absent in the nested map therefore start from the new instance and do
				// not carry over the caller's earlier value.
				target = new ClearSubMissionData();

				// The value must be a Dictionary<string, object>. Any other non-null type makes
				// this cast throw InvalidCastException, which reaches the caller after target has
				// already been replaced.
				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];
				
				ParseStruct_ClearSubMissionData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				// For example, with stName "clear" and no such key, the builder gains the line
				// "convert error clear" and the method returns normally without throwing.
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArray_ClearSubMissionData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref ClearSubMissionData[] target, ref StringBuilder stringBuilder )
		{
			ParseStructArray_ClearSubMissionData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Parses a list of objects stored under stName into an array with one element per list
		/// entry, all in list order.
		/// </summary>
		public static void ParseStructArray_ClearSubMissionData( Dictionary< string, System.Object > dictionary, string stName, ref ClearSubMissionData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				// The value must be a List<object>, otherwise the cast throws. The array is sized
				// from Count before the loop, so an empty list produces a zero-length array and no
				// error line.
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new ClearSubMissionData[ _list.Count ];

				// _i supplies the position that foreach does not. After the loop it equals
				// _list.Count, so every slot of the array has been filled.
				int _i = 0;

				foreach( System.Object _data in _list )
				{
					// Each slot gets its own new instance before _Core fills it, so no two
					// elements share field values.
					target[ _i ] = new ClearSubMissionData();

					// Each list entry must itself be a Dictionary<string, object>. An entry of any
					// other non-null type throws InvalidCastException and leaves the remaining
					// slots as the array allocated them.
					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
					
					// ref target[ _i ] passes the array element itself, so _Core writes straight
					// into the slot rather than into a temporary.
					ParseStruct_ClearSubMissionData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArrayArray_ClearSubMissionData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref ClearSubMissionData[][] target, ref StringBuilder stringBuilder )
		{
			ParseStructArrayArray_ClearSubMissionData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Parses a list of lists stored under stName into a jagged array, keeping both the outer
		/// and the inner order.
		/// </summary>
		public static void ParseStructArrayArray_ClearSubMissionData( Dictionary< string, System.Object > dictionary, string stName, ref ClearSubMissionData[][] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list_out = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// Only the outer array is allocated here. Each row is sized inside the loop from
				// its own list, so rows can differ in length. For example, [[a, b], [c]] gives
				// target.Length 2, target[0].Length 2 and target[1].Length 1.
				target = new ClearSubMissionData[ _list_out.Count ][];

				int _i_out = 0;

				// The typed foreach variable casts each outer entry to List<object>. It throws
				// InvalidCastException if an entry is a single object map instead of a list.
				foreach( System.Collections.Generic.List< System.Object > _list in _list_out )
				{
					target[ _i_out ] = new ClearSubMissionData[ _list.Count ];

					// _i restarts at zero for every row, because it indexes within the current row
					// only.
					int _i = 0;
					
					foreach( System.Object _data in _list )
					{
						target[ _i_out ][ _i ] = new ClearSubMissionData();

						System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
						
						// The element is reached through two indexers and passed by ref, so _Core
						// fills target[ _i_out ][ _i ] in place.
						ParseStruct_ClearSubMissionData_Core( _dictionary, ref target[ _i_out ][ _i ], ref stringBuilder );

						_i++;
					}

					// _i_out advances once per inner list. It ends equal to _list_out.Count, so
					// every row has been assigned.
					_i_out++;
				}
			}
			else
			{
				// A missing outer key leaves target as it was. An empty outer list instead yields
				// a zero-length jagged array with no error line.
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PickupOrderData
		//

		static void ParseStruct_PickupOrderData_Core( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, ref PickupOrderData target, ref StringBuilder stringBuilder )
		{
			// This private extension form of the _Core step ignores helper and forwards to the
			// static overload below, which does the actual field copying.
			ParseStruct_PickupOrderData_Core( dictionary, ref target, ref stringBuilder );
		}
		static void ParseStruct_PickupOrderData_Core( Dictionary< string, System.Object > dictionary, ref PickupOrderData target, ref StringBuilder stringBuilder )
		{
			// index and clear_flg are both read with ParseInt, so the server's flag value lands in
			// an int field rather than a bool.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "index", ref target.index, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "message", ref target.message, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "clear_flg", ref target.clear_flg, ref stringBuilder );
			// order_character_data is a nested object. ParseStruct_OrderCharacterData looks it up
			// by key in this map, and its missing-key line goes into the same builder as this
			// record's fields.
			ParseStruct_OrderCharacterData( dictionary, "order_character_data", ref target.order_character_data, ref stringBuilder );
		}

		public static void ParseStruct_PickupOrderData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref PickupOrderData target, ref StringBuilder stringBuilder )
		{
			ParseStruct_PickupOrderData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Follows the same flow as the single-object ClearSubMissionData parser: check the key,
		/// replace target, cast to a map, then fill the fields through _Core.
		/// </summary>
		public static void ParseStruct_PickupOrderData( Dictionary< string, System.Object > dictionary, string stName, ref PickupOrderData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PickupOrderData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];
				
				// This call goes to the static _Core overload. The extension overload of _Core is
				// not chosen here, because these arguments do not match its five-parameter form.
				ParseStruct_PickupOrderData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArray_PickupOrderData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref PickupOrderData[] target, ref StringBuilder stringBuilder )
		{
			ParseStructArray_PickupOrderData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Builds one PickupOrderData per map in the list. The array length always equals the
		/// list's Count.
		/// </summary>
		public static void ParseStructArray_PickupOrderData( Dictionary< string, System.Object > dictionary, string stName, ref PickupOrderData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PickupOrderData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					// A fresh instance per slot means fields whose keys are absent in one entry
					// come from the new instance and are never inherited from a neighbouring
					// entry.
					target[ _i ] = new PickupOrderData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
					
					ParseStruct_PickupOrderData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArrayArray_PickupOrderData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref PickupOrderData[][] target, ref StringBuilder stringBuilder )
		{
			ParseStructArrayArray_PickupOrderData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Jagged form: the outer list's entries must themselves be lists of maps, one inner array
		/// per entry.
		/// </summary>
		public static void ParseStructArrayArray_PickupOrderData( Dictionary< string, System.Object > dictionary, string stName, ref PickupOrderData[][] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list_out = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				target = new PickupOrderData[ _list_out.Count ][];

				int _i_out = 0;

				// An outer entry that is not a List<object> throws here, and the rows already
				// filled stay in target because target was assigned before the loop.
				foreach( System.Collections.Generic.List< System.Object > _list in _list_out )
				{
					target[ _i_out ] = new PickupOrderData[ _list.Count ];

					int _i = 0;
					
					foreach( System.Object _data in _list )
					{
						target[ _i_out ][ _i ] = new PickupOrderData();

						System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
						
						ParseStruct_PickupOrderData_Core( _dictionary, ref target[ _i_out ][ _i ], ref stringBuilder );

						_i++;
					}

					_i_out++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// UserData
		//
		static void ParseStruct_UserData_Core( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, ref UserData target, ref StringBuilder stringBuilder )
		{
			// Forwards to the static _Core overload and discards helper.
			ParseStruct_UserData_Core( dictionary, ref target, ref stringBuilder );
		}
		static void ParseStruct_UserData_Core( Dictionary< string, System.Object > dictionary, ref UserData target, ref StringBuilder stringBuilder )
		{
			// score and tutorial_flag are read with ParseLong and the other numeric keys with
			// ParseInt, matching the field types they write to. ref arguments must match the field
			// type exactly, so changing a field's type also means changing its parse call here.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "user_id", ref target.user_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "account_id", ref target.account_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "coin", ref target.coin, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "coin_buy", ref target.coin_buy, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "coin_free", ref target.coin_free, ref stringBuilder );
			// name and account_id are the only string fields of this record. Both are read with
			// ParseString into their fields by ref.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name", ref target.name, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "score", ref target.score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "player_rank", ref target.player_rank, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "player_exp", ref target.player_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "player_need_exp", ref target.player_need_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "player_total_exp", ref target.player_total_exp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "player_rank_max", ref target.player_rank_max, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "cp", ref target.cp, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "cp_free", ref target.cp_free, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "use_character_id", ref target.use_character_id, ref stringBuilder );
			// tutorial_step, tutorial_flag, tutorial_chara_id and tutorial_character_id are read
			// from separate keys. Renaming either character id key on one side only leaves its
			// field unfilled.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "tutorial_step", ref target.tutorial_step, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "tutorial_flag", ref target.tutorial_flag, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "tutorial_chara_id", ref target.tutorial_chara_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "tutorial_character_id", ref target.tutorial_character_id, ref stringBuilder );
		}

		public static void ParseStruct_UserData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref UserData target, ref StringBuilder stringBuilder )
		{
			ParseStruct_UserData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// A UserData read from the response always comes through this method or one of the list
		/// forms below. Each path creates a new instance before _Core runs.
		/// </summary>
		public static void ParseStruct_UserData( Dictionary< string, System.Object > dictionary, string stName, ref UserData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new UserData();

				// The value under stName must be a map of the user's fields. A list here throws
				// InvalidCastException before any field is read.
				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];
				
				ParseStruct_UserData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArray_UserData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref UserData[] target, ref StringBuilder stringBuilder )
		{
			ParseStructArray_UserData( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStructArray_UserData( Dictionary< string, System.Object > dictionary, string stName, ref UserData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// One UserData per map. For a list of three maps, target has length 3 and slots 0,
				// 1 and 2 are filled in list order.
				target = new UserData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new UserData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
					
					ParseStruct_UserData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArrayArray_UserData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref UserData[][] target, ref StringBuilder stringBuilder )
		{
			ParseStructArrayArray_UserData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Jagged form for UserData, built row by row as in the ClearSubMissionData version.
		/// </summary>
		public static void ParseStructArrayArray_UserData( Dictionary< string, System.Object > dictionary, string stName, ref UserData[][] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list_out = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// The outer length comes from the outer list, and each inner length is set per row
				// below.
				target = new UserData[ _list_out.Count ][];

				int _i_out = 0;

				foreach( System.Collections.Generic.List< System.Object > _list in _list_out )
				{
					target[ _i_out ] = new UserData[ _list.Count ];

					int _i = 0;
					
					foreach( System.Object _data in _list )
					{
						target[ _i_out ][ _i ] = new UserData();

						System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
						
						ParseStruct_UserData_Core( _dictionary, ref target[ _i_out ][ _i ], ref stringBuilder );

						_i++;
					}

					_i_out++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// CharacterListData
		//
		static void ParseStruct_CharacterListData_Core( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, ref CharacterListData target, ref StringBuilder stringBuilder )
		{
			// Forwards to the static _Core overload; helper is unused.
			ParseStruct_CharacterListData_Core( dictionary, ref target, ref stringBuilder );
		}
		static void ParseStruct_CharacterListData_Core( Dictionary< string, System.Object > dictionary, ref CharacterListData target, ref StringBuilder stringBuilder )
		{
			// This record carries a single key. A list of CharacterListData is therefore in effect
			// a list of character ids, each wrapped in its own object.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "character_id", ref target.character_id, ref stringBuilder );
		}

		public static void ParseStruct_CharacterListData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref CharacterListData target, ref StringBuilder stringBuilder )
		{
			ParseStruct_CharacterListData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Reads one CharacterListData from a nested map under stName. A missing stName adds one
		/// error line and leaves target unchanged.
		/// </summary>
		public static void ParseStruct_CharacterListData( Dictionary< string, System.Object > dictionary, string stName, ref CharacterListData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new CharacterListData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];
				
				ParseStruct_CharacterListData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArray_CharacterListData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref CharacterListData[] target, ref StringBuilder stringBuilder )
		{
			ParseStructArray_CharacterListData( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStructArray_CharacterListData( Dictionary< string, System.Object > dictionary, string stName, ref CharacterListData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// An empty list yields a zero-length array, which callers can tell apart from a
				// missing key: a missing key leaves target unchanged and adds an error line.
				target = new CharacterListData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new CharacterListData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
					
					ParseStruct_CharacterListData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArrayArray_CharacterListData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref CharacterListData[][] target, ref StringBuilder stringBuilder )
		{
			ParseStructArrayArray_CharacterListData( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStructArrayArray_CharacterListData( Dictionary< string, System.Object > dictionary, string stName, ref CharacterListData[][] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list_out = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// Rows are allocated one at a time, so a row for an empty inner list is a
				// zero-length array, not null.
				target = new CharacterListData[ _list_out.Count ][];

				int _i_out = 0;

				foreach( System.Collections.Generic.List< System.Object > _list in _list_out )
				{
					target[ _i_out ] = new CharacterListData[ _list.Count ];

					int _i = 0;
					
					foreach( System.Object _data in _list )
					{
						target[ _i_out ][ _i ] = new CharacterListData();

						System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
						
						ParseStruct_CharacterListData_Core( _dictionary, ref target[ _i_out ][ _i ], ref stringBuilder );

						_i++;
					}

					_i_out++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// RankingHistory
		//
		static void ParseStruct_RankingHistory_Core( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, ref RankingHistory target, ref StringBuilder stringBuilder )
		{
			// Forwards to the static _Core overload without reading helper.
			ParseStruct_RankingHistory_Core( dictionary, ref target, ref stringBuilder );
		}
		static void ParseStruct_RankingHistory_Core( Dictionary< string, System.Object > dictionary, ref RankingHistory target, ref StringBuilder stringBuilder )
		{
			// name_month and name_week are read as separate strings, and rank and score as
			// numbers. score uses ParseLong, like UserData.score.
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name_month", ref target.name_month, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "name_week", ref target.name_week, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "rank", ref target.rank, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "score", ref target.score, ref stringBuilder );
		}

		public static void ParseStruct_RankingHistory( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref RankingHistory target, ref StringBuilder stringBuilder )
		{
			ParseStruct_RankingHistory( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form. PersonalData reads its ranking histories through the list form
		/// below, not through this method.
		/// </summary>
		public static void ParseStruct_RankingHistory( Dictionary< string, System.Object > dictionary, string stName, ref RankingHistory target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new RankingHistory();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];
				
				ParseStruct_RankingHistory_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArray_RankingHistory( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref RankingHistory[] target, ref StringBuilder stringBuilder )
		{
			ParseStructArray_RankingHistory( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Called by ParseStruct_PersonalData_Core for both ranking-history keys. Each entry of
		/// those lists becomes one RankingHistory here, with its fields read through _Core.
		/// </summary>
		public static void ParseStructArray_RankingHistory( Dictionary< string, System.Object > dictionary, string stName, ref RankingHistory[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// Sizing from Count before the loop keeps the array and the list the same length,
				// even when an entry's own keys are missing.
				target = new RankingHistory[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new RankingHistory();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
					
					ParseStruct_RankingHistory_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArrayArray_RankingHistory( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref RankingHistory[][] target, ref StringBuilder stringBuilder )
		{
			ParseStructArrayArray_RankingHistory( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStructArrayArray_RankingHistory( Dictionary< string, System.Object > dictionary, string stName, ref RankingHistory[][] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list_out = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// The outer array holds one RankingHistory row per inner list, and each row is
				// filled in that list's order.
				target = new RankingHistory[ _list_out.Count ][];

				int _i_out = 0;

				foreach( System.Collections.Generic.List< System.Object > _list in _list_out )
				{
					target[ _i_out ] = new RankingHistory[ _list.Count ];

					int _i = 0;
					
					foreach( System.Object _data in _list )
					{
						target[ _i_out ][ _i ] = new RankingHistory();

						System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
						
						ParseStruct_RankingHistory_Core( _dictionary, ref target[ _i_out ][ _i ], ref stringBuilder );

						_i++;
					}

					_i_out++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		//
		// PersonalData
		//
		static void ParseStruct_PersonalData_Core( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, ref PersonalData target, ref StringBuilder stringBuilder )
		{
			// Forwards to the static _Core overload and ignores helper.
			ParseStruct_PersonalData_Core( dictionary, ref target, ref stringBuilder );
		}
		static void ParseStruct_PersonalData_Core( Dictionary< string, System.Object > dictionary, ref PersonalData target, ref StringBuilder stringBuilder )
		{
			// Scalar keys come first and the two nested lists last, so the error lines for this
			// record follow that order in the builder.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "player_level", ref target.player_level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "leader_character_id", ref target.leader_character_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "leader_character_level", ref target.leader_character_level, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "invite_id", ref target.invite_id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseLong( dictionary, "high_score", ref target.high_score, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "play_count", ref target.play_count, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "max_combo", ref target.max_combo, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "have_character_num", ref target.have_character_num, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "clear_mission_num", ref target.clear_mission_num, ref stringBuilder );
			// Both history keys must hold lists of maps. A missing key appends "convert error
			// weekly_ranking_history" or "convert error rival_ranking_history" and leaves that
			// field untouched, while the other history is still parsed.
			ParseStructArray_RankingHistory( dictionary, "weekly_ranking_history", ref target.weekly_ranking_history, ref stringBuilder );
			ParseStructArray_RankingHistory( dictionary, "rival_ranking_history", ref target.rival_ranking_history, ref stringBuilder );
		}

		public static void ParseStruct_PersonalData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref PersonalData target, ref StringBuilder stringBuilder )
		{
			ParseStruct_PersonalData( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Reads one PersonalData, including its two nested RankingHistory arrays, from the map
		/// under stName. All error lines go into the same builder.
		/// </summary>
		public static void ParseStruct_PersonalData( Dictionary< string, System.Object > dictionary, string stName, ref PersonalData target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new PersonalData();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];
				
				// _Core fills the scalar fields and then recurses into
				// ParseStructArray_RankingHistory, so a single call here can add several error
				// lines.
				ParseStruct_PersonalData_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArray_PersonalData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref PersonalData[] target, ref StringBuilder stringBuilder )
		{
			ParseStructArray_PersonalData( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStructArray_PersonalData( Dictionary< string, System.Object > dictionary, string stName, ref PersonalData[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// One PersonalData per map. Each element's nested history arrays are allocated
				// separately, so elements share no arrays.
				target = new PersonalData[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new PersonalData();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
					
					ParseStruct_PersonalData_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArrayArray_PersonalData( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref PersonalData[][] target, ref StringBuilder stringBuilder )
		{
			ParseStructArrayArray_PersonalData( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStructArrayArray_PersonalData( Dictionary< string, System.Object > dictionary, string stName, ref PersonalData[][] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list_out = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// Only the outer array is created here. Each row, and each element's nested
				// history arrays, are created inside the loop.
				target = new PersonalData[ _list_out.Count ][];

				int _i_out = 0;

				foreach( System.Collections.Generic.List< System.Object > _list in _list_out )
				{
					target[ _i_out ] = new PersonalData[ _list.Count ];

					int _i = 0;
					
					foreach( System.Object _data in _list )
					{
						target[ _i_out ][ _i ] = new PersonalData();

						System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
						
						ParseStruct_PersonalData_Core( _dictionary, ref target[ _i_out ][ _i ], ref stringBuilder );

						_i++;
					}

					_i_out++;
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
		static void ParseStruct_Award_Core( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, ref Award target, ref StringBuilder stringBuilder )
		{
			// Forwards to the static _Core overload; helper is never read.
			ParseStruct_Award_Core( dictionary, ref target, ref stringBuilder );
		}
		static void ParseStruct_Award_Core( Dictionary< string, System.Object > dictionary, ref Award target, ref StringBuilder stringBuilder )
		{
			// id and tap_effect are read with ParseInt, while tap_param is read as a string and
			// stored unparsed.
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "id", ref target.id, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseInt( dictionary, "tap_effect", ref target.tap_effect, ref stringBuilder );
			Framework.ServerResponseParseHelper.ParseString( dictionary, "tap_param", ref target.tap_param, ref stringBuilder );
		}

		public static void ParseStruct_Award( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref Award target, ref StringBuilder stringBuilder )
		{
			ParseStruct_Award( dictionary, stName, ref target, ref stringBuilder );
		}

		/// <summary>
		/// Single-object form for Award. The flow is the same as in the other sections: key check,
		/// new instance, cast to a map, field copy.
		/// </summary>
		public static void ParseStruct_Award( Dictionary< string, System.Object > dictionary, string stName, ref Award target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				target = new Award();

				System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)dictionary[ stName ];
				
				ParseStruct_Award_Core( _dictionary, ref target, ref stringBuilder );
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArray_Award( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref Award[] target, ref StringBuilder stringBuilder )
		{
			ParseStructArray_Award( dictionary, stName, ref target, ref stringBuilder );
		}

		public static void ParseStructArray_Award( Dictionary< string, System.Object > dictionary, string stName, ref Award[] target, ref StringBuilder stringBuilder )
		{
			if( dictionary.ContainsKey( stName ) )
			{
				System.Collections.Generic.List< System.Object > _list = (System.Collections.Generic.List< System.Object >)dictionary[ stName ];

				// The array length equals the list's Count. With an empty list it is zero and no
				// Award is created.
				target = new Award[ _list.Count ];

				int _i = 0;

				foreach( System.Object _data in _list )
				{
					target[ _i ] = new Award();

					System.Collections.Generic.Dictionary< string, System.Object > _dictionary = (System.Collections.Generic.Dictionary< string, System.Object >)_data;
					
					// Each slot is passed by ref, so the three Award fields are written directly
					// into the array element.
					ParseStruct_Award_Core( _dictionary, ref target[ _i ], ref stringBuilder );

					_i++;
				}
			}
			else
			{
				stringBuilder.AppendLine( "convert error " + stName );
			}
		}

		public static void ParseStructArrayArray_Award( this Framework.ServerResponseParseHelper helper, Dictionary< string, System.Object > dictionary, string stName, ref Award[][] target, ref StringBuilder stringBuilder )
		{
			// Like the other extension overloads, this one ignores helper. It forwards to the
			// static ParseStructArrayArray_Award overload that takes the same remaining arguments,
			// passing target and the builder by ref.
			ParseStructArrayArray_Award( dictionary, stName, ref target, ref stringBuilder );
		}
	}
}
