/*
 * Holds static state for the current player that all callers share; GetRid returns an empty string
 * while user is null.
 */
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
        // 客户端自己记下的状态（如 world_map）
        public static Dbase dbase = new Dbase();

        public static string GetRid()
        {
            return user == null ? string.Empty : user.GetRid();
        }
    }
}
