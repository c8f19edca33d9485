public static partial class L
{
    public static string ChargeReward_1 = "背包已满，请先整理背包";
    public static string ChargeReward_2 = "已充值";
    /// <summary>
    /// Shown with the next line once the first top-up is done.
    /// </summary>
    public static string ChargeReward_3 = "[ffc75a]您已完成首次充值";
    public static string ChargeReward_4 = "[ffc75a]快来领取首充大礼吧！";
    public static string ChargeReward_5 = "立即充值";
    /// <summary>
    /// Shown before any top-up; the next line ends at the word worth and has no placeholder.
    /// </summary>
    public static string ChargeReward_6 = "[ffc75a]首次充值任意金额";
    public static string ChargeReward_7 = "[ffc75a]即可领取首充大礼，价值";
}
