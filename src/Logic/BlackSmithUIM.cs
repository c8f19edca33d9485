/*
 * Turns enchase config rows into display strings for colour, slot position and property text, each
 * with a fallback when the id has no row. Icon and name come from RewardM using an enchase_
 * prefixed key, and the totem slot order comes from EquipM.pos2type.
 */
using System.Collections.Generic;

namespace Logic
{
    /// <summary>
    /// 铁匠铺：镶嵌宝石，来自配置表 enchase
    /// </summary>
    public static class BlackSmithUIM
    {
        public static string GetEnchaseColor(int id)
        {
            IRow row = GameConfig_enchase.instance.FindByKey("id", id);
            // A missing row falls back to colour code 0 for ColorLPC.
            return ColorLPC.GetNGUIColor(row == null ? 0 : row.Query<int>("color"));
        }

        /// <summary>
        /// 镶嵌的部位；withTitle 时带上标题
        /// </summary>
        public static string GetEnchasePosDasc(int id, bool withTitle)
        {
            IRow row = GameConfig_enchase.instance.FindByKey("id", id);
            string type = string.Empty;
            if (row != null)
            {
                EquipM.pos2type.TryGetValue(row.Query<string>("pos"), out type);
            }
            return withTitle ? "镶嵌部位：" + type : type;
        }

        public static string GetEnchasePropDasc(int id, bool withTitle)
        {
            IRow row = GameConfig_enchase.instance.FindByKey("id", id);
            string prop = row == null ? string.Empty : row.Query<string>("prop");
            // The title carries the NGUI colour tag [d9d9d9]; the position text does not.
            return withTitle ? "[d9d9d9]属性：" + prop : prop;
        }

        /// <summary>
        /// 镶嵌孔依次由各部位的图腾解锁：第 i 孔对应配置表 equip_pos 的第 i 个部位
        /// </summary>
        public static List<string> totem2pos
        {
            // A new list is built on each read from pos2type's values, so changing the list leaves
            // pos2type unchanged.
            get { return new List<string>(EquipM.pos2type.Values); }
        }

        /// <summary>
        /// 镶嵌孔中的属性是配置表 enchase 的宝石：图标取奖励表的 enchase_编号
        /// </summary>
        public static string GetPropertyIcon(int id)
        {
            // For example, id 12 gives the key enchase_12.
            return RewardM.GetIconName("enchase_" + id);
        }

        public static string GetPropertyName(int id)
        {
            return RewardM.GetTargetName("enchase_" + id);
        }

        public static string GetPropertyColor(int id)
        {
            // Uses the same colour as the enchase row.
            return GetEnchaseColor(id);
        }
    }
}
