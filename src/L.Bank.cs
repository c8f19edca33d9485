public static partial class L
{
    /// <summary>
    /// {1} is today's remaining exchange count, placed between {0} and {2}.
    /// </summary>
    public static string Bank_1 = "{0}今日剩余兑换次数：{1}{2}";
    public static string Bank_2 = "钻石不足，无法兑换";
    public static string Bank_3 = "已达到今日剩余的兑换次数";
    public static string Bank_4 = "至少兑换一次";
    public static string Bank_5 = "{0}在这里可以用钻石兑换金币。";
    /// <summary>
    /// States that each exchange costs more gems the more exchanges are made.
    /// </summary>
    public static string Bank_6 = "{0}每天的兑换次数有限，兑换得越多，每次消耗的钻石越多。";
    public static string Bank_7 = "欢迎光临银行，需要兑换些金币吗？";
}
