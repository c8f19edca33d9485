public static partial class L
{
    public static string InstanceRaffleSlot_1 = "碎片";
    /// <summary>
    /// {0} leads, and {1} is the amount already owned.
    /// </summary>
    public static string InstanceRaffleSlot_2 = "{0}已拥有：{1}";
}
