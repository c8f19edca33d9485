public static partial class L
{
    /// <summary>
    /// Title and hint, then button states: time not yet reached, claim, and ready to claim.
    /// </summary>
    public static string OnlineRewardDIALOG_1 = "在线奖励";
    public static string OnlineRewardDIALOG_2 = "在线时间越长，奖励越丰厚";
    public static string OnlineRewardDIALOG_3 = "时间未到";
    public static string OnlineRewardDIALOG_4 = "领取";
    public static string OnlineRewardDIALOG_5 = "可以领取奖励了";
}
