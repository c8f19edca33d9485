/*
 * Answers pet questions from the player's formation array, the monster config table and a fixed
 * color-to-quality mapping.
 */
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 宠物，来自配置表 monster
    /// </summary>
    public static class PetM
    {
        /// <summary>
        /// 灵宠是否在玩家的出战阵容（formation）中
        /// </summary>
        public static bool IsFighter(string rid)
        {
            // Needs ME.user set; a missing formation gives false, otherwise any entry equal to rid
            // makes it true.
            LPCValue formation = ME.user.Query("formation");
            return formation != null && formation.AsArray.Exists(r => r.AsString == rid);
        }

        public static string GetRecommendDesc(int classId)
        {
            IRow row = GameConfig_monster.instance.FindByKey("class_id", classId);
            return row == null ? string.Empty : row.Query<string>("recommend");
        }

        /// <summary>
        /// 宠物品质按颜色号：8 绿、2 蓝、3 黄、7 暗金，其余为普通
        /// </summary>
        public static string GetPetTypeByColor(int color)
        {
            // Colors 8, 2, 3 and 7 each get their own label; any other value, including 0, falls
            // to the default.
            switch (color)
            {
                case 8:
                    return "优秀";
                case 2:
                    return "精良";
                case 3:
                    return "史诗";
                case 7:
                    return "传说";
                default:
                    return "普通";
            }
        }
    }
}
