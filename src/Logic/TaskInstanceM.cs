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
            return RoomM.GetRoomType(AroundM.dbase.Query("current_room/rno", 0)) == "珍宝副本";
        }
    }
}
