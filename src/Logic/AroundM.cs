namespace Logic
{
    public static class AroundM
    {
        public static void Init()
        {
            App.log.Trace("AroundM.cs", "初始化");
        }

        /// <summary>
        /// 周围的环境（所在房间 current_room/rno 等），在玩家数据中
        /// </summary>
        public static Dbase dbase
        {
            get { return ME.user.dbase; }
        }
    }
}
