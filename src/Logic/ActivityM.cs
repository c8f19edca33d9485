using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 活动
    /// </summary>
    public static class ActivityM
    {
        // 节日活动的种类，即玩家数据 festival_type（配置表 festival 的 type）
        public enum FestivalType
        {
            Anniversary,
            NationalDays,
            ChristmasDay,
            SpringDay,
        }

        public static FestivalType curFestivalType
        {
            get { return (FestivalType)ME.user.dbase.Query("festival_type", 0); }
        }

        /// <summary>
        /// 同盟入侵的这一关今天已被跳过（玩家数据 invade_skip：关的列表）
        /// </summary>
        public static bool IsTodayBeSkill(int step)
        {
            LPCValue skip = ME.user.Query("invade_skip");
            return skip != null && skip.IsArray && skip.AsArray.Contains(LPCValueFactory.Create(step));
        }

        /// <summary>
        /// 当前节日活动（玩家数据 festival_type）的碎片名称，来自配置表 festival
        /// </summary>
        public static string GetActivityChipCn()
        {
            IRow row = GameConfig_festival.instance.FindByKey("type", ME.user.dbase.Query("festival_type", 0));
            return row == null ? string.Empty : row.Query<string>("chip_cn");
        }

        /// <summary>
        /// 暗金装备奖励的物品编号，来自配置表 activity_equip（type 为 darkgolden）
        /// </summary>
        public static int GetDarkEquipClassID(int id)
        {
            return GetEquipClassID("darkgolden", id, 0);
        }

        /// <summary>
        /// 套装奖励在某一阶的物品编号，来自配置表 activity_equip（type 为 suit）
        /// </summary>
        public static int GetSuitEquipClassID(int id, int step)
        {
            return GetEquipClassID("suit", id, step);
        }

        static int GetEquipClassID(string type, int id, int step)
        {
            IRow row = GameConfig_activity_equip.instance.Values.Find(delegate(IRow r)
            {
                return r.Query<string>("type") == type && r.Query<int>("id") == id && r.Query<int>("step") == step;
            });
            return row == null ? 0 : row.Query<int>("class_id");
        }

        /// <summary>
        /// 首充奖励还没领（charge_vip/fc_bonus 为 0）时显示首充活动
        /// </summary>
        public static bool GetChargeRewardStatus()
        {
            return ME.user.dbase.Query("charge_vip/fc_bonus", 0) == 0;
        }

        /// <summary>
        /// 已充值（charge_vip/sum_score 大于 0）而首充奖励还没领
        /// </summary>
        public static bool CanGetChargeReward()
        {
            return ME.user.dbase.Query("charge_vip/sum_score", 0) > 0 && GetChargeRewardStatus();
        }

        /// <summary>
        /// 钻石投资的次数（玩家数据 gem_invest/step）
        /// </summary>
        public static int GetGemInvestStep()
        {
            return ME.user.dbase.Query("gem_invest/step", 0);
        }

        /// <summary>
        /// 最近一次投资已结束
        /// </summary>
        public static bool IsInvestFinished()
        {
            return IsInvestFinished(GetGemInvestStep() - 1);
        }

        public static bool IsInvestFinished(int step)
        {
            return GetInvest(step, "finished") == 1;
        }

        /// <summary>
        /// 第 step 次投资的第 type 种返利已领
        /// </summary>
        public static bool IsGetInvestRebate(int type, int step)
        {
            return GetInvest(step, "rebate" + type) == 1;
        }

        /// <summary>
        /// 第 step 次投资按第 type 种返利计的天数
        /// </summary>
        public static int GetGemInvestDays(int type, int step)
        {
            return GetInvest(step, "days" + type);
        }

        public static bool IsGetRabate(int step)
        {
            return GetInvest(step, "rebate") == 1;
        }

        public static bool IsGetFinalRebat(int step)
        {
            return GetInvest(step, "final_rebate") == 1;
        }

        // 第 step 次投资（玩家数据 gem_invest/list 的第 step 项）的一个值，没有时为 0
        static int GetInvest(int step, string key)
        {
            LPCValue list = ME.user.Query("gem_invest/list");
            if (step < 0 || list == null || !list.IsArray || step >= list.AsArray.Count || list.AsArray[step].AsMapping[key] == null)
            {
                return 0;
            }
            return list.AsArray[step].AsMapping[key].AsInt;
        }

        /// <summary>
        /// 次日登录奖励（玩家数据 morrow_bonus：1 可领取，2 已领取）已领
        /// </summary>
        public static bool IsMorrowRewardFinish()
        {
            return ME.user.dbase.Query("morrow_bonus", 0) == 2;
        }

        public static bool HaveMorrowReward()
        {
            return ME.user.dbase.Query("morrow_bonus", 0) == 1;
        }

        /// <summary>
        /// 七日任务已全部完成（玩家数据 seven_days_task/finish）
        /// </summary>
        public static bool IsSevenDaysTaskFinish()
        {
            return ME.user.dbase.Query("seven_days_task/finish", 0) != 0;
        }
    }
}
