public static partial class L
{
    public static string JigsawActivityDialog_2 = "选择一套拼图";
    public static string JigsawActivityDialog_3 = "集齐碎片完成拼图可获得奖励";
    /// <summary>
    /// Shown when acting before any jigsaw set is chosen.
    /// </summary>
    public static string JigsawActivityDialog_4 = "请先选择一套拼图";
}
