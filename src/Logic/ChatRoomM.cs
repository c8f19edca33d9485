/*
 * Holds the static hook for incoming channel messages. Init only writes a trace line.
 */
using Logic.LPC;

namespace Logic
{
    public static class ChatRoomM
    {
        public delegate void NewChatHook(LPCValue msg);

        /// <summary>
        /// 收到一条聊天消息（msg_channel）
        /// </summary>
        public static NewChatHook eventNewChat;

        public static void Init()
        {
            App.log.Trace("ChatRoomM.cs", "初始化");
        }
    }
}
