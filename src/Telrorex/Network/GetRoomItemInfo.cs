using MiniJSON;

namespace Telrorex.Network {
    /// <summary>
    /// プライズ用共通データ
    /// </summary>
    public class PrizeData
    {
        /// <summary>
        /// プライズタイプ
        /// <list type="table">
        /// <item><term>0</term><description>キャラクター</description></item>
        /// <item><term>1</term><description>PB道具</description></item>
        /// <item><term>2</term><description>房内アイテム</description></item>
        /// <item><term>3</term><description>スキルチケット</description></item>
        /// </list>
        /// </summary>
        public int prize_type;
        /// <summary>
        /// 0:キャラクターID, 1:PB道具ID, 2:房内アイテムID
        /// </summary>
        public int prize_id;
        /// <summary>
        /// 個数
        /// </summary>
        public int prize_num;
    }

    /// <summary>
    /// 房内アイテム配置データ
    /// </summary>
    public class RoomItemData
    {
        /// <summary>
        /// Id of the placed item.
        /// </summary>
        public int id;
        /// <summary>
        /// 配置位置(中心からのX座標)
        /// </summary>
        public int x;
        /// <summary>
        /// 配置位置(中心からのY座標)
        /// </summary>
        public int y;
        /// <summary>
        /// 表示順序プライオリティ
        /// </summary>
        public int type;

        /// <summary>
        /// 所持数
        /// </summary>
        public int num;

        /// <summary>
        /// 配置しているアイテムの数
        /// </summary>
        public int use_num;
        /// <summary>
        /// アイテム名称
        /// </summary>
        public string name;
        /// <summary>
        /// アイテム説明
        /// </summary>
        public string desc;
        /// <summary>
        /// スキル経験値アップ率
        /// </summary>
        public int param_exp;

        /// <summary>
        /// スコアゲージ経験値アップ率
        /// </summary>
        public int param_pscore;

        /// <summary>
        /// 制限時間UP秒
        /// </summary>
        public int param_time;

        /// <summary>
        /// スコアアップ率
        /// </summary>
        public int param_score;

        /// <summary>
        /// Extra type and value pairs, besides the fixed param_ fields.
        /// </summary>
        public RoomItemParameter[] param_list;
    }

    /// <summary>
    /// 房内アイテムパラメータ
    /// </summary>
    public class RoomItemParameter
    {
        /// <summary>
        /// type decides how param is read.
        /// </summary>
        public int type;

        public int param;
    }

    /// <summary>
    /// 房内アイテム配置設定データ
    /// </summary>
    public class RoomItemSetData
    {
        /// <summary>
        /// アイテムのユニークID
        /// </summary>
        public int item_id;

        /// <summary>
        /// 配置位置のX座標
        /// </summary>
        public int loc_x;

        /// <summary>
        /// 配置位置のY座標
        /// </summary>
        public int loc_y;
    }

    /// <summary>
    /// Saved room layout slot.
    /// </summary>
    public class RoomSaveSlotData
    {
        public int save_slot;

        /// <summary>
        /// 保存した際に入力した部屋名称
        /// </summary>
        public string name;

        /// <summary>
        /// データの最終保存時間
        /// </summary>
        public string update_time;
    }

    /// <summary>
    /// アイテム毎の取得ボーナスデータ
    /// </summary>
    public class RoomItemBonusData
    {
        /// <summary>
        /// 取得ボーナスの種類
        /// </summary>
        public int bonus_type;
        /// <summary>
        /// パラメータリスト
        /// </summary>
        public RoomItemBonusParam[] param_list;
    }

    /// <summary>
    /// 取得ボーナスパラメータ
    /// </summary>
    public class RoomItemBonusParam
    {
        /// <summary>
        /// 下限値
        /// </summary>
        public int min_param;
        /// <summary>
        /// ボーナス値(%)
        /// </summary>
        public int bonus_value;
    }

    /// <summary>
    /// Shop product bought with CP.
    /// </summary>
    public class ShopProductData
    {
        /// <summary>
        /// プロダクトID
        /// </summary>
        public int product_id;

        /// <summary>
        /// 購入で必要なCP
        /// </summary>
        public int price_cp;

        /// <summary>
        /// プライズタイプ
        /// <list type="table">
        /// <item><term>0</term><description>キャラクター</description></item>
        /// <item><term>1</term><description>PB道具</description></item>
        /// </list>
        /// </summary>
        public int prize_type;

