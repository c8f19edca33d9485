namespace Logic
{
    /// <summary>
    /// 任务副本
    /// </summary>
    public static class TaskInstanceM
    {
        /// <summary>
        /// 玩家在珍宝副本的房间中（配置表 room 中类型为 珍宝副本 的房间）
        /// </summary>
        public static bool IsTreasureInstanceRoom()
        {
            IRow row = GameConfig_room.instance.FindByKey("rno", AroundM.dbase.Query("current_room/rno", 0));
            return row != null && row.Query<string>("type") == "珍宝副本";
        }
    }
}
