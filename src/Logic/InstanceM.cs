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
    }
}
