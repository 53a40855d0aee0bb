namespace Telrorex.Network
{
    //! Hiroba Score Status
    public class HirobaStatus
    {
        /// 現在のルール番号(0:3全て成功確認, 1:スコアアタック,2:スコアGET,3:スコア削除阻止)
        public int    rule_category;

        /// テキスト(0:キャラ成功のお知らせ, 1:ターゲットスコア, 2:ターゲットスコア, 3:ターゲットスコアテキスト)
        public string text;

        /// ターゲットスコア(1～3で設定)
        public long   target_score;
    }

    //! Hiroba Play Result
    public class HirobaPlayResult
    {
        /// ターゲットとなるルール番号
        public int    rule_category;

        /// テキスト(ターゲットとなるルール番号によって)
        public string text;

        /// ターゲットスコア
        public long   target_score;

        /// ターゲットとなるユーザー名
        public string target_user_name;

        /// スコアターゲット判定(0:未達, 1:達成)
        public int    is_success;

        /// 報酬内容
        public PrizeData prize_data;
    }
}
