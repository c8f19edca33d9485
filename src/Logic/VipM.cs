namespace Logic
{
    /// <summary>
    /// VIP：充值的记录在玩家数据 charge_vip 中
    /// </summary>
    public static class VipM
    {
        /// <summary>
        /// 累计充值（charge_vip/cost），0 为从未充值
        /// </summary>
        public static int GetUserVipCost()
        {
            return ME.user.dbase.Query("charge_vip/cost", 0);
        }

        /// <summary>
        /// VIP 等级（charge_vip/rank_level），0 为不是 VIP
        /// </summary>
        public static int GetUserVipRankLevel()
        {
            return ME.user.dbase.Query("charge_vip/rank_level", 0);
        }
    }
}
