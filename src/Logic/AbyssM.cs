/*
 * Reads abyss data: the player's highest step, and for each step its config row and description
 * text.
 */
namespace Logic
{
    /// <summary>
    /// 深渊：各层来自配置表 abyss，玩家到达的层数为玩家数据 abyss_step
    /// </summary>
    public static class AbyssM
    {
        public static int MaxStep
        {
            // Comes from the player's attributes through QueryAttrib, not from the dbase.
            get { return ME.user.QueryAttrib("abyss_step"); }
        }

        public static IRow GetInstanceInfo(int step)
        {
            return GameConfig_abyss.instance.FindByKey("step", step);
        }

        public static string FindDesc(int step)
        {
            IRow row = GetInstanceInfo(step);
            // A step with no config row gives an empty string rather than null.
            return row == null ? string.Empty : row.Query<string>("desc");
        }
    }
}
