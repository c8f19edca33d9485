public static partial class L
{
    /// <summary>
    /// {0} is the forging degree needed; the two strengthen lines take a percent bonus.
    /// </summary>
    public static string EquipRefineUI_1 = "锻造度达到{0}才能强化";
    public static string EquipRefineUI_2 = "强化：属性+{0}%";
    public static string EquipRefineUI_3 = "已强化：属性+{0}%";
    public static string EquipRefineUI_4 = "锻造度{0}可强化";
}
