namespace Telrorex.Network
{
	/// <summary>
	/// お知らせ情報
	/// </summary>
	public class CmnMessage
	{
		/// <summary>
		/// id of one notice message.
		/// </summary>
		public int id;
		
		public string message;
	}
	
	/// <summary>
	/// キャラクター情報
	/// </summary>
	public class CharacterBase
	{
		/// <summary>
		/// Server character master entry; names is an array, which suggests one entry per language.
		/// </summary>
		public int id;
		
		public string[] names;
		
		public int color;

		public int fairytale_id;
		
		/// @deprecated
		public int sprite_id;
		
		public int shape;
		
		/// @deprecated
		public int skill_id;
		
		/// @deprecated
		public string skill_name;
		
		/// @deprecated
		public string[] skill_descriptions;
		
		/// @deprecated
		public string[] skill_effect_description;
		
		/// @deprecated
		public int skill_level_max;
		
		/// <summary>
		/// Starting score and level cap for a new character.
		/// </summary>
		public int default_score;
		
		public int default_max_level;

		/// @deprecated
		public int exp_type;
	}
	
	/// <summary>
	/// パズルアイテム情報
	/// </summary>
	public class PuzzleItemBase
	{
		/// <summary>
		/// Price of a puzzle item in the master data.
		/// </summary>
		public int puzzle_item_id;
		
		public string[] names;
		
		public string[] descriptions;

        public int price;
	}
	
	/// <summary>
	/// グランマテーブル
	/// </summary>
	public class SkillExpBase
	{
		/// <summary>
		/// One row of a level table: the total experience up to this level and the amount needed
		/// for the next.
		/// </summary>
		public int lv;
		
		public int acc_exp;
		
		public int next_need_exp;
	}
	
	/// <summary>
	/// おとぎ話情報
	/// </summary>
	public class FairytaleBase
	{
		public int id;
		
		public string[] names;
		
		public string normal_bgm_name;
		
		public string fever_bgm_name;
	}
	
	/// <summary>
	/// プレイヤーランク情報
	/// </summary>
	public class UserRankBase
	{
		/// <summary>
		/// Player rank table with the same row shape as SkillExpBase.
		/// </summary>
		public int lv;
		
		public int acc_exp;
		
		public int next_need_exp;
	}

	/// <summary>
	/// 実績情報
	/// </summary>
	public class AwardBase
	{
		/// <summary>
		/// file_name points to the asset shown for this award.
		/// </summary>
		public int id;
		
		public string[] names;
		
		public string file_name;
	}

    /// <summary>
    /// ルームアイテム情報
    /// </summary>
    public class RoomItemBase
    {
        /// <summary>
        /// Master id of the room item.
        /// </summary>
        public int id;
        /// <summary>
        /// レアリティ
        /// <list type="table">
        /// <item><term>0</term><description>Common</description></item>
        /// <item><term>1</term><description>Rare</description></item>
        /// <item><term>2</term><description>SR</description></item>
        /// <item><term>3</term><description>UR</description></item>
        /// <item><term>4</term><description>SSR</description></item>
        /// </list>
        /// </summary>
        public int rarity;
        /// <summary>
        /// アイテムの種類
        /// <list type="table">
        /// <item><term>0</term><description>装飾品</description></item>
        /// <item><term>1</term><description>壁紙</description></item>
        /// <item><term>2</term><description>画材</description></item>
        /// <item><term>3</term><description>マグネット</description></item>
        /// <item><term>4</term><description>ピンボール</description></item>
        /// <item><term>5</term><description>VIPチケット</description></item>
        /// </list>
        /// </summary>
        public int type;
        /// <summary>
        /// type毎に参照する属性値
        /// <list type="table">
        /// <item><term>0:装飾品</term><description>Effect_id</description></item>
        /// <item><term>1:壁紙</term><description>DesignClothId</description></item>
        /// <item><term>2:画材</term><description>DesignClothId</description></item>
        /// <item><term>3:マグネット</term><description>DesignClothId</description></item>
        /// <item><term>4:ピンボール</term><description>DesignClothId</description></item>
        /// </list>
        /// </summary>
        public int kind;
        /// <summary>
        /// 表示位置(X座標)
        /// </summary>
        public int x;
        /// <summary>
        /// 表示位置(Y座標)
        /// </summary>
        public int y;
        /// <summary>
        /// アイテム名称
        /// </summary>
        public string[] names;
        /// <summary>
        /// アイテム説明
        /// </summary>
        public string[] descs;
        /// <summary>
        /// not_sale_flg is an int flag that marks items not on sale.
        /// </summary>
        public int price;
        public int not_sale_flg;
        /// <summary>
        /// Extra type and value pairs for the item's effects.
        /// </summary>
        public RoomItemParameter[] param_list;
    }
}
