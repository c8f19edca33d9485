/*
 * Looks up a bonus_type in the reward config table for its display name and icon. When the row is
 * missing, the name falls back to an empty string but the icon falls back to the bonus_type text
 * itself.
 */
namespace Logic
{
    /// <summary>
    /// 奖励类型（bonus_type）的名称和图标，来自配置表 reward
    /// </summary>
    public static class RewardM
    {
        public static string GetTargetName(string bonusType)
        {
            IRow row = GameConfig_reward.instance.FindByKey("bonus_type", bonusType);
            return row == null ? string.Empty : row.Query<string>("name");
        }

        public static string GetIconName(string bonusType)
        {
            IRow row = GameConfig_reward.instance.FindByKey("bonus_type", bonusType);
            return row == null ? bonusType : row.Query<string>("icon");
        }
    }
}
