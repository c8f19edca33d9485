public static partial class L
{
    /// <summary>
    /// Team heading; the level line and the arena points line each take {0}.
    /// </summary>
    public static string CrossWarFightTeam_1 = "战队";
    public static string CrossWarFightTeam_2 = "等级：{0}";
    public static string CrossWarFightTeam_3 = "竞技积分：{0}";
}
