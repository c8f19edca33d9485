public static partial class L
{
    public static string MainMenu_1 = "迷雾沼泽";
    /// <summary>
    /// Shown when there is nothing to claim.
    /// </summary>
    public static string MainMenu_2 = "暂时没有可以领取的奖励";
    public static string MainMenu_3 = "该功能暂未开放，敬请期待";
}
