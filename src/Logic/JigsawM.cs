/*
 * Reads jigsaw suit sizes and per-activity suit lists from the two config tables nested here. It
 * also finds an item the player holds by class id, searching carry pages 0 and 1.
 */
using System.Collections.Generic;

namespace Logic
{
    /// <summary>
    /// 拼图
    /// </summary>
    public static class JigsawM
    {
        // 拼图套装表 etc/config/jigsaw：id 为套装编号，chip_num 为碎片数
        class GameConfig_jigsaw : ConfigTable<GameConfig_jigsaw>
        {
        }

        // 活动拼图表 etc/config/jigsaw_activity：suit 为套装编号，activity 为活动（JigsawActivityType），
        // sort 为排序，name 为名字，tag_icon 为图标
        class GameConfig_jigsaw_activity : ConfigTable<GameConfig_jigsaw_activity>
        {
        }

        /// <summary>
        /// 拼图套装的碎片数，表中没有的套装为 0
        /// </summary>
        public static int GetJigsawChipNum(int suitId)
        {
            // A suit missing from the table gives 0.
            IRow row = GameConfig_jigsaw.instance.FindByKey("id", suitId);
            return row == null ? 0 : row.Query<int>("chip_num");
        }

        /// <summary>
        /// 活动可选的拼图套装
        /// </summary>
        public static List<IRow> GetActivityJigsawData(JigsawActivityType type)
        {
            return GameConfig_jigsaw_activity.instance.Values.FindAll(delegate(IRow r)
            {
                // The activity column is compared with the enum member's name. Rows come back in
                // table order, not in sort order.
                return r.Query<string>("activity") == type.ToString();
            });
        }

        /// <summary>
        /// 玩家身上或包裹中编号为 classId 的装备，没有时为 null
        /// </summary>
        public static Property GetMyEquipByClassID(int classId)
        {
            // Page 0 is searched before page 1, and the first match is returned, so only one of
            // several equal items is ever found.
            for (int page = 0; page <= 1; page++)
            {
                foreach (Property p in ME.user.baggage.GetPageCarry(page).Values)
                {
                    if (p.GetClassID() == classId)
                    {
                        return p;
                    }
                }
            }
            return null;
        }
    }
}
