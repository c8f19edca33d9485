public static partial class L
{
    /// <summary>
    /// Prompt for the empty redeem code input.
    /// </summary>
    public static string ExchangeReward_1 = "请输入兑换码";
}
