using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 购买的头像：玩家数据 user_portrait_info 为 ({头像编号, 到期时间})
    /// </summary>
    public static class PortraitM
    {
        /// <summary>
        /// 头像编号，没有时为 0
        /// </summary>
        public static int GetMyId()
        {
            return GetInfo(0);
        }

        /// <summary>
        /// 头像的到期时间（服务器时间）
        /// </summary>
        public static int GetMyPorLimitTime()
        {
            return GetInfo(1);
        }

        static int GetInfo(int index)
        {
            LPCValue info = ME.user.Query("user_portrait_info");
            return info != null && info.IsArray && info.AsArray.Count > 1 ? info.AsArray[index].AsInt : 0;
        }
    }
}
