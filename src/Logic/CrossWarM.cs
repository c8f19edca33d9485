/*
 * Reads cross-server war data from two places: schedule fields under cross_war in the player's
 * dbase, and the fightingDetail mapping. The schedule accessors fall back to an empty string, 0 or
 * an empty array. The Detail-based accessors index fightingDetail directly, so fightingDetail must
 * hold a detail before any of them is called.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 跨服战：赛程在玩家数据 cross_war 中，正在观看的战斗来自 MSG_CROSS_FIGHTING_DETAIL
    /// </summary>
    public static class CrossWarM
    {
        // 跨服战场中的聊天
        public static List<string> chatMsg = new List<string>();

        // 正在观看的战斗：双方区号 dist1/dist2、出场顺序 formation1/formation2（rid），
        // 选手 players（区号 -> rid -> 数据），阵亡的 dead（rid），胜方 result（0 未分），
        // 轮次 round、下一场时刻 next_time、组名 group
        public static LPCValue fightingDetail;

        // 赛段：group_prepare、group、final_prepare、final
        public static string GetCrossStage()
        {
            return ME.user.dbase.Query("cross_war/stage", string.Empty);
        }

        // 下一赛段的开始时刻
        public static int GetCrossStageTime()
        {
            return ME.user.dbase.Query("cross_war/stage_time", 0);
        }

        public static bool IsCrossGroupFinished()
        {
            // Any nonzero value counts as finished.
            return ME.user.dbase.Query("cross_war/group_finished", 0) != 0;
        }

        // 本轮：stage 为 rest（休息，到 timeout 开始）或 gaming（比赛中）
        public static LPCValue GetFinalRoundStage()
        {
            return ME.user.dbase.Query("cross_war/round_stage");
        }

        public static string GetRoundStage()
        {
            // Returns only the stage string, or an empty string when it is absent.
            return ME.user.dbase.Query("cross_war/round_stage/stage", string.Empty);
        }

        // 决赛得第 rank 名的区
        public static LPCArray GetFinalServer(int rank)
        {
            // The rank is appended to the path; for example, rank 1 reads
            // cross_war/final_server/1. A missing entry gives a new empty array.
            LPCValue v = ME.user.dbase.Query("cross_war/final_server/" + rank);
            return v == null ? new LPCArray() : v.AsArray;
        }

        public static bool IsFinalMatch()
        {
            // True for both final_prepare and final.
            return GetCrossStage().StartsWith("final");
        }

        public static LPCValue GetCrossFightingDetail()
        {
            return fightingDetail;
        }

        static LPCValue Detail(string key)
        {
            // Indexes fightingDetail as a mapping.
            return fightingDetail.AsMapping[key];
        }

        public static int GetNextFightingTime()
        {
            return Detail("next_time").AsInt;
        }

        public static string GetGroupName()
        {
            return Detail("group").AsString;
        }

        public static int GetFightingRound()
        {
            return Detail("round").AsInt;
        }

        // 自己的区在第二方时左右对调，自己一方总在左边
        public static bool IsReverseFormation()
        {
            // Compares against this client's server id as a string; for example, dist2 "12" with
            // serverID 12 means the sides are swapped.
            return Detail("dist2").AsString == ME.serverID.ToString();
        }

        public static string GetServerName(string dist)
        {
            return ServerListM.GetServerName(dist);
        }

        public static LPCValue GetPlayerData(string server, string rid)
        {
            // A server missing from players gives null instead of failing on the second lookup.
            LPCValue players = Detail("players").AsMapping[server];
            return players == null ? null : players.AsMapping[rid];
        }

        public static bool IsPlayerDead(string rid, int index, int id)
        {
            // The player counts as dead when rid appears in the dead array.
            return Detail("dead").AsArray.Contains(LPCValueFactory.Create(rid));
        }

        // 第 id 方：0 未分胜负，1 胜，-1 负
        public static int GetTeamResult(int id)
        {
            int winner = Detail("result").AsInt;
            // For example, with result 2, side 2 gets 1 and side 1 gets -1; result 0 gives 0 to
            // both sides.
            return winner == 0 ? 0 : (winner == id ? 1 : -1);
        }
    }
}
