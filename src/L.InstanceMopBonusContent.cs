public static partial class L
{
    /// <summary>
    /// Heading over the bonus list.
    /// </summary>
    public static string InstanceMopBonusContent_1 = "奖励";
    /// <summary>
    /// Labels ending in + come right before an amount; the plain ones are headings.
    /// </summary>
    public static string InstanceMopBonusContent_2 = "金币+";
    public static string InstanceMopBonusContent_3 = "经验";
    public static string InstanceMopBonusContent_4 = "经验+";
    /// <summary>
    /// White soul and blue soul; only white has a + form here.
    /// </summary>
    public static string InstanceMopBonusContent_5 = "白魂";
    public static string InstanceMopBonusContent_6 = "白魂+";
    public static string InstanceMopBonusContent_7 = "蓝魂";
    public static string InstanceMopBonusContent_8 = "声望";
    public static string InstanceMopBonusContent_9 = "声望+";
    /// <summary>
    /// Skill points and team size exist only in + form.
    /// </summary>
    public static string InstanceMopBonusContent_10 = "技能点+";
    public static string InstanceMopBonusContent_11 = "上阵人数+";
    /// <summary>
    /// Totem has no + form.
    /// </summary>
    public static string InstanceMopBonusContent_12 = "图腾";
    public static string InstanceMopBonusContent_13 = "信仰";
    public static string InstanceMopBonusContent_14 = "信仰+";
    /// <summary>
    /// The gem pair, then the bloodline points pair.
    /// </summary>
    public static string InstanceMopBonusContent_15 = "钻石";
    public static string InstanceMopBonusContent_16 = "钻石+";
    public static string InstanceMopBonusContent_17 = "血统点";
    public static string InstanceMopBonusContent_18 = "血统点+";
    /// <summary>
    /// Chip labels for Spring Festival, National Day, Christmas, weekend and other activities.
    /// </summary>
    public static string InstanceMopBonusContent_19 = "新春碎片+";
    public static string InstanceMopBonusContent_20 = "国庆碎片+";
    public static string InstanceMopBonusContent_21 = "圣诞碎片+";
    public static string InstanceMopBonusContent_22 = "周末碎片+";
    public static string InstanceMopBonusContent_23 = "活动碎片+";
}
