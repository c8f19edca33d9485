namespace Logic
{
    public static class ChatRoomM
    {
        public static void Init()
        {
            App.log.Trace("ChatRoomM.cs", "初始化");
        }
    }
}
