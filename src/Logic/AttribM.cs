/*
 * Looks up a monster's display name by class id, giving an empty string when the config has no
 * matching row.
 */
namespace Logic
{
    /// <summary>
    /// 怪物（宠物）的名称，来自配置表 monster
    /// </summary>
    public static class AttribM
    {
        public static string GetMonsterName(int classId)
        {
            IRow row = GameConfig_monster.instance.FindByKey("class_id", classId);
            return row == null ? string.Empty : row.Query<string>("name");
        }
    }
}
