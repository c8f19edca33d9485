public static partial class L
{
    public static string MenuFactory_1 = "钻石不足";
    /// <summary>
    /// Gem shortage prompt that offers to go to top-up.
    /// </summary>
    public static string MenuFactory_2 = "钻石不足，是否前往充值？";
    public static string MessageM_1 = "资源下载失败，请检查网络后重试";
    /// <summary>
    /// Info panel text when nothing is consumed.
    /// </summary>
    public static string ScrollInfoPanel_1 = "无需消耗";
    public static string RewardDIALOG_1 = "恭喜获得以下奖励";
    public static string RewardDIALOG_2 = "聚魂获得以下奖励";
    public static string RewardDIALOG_3 = "镶嵌成功";
    /// <summary>
    /// {2} comes first, then {0}·{1}, ending with a newline.
    /// </summary>
    public static string RewardDialog_1 = "{2}{0}·{1}\n";
    public static string RewardDialog_2 = "{0}{1}：{2}（{3}）";
    public static string RewardDialog_3 = "{0}宠物：{1}\n";
    public static string RewardDialog_4 = "{0}神祇：{1}\n";
    public static string RewardDialog_5 = "图腾";
    /// <summary>
    /// Count separator, with a leading space.
    /// </summary>
    public static string RewardDialog_6 = " x";
}
