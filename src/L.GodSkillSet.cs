public static partial class L
{
    /// <summary>
    /// {0} recurs between inserted values; {5} is the gold cost.
    /// </summary>
    public static string BaggageContainerUI_34 = "{0}是否让{1}{3}{0}学习{2}{4}{0}？需要花费[ffc75a]{5}{0}金币";
    public static string BaggageContainerUI_36 = "学习神技";
    public static string PetExSkillUI_1 = "神技";
}
