namespace Logic
{
    /// <summary>
    /// 聊天界面的数据
    /// </summary>
    public static class ChatUIM
    {
        // 是否显示聊天栏
        public static bool active = true;

        // 小聊天栏显示的最新一条聊天
        public static string smallMessage = string.Empty;
    }
}
