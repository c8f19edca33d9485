/*
 * Builds the info-panel lines for an item or an extra skill as a list of strings, one line per
 * entry with a color prefix in front. GetItemDesc wraps a bare class_id in a new Item and runs it
 * through GetDesc, so only table data shapes the result. GetPetExSkillDesc reads the ios_ex_skills
 * table and SkillM for name, color, effect and optional cost.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 物品的说明文字（信息栏中显示）
    /// </summary>
    public static class PropertyDescM
    {
        /// <summary>
        /// 带颜色的名称（物品表；对象自己有颜色时用它的颜色），装备再加上强化等级和已鉴定的属性，每项一行
        /// </summary>
        public static List<string> GetDesc(Property ob, string userRid)
        {
            List<string> lines = new List<string>();
            Dictionary<string, string> desc = ItemM.GetDescTable(ob.GetClassID());
            string name;
            if (desc.TryGetValue("name", out name))
            {
                // The object's own int color overrides the table color; otherwise the table's
                // color text is used.
                LPCValue color = ob.Query("color");
                lines.Add((color != null && color.IsInt ? ColorLPC.GetNGUIColor(color.AsInt) : ColorLPC.GetNGUIColor(desc["color"])) + name);
            }
            if (ob.Query("equip_type") != null)
            {
                // Any object with equip_type gets the refine level line, showing 0 when
                // refine_level is unset.
                lines.Add(string.Format(L.PropertyDescM_1, ob.QueryAttrib("refine_level")));
            }
            LPCValue identified = ob.Query("prop_ex/identified");
            // identified is an array of mappings, each becoming one line, e.g. ([attack:30]) gives
            // one line built from 攻击+30.
            if (identified != null && identified.IsArray)
            {
                foreach (LPCValue v in identified.AsArray)
                {
                    lines.Add(string.Format(L.PropertyDescM_2, PropM.GetPropDesc(v)));
                }
            }
            return lines;
        }

        /// <summary>
        /// 物品表中编号为 classId 的物品的说明
        /// </summary>
        public static List<string> GetItemDesc(int classId)
        {
            LPCValue ob = LPCValueFactory.CreateMapping();
            ob.AsMapping.Add("class_id", LPCValueFactory.Create(classId));
            return GetDesc(new Item(ob), ME.GetRid());
        }

        /// <summary>
        /// 神技的说明：带颜色的名称、效果，showCost 时再加上用物品 classId 学习的金币
        /// </summary>
        public static List<string> GetPetExSkillDesc(int classId, int skillId, bool showCost)
        {
            IRow row = GameConfig_ios_ex_skills.instance.FindByKey("id", skillId);
            List<string> lines = new List<string>();
            lines.Add(SkillM.GetExSkillColor(skillId) + SkillM.GetExSkillName(skillId));
            // A missing row leaves only the grey color tag, so the effect line is still added and
            // the line count stays the same.
            lines.Add("[d9d9d9]" + (row == null ? string.Empty : row.Query<string>("desc")));
            if (showCost)
            {
                lines.Add(string.Format(L.PropertyDescM_3, ItemM.GetItemName(classId), SkillM.GetExSkillUpgradeCost(skillId)));
            }
            return lines;
        }
    }
}
