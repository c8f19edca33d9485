public static partial class L
{
    /// <summary>
    /// Grade names clear, fast clear and perfect, repeated five times in identical groups of three.
    /// </summary>
    public static string InstancePanel_Item_5 = "通关";
    public static string InstancePanel_Item_6 = "速通";
    public static string InstancePanel_Item_7 = "完美";
    public static string InstancePanel_Item_8 = "通关";
    public static string InstancePanel_Item_9 = "速通";
    public static string InstancePanel_Item_10 = "完美";
    public static string InstancePanel_Item_11 = "通关";
    public static string InstancePanel_Item_12 = "速通";
    public static string InstancePanel_Item_13 = "完美";
    public static string InstancePanel_Item_14 = "通关";
    public static string InstancePanel_Item_15 = "速通";
    public static string InstancePanel_Item_16 = "完美";
    public static string InstancePanel_Item_17 = "通关";
    public static string InstancePanel_Item_18 = "速通";
    public static string InstancePanel_Item_19 = "完美";
    /// <summary>
    /// {0} is followed by two spaces and the stamina cost {1}.
    /// </summary>
    public static string InstancePanel_Item_22 = "{0}  消耗体力：{1}";
    /// <summary>
    /// Refusal and recovery lines; the same pair appears again below.
    /// </summary>
    public static string InstancePanel_Item_26 = "体力不足，无法进入。";
    public static string InstancePanel_Item_27 = "体力会随时间恢复。";
    /// <summary>
    /// {0} is the place and {3} the stamina cost, with {1} and {2} alternating around them.
    /// InstancePanel_Item_30 is the same text.
    /// </summary>
    public static string InstancePanel_Item_28 = "{1}进入{2}{0}{1}，消耗{2}{3}{1}点体力";
    /// <summary>
    /// {0} is where the player could be sent back to; {1} leads each run of text.
    /// </summary>
    public static string InstancePanel_Item_29 = "{1}你可以传送回{0}{1}，进入这里将放弃传送，确定吗？";
    public static string InstancePanel_Item_30 = "{1}进入{2}{0}{1}，消耗{2}{3}{1}点体力";
    public static string InstancePanel_Item_31 = "{1}你正在{0}{1}中，确定离开吗？";
    public static string InstancePanel_Item_32 = "体力不足，无法进入。";
    public static string InstancePanel_Item_33 = "体力会随时间恢复。";
    /// <summary>
    /// Sweep refusals for stamina, gold and gems.
    /// </summary>
    public static string InstancePanel_Item_34 = "体力不足，无法扫荡。";
    public static string InstancePanel_Item_35 = "体力会随时间恢复。";
    public static string InstancePanel_Item_36 = "金币不足，无法扫荡";
    public static string InstancePanel_Item_37 = "钻石不足，无法扫荡";
    public static string InstancePanel_Item_38 = "{1}扫荡{0}";
    public static string InstancePanel_Item_39 = "{1}扫荡需要先离开{0}{1}，确定吗？";
    public static string InstancePanel_Item_40 = "金币";
    public static string InstancePanel_Item_41 = "钻石";
    /// <summary>
    /// {1}{2} is the cost per sweep and {3} the sweeps left today; the text starts on a new line.
    /// </summary>
    public static string InstancePanel_Item_42 = "\n{0}扫荡一次消耗{1}{2}，今日还可扫荡{3}次";
}
