public static partial class L
{
    /// <summary>
    /// Tab titles: portrait list, purchase history, portrait settings.
    /// </summary>
    public static string PortraitShop_1 = "头像列表";
    public static string PortraitShop_2 = "购买历史";
    public static string PortraitShop_3 = "头像设置";
    public static string PortraitShop_4 = "{0}{1}\n";
    public static string PortraitShop_5 = "[d9d9d9]{0}\n";
    public static string PortraitShop_6 = "[d9d9d9]使用期限：永久\n";
    /// <summary>
    /// {0}, {1} and {2} are the days, hours and minutes left.
    /// </summary>
    public static string PortraitShop_7 = "[d9d9d9]剩余时间：{0}天{1}小时{2}分钟\n";
    /// <summary>
    /// {0} is the gem price and {1} the days of use.
    /// </summary>
    public static string PortraitShop_8 = "[d9d9d9]价格：[ffc75a]{0}[d9d9d9]钻石，使用期限：{1}天\n";
    public static string PortraitShop_9 = "[d9d9d9]没有属性加成";
}
