public static class NewBie
{
    public static void Init()
    {
        App.log.Trace("NewBie.cs", "初始化");
    }
}
