/*
 * Newbie-guide helpers: the current step from the user's newbie_step, a record of the ops the user
 * has done, kept in ME.dbase under newbie_op/, and fixed localized lines that the hero speaks.
 */
using Logic;
using Logic.LPC;

public static class NewBie
{
    /// <summary>
    /// 新手引导中用到的步骤
    /// </summary>
    public enum StepVal
    {
        ActivityPanelGetBoundReward = 1400,
    }

    public static void Init()
    {
        App.log.Trace("NewBie.cs", "初始化");
    }

    /// <summary>
    /// 新手引导进行到的步骤（玩家数据 newbie_step）
    /// </summary>
    public static int Step
    {
        // Reads 0 when newbie_step is unset.
        get { return ME.user.QueryAttrib("newbie_step"); }
    }

    /// <summary>
    /// 记下玩家做过的操作（ME.dbase 的 newbie_op/操作），供引导查看
    /// </summary>
    public static void RecordNewbieOp(string op, string arg)
    {
        // Each op keeps only its latest arg, because a later call overwrites the same path.
        ME.dbase.Set("newbie_op/" + op, LPCValueFactory.Create(arg));
    }

    // 新手引导中主角在主城说的话
    public static string CityTalk10()
    {
        return L.NewBie_1;
    }

    public static string CityTalk11()
    {
        return L.NewBie_2;
    }

    public static string CityTalk12()
    {
        return L.NewBie_3;
    }

    public static string CityTalk13()
    {
        return L.NewBie_4;
    }

    public static string CityTalk14()
    {
        return L.NewBie_5;
    }

    // 武器附魔后主角说的话
    public static string RefitTalk()
    {
        return L.NewBie_6;
    }
}
