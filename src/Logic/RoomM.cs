namespace Logic
{
    /// <summary>
    /// 房间，来自配置表 room（rno、type）
    /// </summary>
    public static class RoomM
    {
        public static bool IsWorldMap(int rno)
        {
            IRow row = GameConfig_room.instance.FindByKey("rno", rno);
            return row != null && row.Query<string>("type") == "世界地图";
        }
    }
}
