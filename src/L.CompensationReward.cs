public static partial class L
{
    public static string ACTIVITYUI_PANEL_9_4 = "[ffc75a]服务器维护给您带来了不便，特此补偿，请领取。";
    /// <summary>
    /// The newline splits the title from the quantity line; {0} is the gem count.
    /// </summary>
    public static string CompensationReward_1 = "[ffc75a]钻石（补偿）\n[d9d9d9]【数量】{0}";
}
