public static partial class L
{
    /// <summary>
    /// {0} takes a level number.
    /// </summary>
    public static string TournamentPlayer_1 = "Lv.{0}";
}
