/*
 * Wraps a game object's LPC data in a Dbase and reads it by slash-separated paths such as
 * status/name. The typed helpers fall back to 0 or an empty string when a value is missing. The
 * constructor builds the Dbase before Status, which reads back through this object's dbase. The
 * baggage is created lazily on first access.
 */
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 游戏对象（玩家等），数据都在 dbase 中
    /// </summary>
    public class Property
    {
        public Dbase dbase;
        public Status status;
        Baggage bag;

        public Property(LPCValue data)
        {
            dbase = new Dbase(data);
            status = new Status(this);
        }

        /// <summary>
        /// 携带栏，第一次用到时才建（只有玩家有）
        /// </summary>
        public Baggage baggage
        {
            // Created on the first read and cached in bag, so every later read returns the same
            // Baggage.
            get { return bag ?? (bag = new Baggage(this)); }
        }

        public LPCValue Query(string path)
        {
            return dbase.Query(path);
        }

        /// <summary>
        /// raw：取原值而不复制；这里取的值本来就是原值
        /// </summary>
        public LPCValue Query(string path, bool raw)
        {
            return dbase.Query(path);
        }

        /// <summary>
        /// 取路径上的值，转为 int、string 或 LPCValue；没有或类型不符时为 0、空串或 null
        /// </summary>
        public T Query<T>(string path)
        {
            if (typeof(T) == typeof(int))
            {
                // Boxing through object lets the known int be cast to T; for T = int a missing
                // path gives 0.
                return (T)(object)dbase.Query(path, 0);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)dbase.Query(path, string.Empty);
            }
            // For any other T the LPCValue itself is cast, which works only when T is LPCValue or
            // a type it derives from or implements.
            return (T)(object)dbase.Query(path);
        }

        public void Set(string path, LPCValue value)
        {
            dbase.Set(path, value);
        }

        public int QueryAttrib(string name)
        {
            return dbase.Query(name, 0);
        }

        /// <summary>
        /// 钻石：gem 加上绑定的 bind_gem
        /// </summary>
        public int QueryGem()
        {
            return QueryAttrib("gem") + QueryAttrib("bind_gem");
        }

        public string GetRid()
        {
            return dbase.Query("rid", string.Empty);
        }

        /// <summary>
        /// 名称；自己没有名称的物品用物品表中的名称
        /// </summary>
        public string GetName()
        {
            string name = dbase.Query("name", string.Empty);
            // An empty name counts as missing, so the item table's name for this class_id is used
            // instead.
            return name != string.Empty ? name : ItemM.GetItemName(GetClassID());
        }

        /// <summary>
        /// 物品、宠物的编号（物品表的 class_id）
        /// </summary>
        public int GetClassID()
        {
            return dbase.Query("class_id", 0);
        }
    }
}
