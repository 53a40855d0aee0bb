/*
 * Maps sound effect enum values to cue parameters and cue sheet names. Cues.GetParam turns an
 * eSE_ID into a position in a fixed table of cue name and numeric ID pairs, and SheetNames.Query
 * turns the same enum value into the name of the sheet that cue belongs to by range. Both rely on
 * the enum values running from 1 in the same order as the table, so the table order and the ranges
 * in Query must change together with the enum.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Framework;
using SGNFW.Common;
namespace Telrorex.sound {
public static class SE {
  // 表からキューシート名規則に基づいて命名文字列を生成
  /////////////////////////////////////
  // Cue名作成
  /////////////////////////////////////
  public static class Cues {
    /// <summary>
    /// Sentinel name and ID for an invalid cue; GetParam itself reports an unknown id with null
    /// rather than with these.
    /// </summary>
    public static readonly string InvalidName    = "Invalid";
    public static readonly int    InvalidID      = -1;
    /// <summary>
    /// Order is the contract: entry k belongs to enum value k+1, and the groups follow sheet order
    /// gacha (7), puzzle (38), result (12), room (3), skill (48), sys (4), 112 entries in all,
    /// matching the ranges in SheetNames.Query. The numeric IDs are carried as data and play no
    /// part in the lookup, and the skill names are not in numeric order, so a new entry goes by
    /// enum position rather than by name.
    /// </summary>
    private static readonly ReadOnlyCollection<Params> array = Array.AsReadOnly<Params>
    (new Params[]
    {
      new Params("se_gacha_audition_book_open"      , 400001 ),
      new Params("se_gacha_audition_book_appear"    , 400002 ),
      new Params("se_gacha_audition_door_open"      , 400003 ),
      new Params("se_gacha_audition_shine"          , 400004 ),
      new Params("se_gacha_gauge"                   , 400005 ),
      new Params("se_gacha_audition_box_open"       , 400006 ),
      new Params("se_gacha_audition_box_appear"     , 400007 ),

      new Params("se_puzzle_countdown"              , 200001 ),
      new Params("se_puzzle_start"                  , 200002 ),
      new Params("se_puzzle_finish"                 , 200003 ),
      new Params("se_puzzle_buzzer_applause"        , 200004 ),
      new Params("se_puzzle_end_applause"           , 200005 ),
      new Params("se_puzzle_timeplus"               , 200006 ),
      new Params("se_puzzle_timeplus_clock"         , 200007 ),
      new Params("se_puzzle_piece_tap"              , 200008 ),
      new Params("se_puzzle_piece_stick1"           , 200009 ),
      new Params("se_puzzle_piece_stick2"           , 200010 ),
      new Params("se_puzzle_piece_stick3"           , 200011 ),
      new Params("se_puzzle_piece_stick4"           , 200012 ),
      new Params("se_puzzle_piece_stick5"           , 200013 ),
      new Params("se_puzzle_piece_match1"           , 200014 ),
      new Params("se_puzzle_piece_match2"           , 200015 ),
      new Params("se_puzzle_piece_match3"           , 200016 ),
      new Params("se_puzzle_piece_match4"           , 200017 ),
      new Params("se_puzzle_piece_match5"           , 200018 ),
      new Params("se_puzzle_piece_miss"             , 200019 ),
      new Params("se_puzzle_sp_piece_tap"           , 200020 ),
      new Params("se_puzzle_sp_piece_pinball"       , 200021 ),
      new Params("se_puzzle_sp_piece_magnet"        , 200022 ),
      new Params("se_puzzle_sp_piece_time"          , 200023 ),
      new Params("se_puzzle_sp_piece_clear"         , 200024 ),
      new Params("se_puzzle_fever_start"            , 200025 ),
      new Params("se_puzzle_skill_clear"            , 200026 ),
      new Params("se_puzzle_sp_piece_appear"        , 200027 ),
      new Params("se_puzzle_final_count5"           , 200028 ),
      new Params("se_puzzle_final_count4"           , 200029 ),
      new Params("se_puzzle_final_count3"           , 200030 ),
      new Params("se_puzzle_final_count2"           , 200031 ),
      new Params("se_puzzle_final_count1"           , 200032 ),
      new Params("se_puzzle_final_count0"           , 200033 ),
      new Params("se_puzzle_tutorial_clear"         , 200034 ),
      new Params("se_puzzle_light_to_roulette"      , 200035 ),
      new Params("se_puzzle_roulette"               , 200036 ),
      new Params("se_puzzle_bonus_get"              , 200037 ),
      new Params("se_puzzle_bonus_piece_count"      , 200038 ),

      new Params("se_result_gauge"                  , 300001 ),
      new Params("se_result_exp"                    , 300002 ),
      new Params("se_result_count"                  , 300003 ),
      new Params("se_result_highscore_lvup"         , 300004 ),
      new Params("se_result_cracker"                , 300005 ),
      new Params("se_result_dailymission_clear"     , 300006 ),
      new Params("se_result_light_to_level"         , 300007 ),
      new Params("se_result_treasure_box_open"      , 300008 ),
      new Params("se_result_treasure_box_add"       , 300009 ),
      new Params("se_result_obj_tap"                , 300010 ),
      new Params("se_result_obj_move"               , 300011 ),
      new Params("se_result_obj_set"                , 300012 ),

      new Params("se_room_obj_tap"                  , 600001 ),
      new Params("se_room_obj_move"                 , 600002 ),
      new Params("se_room_obj_set"                  , 600003 ),

      new Params("se_skill_gauge_full"              , 500001 ),
      new Params("se_skill_start"                   , 500002 ),

      new Params("se_skill_001"                     , 500003 ),
      new Params("se_skill_002"                     , 500004 ),
      new Params("se_skill_006"                     , 500005 ),
      new Params("se_skill_008"                     , 500006 ),
      new Params("se_skill_009"                     , 500007 ),
      new Params("se_skill_012"                     , 500008 ),
      new Params("se_skill_013"                     , 500009 ),
      new Params("se_skill_014"                     , 500010 ),
      new Params("se_skill_015"                     , 500011 ),
      new Params("se_skill_016"                     , 500012 ),
      new Params("se_skill_017"                     , 500013 ),
      new Params("se_skill_021"                     , 500014 ),
      new Params("se_skill_026"                     , 500015 ),
      new Params("se_skill_029"                     , 500016 ),
      new Params("se_skill_030"                     , 500017 ),
      new Params("se_skill_033"                     , 500018 ),
      new Params("se_skill_061"                     , 500019 ),
      new Params("se_skill_031"                     , 500020 ),
      new Params("se_skill_032"                     , 500021 ),
      new Params("se_skill_034"                     , 500022 ),
      new Params("se_skill_035"                     , 500023 ),
      new Params("se_skill_043"                     , 500024 ),
      new Params("se_skill_047"                     , 500025 ),
      new Params("se_skill_050"                     , 500026 ),
      new Params("se_skill_055"                     , 500027 ),
      new Params("se_skill_059"                     , 500028 ),
      new Params("se_skill_066"                     , 500029 ),
      new Params("se_skill_037"                     , 500030 ),
      new Params("se_skill_038"                     , 500031 ),
      new Params("se_skill_064"                     , 500032 ),
      new Params("se_skill_065"                     , 500033 ),
      new Params("se_skill_067"                     , 500034 ),
      new Params("se_skill_036"                     , 500035 ),
      new Params("se_skill_040"                     , 500036 ),
      new Params("se_skill_046"                     , 500037 ),
      new Params("se_skill_053"                     , 500038 ),
      new Params("se_skill_056"                     , 500039 ),
      new Params("se_skill_058"                     , 500040 ),
      new Params("se_skill_093"                     , 500041 ),
      new Params("se_skill_098"                     , 500042 ),
      new Params("se_skill_100"                     , 500043 ),
      new Params("se_skill_102"                     , 500044 ),
      new Params("se_skill_103"                     , 500045 ),
      new Params("se_skill_076"                     , 500046 ),
      new Params("se_skill_075"                     , 500047 ),
      new Params("se_skill_086"                     , 500048 ),

      new Params("se_sys_ok"                        , 100001 ),
      new Params("se_sys_ng"                        , 100002 ),
      new Params("se_sys_select"                    , 100003 ),
      new Params("se_sys_mission_clear"             , 100004 ),
    } );

    /// <summary>
    /// Example: an enum value of 8 gives idx 7, which is se_puzzle_countdown with ID 200001, and
    /// Query maps the same value 8 to se_puzzle.
    /// </summary>
    public static Params GetParam( eSE_ID id ) {
      int idx = (int)id - 1;
      if( id == eSE_ID.None )                         return null; // idx == -1
      // Values beyond the 112 entries return null rather than throwing.
      if( array.Count <= idx )                       return null; // プログラミングミス
      // The table is a ReadOnlyCollection and Params exposes only getters, so a returned entry
      // cannot alter the shared table.
      return array[ idx ];
    }

      /// <summary>
      /// Immutable pair of a cue name and its numeric ID, fixed at construction.
      /// </summary>
      public class Params {
      private string name;
      private int    id;

      public Params( string name, int id ) {
        this.name = name;
        this.id   = id;
      }
      public string Name {
        get { return name; }
      }

      public int ID {
        get { return id; }
      }
    }
  }

  /////////////////////////////////////
  // シート名作成
  /////////////////////////////////////
  public enum eSheetID {
    /// <summary>
    /// Member names are the sheet names themselves, since Query returns them through ToString.
    /// </summary>
    se_gacha,
    se_puzzle,
    se_result,
    se_room,
    se_skill,
    se_sys,
  }

  public static class SheetNames {
    // 表からシート名規則に基づいて命名文字列を生成
    public static string Query( eSE_ID id ) {
      // Ranges are inclusive and mirror the group sizes of the Cues table. Example: 60 falls in
      // 58-60 and returns "se_room", the sheet of entry 60, se_room_obj_set.
      int _id = (int)id;
      if( 1 <= _id && _id <= 7 )     return eSheetID.se_gacha.ToString();
      if( 8 <= _id && _id <= 45 )    return eSheetID.se_puzzle.ToString();
      if( 46 <= _id && _id <= 57 )   return eSheetID.se_result.ToString();
      if( 58 <= _id && _id <= 60 )   return eSheetID.se_room.ToString();
      // The skill sheet spans 48 values: the gauge-full and start cues plus 46 numbered skill
      // cues.
      if( 61 <= _id && _id <= 108 )  return eSheetID.se_skill.ToString();
      if( 109 <= _id && _id <= 112 ) return eSheetID.se_sys.ToString();
      // Zero, negative and out-of-range values all land here.
      return InvalidName;
    }

    /// <summary>
    /// Same text as Cues.InvalidName but kept as a separate field.
    /// </summary>
    public static readonly string InvalidName = "Invalid";
  }
}
}
