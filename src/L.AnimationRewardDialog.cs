/// <summary>
/// 聚魂结果对话框（AnimationRewardDialog）的文字
/// </summary>
public static partial class L
{
    /// <summary>
    /// Confirm button label.
    /// </summary>
    public static string DIALOG_1 = "确定";
    /// <summary>
    /// Repeat label; the next four name one and ten draws with white souls, then with blue souls.
    /// </summary>
    public static string AnimationRewardDialog_1 = "再来一次";
    public static string AnimationRewardDialog_2 = "白魂聚魂一次";
    public static string AnimationRewardDialog_3 = "白魂聚魂十次";
    public static string AnimationRewardDialog_4 = "蓝魂聚魂一次";
    public static string AnimationRewardDialog_5 = "蓝魂聚魂十次";
}
