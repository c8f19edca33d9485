/*
 * Reads the player's highest reached demon city floor from the demon_step attribute, and finds a
 * floor's row in the demon_city table by step.
 */
namespace Logic
{
    /// <summary>
    /// 恶魔城：各层来自配置表 demon_city，玩家到达的层数为玩家数据 demon_step
    /// </summary>
    public static class DemonCityM
    {
        public static int MaxStep
        {
            get { return ME.user.QueryAttrib("demon_step"); }
        }

        public static IRow GetInstanceInfo(int step)
        {
            return GameConfig_demon_city.instance.FindByKey("step", step);
        }
    }
}
