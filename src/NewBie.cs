using Logic;

public static class NewBie
{
    /// <summary>
    /// 新手引导中用到的步骤
    /// </summary>
    public enum StepVal
    {
        ActivityPanelGetBoundReward = 1400,
    }

    /// <summary>
    /// 玩家的新手引导进行到的步骤（玩家数据 newbie_step）
    /// </summary>
    public static int Step
    {
        get { return ME.user.QueryAttrib("newbie_step"); }
    }

    public static void Init()
    {
        App.log.Trace("NewBie.cs", "初始化");
    }

    /// <summary>
    /// 记下玩家的一次操作
    /// </summary>
    public static void RecordNewbieOp(string type, string op)
    {
        App.log.Trace("NewBie.cs", "操作 {0} {1}", type, op);
    }
}
