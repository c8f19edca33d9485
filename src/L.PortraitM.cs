public static partial class L
{
    /// <summary>
    /// Name and description of the default portrait.
    /// </summary>
    public static string PortraitM_1 = "本来面目";
    public static string PortraitM_2 = "角色本来的头像";
    public static string PortraitM_3 = "[d9d9d9]属性加成：{0}{1}";
}
