namespace Logic
{
    /// <summary>
    /// VIP：玩家充值信息 charge_vip 中的 VIP 等级
    /// </summary>
    public static class VipM
    {
        public static int GetUserVipRankLevel()
        {
            return ME.user.dbase.Query("charge_vip/rank", 0);
        }
    }
}
