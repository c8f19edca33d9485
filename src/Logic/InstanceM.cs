namespace Logic
{
    public static class InstanceM
    {
        public static void Init()
        {
            App.log.Trace("InstanceM.cs", "初始化");
        }
    }
}
