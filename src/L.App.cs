public static partial class L
{
    /// <summary>
    /// Quit confirmation; the next two report a failed server list fetch.
    /// </summary>
    public static string App_1 = "确定要退出游戏吗？";
    public static string GameInitCtr_1 = "获取服务器列表失败";
    public static string GameInitCtr_2 = "无法获取服务器列表，请检查网络后重新进入游戏。游戏将在5秒后退出。";
}
