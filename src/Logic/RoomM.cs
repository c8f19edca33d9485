/*
 * Answers room questions from the room config table, keyed by rno and by type. Unknown rooms have
 * the empty type, so IsWorldMap is false for them. GetRoomByType returns the rno of the row found
 * for a type, or 0.
 */
namespace Logic
{
    /// <summary>
    /// 房间，来自配置表 room（rno、type）
    /// </summary>
    public static class RoomM
    {
        public static bool IsWorldMap(int rno)
        {
            return GetRoomType(rno) == "世界地图";
        }

        /// <summary>
        /// 房间的类型，没有这个房间时为空串
        /// </summary>
        public static string GetRoomType(int rno)
        {
            IRow row = GameConfig_room.instance.FindByKey("rno", rno);
            return row == null ? string.Empty : row.Query<string>("type");
        }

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
