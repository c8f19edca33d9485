public static partial class L
{
    /// <summary>
    /// {0} opens each message that has one, ahead of its text.
    /// </summary>
    public static string BindingPhone_1 = "{0}您已绑定手机";
    public static string BindingPhone_3 = "{0}领取下方的绑定奖励吧";
    /// <summary>
    /// Status label shown once a phone is bound.
    /// </summary>
    public static string BindingPhone_4 = "已绑定";
    public static string BindingPhone_5 = "{0}绑定手机即可领取奖励";
    public static string BindingPhone_6 = "{0}绑定后账号更安全";
    public static string BindingPhone_7 = "绑定手机";
}
