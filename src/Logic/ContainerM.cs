namespace Logic
{
    /// <summary>
    /// 容器：玩家数据 baggage 为 位置 -> 物品，物品页（第 1 页）有 baggage_size 格，位置为 "1-0-格号"
    /// </summary>
    public static class ContainerM
    {
        /// <summary>
        /// 物品页第一个空位，没有时为空串
        /// </summary>
        public static string GetFreePos(Property who)
        {
            for (int i = 0; i < who.QueryAttrib("baggage_size"); i++)
            {
                string pos = "1-0-" + i;
                if (who.Query("baggage/" + pos) == null)
                {
                    return pos;
                }
            }
            return string.Empty;
        }
    }
}
