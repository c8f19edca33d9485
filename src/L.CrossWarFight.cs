public static partial class L
{
    public static string CrossWarFight_1 = "战斗即将开始";
    /// <summary>
    /// {0} and {1} are joined by a colon after the words next match.
    /// </summary>
    public static string CrossWarFight_2 = "下一场：{0}:{1}";
    /// <summary>
    /// Match labels, first to fourth, then the deciding match.
    /// </summary>
    public static string CrossWarFight_3 = "第一场";
    public static string CrossWarFight_4 = "第二场";
    public static string CrossWarFight_5 = "第三场";
    public static string CrossWarFight_6 = "第四场";
    public static string CrossWarFight_7 = "决胜场";
    /// <summary>
    /// {0} is followed by the word group.
    /// </summary>
    public static string CrossWarFight_8 = "{0}组";
    public static string CrossWarFight_9 = "休息中";
}
