/*
 * Builds god kingdom display text from localized templates in L and from the god info mapping that
 * the caller passes in. It also lists rank titles per style from the nested god_rank table. The
 * god info is read through its rid, name and rank keys, and each of them may be absent.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 神之王国：神（王座上的玩家）在玩家数据 user_god_info 中，神的称号按风格来自配置表 god_rank
    /// </summary>
    public static class GodKingdomM
    {
        // 神的称号表 etc/config/god_rank：style 为玩家风格，name 为称号，每种风格四个
        class GameConfig_god_rank : ConfigTable<GameConfig_god_rank>
        {
        }

        public static string GetGodFireDesc(bool isLight)
        {
            return isLight ? L.GodKingdomM_1 : L.GodKingdomM_2;
        }

        /// <summary>
        /// 神不能挑战自己；其他玩家看到今天已挑战的次数
        /// </summary>
        public static string GetChallengeGodDesc(string rid, int times, LPCValue godInfo)
        {
            // When the caller is the current god, the self-challenge text is returned and times is
            // not used.
            if (godInfo != null && godInfo.AsMapping["rid"] != null && godInfo.AsMapping["rid"].AsString == rid)
            {
                return L.GodKingdomM_3;
            }
            return string.Format(L.GodKingdomM_4, times);
        }

        /// <summary>
        /// 神之王国的说明，showGod 时先写出现在的神
        /// </summary>
        public static string GetGodDesc(bool showGod, LPCValue godInfo)
        {
            string desc = string.Empty;
            // The god line is written only when showGod is set and a name is present. A missing
            // rank fills its placeholder with an empty string.
            if (showGod && godInfo != null && godInfo.AsMapping["name"] != null)
            {
                LPCValue rank = godInfo.AsMapping["rank"];
                desc = string.Format(L.GodKingdomM_5, rank == null ? string.Empty : rank.AsString, godInfo.AsMapping["name"].AsString);
            }
            // The general description is always appended, with or without the god line.
            return desc + L.GodKingdomM_6;
        }

        /// <summary>
        /// 成为神的时刻（服务器时间），按本地时间显示
        /// </summary>
        public static string GetBeGodTime(int time)
        {
            // Formats in the device's local time with a 24-hour clock, to the minute.
            return GameUtil.GetServerTime(time).ToString("yyyy-MM-dd HH:mm");
        }

        public static List<string> GetRanks(int style)
        {
            List<string> ranks = new List<string>();
            foreach (IRow row in GameConfig_god_rank.instance.Values)
            {
                // Titles come in table order. A style with no rows gives an empty list.
                if (row.Query<int>("style") == style)
                {
                    ranks.Add(row.Query<string>("name"));
                }
            }
            return ranks;
        }
    }
}
