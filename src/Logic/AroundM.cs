namespace Logic
{
    public static class AroundM
    {
        public static void Init()
        {
            App.log.Trace("AroundM.cs", "初始化");
        }
    }
}
