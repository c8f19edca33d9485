/*
 * Reads skill data from the skill table and extra-skill data from the ios_ex_skills table. Each
 * getter falls back to 0 or an empty string when the id has no row. GetSkillInfo copies only name
 * and book_icon into a fresh Dbase. GetPetExSkillID reads a pet's ex_skills mapping, whose keys
 * are extra-skill ids, and returns them sorted.
 */
using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 技能，来自配置表 skill 和 ios_ex_skills
    /// </summary>
    public static class SkillM
    {
        // 技能等级的称呼，按等级取
        public static string[] skillLevelDesc = { "未学", "初级", "中级", "高级", "大师", "宗师" };

        public static Dbase GetSkillInfo(int skillId)
        {
            Dbase info = new Dbase();
            IRow row = GameConfig_skill.instance.FindByKey("id", skillId);
            if (row != null)
            {
                info.Set("name", LPCValueFactory.Create(row.Query<string>("name")));
                info.Set("book_icon", LPCValueFactory.Create(row.Query<string>("book_icon")));
            }
            return info;
        }

        /// <summary>
        /// 技能等级越高颜色越好：1 白、2 绿、3 蓝、4 黄、5 暗金
        /// </summary>
        public static string GetSkillColor(int level)
        {
            int[] colors = { 1, 1, 8, 2, 3, 7 };
            // The level is clamped into 0..5, so a negative level uses entry 0 and, for example,
            // level 9 uses entry 5.
            return ColorLPC.GetNGUIColor(colors[level < 0 ? 0 : level >= colors.Length ? colors.Length - 1 : level]);
        }

        public static string GetSkillBookIcon(int skillId)
        {
            // A missing skill gives an empty string, since its Dbase holds no book_icon.
            return GetSkillInfo(skillId).Query("book_icon", string.Empty);
        }

        public static int GetExSkillIcon(int exSkillId)
        {
            IRow row = GameConfig_ios_ex_skills.instance.FindByKey("id", exSkillId);
            return row == null ? 0 : row.Query<int>("icon");
        }

        public static string GetExSkillColor(int exSkillId)
        {
            IRow row = GameConfig_ios_ex_skills.instance.FindByKey("id", exSkillId);
            // An unknown id passes color 0 to GetNGUIColor.
            return ColorLPC.GetNGUIColor(row == null ? 0 : row.Query<int>("color"));
        }

        public static string GetExSkillName(int exSkillId)
        {
            IRow row = GameConfig_ios_ex_skills.instance.FindByKey("id", exSkillId);
            return row == null ? string.Empty : row.Query<string>("name");
        }

        /// <summary>
        /// 灵宠学习或升级这一神技的金币
        /// </summary>
        public static int GetExSkillUpgradeCost(int exSkillId)
        {
            IRow row = GameConfig_ios_ex_skills.instance.FindByKey("id", exSkillId);
            return row == null ? 0 : row.Query<int>("cost");
        }

        /// <summary>
        /// 灵宠已有的神技：宠物 ex_skills（神技编号 -> 等级）的键，从小到大
        /// </summary>
        public static List<int> GetPetExSkillID(Property pet)
        {
            List<int> ids = new List<int>();
            // A missing or non-mapping ex_skills value gives an empty list.
            LPCValue exSkills = pet.Query("ex_skills");
            if (exSkills != null && exSkills.IsMapping)
            {
                foreach (LPCValue id in exSkills.AsMapping.Keys)
                {
                    ids.Add(id.AsInt);
                }
            }
            // Sorting gives ascending ids whatever order the mapping keys come in, e.g. keys 12
            // and 3 give [3, 12].
            ids.Sort();
            return ids;
        }
    }
}
