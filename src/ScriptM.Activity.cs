/*
 * Builds the reward lists shown by activity panels. Each CALC_ method returns an LPC array whose
 * entries come from ActivityReward: packed extra fields plus an icon and a desc formatted from
 * title and content. RewardGoods formats an item name, looked up by icon key, with its amount.
 * RewardList turns parallel icon and amount arrays into one entry per item under a shared title.
 */
using Logic;
using Logic.LPC;

/// <summary>
/// 活动面板的奖励列表。每项有 icon（图标）和 desc（说明：标题和内容），另有面板要读的字段
/// </summary>
public partial class ScriptM
{
    static LPCValue ActivityReward(string icon, string title, string content, params object[] fields)
    {
        // Callers pass the extra fields as name, value pairs, such as "step", 2; icon and desc are
        // then added to the same mapping.
        LPCValue v = Operation.PackArgs(fields);
        v.AsMapping.Add("icon", LPCValueFactory.Create(icon));
        v.AsMapping.Add("desc", LPCValueFactory.Create(string.Format(L.CALC_ACTIVITY_REWARD_DESC, title, content)));
        return v;
    }

    // 物品的“名称×数量”，名称按图标取
    static string RewardGoods(string icon, int amount)
    {
        // The localized name key is built from the icon, so the icon "gem" reads
        // CALC_ACTIVITY_REWARD_gem.
        return string.Format(L.CALC_ACTIVITY_REWARD_GOODS, L._("CALC_ACTIVITY_REWARD_" + icon), amount);
    }

    // 同一标题下的几样物品，各为一项
    static LPCValue RewardList(string title, string[] icons, int[] amounts)
    {
        LPCValue list = LPCValueFactory.CreateArray();
        for (int i = 0; i < icons.Length; i++)
        {
            // Icons and amounts are read at the same index, so amounts needs at least as many
            // entries as icons.
            list.AsArray.Add(ActivityReward(icons[i], title, RewardGoods(icons[i], amounts[i])));
        }
        return list;
    }

    /// <summary>
    /// 连续签到奖励：签到满 2、5、10、20、30 天（step）各一档
    /// </summary>
    private static object CALC_SIGN_IN_REWARD()
    {
        int[] steps = { 2, 5, 10, 20, 30 };
        string[] icons = { "money", "gem", "money", "gem", "gem" };
        int[] amounts = { 20000, 20, 100000, 100, 300 };
        LPCValue list = LPCValueFactory.CreateArray();
        for (int i = 0; i < steps.Length; i++)
        {
            // Tier i pairs steps[i], icons[i] and amounts[i]: the third tier is 10 days for 100000
            // money, carrying step 10.
            list.AsArray.Add(ActivityReward(icons[i], string.Format(L.CALC_SIGN_IN_REWARD_1, steps[i]), RewardGoods(icons[i], amounts[i]), "step", steps[i]));
        }
        return list;
    }

    /// <summary>
    /// 首充奖励，其中的精炼石要占背包一格
    /// </summary>
    private static object CALC_ACTIVITY_REWARD()
    {
        // Three entries under one title: 100 gem, 200000 money and 10 stone.
        return RewardList(L.CALC_ACTIVITY_REWARD_1, new string[] { "gem", "money", "stone" }, new int[] { 100, 200000, 10 });
    }

