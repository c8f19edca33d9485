/// <summary>
/// 公式（ScriptM.HpBankAllianceEvocation）的文字：聚魂说明
/// </summary>
public static partial class L
{
    public static string CALC_EVOCATION_NEW_1 = "[d9d9d9]白魂聚魂：今日还可免费聚魂一次。";
    /// <summary>
    /// Ten white draws cost 900000 gold, a tenth off ten singles at 100000.
    /// </summary>
    public static string CALC_EVOCATION_NEW_2 = "[d9d9d9]白魂聚魂：今日免费次数已用完，每次消耗100000金币，十次900000金币。";
    public static string CALC_EVOCATION_NEW_3 = "[46bfb8]蓝魂聚魂：VIP玩家专享。";
    public static string CALC_EVOCATION_NEW_4 = "[46bfb8]蓝魂聚魂：可免费聚魂一次。";
    /// <summary>
    /// Ten blue draws cost 658 gems, against 750 for ten singles at 75.
    /// </summary>
    public static string CALC_EVOCATION_NEW_5 = "[46bfb8]蓝魂聚魂：每次消耗75钻石，十次658钻石，每72小时免费一次。";
}
