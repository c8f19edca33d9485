/*
 * Surroundings data lives in the player's own dbase, so dbase returns ME.user.dbase. Init only
 * writes a trace line.
 */
namespace Logic
{
    public static class AroundM
    {
        /// <summary>
        /// 周围的情况（玩家所在的房间 current_room/rno 等），在玩家数据中
        /// </summary>
        public static Dbase dbase
        {
            get { return ME.user.dbase; }
        }

        public static void Init()
        {
            App.log.Trace("AroundM.cs", "初始化");
        }
    }
}
