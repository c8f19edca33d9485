using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 聚魂：服务器最近一次发来的聚魂结果（msg_evocation_info_new 的 attrib、fast_mode、evocation_info）
    /// </summary>
    public static class EvocationM
    {
        public static LPCValue evocationNew;
    }
}
