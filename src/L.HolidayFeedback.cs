public static partial class L
{
    public static string HolidayFeedback_1 = "活动期间VIP等级达到要求即可领取回馈";
    public static string HolidayFeedback_2 = "活动剩余时间";
    public static string HolidayFeedback_3 = "回馈档位：";
    /// <summary>
    /// Used when no activity time is set.
    /// </summary>
    public static string HolidayFeedback_4 = "活动时间未定";
    /// <summary>
    /// Same remaining-time formats as CrystalGift.
    /// </summary>
    public static string HolidayFeedback_5 = "活动剩余时间：{0}天{1}小时";
    public static string HolidayFeedback_6 = "活动剩余时间：{0}小时{1}分";
    public static string HolidayFeedback_7 = "活动剩余时间：{0}分";
    public static string HolidayFeedback_8 = "活动已结束";
    /// <summary>
    /// {0} is the days left.
    /// </summary>
    public static string HolidayFeedback_9 = "活动还剩{0}天";
    /// <summary>
    /// {0} tiers reached out of {1}.
    /// </summary>
    public static string HolidayFeedback_10 = "已达成{0}/{1}档";
    /// <summary>
    /// Shown when claiming after the end.
    /// </summary>
    public static string HolidayFeedback_11 = "活动已结束，无法领取";
}
