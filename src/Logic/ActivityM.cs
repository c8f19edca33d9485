/*
 * Answers activity questions for the UI by reading the current player's data (ME.user) together
 * with config tables and formula results. Nothing here writes state. Most checks read a single
 * flag or counter with a default of 0, so a missing field reads as "not yet" or "none". The
 * gem-investment helpers all go through GetInvest, which indexes the gem_invest/list array by
 * investment number. The crystal-gift and holiday-feedback counters walk a reward list returned by
 * a formula and match each tier against the player's claim data.
 */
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
            // The stored int is cast straight to the enum, so 0 is Anniversary, 1 is NationalDays
            // and so on. A missing field gives Anniversary.
            get { return (FestivalType)ME.user.dbase.Query("festival_type", 0); }
        }

        /// <summary>
        /// 同盟入侵的这一关今天已被跳过（玩家数据 invade_skip：关的列表）
        /// </summary>
        public static bool IsTodayBeSkill(int step)
        {
            LPCValue skip = ME.user.Query("invade_skip");
            // The step is wrapped as an LPC value so that Contains can compare it with the array's
            // entries. A missing or non-array field means the step was not skipped.
            return skip != null && skip.IsArray && skip.AsArray.Contains(LPCValueFactory.Create(step));
        }

        /// <summary>
        /// 当前节日活动（玩家数据 festival_type）的碎片名称，来自配置表 festival
        /// </summary>
        public static string GetActivityChipCn()
        {
            // Looks the row up by the raw festival_type number and gives an empty name when no row
            // matches.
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
            // A linear scan over every row; the first row that matches type, id and step is used.
            // Dark-gold rows are always matched at step 0.
            IRow row = GameConfig_activity_equip.instance.Values.Find(delegate(IRow r)
            {
                return r.Query<string>("type") == type && r.Query<int>("id") == id && r.Query<int>("step") == step;
            });
            // 0 means no row matched.
            return row == null ? 0 : row.Query<int>("class_id");
        }

        /// <summary>
        /// 首充奖励还没领（charge_vip/fc_bonus 为 0）时显示首充活动
        /// </summary>
        public static bool GetChargeRewardStatus()
        {
            // A missing field counts as 0, so the reward is treated as not yet claimed.
            return ME.user.dbase.Query("charge_vip/fc_bonus", 0) == 0;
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
            // gem_invest/step counts investments from 1, while the list is indexed from 0, so the
            // latest investment is step - 1. With no investment this gives -1, and GetInvest
            // answers -1 with 0, meaning not finished.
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
            // The key is built from the type; for example, type 2 reads rebate2.
            return GetInvest(step, "rebate" + type) == 1;
        }

        /// <summary>
        /// 第 step 次投资按第 type 种返利计的天数
        /// </summary>
        public static int GetGemInvestDays(int type, int step)
        {
            // For example, type 1 reads days1. A missing value gives 0 days.
            return GetInvest(step, "days" + type);
        }

        public static bool IsGetRabate(int step)
        {
            // Reads the plain rebate key, which is separate from the numbered rebateN keys.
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
            // The guards run in order: negative step, missing or non-array list, step past the
            // end, then a missing key. Each one returns 0, so every caller reads absent data as 0
            // or false. Short-circuiting means the list is indexed only after the bounds pass.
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
            // Value 1 means the reward is available but not claimed. 0 or a missing field means
            // there is no reward.
            return ME.user.dbase.Query("morrow_bonus", 0) == 1;
        }

        /// <summary>
        /// 七日任务已全部完成（玩家数据 seven_days_task/finish）
        /// </summary>
        public static bool IsSevenDaysTaskFinish()
        {
            // Any nonzero value counts as finished.
            return ME.user.dbase.Query("seven_days_task/finish", 0) != 0;
        }

        /// <summary>
        /// 活动的结束时间，来自玩家数据 activity_time（名字 → 时刻，msg_notify_activity_time 也会更新）；没有为 0
        /// </summary>
        public static int GetCountTime(string name)
        {
            // The name is appended to the path; for example, "credit" reads activity_time/credit.
            return ME.user.dbase.Query("activity_time/" + name, 0);
        }

        /// <summary>
        /// 情人节回馈（HolidayFeedback 面板）的结束时间
        /// </summary>
        public static int GetValentineEndTime()
        {
            // Reads the same vip_feedback entry as vipFeedbackFinishTime.
            return vipFeedbackFinishTime;
        }

        public static int vipFeedbackFinishTime
        {
            get { return GetCountTime("vip_feedback"); }
        }

        /// <summary>
        /// 首充奖励可领：已充值，首充奖励（charge_vip/fc_bonus）还没领
        /// </summary>
        public static bool CanGetChargeReward()
        {
            // VipM's spend must be positive first. The && skips the bonus check when there was no
            // charge.
            return VipM.GetUserVipCost() > 0 && GetChargeRewardStatus();
        }

        /// <summary>
        /// 补偿的钻石和说明，来自玩家数据 gem_compensate（msg_notify_gem_compensate_info 也会更新）
        /// </summary>
        public static int GetCompensationReward()
        {
            return ME.user.dbase.Query("gem_compensate/gem", 0);
        }

        public static string GetCompensationDesc()
        {
            return ME.user.dbase.Query("gem_compensate/desc", string.Empty);
        }

        /// <summary>
        /// 积分活动进行中
        /// </summary>
        public static bool IsCreditActivityEnable()
        {
            // Inclusive, so the activity still counts as running in its final second. With no
            // credit entry the end time is 0, so the activity reads as over for any positive
            // server time.
            return Communicate.ServerTime <= GetCountTime("credit");
        }

        /// <summary>
        /// 积分礼包可领的总次数；user_shop_point_bonus/bonus 为 礼包 flag → 可领次数
        /// </summary>
        public static int GetCreditRewardCount()
        {
            LPCValue bonus = ME.user.Query("user_shop_point_bonus/bonus");
            int count = 0;
            // Sums the count for every flag; for example, {a:2, b:1} gives 3. Missing or
            // non-mapping data gives 0.
            if (bonus != null && bonus.IsMapping)
            {
                foreach (LPCValue v in bonus.AsMapping.Values)
                {
                    count += v.AsInt;
                }
            }
            return count;
        }

        public static bool IsTop3()
        {
            // Rank 0, the default, means unranked and is excluded.
            return GetRank() >= 1 && GetRank() <= 3;
        }

        public static int GetRank()
        {
            return ME.user.dbase.Query("user_shop_point_bonus/rank", 0);
        }

        public static int GetCredit()
        {
            return ME.user.dbase.Query("user_shop_point_bonus/point", 0);
        }

        /// <summary>
        /// 礼包（CALC_CREDIT_REWARD 的一项）还可以领
        /// </summary>
        public static bool CheckPacketReward(LPCValue data)
        {
            // data must be a mapping with a cnt field. Any count above 0 means at least one claim
            // is left.
            return data.AsMapping["cnt"].AsInt > 0;
        }

        public static int CrystalGiftStartTime
        {
            get { return GetCountTime("crystal_gift_start"); }
        }

        /// <summary>
        /// The start and finish times come from separate activity_time entries.
        /// </summary>
        public static int CrystalGiftFinishTime
        {
            get { return GetCountTime("crystal_gift"); }
        }

        /// <summary>
        /// 水晶礼包第 id 档可领的次数；crystal_gift_bonus 为 档 → 次数
        /// </summary>
        public static int GetCrystalGiftBonus(int id)
        {
            LPCValue bonus = ME.user.Query("crystal_gift_bonus");
            // Tiers are keyed by int id. A missing tier or missing data gives 0 claims.
            if (bonus == null || !bonus.IsMapping || bonus.AsMapping[id] == null)
            {
                return 0;
            }
            return bonus.AsMapping[id].AsInt;
        }

        /// <summary>
        /// 活动期间消费的钻石（crystal_gift_gem）达到了这一档的 gemNum
        /// </summary>
        public static bool GetCrystalGiftFinished(int id, int gemNum)
        {
            // Reached when the gems spent are at least the threshold; for example, 500 spent
            // reaches a 500 tier but not a 600 tier.
            return ME.user.dbase.Query("crystal_gift_gem", 0) >= gemNum;
        }

        /// <summary>
        /// 水晶礼包可领的档数
        /// </summary>
        public static int GetCrystalGiftNum()
        {
            // Each entry of the formula result is a mapping with id and gemNum. Only tiers with at
            // least one claim left are counted.
            LPCValue gifts = ScriptM.Formula<LPCValue>("CALC_CRYSTAL_GIFT_ACTIVITY_REWARD");
            int num = 0;
            for (int i = 0; i < gifts.AsArray.Count; i++)
            {
                if (GetCrystalGiftBonus(gifts.AsArray[i].AsMapping["id"].AsInt) > 0)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// 水晶礼包各档都已领完：都已达到，没有可领的
        /// </summary>
        public static bool GetCrystalGiftAllBonus()
        {
            LPCValue gifts = ScriptM.Formula<LPCValue>("CALC_CRYSTAL_GIFT_ACTIVITY_REWARD");
            for (int i = 0; i < gifts.AsArray.Count; i++)
            {
                LPCMapping gift = gifts.AsArray[i].AsMapping;
                // Returns false at the first tier that is either not reached or still holding
                // claims. An empty list returns true.
                if (!GetCrystalGiftFinished(gift["id"].AsInt, gift["gemNum"].AsInt) || GetCrystalGiftBonus(gift["id"].AsInt) > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 每日充值奖励：0 今天还没充值，1 可领，2 今天已领。daily_charge 为今天充值的时刻，
        /// daily_charge_bonus 为历次领取的时刻
        /// </summary>
        public static int GetDailyChargeBonus()
        {
            LPCValue taken = ME.user.Query("daily_charge_bonus");
            // The last entry of daily_charge_bonus is the latest claim. If GameUtil.IsGetReward
            // accepts that time with the same argument used for daily_charge, the reward counts as
            // taken. This check runs first, so "taken" wins over "claimable".
            if (taken != null && taken.IsArray && taken.AsArray.Count > 0 && GameUtil.IsGetReward(taken.AsArray[taken.AsArray.Count - 1].AsInt, 5))
            {
                return 2;
            }
            // Otherwise the charge time decides between claimable and not charged; a missing
            // charge time reads as 0.
            return GameUtil.IsGetReward(ME.user.dbase.Query("daily_charge", 0), 5) ? 1 : 0;
        }

        public static int GetDailyChargeBonusNum()
        {
            // Works as a badge count: 1 only when the reward can be claimed, otherwise 0.
            return GetDailyChargeBonus() == 1 ? 1 : 0;
        }

        /// <summary>
        /// 节日回馈第 index 档（从 0 起）已领：vip_feedback_bonus 中有它的编号 index + 1
        /// </summary>
        public static bool GetHolidayFBBonus(int index)
        {
            LPCValue taken = ME.user.Query("vip_feedback_bonus");
            // The stored numbers start at 1, so index 0 looks for 1.
            return taken != null && taken.IsArray && taken.AsArray.Contains(LPCValueFactory.Create(index + 1));
        }

        /// <summary>
        /// 节日回馈可领的档数；达到一档的规则与 HolidayFeedback 面板相同
        /// </summary>
        public static int HolidayRewardNum()
        {
            LPCValue rewards = ScriptM.Formula<LPCValue>("CALC_FEEDBACK_ACTIVITY_REWARD");
            int vipLevel = VipM.GetUserVipRankLevel();
            int num = 0;
            // Because vipLevel > 0 is part of the loop condition, a player with no VIP rank gets
            // 0.
            for (int i = 0; vipLevel > 0 && i < rewards.AsArray.Count; i++)
            {
                // Tier 0 always counts as reached. A later tier counts if the level meets that
                // tier's vip value or exceeds the previous tier's. For example, with tiers at vip
                // 1, 3 and 5 and level 2: tier 0 yes, tier 1 yes (2 > 1), tier 2 no (2 < 5 and 2 <
                // 3).
                bool finished = i == 0 || vipLevel >= rewards.AsArray[i].AsMapping["vip"].AsInt
                    || vipLevel > rewards.AsArray[i - 1].AsMapping["vip"].AsInt;
                if (finished && !GetHolidayFBBonus(i))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// 评分送礼开启（玩家数据 comment_enable 为 1）
        /// </summary>
        public static bool commentEnable
        {
            // Only exactly 1 enables it; any other value, or a missing field, disables it.
            get { return ME.user.dbase.Query("comment_enable", 0) == 1; }
        }
    }
}
