public static partial class L
{
    public static string GodKingdomSetSkill_1 = "[d9d9d9]请先选择第一层神技";
    /// <summary>
    /// {0} and {1} take different colours around a full-width colon.
    /// </summary>
    public static string GodKingdomSetSkill_2 = "[ffc75a]{0}[d9d9d9]：{1}";
}
