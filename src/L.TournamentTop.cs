public static partial class L
{
    /// <summary>
    /// {0} is the place, {1} the name and {2} the points.
    /// </summary>
    public static string TournamentTop_1 = "{0}. {1}  积分{2}";
}
