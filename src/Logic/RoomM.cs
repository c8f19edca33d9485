namespace Logic
{
    /// <summary>
    /// 房间，来自配置表 room（房间号 rno、类型 type）
    /// </summary>
    public static class RoomM
    {
        /// <summary>
        /// 这一类型的房间号，没有时为 0
        /// </summary>
        public static int GetRoomByType(string type)
        {
            IRow row = GameConfig_room.instance.FindByKey("type", type);
            return row == null ? 0 : row.Query<int>("rno");
        }
    }
}
