public static partial class L
{
    public static string EnchantMatUI_1 = "[d9d9d9]用金币或钻石购买附魔材料，一次买10个更划算。";
    /// <summary>
    /// Two leading values, then the count after x.
    /// </summary>
    public static string EnchantMatUI_22 = "{0}{1} x{2}";
}
