public static partial class L
{
    public static string RaffleSettingItem_1 = "自动出售白色装备";
    public static string RaffleSettingItem_2 = "自动出售蓝色装备";
    public static string RaffleSettingItem_3 = "金币";
    /// <summary>
    /// {0} is the draw count; {1} and {2} follow the word cost without a space.
    /// </summary>
    public static string RaffleSettingItem_4 = "自动抽奖{0}次，花费{1}{2}";
}
