using Logic.LPC;

namespace Logic
{
    public static class PropertyM
    {
        /// <summary>
        /// 怪物（宠物）的基础数据，来自配置表 monster
        /// </summary>
        public static Dbase QueryMonsterBase(int classId)
        {
            Dbase d = new Dbase();
            IRow row = GameConfig_monster.instance.FindByKey("class_id", classId);
            if (row != null)
            {
                d.Set("name", LPCValueFactory.Create(row.Query<string>("name")));
                d.Set("icon", LPCValueFactory.Create(row.Query<string>("icon")));
            }
            return d;
        }

        /// <summary>
        /// 编号的基础数据（怪物表）中的一项，没有时为 null
        /// </summary>
        public static LPCValue BasicQuery(int classId, string path)
        {
            return QueryMonsterBase(classId).Query(path);
        }
    }
}
