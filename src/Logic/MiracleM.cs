namespace Logic
{
    /// <summary>
    /// 神祇，来自配置表 god
    /// </summary>
    public static class MiracleM
    {
        public static string GetGodName(int rank)
        {
            IRow row = GameConfig_god.instance.FindByKey("rank", rank);
            return row == null ? string.Empty : row.Query<string>("name");
        }

        public static string GetGodIcon(int rank)
        {
            IRow row = GameConfig_god.instance.FindByKey("rank", rank);
            return row == null ? string.Empty : row.Query<string>("icon");
        }
    }
}
