public static partial class L
{
    /// <summary>
    /// {0} is the seconds left before another message can be sent.
    /// </summary>
    public static string ChatUIM_1 = "[df624d]发言太快了，请{0}秒后再说";
}
