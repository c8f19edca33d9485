/*
 * Init only writes a trace log entry.
 */
namespace Logic
{
    public static class FriendM
    {
        public static void Init()
        {
            App.log.Trace("FriendM.cs", "初始化");
        }
    }
}
