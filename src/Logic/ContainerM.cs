using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 容器：玩家数据 baggage 为物品列表，物品的 pos 为 "页-0-格号"，每页的格数在 baggage_size（页 → 格数）
    /// </summary>
    public static class ContainerM
    {
        /// <summary>
        /// 第 page 页（物品页为第 1 页）的第一个空位，没有时为空串
        /// </summary>
        public static string GetFreePos(Property who, int page = 1)
        {
            LPCValue baggage = who.Query("baggage");
            for (int i = 0; i < who.dbase.Query("baggage_size/" + page, 0); i++)
            {
                string pos = page + "-0-" + i;
                bool used = false;
                if (baggage != null && baggage.IsArray)
                {
                    foreach (LPCValue item in baggage.AsArray)
                    {
                        used = used || (item.IsMapping && item.AsMapping["pos"] != null && item.AsMapping["pos"].AsString == pos);
                    }
                }
                if (!used)
                {
                    return pos;
                }
            }
            return string.Empty;
        }
    }
}
