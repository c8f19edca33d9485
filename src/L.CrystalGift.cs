public static partial class L
{
    public static string CrystalGift_1 = "活动期间消费钻石达到要求即可领取礼包";
    public static string CrystalGift_2 = "活动剩余时间";
    public static string CrystalGift_3 = "消费礼包：";
    /// <summary>
    /// Remaining-time formats: days and hours, hours and minutes, minutes only; the next line
    /// replaces them once the activity ends.
    /// </summary>
    public static string CrystalGift_4 = "活动剩余时间：{0}天{1}小时";
    public static string CrystalGift_5 = "活动剩余时间：{0}小时{1}分";
    public static string CrystalGift_6 = "活动剩余时间：{0}分";
    public static string CrystalGift_7 = "活动已结束";
}
