public static partial class L
{
    /// <summary>
    /// {4}, {5} and {6} are the days, hours and minutes left.
    /// </summary>
    public static string PortraitItem_1 = "[d9d9d9]是否购买{0}{1}[d9d9d9]？当前的头像{2}还有{3}{4}天{5}小时{6}分钟[d9d9d9]，购买后将被替换";
    public static string PortraitItem_2 = "[d9d9d9]是否花费[ffc75a]{0}[d9d9d9]钻石购买{1}{2}[d9d9d9]？";
}
