/*
 * Looks up a lineage config row by id and returns its name column, or an empty string when no row
 * matches.
 */
namespace Logic
{
    /// <summary>
    /// 血统，来自配置表 lineage
    /// </summary>
    public static class LineageM
    {
        public static string GetLineageName(int id)
        {
            IRow row = GameConfig_lineage.instance.FindByKey("id", id);
            return row == null ? string.Empty : row.Query<string>("name");
        }
    }
}
