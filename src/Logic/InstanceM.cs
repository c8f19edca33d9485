using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    public static class InstanceM
    {
        public static void Init()
        {
            App.log.Trace("InstanceM.cs", "初始化");
        }

        /// <summary>
        /// 副本抽奖的花费信息（玩家数据 gamble_cost：level、cost_info），没有时为 null
        /// </summary>
        public static LPCValue GetGambleCost()
        {
            return ME.user == null ? null : ME.user.Query("gamble_cost");
        }

        /// <summary>
        /// 各关卡、副本的进度（玩家数据 checkpoints：名字 -> 0 已开启，1 已通关，2 未开启）
        /// </summary>
        public static Dictionary<string, int> CheckPoints
        {
            get
            {
                Dictionary<string, int> points = new Dictionary<string, int>();
                LPCValue v = ME.user.Query("checkpoints");
                if (v != null && v.IsMapping)
                {
                    foreach (LPCValue key in v.AsMapping.Keys)
                    {
                        points[key.AsString] = v.AsMapping[key].AsInt;
                    }
                }
                return points;
            }
        }

        /// <summary>
        /// 这一章（副本）已通关
        /// </summary>
        public static bool CheckChapterFinished(string name)
        {
            return isFinishMoor(name);
        }

        /// <summary>
        /// 这一关卡已通关
        /// </summary>
        public static bool isFinishMoor(string name)
        {
            Dictionary<string, int> points = CheckPoints;
            return points.ContainsKey(name) && points[name] == 1;
        }
    }
}
