/// <summary>
/// 聚魂界面（EvocationNew）的文字；Evocation_New_21、_25、_26 为提示图标的图片名
/// </summary>
public static partial class L
{
    /// <summary>
    /// Shown when the pet slots are full.
    /// </summary>
    public static string Evocation_New_00 = "灵宠栏已满，请先整理灵宠";
    public static string Evocation_New_M = "金币不足";
    public static string Evocation_New_01 = "白魂聚魂";
    public static string Evocation_New_02 = "聚集白魂，可获得灵宠和魂点。";
    public static string Evocation_New_03 = "每天可免费聚魂一次。";
    public static string Evocation_New_04 = "聚魂一次";
    public static string Evocation_New_05 = "聚魂十次";
    public static string Evocation_New_07 = "蓝魂聚魂";
    public static string Evocation_New_08 = "聚集蓝魂，更容易获得优秀的灵宠。";
    /// <summary>
    /// The free blue soul draw comes every 72 hours and only for VIP players.
    /// </summary>
    public static string Evocation_New_09 = "VIP玩家每72小时可免费聚魂一次。";
    /// <summary>
    /// Blue soul draw buttons, with the same text as the white soul ones above.
    /// </summary>
    public static string Evocation_New_10 = "聚魂一次";
    public static string Evocation_New_11 = "聚魂十次";
    /// <summary>
    /// {0}, {1} and {2} are the hours, minutes and seconds until the next free draw.
    /// </summary>
    public static string Evocation_New_191 = "{0}小时{1}分{2}秒后免费";
    public static string Evocation_New_20 = "今日免费次数已用完";
    public static string Evocation_New_21 = "金币";
    public static string Evocation_New_22 = "今日可免费聚魂一次";
    public static string Evocation_New_23 = "免费";
    public static string Evocation_New_24 = "VIP玩家专享";
    public static string Evocation_New_25 = "免费标记";
    public static string Evocation_New_26 = "蓝钻";
    public static string Evocation_New_27 = "可免费聚魂一次";
    /// <summary>
    /// {0} and {1} are conversion amounts, each followed by [-] to end a colour.
    /// </summary>
    public static string Evocation_27 = "白魂可转换为{0}蓝魂[-]，蓝魂可转换为{1}金魂[-]。";
}
