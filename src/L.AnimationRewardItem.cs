/// <summary>
/// 聚魂结果格子（AnimationRewardItem）的文字
/// </summary>
public static partial class L
{
    public static string AnimationRewardDialog_6 = "{0}{1} x{2}";
}
