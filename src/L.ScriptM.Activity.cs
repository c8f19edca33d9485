/// <summary>
/// 公式（ScriptM.Activity）的文字：活动奖励的说明
/// </summary>
public static partial class L
{
    /// <summary>
    /// {0} is the colour-tagged first line and {1} the second.
    /// </summary>
    public static string CALC_ACTIVITY_REWARD_DESC = "[ffc75a]{0}\n[d9d9d9]{1}";
    /// <summary>
    /// Name and count joined by a multiplication sign.
    /// </summary>
    public static string CALC_ACTIVITY_REWARD_GOODS = "{0}×{1}";
    /// <summary>
    /// Currency names: gold, gems and refining stone.
    /// </summary>
    public static string CALC_ACTIVITY_REWARD_money = "金币";
    public static string CALC_ACTIVITY_REWARD_gem = "钻石";
    public static string CALC_ACTIVITY_REWARD_stone = "精炼石";
    public static string CALC_ACTIVITY_REWARD_1 = "首充大礼";
    /// <summary>
    /// {0} is the number of consecutive sign-in days.
    /// </summary>
    public static string CALC_SIGN_IN_REWARD_1 = "连续签到{0}天";
    public static string CALC_CREDIT_REWARD_1 = "可从多件奖励中任选一件";
    /// <summary>
    /// {0} is the points needed.
    /// </summary>
    public static string CALC_CREDIT_REWARD_2 = "积分达到{0}";
    /// <summary>
    /// {0} is the gems spent.
    /// </summary>
    public static string CALC_CRYSTAL_GIFT_ACTIVITY_REWARD_1 = "消费{0}钻石";
    public static string CALC_DAILY_CHARGE_REWARD_1 = "每日充值奖励";
    /// <summary>
    /// {0} is the VIP level.
    /// </summary>
    public static string CALC_FEEDBACK_ACTIVITY_REWARD_1 = "VIP{0}回馈";
    public static string CALC_BINDING_PHONE_REWARD_1 = "绑定手机奖励";
    public static string CALC_EXCHANGE_CODE_REWARD_1 = "兑换码礼包";
    public static string CALC_EXCHANGE_CODE_REWARD_2 = "输入兑换码即可领取对应的礼包";
}
