/*
 * Looks up item rows in the item table by class_id and returns either the name or a small string
 * table for display. An unknown id gives an empty string or an empty dictionary.
 */
using System.Collections.Generic;

namespace Logic
{
    /// <summary>
    /// 物品，来自配置表 item
    /// </summary>
    public static class ItemM
    {
        public static string GetItemName(int classId)
        {
            IRow row = GameConfig_item.instance.FindByKey("class_id", classId);
            return row == null ? string.Empty : row.Query<string>("name");
        }

        /// <summary>
        /// 物品的描述表：配置表中这一行的各列（name、color 为 "#颜色号" 等）；没有时为空表
        /// </summary>
        public static Dictionary<string, string> GetDescTable(int classId)
        {
            Dictionary<string, string> desc = new Dictionary<string, string>();
            IRow row = GameConfig_item.instance.FindByKey("class_id", classId);
            if (row != null)
            {
                desc["name"] = row.Query<string>("name");
                // The color column holds a number, which ColorLPC.GetColorString turns into the
                // color text.
                desc["color"] = ColorLPC.GetColorString(row.Query<int>("color"));
                // Only name, color and icon are copied, not the other columns.
                desc["icon"] = row.Query<string>("icon");
            }
            return desc;
        }
    }
}
