/*
 * Tracks chat bar state and limits how often the player can speak. Send records the server time
 * before sending the channel command, and canSay compares that time with SAY_INTERVAL.
 */
using Logic.LPC;

namespace Logic
{
    /// <summary>
    /// 聊天界面的数据
    /// </summary>
    public static class ChatUIM
    {
        // 两次发言至少相隔的秒数
        const int SAY_INTERVAL = 10;

        // 是否显示聊天栏
        public static bool active = true;

        // 小聊天栏显示的最新一条聊天
        public static string smallMessage = string.Empty;

        // 上次发言的时刻
        static int lastSayTime = -SAY_INTERVAL;

        /// <summary>
        /// 现在不能发言的原因，能发言时为空
        /// </summary>
        public static string canSay
        {
            get
            {
                // For example, after sending at 100, at time 104 wait is 6 and the message shows
                // 6; from 110 on it is empty. The starting value of -SAY_INTERVAL lets the first
                // message through at once.
                int wait = lastSayTime + SAY_INTERVAL - Communicate.ServerTime;
                return wait > 0 ? string.Format(L.ChatUIM_1, wait) : string.Empty;
            }
        }

        /// <summary>
        /// 在频道 type 发言（1 为喇叭）
        /// </summary>
        public static void Send(string text, int type)
        {
            lastSayTime = Communicate.ServerTime;
            Operation.CmdChannel.Go(type, text);
        }

        /// <summary>
        /// 聊天消息（msg_channel）显示的文字
        /// </summary>
        public static string ConvertMessage(LPCValue para)
        {
            // Shows only the message field; no sender is added.
            return para.AsMapping["message"].AsString;
        }
    }
}
