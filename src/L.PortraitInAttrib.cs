public static partial class L
{
    /// <summary>
    /// Time units for days, hours and minutes; the last line is shown near expiry.
    /// </summary>
    public static string PortraitInAttrib_1 = "{0}天";
    public static string PortraitInAttrib_2 = "{0}小时";
    public static string PortraitInAttrib_3 = "{0}分钟";
    public static string PortraitInAttrib_4 = "即将到期";
}
