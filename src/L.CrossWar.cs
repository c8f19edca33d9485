public static partial class L
{
    /// <summary>
    /// Group stage status lines: countdown, next round, in progress.
    /// </summary>
    public static string CrossWar_1 = "小组赛开始倒计时：";
    public static string CrossWar_2 = "小组赛下一轮：";
    public static string CrossWar_3 = "小组赛进行中";
    /// <summary>
    /// Weekday names run from Sunday to Saturday, the same order as System.DayOfWeek.
    /// </summary>
    public static string CrossWar_4 = "星期日";
    public static string CrossWar_5 = "星期一";
    public static string CrossWar_6 = "星期二";
    public static string CrossWar_7 = "星期三";
    public static string CrossWar_8 = "星期四";
    public static string CrossWar_9 = "星期五";
    public static string CrossWar_10 = "星期六";
    /// <summary>
    /// {0} and {1}, separated by a space, tell when the final starts.
    /// </summary>
    public static string CrossWar_11 = "小组赛已结束，决赛{0} {1}开始";
    public static string CrossWar_12 = "决赛开始倒计时：";
    public static string CrossWar_13 = "决赛下一轮：";
    public static string CrossWar_14 = "决赛已结束";
    public static string CrossWar_15 = "决赛进行中";
    public static string CrossWar_16 = "本区战队";
    public static string CrossWar_17 = "赛程";
    public static string CrossWar_18 = "小组积分";
    /// <summary>
    /// Chat label kept with the cross-server war strings.
    /// </summary>
    public static string CHATDIALOG_1 = "聊天";
}