        /// <summary>
        /// キャラクター ID / PB道具IDを格納
        /// </summary>
        public int prize_id;

        /// <summary>
        /// プライズ付与数
        /// </summary>
        public int prize_num;

        /// <summary>
        /// プライズ付与数基礎値
        /// </summary>
        public int prize_base_num;

        /// <summary>
        /// プライズボーナス付与数
        /// </summary>
        public int prize_bonus_num;

        /// <summary>
        /// 割引対象フラグ true:割引対象 false:対象外
        /// </summary>
        public int sale_flg;

        /// <summary>
		/// 割引率(％)
        /// </summary>
        public int bonus_percent;

        /// <summary>
        /// 限定販売時の説明メッセージ
        /// </summary>
        public string sales_msg;
    }

    /// <summary>
    /// Point shop item; new_item_flg is an int flag.
    /// </summary>
    public class PointShopItemData
    {
        /// <summary>
        /// アイテムの種類ID
        /// </summary>
        public int	shop_item_id;

        /// <summary>
        /// アイテム名称
        /// </summary>
        public string item_name;

        /// <summary>
        /// アイテムに必要なポイント
        /// </summary>
        public int	price;

        /// <summary>
        /// Int flag for marking the item as new.
        /// </summary>
        public int new_item_flg;

        public PrizeData	prize_data;
    }

    /// <summary>
    /// Sub mission: the ordering character, its orders and the completion bonus.
    /// </summary>
    public class SubMissionData
    {
        public OrderCharacterData order_character_data;

        public OrderCompleteBonusData complete_bonus;

        public OrderData[] order_list;
    }    
    /// <summary>
    /// Parts ids used to build the order character.
    /// </summary>
    public class OrderCharacterData {
        /// <summary>
        /// オーダーキャラID
        /// </summary>
        public int order_character_id;

        /// <summary>
        /// orderキャラ紹介用テキスト
        /// </summary>
        public string order_character_info;

        /// <summary>
        /// 顔パーツID
        /// </summary>
        public int face;

        /// <summary>
        /// 身体パーツID
        /// </summary>
        public int body;

        /// <summary>
        /// 髪パーツID
        /// </summary>
        public int hair;

        /// <summary>
        /// 服装パーツID
        /// </summary>
        public int cloth;
    }

    /// <summary>
    /// Single order; count is progress.
    /// </summary>
    public class OrderData
    {
        /// <summary>
        /// オーダーパターン
        /// </summary>
        public int index;

        /// <summary>
        /// 表示テキスト
        /// </summary>
        public string message;

        /// <summary>
        /// オーダークリアフラグ 0:未クリア, 1:クリア
        /// </summary>
        public int clear_flg;

        /// <summary>
        /// 進行済みのオーダー回数
        /// </summary>
        public int count;

        /// <summary>
        /// クリア特典タイプ
        /// </summary>
        public int count_type;

        /// <summary>
        /// クリア特典タイプ
        /// </summary>
        public int prize_type;

        /// <summary>
        /// 特典ID
        /// </summary>
        public int prize_id;

        /// <summary>
        /// 特典数
        /// </summary>
        public int prize_num;
    }
    /// <summary>
    /// Bonus given when all orders are done.
    /// </summary>
    public class OrderCompleteBonusData
    {

        /// <summary>
        /// 表示テキスト
        /// </summary>
        public string message;

        /// <summary>
        /// コンプリートボーナスクリアフラグ 0:未クリア, 1:クリア
        /// </summary>
        public int clear_flg;

        /// <summary>
        /// クリア特典タイプ
        /// </summary>
        public int prize_type;

        /// <summary>
        /// 特典ID
        /// </summary>
        public int prize_id;

        /// <summary>
        /// 特典数
        /// </summary>
        public int prize_num;
    }
    /// <summary>
    /// Cleared order with its character.
    /// </summary>
    public class ClearSubMissionData
    {
        /// <summary>
        /// オーダーキャラID
        /// </summary>
        public int order_character_id;

        /// <summary>
        /// orderキャラ紹介用テキスト
        /// </summary>
        public string info;
        /// <summary>
        /// The order that was cleared.
        /// </summary>
        public OrderData order_data;
    }
    /// <summary>
    /// Featured order with its character.
    /// </summary>
    public class PickupOrderData {
        /// <summary>
        /// オーダーパターン
        /// </summary>
        public int index;

        /// <summary>
        /// 表示テキスト
        /// </summary>
        public string message;

