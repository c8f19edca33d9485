public static partial class L
{
    /// <summary>
    /// {0} opens each message; where {1} appears it is the count of consecutive sign-in days.
    /// </summary>
    public static string DailyCheckReward_1 = "{0}今天已经签到了，明天再来吧！";
    public static string DailyCheckReward_2 = "{0}已连续签到{1}天";
    public static string DailyCheckReward_3 = "已签到";
    public static string DailyCheckReward_4 = "{0}今天还没有签到，快来签到吧！";
    public static string DailyCheckReward_5 = "{0}已连续签到{1}天，连续签到可领取奖励";
    public static string DailyCheckReward_6 = "签到";
    /// <summary>
    /// Unit label for day counts.
    /// </summary>
    public static string DailyCheckReward_7 = "天";
}
