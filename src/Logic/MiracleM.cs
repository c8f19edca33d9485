/*
 * Reads god config rows keyed by rank; the name and icon getters return an empty string when no
 * row has that rank.
 */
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

        /// <summary>
        /// 神祇的一行（name、active_request 激活所需的碎片数...）
        /// </summary>
        public static IRow GetOneGodData(int rank)
        {
            // Returns the row itself, or null when no row has this rank, so callers must check it
            // before querying it.
            return GameConfig_god.instance.FindByKey("rank", rank);
        }

        public static string GetGodIcon(int rank)
        {
            IRow row = GameConfig_god.instance.FindByKey("rank", rank);
            return row == null ? string.Empty : row.Query<string>("icon");
        }
    }
}