        /// <summary>
        /// オーダークリアフラグ 0:未クリア, 1:クリア
        /// </summary>
        public int clear_flg;

        /// <summary>
        /// オーダーキャラID
        /// </summary>
        public OrderCharacterData order_character_data;
    }

    /// <summary>
    /// ユーザーデータ
    /// </summary>
    public class UserData
    {
        /// <summary>
        /// ユーザーのUID
        /// </summary>
        public int user_id;

        /// <summary>
        /// 課金において利用するid?
        /// </summary>
        public string account_id;

        /// <summary>
        /// 所持coin
        /// </summary>
        public int coin;

        /// <summary>
        /// coin is split into bought and free parts.
        /// </summary>
        public int coin_buy;

        public int coin_free;

        /// <summary>
        /// ユーザー名
        /// </summary>
        public string name;

        /// <summary>
        /// スコア
        /// </summary>
        public long score;

        /// <summary>
        /// ランク
        /// </summary>
        public int player_rank;

        /// <summary>
        /// ランク経験値
        /// </summary>
        public int player_exp;

        /// <summary>
        /// 次のランクに必要な経験値
        /// </summary>
        public int player_need_exp;

        /// <summary>
        /// Total experience and the rank cap.
        /// </summary>
        public int player_total_exp;

        public int player_rank_max;

        /// <summary>
        /// 所持cp
        /// </summary>
        public int cp;

        /// <summary>
        /// cp is split into bought and free parts.
        /// </summary>
        public int cp_buy;

        public int cp_free;

        /// <summary>
        /// 編集チームの団長キャラクターのID
        /// </summary>
        public int use_character_id;

        /// <summary>
        /// チュートリアルで一部ユーザーデータを渡すようにしてみた
        /// </summary>
        public int tutorial_step;

        /// <summary>
        /// チュートリアルで一部ユーザーデータを渡すようにしてみた
        /// </summary>
        public long tutorial_flag;

        /// <summary>
        /// チュートリアルで一部ユーザーデータを渡すようにしてみた
        /// </summary>
        public int tutorial_chara_id;

        /// <summary>
        /// チュートリアルで一部ユーザーデータを渡すようにしてみた
        /// </summary>
        public int tutorial_character_id;
    }

    /// <summary>
    /// ランキング履歴
    /// </summary>
    public class RankingHistory
    {
        /// <summary>
        /// 月間ランキング開催日がキーになる
        /// </summary>
        public string name_month;

        /// <summary>
        /// 週間ランキング開催日がキーになる
        /// </summary>
        public string name_week;

        /// <summary>
        /// 最終ランキング順位
        /// </summary>
        public int rank;

        /// <summary>
        /// そのときのハイスコア
        /// </summary>
        public long score;
    }

    /// <summary>
    /// 個人情報
    /// </summary>
    public class PersonalData
    {
        /// <summary>
        /// プレイヤーレベル
        /// </summary>
        public int player_level;

        /// <summary>
        /// リーダーキャラクター
        /// </summary>
        public int leader_character_id;

        /// <summary>
        /// リーダーキャラのレベル
        /// </summary>
        public int leader_character_level;

        /// <summary>
        /// 招待ID
        /// </summary>
        public string invite_id;

        /// <summary>
        /// ハイスコア
        /// </summary>
        public long high_score;

        /// <summary>
        /// 総プレイ回数
        /// </summary>
        public int play_count;

        /// <summary>
        /// 最大コンボ
        /// </summary>
        public int max_combo;

        /// <summary>
        /// 所持キャラ数
        /// </summary>
        public int have_character_num;

        /// <summary>
        /// クリアしてるオーダー回数
        /// </summary>
        public int clear_mission_num;

        /// <summary>
        /// 直近３週間のランキング順位
        /// </summary>
        public RankingHistory[] weekly_ranking_history;

        /// <summary>
        /// ライバル募集履歴
        /// </summary>
        public RankingHistory[] rival_ranking_history;
    }

    /// <summary>
    /// Award with its tap effect and parameter.
    /// </summary>
    public class Award
    {
        public int	id;
        
        public int	tap_effect;
        
        public string	tap_param;
    }

    public class CharacterListData
    {
        public int character_id;

        /// <summary>
        /// Empty constructor, kept so a parameterless constructor exists next to the one that takes
        /// an id.
        /// </summary>
        public CharacterListData()
        {
        }

        public CharacterListData(int charaId)
        {
            character_id = charaId;
        }
    }
}
