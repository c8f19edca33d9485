/*
 * Holds client-side instance state and answers instance config lookups. It keeps the last entered
 * round, and the latest score report and gamble list sent by the server. It reads progress from
 * player data (checkpoints, ac_mop_up, activity_ins_mop_up). Rounds are found in the instance
 * table by en ("instance_index"), by id or by name. Rooms map to rounds through rno2instance, and
 * wave bonuses come from instance_bonus.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    public static class InstanceM
    {
        // NORMAL 与 COMMON 是同一种：普通副本
        public enum InstanceType
        {
            COMMON,
            /// <summary>
            /// NORMAL is assigned COMMON's value, so both equal 0 and compare equal. WILDERNESS
            /// follows as 1.
            /// </summary>
            NORMAL = COMMON,
            WILDERNESS,
            FestivalActivity,
            ABYSS,
            WEEKEND,
        }

        // 上次进入的副本关卡
        public static string lastInstanceName = string.Empty;
        /// <summary>
        /// -1 means no round has been recorded yet.
        /// </summary>
        public static int lastRoundIndex = -1;

        // 服务器发来的最近一次副本战报（score_table、old_value、new_value）
        static LPCValue score;

        // 副本抽奖的奖品列表（MSG_GAMBLE_LIST：bonus_info 为各奖品，抽中的 selected 为 1），没有时为空映射
        static LPCValue gambleList = LPCValueFactory.CreateMapping();

        public static void Init()
        {
            App.log.Trace("InstanceM.cs", "初始化");
        }

        /// <summary>
        /// 副本抽奖的花费信息（玩家数据 gamble_cost：level、cost_info），没有时为 null
        /// </summary>
        public static LPCValue GetGambleCost()
        {
            // Returns null instead of failing when no user is loaded.
            return ME.user == null ? null : ME.user.Query("gamble_cost");
        }

        public static LPCValue GetGambleList()
        {
            return gambleList;
        }

        public static void SetGambleList(LPCValue list)
        {
            // Replaces the stored reference. GetGambleList returns whatever is set here, including
            // null.
            gambleList = list;
        }

        /// <summary>
        /// 各关卡的进度（玩家数据 checkpoints：关卡名 -> 0 可攻打、1 已通关、2 未开放）
        /// </summary>
        public static Dictionary<string, int> CheckPoints
        {
            get
            {
                // Rebuilt from player data on every read, so CheckChapterFinished rebuilds it once
                // for each round it checks.
                Dictionary<string, int> d = new Dictionary<string, int>();
                LPCValue v = ME.user.Query("checkpoints");
                if (v != null && v.IsMapping)
                {
                    foreach (LPCValue key in v.AsMapping.Keys)
                    {
                        // Each key must be a string and each value an int or float; otherwise
                        // AsString or AsInt throws. Float statuses are truncated.
                        d[key.AsString] = v.AsMapping[key].AsInt;
                    }
                }
                return d;
            }
        }

        /// <summary>
        /// 这一章（副本 en）的关卡都已通关
        /// </summary>
        public static bool CheckChapterFinished(string name)
        {
            // Prefix match on en. "forest" matches "forest_1" and "forest_12", but not
            // "forest2_1".
            List<IRow> rounds = GameConfig_instance.instance.Values.FindAll(delegate(IRow r)
            {
                return r.Query<string>("en").StartsWith(name + "_");
            });
            // A chapter with no rounds counts as unfinished. Each round is checked by its name
            // column against the checkpoint keys.
            return rounds.Count > 0 && rounds.TrueForAll(delegate(IRow r)
            {
                return isFinishMoor(r.Query<string>("name"));
            });
        }

        /// <summary>
        /// 这一关卡已通关
        /// </summary>
        public static bool isFinishMoor(string name)
        {
            Dictionary<string, int> points = CheckPoints;
            // Only status 1 counts. Statuses 0, 2 and a missing entry all give false.
            return points.ContainsKey(name) && points[name] == 1;
        }

        // 配置表 instance 中的关卡：en 为 副本_序号
        static IRow Row(string field, object value)
        {
            return GameConfig_instance.instance.FindByKey(field, value);
        }

        public static IRow GetInstanceInfo(string instance, int index)
        {
            // ("forest", 3) looks up the en value "forest_3".
            return Row("en", string.Format("{0}_{1}", instance, index));
        }

        public static int GetIdByEn(string en)
        {
            IRow row = Row("en", en);
            // An unknown en gives 0.
            return row == null ? 0 : row.Query<int>("id");
        }

        public static string GetRoundCnName(int id)
        {
            IRow row = Row("id", id);
            return row == null ? string.Empty : row.Query<string>("name");
        }

        public static string GetNameCN(string en)
        {
            IRow row = Row("en", en);
            return row == null ? string.Empty : row.Query<string>("name");
        }

        public static int GetInstanceCost(string en)
        {
            IRow row = Row("en", en);
            return row == null ? 0 : row.Query<int>("vigor");
        }

        /// <summary>
        /// 前一关：它通关后这一关开放
        /// </summary>
        public static string GetDependence(string cn)
        {
            IRow row = GameConfig_instance.FindByName(cn);
            return row == null ? string.Empty : row.Query<string>("dependence");
        }

        /// <summary>
        /// 关卡说明，| 分行
        /// </summary>
        public static List<string> GetDesc(string cn)
        {
            IRow row = GameConfig_instance.FindByName(cn);
            // A missing row or an empty desc gives an empty list, and empty segments are dropped.
            return new List<string>(GameUtil.Explode(row == null ? string.Empty : row.Query<string>("desc"), "|"));
        }

        /// <summary>
        /// 房间所在的关卡（配置表 rno2instance），不是副本房间时为空串
        /// </summary>
        public static string GetNameEn(int rno)
        {
            IRow room = GameConfig_rno2instance.instance.FindByKey("rno", rno);
            // Two lookups: the room number gives a round name in rno2instance, and that name gives
            // the en value in the instance table. The result is an empty string if either lookup
            // fails.
            IRow row = room == null ? null : GameConfig_instance.FindByName(room.Query<string>("instance"));
            return row == null ? string.Empty : row.Query<string>("en");
        }

        public static bool IsInstanceRoom(int rno)
        {
            return GameConfig_rno2instance.instance.FindByKey("rno", rno) != null;
        }

        public static bool IsInInstance()
        {
            // A missing or non-numeric current_room/rno is treated as room 0.
            return IsInstanceRoom(AroundM.dbase.Query("current_room/rno", 0));
        }

        // 配置表 instance_bonus：每关各波次（进度）的奖励
        public static List<int> GetRoundBonusIDByName(string cn)
        {
            List<int> ids = new List<int>();
            foreach (IRow row in GameConfig_instance_bonus.instance.Values)
            {
                // Ids are returned in table order, and GetRoundDescByName keeps that order.
                if (row.Query<string>("name") == cn)
                {
                    ids.Add(row.Query<int>("id"));
                }
            }
            return ids;
        }

        public static string GetRoundProgress(int id)
        {
            return GameConfig_instance_bonus.instance.FindByKey("id", id).Query<string>("progress");
        }

        public static LPCValue GetRoundBonusCount(int id)
        {
            return GameConfig_instance_bonus.instance.FindByKey("id", id).Query<LPCValue>("bonus");
        }

        public static string GetRoundBonusDesc(int id)
        {
            return GameConfig_instance_bonus.instance.FindByKey("id", id).Query<string>("desc");
        }

        public static List<string> GetRoundDescByName(string cn)
        {
            return GetRoundBonusIDByName(cn).ConvertAll(GetRoundBonusDesc);
        }

        /// <summary>
        /// 节日活动开着（玩家数据有 festival_type）
        /// </summary>
        public static bool isFestivalActivity()
        {
            return ME.user.Query("festival_type") != null;
        }

        /// <summary>
        /// 活动副本第 stage 关（从 1 起）已通过的才能扫荡（玩家数据 ac_mop_up：副本 -> 通过的关数）
        /// </summary>
        public static bool AcMopUpEnable(int stage, string instanceName, InstanceType type)
        {
            // If ac_mop_up/forest is 3, stages 1 to 3 are enabled and 4 is not. An instance with
            // no entry counts as 0, so no stage is enabled.
            return stage <= ME.user.dbase.Query("ac_mop_up/" + instanceName, 0);
        }

        /// <summary>
        /// 今天还能活动扫荡的次数：每天 10 次
        /// </summary>
        public static int TodayAcMopUpTimes()
        {
            // With 7 sweeps used the result is 3. With 12 used, Max keeps it at 0.
            return System.Math.Max(0, 10 - ME.user.QueryAttrib("activity_ins_mop_up"));
        }

        /// <summary>
        /// 服务器发来副本战报（MSG_INSTANCE_SCORE）
        /// </summary>
        public static void SetScore(LPCValue para)
        {
            score = para;
        }

        public static Dbase GetScore()
        {
            // Each call wraps the report in a new Dbase so callers can query it by path. The
            // wrapper keeps a reference rather than a copy, so Set on it changes the stored
            // report. Without a report, callers get an empty mapping.
            return score == null ? new Dbase() : new Dbase(score);
        }

        public static LPCValue GetInstanceScore()
        {
            return score;
        }
    }
}
