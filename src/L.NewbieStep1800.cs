public static partial class L
{
    /// <summary>
    /// Place name used in the guide lines.
    /// </summary>
    public static string NewbieStep1800_1 = "巨石阵";
    /// <summary>
    /// {0} opens the line; {1} and {2} surround a name inside the sentence.
    /// </summary>
    public static string NewbieStep1800_2 = "{0}，欢迎回到主城！我是{1}波洛{2}，你在峡谷的事我都听说了。";
    /// <summary>
    /// The odd-numbered fields from _3 to _9 and from _29 to _41 hold the same speaker name.
    /// </summary>
    public static string NewbieStep1800_3 = "波洛";
    public static string NewbieStep1800_4 = "{0}亚马逊方塔{1}里藏着峡谷的珍宝，只有闯过巨石阵的人才进得去。";
    public static string NewbieStep1800_5 = "波洛";
    public static string NewbieStep1800_6 = "点开{0}世界地图，就能找到亚马逊峡谷。";
    public static string NewbieStep1800_7 = "波洛";
    public static string NewbieStep1800_8 = "去吧，{0}！把{1}方塔的珍宝带回来！";
    public static string NewbieStep1800_9 = "波洛";
    /// <summary>
    /// Hint line with no speaker field after it.
    /// </summary>
    public static string NewbieStep1800_10 = "领完亚马逊方塔的宝箱，珍宝的门才会打开";
    /// <summary>
    /// Same text as InstancePass_1.
    /// </summary>
    public static string NewbieStep1800_23 = "亚马逊方塔";
    public static string NewbieStep1800_28 = "干得好，{0}！{1}方塔的珍宝归你了。";
    public static string NewbieStep1800_29 = "波洛";
    public static string NewbieStep1800_30 = "珍宝里有一件适合你的{0}武器。";
    public static string NewbieStep1800_31 = "波洛";
    public static string NewbieStep1800_32 = "好武器也要好好打磨。";
    public static string NewbieStep1800_33 = "波洛";
    /// <summary>
    /// {0} precedes the bag name; the target totem level is 10.
    /// </summary>
    public static string NewbieStep1800_34 = "打开{0}包裹，先把武器图腾升到10级。";
    public static string NewbieStep1800_35 = "波洛";
    public static string NewbieStep1800_36 = "图腾越高，武器越强。";
    public static string NewbieStep1800_38 = "再到{0}铁匠铺给武器附魔。";
    public static string NewbieStep1800_39 = "波洛";
    public static string NewbieStep1800_40 = "{0}附魔完成了，去试试你的新武器吧！";
    public static string NewbieStep1800_41 = "波洛";
    public static string InstancePass_1 = "亚马逊方塔";
}
