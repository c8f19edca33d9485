public static partial class L
{
    /// <summary>
    /// {0} is the seconds before the dialog closes by itself.
    /// </summary>
    public static string GodRankDialog_1 = "[d9d9d9]{0}秒后自动关闭";
}
