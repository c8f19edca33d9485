public static partial class L
{
    /// <summary>
    /// Each line starts with a newline so the lines can be chained; {0} is gold.
    /// </summary>
    public static string HumanInvadeItem_1 = "\n[d9d9d9]击退入侵的怪物可获得同盟奖励。";
    public static string HumanInvadeItem_2 = "\n[d9d9d9]每天第一次击退另有一份奖励。";
    public static string HumanInvadeItem_3 = "\n[ffc75a]击退奖励：{0}金币";
    public static string HumanInvadeItem_4 = "\n[ffc75a]首次奖励：{0}金币";
}
