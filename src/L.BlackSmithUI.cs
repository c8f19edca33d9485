public static partial class L
{
    public static string BlackSmith_3 = "强化";
    /// <summary>
    /// {0} is the forging degree.
    /// </summary>
    public static string BlackSmith_7 = "锻造度：{0}";
    /// <summary>
    /// {0} is the count still open to identification; the next line shows those already done.
    /// </summary>
    public static string BlackSmith_15 = "可鉴定：{0}";
    public static string BlackSmith_16 = "已鉴定：{0}";
    public static string BlackSmith_17 = "鉴定";
    public static string BlackSmith_18 = "重新鉴定";
    public static string BlackSmith_19 = "已满";
    public static string BlackSmith_20 = "免费";
    /// <summary>
    /// {0} comes before the words totem unlock.
    /// </summary>
    public static string BlackSmith_30 = "{0}图腾解锁";
}
