public static partial class L
{
    public static string TournamentFight_1 = "金币";
    public static string TournamentFight_2 = "钻石";
    /// <summary>
    /// {0} is a name and {1} is the number of prayers left.
    /// </summary>
    public static string TournamentFight_3 = "{0}还可祈祷{1}次";
    /// <summary>
    /// {0} takes the amount and {1} the currency word, such as TournamentFight_1 or
    /// TournamentFight_2.
    /// </summary>
    public static string TournamentFight_4 = "花费{0}{1}祈祷一次？";
    public static string TournamentFight_5 = "淘汰赛进行中";
    public static string TournamentFight_6 = "剩余{0}轮  {1}:{2}";
    /// <summary>
    /// The same text as TournamentFight_6, without the two colon-separated values.
    /// </summary>
    public static string TournamentFight_7 = "剩余{0}轮";
    public static string TournamentFight_9 = "祈祷加成：{0}%";
    public static string TournamentFight_10 = "爆发加成：{0}%";
    public static string TournamentFight_11 = "剩余爆发次数：{0}";
    public static string TournamentFight_13 = "{0}还可爆发{1}次";
    public static string TournamentFight_14 = "爆发一次？";
    public static string TournamentFight_18 = "【战报】";
}
