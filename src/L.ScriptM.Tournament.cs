/// <summary>
/// 公式（ScriptM.Tournament）的文字：竞技大赛的奖励
/// </summary>
public static partial class L
{
    /// <summary>
    /// CALC_TOURNAMENT_DESC_1 to _5 name the placings in order, from champion down to the
    /// participation award.
    /// </summary>
    public static string CALC_ACTIVITY_REWARD_heraldry = "纹章";
    public static string CALC_TOURNAMENT_DESC_1 = "冠军";
    public static string CALC_TOURNAMENT_DESC_2 = "亚军";
    public static string CALC_TOURNAMENT_DESC_3 = "四强";
    public static string CALC_TOURNAMENT_DESC_4 = "八强";
    public static string CALC_TOURNAMENT_DESC_5 = "参赛奖";
    /// <summary>
    /// {0} is filled with the placing number.
    /// </summary>
    public static string CALC_TOURNAMENT_REWARD_1 = "本届名次：第{0}名";
}
