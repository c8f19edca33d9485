using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 活动
    /// </summary>
    public static class ActivityM
    {
        // 节日活动的种类，即玩家数据 festival_type（配置表 festival 的 type）
        public enum FestivalType
        {
            Anniversary,
            NationalDays,
            ChristmasDay,
            SpringDay,
        }

        public static FestivalType curFestivalType
        {
            get { return (FestivalType)ME.user.dbase.Query("festival_type", 0); }
        }

        /// <summary>
        /// 同盟入侵的这一关今天已被跳过（玩家数据 invade_skip：关的列表）
        /// </summary>
        public static bool IsTodayBeSkill(int step)
        {
            LPCValue skip = ME.user.Query("invade_skip");
            return skip != null && skip.IsArray && skip.AsArray.Contains(LPCValueFactory.Create(step));
        }

        /// <summary>
        /// 当前节日活动（玩家数据 festival_type）的碎片名称，来自配置表 festival
        /// </summary>
        public static string GetActivityChipCn()
        {
            IRow row = GameConfig_festival.instance.FindByKey("type", ME.user.dbase.Query("festival_type", 0));
            return row == null ? string.Empty : row.Query<string>("chip_cn");
        }

        /// <summary>
        /// 暗金装备奖励的物品编号，来自配置表 activity_equip（type 为 darkgolden）
        /// </summary>
        public static int GetDarkEquipClassID(int id)
        {
            return GetEquipClassID("darkgolden", id, 0);
        }

        /// <summary>
        /// 套装奖励在某一阶的物品编号，来自配置表 activity_equip（type 为 suit）
        /// </summary>
        public static int GetSuitEquipClassID(int id, int step)
        {
            return GetEquipClassID("suit", id, step);
        }

        static int GetEquipClassID(string type, int id, int step)
        {
            IRow row = GameConfig_activity_equip.instance.Values.Find(delegate(IRow r)
            {
                return r.Query<string>("type") == type && r.Query<int>("id") == id && r.Query<int>("step") == step;
            });
            return row == null ? 0 : row.Query<int>("class_id");
        }
    }
}
