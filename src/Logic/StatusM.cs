using Logic.LPC;

namespace Logic
{
    public static class StatusM
    {
        /// <summary>
        /// 状态附带的条件数据（dbase 的 condition 下，如 INSTANCE_TELEPORT 的 name），没有时为 null
        /// </summary>
        public static LPCValue QueryCondition(Property who, string status)
        {
            return who.Query("condition/" + status);
        }
    }
}
