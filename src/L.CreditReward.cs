public static partial class L
{
    public static string ACTIVITYUI_PANEL_20_1 = "{0}积分排行";
    public static string CreditReward_1 = "{0}活动期间在商城消费可获得积分";
    public static string CreditReward_2 = "{0}积分前三名或积分达到要求可领取礼包";
    /// <summary>
    /// {1} is the player's points and {2} what they earn; the next line drops {2}.
    /// </summary>
    public static string CreditReward_3 = "{0}我的积分：{1}，可获得{2}";
    public static string CreditReward_4 = "{0}我的积分：{1}";
    /// <summary>
    /// Pack names for the top three by points.
    /// </summary>
    public static string CALC_CREDIT_REWARD_ONE = "积分第一名礼包";
    public static string CALC_CREDIT_REWARD_TWO = "积分第二名礼包";
    public static string CALC_CREDIT_REWARD_THREE = "积分第三名礼包";
}