    /// <summary>
    /// 积分礼包，依次为积分前三名的 pack（在 items 中任选一件，名次越高数量越多）和积分达到
    /// 1000、500、100 的 bonus；cnt 为玩家还可领的次数（user_shop_point_bonus/bonus/礼包的 flag）
    /// </summary>
    private static object CALC_CREDIT_REWARD()
    {
        string[] ranks = { L.CALC_CREDIT_REWARD_ONE, L.CALC_CREDIT_REWARD_TWO, L.CALC_CREDIT_REWARD_THREE };
        string[] icons = { "gem", "money", "stone" };
        int[] amounts = { 300, 300000, 30 };
        LPCValue list = LPCValueFactory.CreateArray();
        for (int i = 0; i < ranks.Length; i++)
        {
            LPCValue items = LPCValueFactory.CreateArray();
            for (int j = 0; j < icons.Length; j++)
            {
                // Item ids run from 1 to 9 across ranks as i*3+j+1, and amounts scale by 3-i:
                // first place offers 900 gem, 900000 money or 90 stone, and third place 300,
                // 300000 or 30.
                items.AsArray.Add(Operation.PackArgs("id", i * icons.Length + j + 1, "icon", icons[j], "desc", RewardGoods(icons[j], amounts[j] * (ranks.Length - i))));
            }
            string flag = "rank" + (i + 1);
            // cnt reads the claim count stored under the rank's flag, rank1 to rank3, defaulting
            // to 0.
            list.AsArray.Add(ActivityReward("gift", ranks[i], L.CALC_CREDIT_REWARD_1, "flag", flag, "type", "pack",
                "cnt", ME.user.dbase.Query("user_shop_point_bonus/bonus/" + flag, 0), "items", items));
        }
        int[] credits = { 1000, 500, 100 };
        int[] gems = { 200, 100, 50 };
        for (int i = 0; i < credits.Length; i++)
        {
            string flag = "c" + credits[i];
            // The bonus flags are c1000, c500 and c100, paying 200, 100 and 50 gems.
            list.AsArray.Add(ActivityReward("gem", string.Format(L.CALC_CREDIT_REWARD_2, credits[i]), RewardGoods("gem", gems[i]), "flag", flag, "type", "bonus",
                "cnt", ME.user.dbase.Query("user_shop_point_bonus/bonus/" + flag, 0)));
        }
        return list;
    }

    /// <summary>
    /// 水晶礼包：活动期间消费钻石达到 gemNum 的各档，编号 id 从 1 起
    /// </summary>
    private static object CALC_CRYSTAL_GIFT_ACTIVITY_REWARD()
    {
        int[] gemNums = { 500, 1000, 2000, 5000 };
        string[] icons = { "money", "stone", "gem", "gem" };
        int[] amounts = { 50000, 5, 100, 300 };
        LPCValue list = LPCValueFactory.CreateArray();
        for (int i = 0; i < gemNums.Length; i++)
        {
            // The fourth tier, spending 5000 gems, gives 300 gem with id 4.
            list.AsArray.Add(ActivityReward(icons[i], string.Format(L.CALC_CRYSTAL_GIFT_ACTIVITY_REWARD_1, gemNums[i]), RewardGoods(icons[i], amounts[i]),
                "id", i + 1, "gemNum", gemNums[i]));
        }
        return list;
    }

    /// <summary>
    /// 每日充值奖励
    /// </summary>
    private static object CALC_DAILY_CHARGE_REWARD()
    {
        return RewardList(L.CALC_DAILY_CHARGE_REWARD_1, new string[] { "gem", "stone" }, new int[] { 20, 2 });
    }

    /// <summary>
    /// 节日回馈：VIP 等级 vip 的各档，编号 id 从 1 起
    /// </summary>
    private static object CALC_FEEDBACK_ACTIVITY_REWARD()
    {
        int[] vips = { 1, 3, 5, 7 };
        int[] gems = { 50, 100, 200, 500 };
        LPCValue list = LPCValueFactory.CreateArray();
        for (int i = 0; i < vips.Length; i++)
        {
            // VIP 5 gives 200 gems, as id 3.
            list.AsArray.Add(ActivityReward("gem", string.Format(L.CALC_FEEDBACK_ACTIVITY_REWARD_1, vips[i]), RewardGoods("gem", gems[i]), "id", i + 1, "vip", vips[i]));
        }
        return list;
    }

    /// <summary>
    /// 绑定手机的奖励
    /// </summary>
    private static object CALC_BINDING_PHONE_REWARD()
    {
        return RewardList(L.CALC_BINDING_PHONE_REWARD_1, new string[] { "gem" }, new int[] { 50 });
    }

    /// <summary>
    /// 兑换码：礼包的内容由兑换码决定
    /// </summary>
    private static object CALC_EXCHANGE_CODE_REWARD()
    {
        LPCValue list = LPCValueFactory.CreateArray();
        // A single gift entry with no extra fields.
        list.AsArray.Add(ActivityReward("gift", L.CALC_EXCHANGE_CODE_REWARD_1, L.CALC_EXCHANGE_CODE_REWARD_2));
        return list;
    }
}
