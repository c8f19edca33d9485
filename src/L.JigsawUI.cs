public static partial class L
{
    /// <summary>
    /// {0} is filled by JigsawM.GetJigsawChipNum in JigsawUI.ShowActivityJigsaw.
    /// </summary>
    public static string JigsawUI_1 = "共{0}块碎片";
}
