/*
 * Init only writes a trace line tagged ArenaM.cs.
 */
namespace Logic
{
    public static class ArenaM
    {
        public static void Init()
        {
            App.log.Trace("ArenaM.cs", "初始化");
        }
    }
}
