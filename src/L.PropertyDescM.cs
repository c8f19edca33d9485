public static partial class L
{
    public static string PropertyDescM_1 = "[d9d9d9]强化等级：{0}";
    public static string PropertyDescM_2 = "[ffc75a]鉴定：{0}";
    /// <summary>
    /// {0} is what is learned with, and {1} the gold needed.
    /// </summary>
    public static string PropertyDescM_3 = "[d9d9d9]用{0}学习需要{1}金币";
}
