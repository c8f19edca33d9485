namespace Logic
{
    /// <summary>
    /// 当前玩家
    /// </summary>
    public static class ME
    {
        public delegate void LoginOKHook();

        public static Property user;
        public static bool isInGame = false;
        public static int serverID = 0;
        public static LoginOKHook eventLoginOK;

        public static string GetRid()
        {
            return user == null ? string.Empty : user.GetRid();
        }
    }
}
