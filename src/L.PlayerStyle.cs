public static partial class L
{
    /// <summary>
    /// Class names 1 to 5: warrior, ranger, mage, priest, assassin.
    /// </summary>
    public static string PlayerStyle_1 = "勇士";
    public static string PlayerStyle_2 = "游侠";
    public static string PlayerStyle_3 = "法师";
    public static string PlayerStyle_4 = "祭司";
    public static string PlayerStyle_5 = "刺客";
}
