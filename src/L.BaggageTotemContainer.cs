public static partial class L
{
    /// <summary>
    /// After a colour tag, {0} precedes the word totem and {1} is the level.
    /// </summary>
    public static string BaggageTotemContainer_1 = "[d9d9d9]{0}图腾：{1}级";
    public static string BaggageTotemContainer_2 = "金币不足";
}
