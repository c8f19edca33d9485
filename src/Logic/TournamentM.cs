/*
 * Reads the user's tournament state from ME.user's dbase under tournament/. Most flags are read as
 * ints, where any non-zero value means yes and a missing key reads 0. The class also holds the
 * chat messages shown in the arena and the cached top list. Nothing here writes the tournament
 * state.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 竞技大赛：状态在玩家数据 tournament 中，活动时间的通知（msg_notify_activity_time）到来时界面刷新
    /// </summary>
    public static class TournamentM
    {
        // 战斗信息（战报和喊话），进入赛场时显示
        public static List<string> tournamentMsg = new List<string>();

        // 排行榜（msg_notify_tournament_top），没有时向服务器查询
        public static LPCValue tournamentTop;

        static int Query(string key)
        {
            // A missing key reads 0, so an unset step reads as 0, the knockout stage, rather than
            // as not started.
            return ME.user.dbase.Query("tournament/" + key, 0);
        }

        // 已经结束（finish）
        public static bool IsFinished()
        {
            return Query("finish") != 0;
        }

        // 赛程（step）：小于 0 为未开始，0 为淘汰赛，大于 0 为精英赛（单数比赛，双数休息）
        public static int GetStep()
        {
            return Query("step");
        }

        public static int GetRound()
        {
            return Query("round");
        }

        public static int GetNextRoundTime()
        {
            return Query("next_time");
        }

        // 报名截止时刻（apply_end）之前
        public static bool GetIsInTime()
        {
            // Compared with Communicate.ServerTime, so apply_end must be in the same units; a
            // missing apply_end reads 0 and means the window is closed.
            return Query("apply_end") > Communicate.ServerTime;
        }

        public static bool IsAplly()
        {
            return Query("apply") != 0;
        }

        // 预赛报名（付费）后自动参赛
        public static bool IsAutoAplly()
        {
            return Query("auto_apply") != 0;
        }

        public static bool CanAutoPre()
        {
            // True only when both flags are 0; for example, apply 1 makes it false.
            return !IsAplly() && !IsAutoAplly();
        }

        // 还没买祈祷纳贡（auto_pray）
        public static bool CanAutoPray()
        {
            return Query("auto_pray") == 0;
        }

        // 有未领的奖金（bonus）
        public static bool CanGetReward()
        {
            return Query("bonus") != 0;
        }

        public static string GetTournamentType()
        {
            return ME.user.dbase.Query("tournament/type", string.Empty);
        }

        // 比赛进行中：淘汰赛或精英赛，未结束
        public static bool IsFighting()
        {
            // For example, step -1 gives false, while step 0 or 2 with finish 0 gives true.
            return !IsFinished() && GetStep() >= 0;
        }

        public static int GetUserPrayCount()
        {
            return Query("pray");
        }

        public static int GetUserBurstCount()
        {
            return Query("burst");
        }

        // 本轮已爆发（in_burst）
        public static bool IsBurst()
        {
            return Query("in_burst") != 0;
        }

        // 三组对战的选手：每组为 ({左, 右})
        public static LPCValue GetTournamentFighters()
        {
            return ME.user.dbase.Query("tournament/fighters");
        }

        public static void AddCharMsg(LPCValue para)
        {
            // Each message is converted to display text on arrival and appended in order; nothing
            // here trims the list.
            tournamentMsg.Add(ChatUIM.ConvertMessage(para));
        }
    }
}
