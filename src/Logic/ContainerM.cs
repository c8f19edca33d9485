using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 容器：玩家数据 baggage 为物品列表，物品的 pos 为 "页-0-格号"，物品页（第 1 页）有 baggage_size 格
    /// </summary>
    public static class ContainerM
    {
        /// <summary>
        /// 物品页第一个空位，没有时为空串
        /// </summary>
        public static string GetFreePos(Property who)
        {
            LPCValue baggage = who.Query("baggage");
            for (int i = 0; i < who.QueryAttrib("baggage_size"); i++)
            {
                string pos = "1-0-" + i;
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
