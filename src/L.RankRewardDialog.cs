public static partial class L
{
    /// <summary>
    /// Choose-one notes for ranks one to three; the last line warns when nothing is chosen.
    /// </summary>
    public static string CALC_CREDIT_REWARD_RANK1 = "积分第一名可从以下奖励中任选一件";
    public static string CALC_CREDIT_REWARD_RANK2 = "积分第二名可从以下奖励中任选一件";
    public static string CALC_CREDIT_REWARD_RANK3 = "积分第三名可从以下奖励中任选一件";
    public static string RankRewardSelectWarn = "请先选择一件奖励";
}
