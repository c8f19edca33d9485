public static partial class L
{
    /// <summary>
    /// Sale confirmation for a good-quality item; {0} to {2} precede the question.
    /// </summary>
    public static string InstanceRaffleUI_1 = "{0}{1}{2}品质不错，确定出售吗？";
    public static string InstanceRaffleUI_2 = "没有剩余的抽奖次数了";
    public static string InstanceRaffleUI_3 = "背包已满，请先整理背包";
    public static string InstanceRaffleUI_4 = "金币";
    public static string InstanceRaffleUI_5 = "金币不足";
    public static string InstanceRaffleUI_6 = "钻石不足";
    public static string InstanceRaffleUI_7 = "再抽一次";
    public static string InstanceRaffleUI_8 = "还有宝箱未开启，确定放弃吗？";
    public static string InstanceRaffleUI_9 = "钻石";
    /// <summary>
    /// {0} is the remaining draw count.
    /// </summary>
    public static string InstanceRaffleUI_10 = "剩余次数：{0}";
    public static string InstanceRaffleUI_12 = "抽奖";
    /// <summary>
    /// Wait message, followed by a line of six dots.
    /// </summary>
    public static string InstanceRaffleUI_15 = "正在等待服务器";
    public static string InstanceRaffleUI_16 = "......";
    /// <summary>
    /// Shown when a sale gets no timely reply.
    /// </summary>
    public static string InstanceRaffleUI_17 = "出售超时，请稍后再试";
}
