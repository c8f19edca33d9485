public static partial class L
{
    public static string GodKingdomM_1 = "[d9d9d9]神火已经点燃，今天可以挑战神。";
    public static string GodKingdomM_2 = "[d9d9d9]点燃神火后才能挑战神；神点燃神火后还可以设置神技。";
    public static string GodKingdomM_3 = "[d9d9d9]你就是神，不能挑战自己。";
    /// <summary>
    /// {0} is today's challenge count; the first challenge is free.
    /// </summary>
    public static string GodKingdomM_4 = "[d9d9d9]击败神就能取而代之。今天已挑战{0}次，第一次免费。";
    /// <summary>
    /// {0} and {1} follow the words current god, then a newline so more text can follow.
    /// </summary>
    public static string GodKingdomM_5 = "[ffc75a]现在的神：{0} {1}\n";
    public static string GodKingdomM_6 = "[d9d9d9]神每天获得神力水晶，并可为自己选择称号和神技。";
}
