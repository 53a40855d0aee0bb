/*
 * Plain cast ranking records. CastRankingInfo bundles a term string, status, banner and two lists:
 * settled CastRankingFixData rows with rank, long score and prize, and NowCastRankingData rows
 * holding only character and rank.
 */
namespace Telrorex.Network
{
    public class CastRankingInfo
    {
        public string term_str;

        public int[] ranking_character_id_list;

        public int status;

        public BannerData banner_data;

        public CastRankingFixData[] fix_ranking_list;

        public NowCastRankingData[] now_ranking_list;
    }

    public class CastRankingFixData
    {
        public int character_id;

        public int rank;

        public long score;

        public PrizeData prize;
    }

    public class NowCastRankingData
    {
        public int character_id;

        public int rank;
    }

    public class CastRankingData
    {
        public int rank;

        public int user_id;

        public int chara;

        public string name;

        /// <summary>
        /// point is a long here, while EventRankingData.point is an int.
        /// </summary>
        public long point;

    }
}
