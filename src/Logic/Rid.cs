/*
 * Resolves an rid to a live object: the current user, or one of the user's carried objects found
 * by scanning the carry mapping. Carried objects come from the baggage by position rather than
 * being built from the raw data.
 */
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 按 rid 找对象：玩家自己，或玩家携带栏（carry）中的物件
    /// </summary>
    public static class Rid
    {
        public static Property FindObjectByRid(string rid)
        {
            // With no user or an empty rid, null is returned before any data is read.
            if (ME.user == null || string.IsNullOrEmpty(rid))
            {
                return null;
            }
            if (rid == ME.user.GetRid())
            {
                return ME.user;
            }
            // 同一物件总是携带栏中的同一个对象，其上登记的触发才能收到变化
            string pos = FindPosByRid(rid);
            return pos == null ? null : ME.user.baggage.GetCarryByPos(pos);
        }

        /// <summary>
        /// 物件在玩家携带栏（carry）中的位置，没有时为 null
        /// </summary>
        public static string FindPosByRid(string rid)
        {
            // ME.user is read directly, so a user must be present when this is called on its own.
            LPCValue carry = ME.user.Query("carry");
            if (carry == null || !carry.IsMapping)
            {
                return null;
            }
            foreach (LPCValue pos in carry.AsMapping.Keys)
            {
                LPCValue item = carry.AsMapping[pos];
                // Entries that aren't mappings or have no rid are skipped, and the first match
                // found wins.
                if (item.IsMapping && item.AsMapping["rid"] != null && item.AsMapping["rid"].AsString == rid)
                {
                    return pos.AsString;
                }
            }
            return null;
        }
    }
}
