using System.Collections.Generic;
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 按 rid 找对象：玩家自己，或玩家的物品（dbase 的 baggage，身上的和包裹中的）
    /// </summary>
    public static class Rid
    {
        // 物品对象和玩家的数据共用同一份映射；同一 rid 总是同一个对象，其上登记的触发才能收到变化
        static Property owner;
        static Dictionary<string, Property> objects = new Dictionary<string, Property>();

        public static Property FindObjectByRid(string rid)
        {
            if (ME.user == null || string.IsNullOrEmpty(rid))
            {
                return null;
            }
            if (rid == ME.user.GetRid())
            {
                return ME.user;
            }
            // 换了玩家（重新登录），旧的物品对象作废
            if (owner != ME.user)
            {
                owner = ME.user;
                objects.Clear();
            }
            Property ob;
            if (objects.TryGetValue(rid, out ob))
            {
                return ob;
            }
            LPCValue baggage = ME.user.Query("baggage");
            if (baggage == null || !baggage.IsArray)
            {
                return null;
            }
            foreach (LPCValue item in baggage.AsArray)
            {
                if (item.IsMapping && item.AsMapping["rid"] != null && item.AsMapping["rid"].AsString == rid)
                {
                    ob = new Property(item);
                    objects[rid] = ob;
                    return ob;
                }
            }
            return null;
        }
    }
}
