public static class NewBie
{
    public static void Init()
    {
        App.log.Trace("NewBie.cs", "初始化");
    }

    /// <summary>
    /// 记下玩家在某界面的操作（写入日志）
    /// </summary>
    public static void RecordNewbieOp(string ui, string op)
    {
        App.log.Trace("NewBie.cs", "操作 {0} {1}", ui, op);
    }
}
