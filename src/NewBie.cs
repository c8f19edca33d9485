public static class NewBie
{
    public static void Init()
    {
        App.log.Trace("NewBie.cs", "初始化");
    }

    /// <summary>
    /// 新手引导进行到的步骤（玩家数据 newbie_step）
    /// </summary>
    public static int Step
    {
        get { return Logic.ME.user.QueryAttrib("newbie_step"); }
    }

    /// <summary>
    /// 记下新手的一次操作
    /// </summary>
    public static void RecordNewbieOp(string type, string op)
    {
        App.log.Trace("NewBie.cs", "新手操作 {0} {1}", type, op);
    }
}
