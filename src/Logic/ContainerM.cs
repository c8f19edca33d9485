namespace Logic
{
    /// <summary>
    /// 容器：玩家的携带栏见 Baggage
    /// </summary>
    public static class ContainerM
    {
        /// <summary>
        /// 第 page 页（物品页为第 1 页）的第一个空位，没有时为空串
        /// </summary>
        public static string GetFreePos(Property who, int page = 1)
        {
            return who.baggage.GetFreePos(page);
        }
    }
}
