public static partial class L
{
    public static string InstanceMapRound_1 = "背包已满，无法领取奖励";
    /// <summary>
    /// Grade names: clear, fast clear, perfect.
    /// </summary>
    public static string InstanceMapRound_2 = "通关";
    public static string InstanceMapRound_3 = "速通";
    public static string InstanceMapRound_4 = "完美";
    /// <summary>
    /// Six values joined by a full-width colon and a space.
    /// </summary>
    public static string InstanceMapRound_5 = "{0}{1}：{2}{3} {4}{5}";
}
