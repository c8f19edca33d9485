/*
 * Builds small Dbase snapshots from the monster and item config tables and answers type questions
 * about objects. Each query builds a fresh Dbase holding only the fields it copies, so BasicQuery
 * sees only name and icon. IsEquipment has two forms: one checks the object's own data for
 * equip_type, the other checks the item table by class_id, where 0 means not equipment.
 */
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
            // An unknown classId returns an empty Dbase rather than null, so callers can query it
            // without a null check.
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

        public static bool IsItem(Property ob)
        {
            return ob is Item;
        }

        /// <summary>
        /// 装备：数据中有装备类型 equip_type
        /// </summary>
        public static bool IsEquipment(Property ob)
        {
            // Presence alone counts here: an equip_type of 0 in the object data still makes it
            // equipment, unlike the classId overload.
            return ob.Query("equip_type") != null;
        }

        /// <summary>
        /// 编号为装备：物品表中它的 equip_type 不为 0
        /// </summary>
        public static bool IsEquipment(int classId)
        {
            IRow row = GameConfig_item.instance.FindByKey("class_id", classId);
            return row != null && row.Query<int>("equip_type") != 0;
        }

        /// <summary>
        /// 物品的基础数据，来自配置表 item（出售价格 sell_price 等）
        /// </summary>
        public static Dbase QueryItemBase(int classId)
        {
            Dbase d = new Dbase();
            IRow row = GameConfig_item.instance.FindByKey("class_id", classId);
            if (row != null)
            {
                // sell_price is copied as an LPCValue, keeping whatever type the table holds.
                d.Set("sell_price", row.Query<LPCValue>("sell_price"));
            }
            return d;
        }

        /// <summary>
        /// 奖励等处的物件描述（class_id、color...）转为物件数据
        /// </summary>
        public static LPCValue ConvertDbase(LPCMapping data)
        {
            return LPCValueFactory.Create(data);
        }
    }
}
