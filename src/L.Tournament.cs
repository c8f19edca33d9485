public static partial class L
{
    /// <summary>
    /// Tournament_1 to Tournament_8 are status lines for each stage of the tournament, from
    /// finished through sign-up and knockout to the elite round.
    /// </summary>
    public static string Tournament_1 = "本届竞技大赛已结束";
    public static string Tournament_2 = "下一届竞技大赛敬请期待";
    public static string Tournament_3 = "竞技大赛即将开始";
    public static string Tournament_4 = "已报名，淘汰赛进行中";
    public static string Tournament_5 = "淘汰赛进行中，仍可报名";
    public static string Tournament_6 = "淘汰赛由系统自动进行";
    public static string Tournament_7 = "精英赛进行中";
    public static string Tournament_8 = "进入赛场为自己祈祷和爆发";
    /// <summary>
    /// Tournament_9 to Tournament_12 are labels for the sign-up, enter-arena and waiting states.
    /// </summary>
    public static string Tournament_9 = "报名参加";
    public static string Tournament_10 = "进入赛场";
    public static string Tournament_11 = "等待比赛";
    public static string Tournament_12 = "报名后可进入赛场观战";
    public static string Tournament_13 = "竞技大赛";
    public static string Tournament_14 = "钻石不足";
    /// <summary>
    /// {0} takes the diamond cost of signing up for the preliminary. Tournament_16 takes the cost
    /// of a prayer tribute.
    /// </summary>
    public static string Tournament_15 = "花费{0}钻石报名预赛？";
    public static string Tournament_16 = "花费{0}钻石祈祷纳贡？";
}
