/*
 * Init writes one trace log entry and sets up no state.
 */
namespace Logic
{
    public static class NpcM
    {
        public static void Init()
        {
            App.log.Trace("NpcM.cs", "初始化");
        }
    }
}
