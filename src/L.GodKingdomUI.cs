public static partial class L
{
    public static string GodKingdomUI_1 = "钻石不足，无法点燃神火";
    /// <summary>
    /// {0} is the gem cost to light the fire; the challenge prompt below has the same form.
    /// </summary>
    public static string GodKingdomUI_2 = "[d9d9d9]是否花费[ffc75a]{0}[d9d9d9]钻石点燃神火？";
    public static string GodKingdomUI_3 = "钻石不足，无法挑战神";
    public static string GodKingdomUI_4 = "[d9d9d9]是否花费[ffc75a]{0}[d9d9d9]钻石挑战神？";
    /// <summary>
    /// Three values separated by spaces, the same form as GodKingdomUI_7.
    /// </summary>
    public static string GodKingdomUI_5 = "{0}{1} {2}";
    public static string GodKingdomUI_6 = "[d9d9d9]成神时间：";
    public static string GodKingdomUI_7 = "{0}{1} {2}";
    /// <summary>
    /// {0} and {1} name the new god.
    /// </summary>
    public static string GodKingdomUI_8 = "{0} {1} 成为了新的神";
}
