/// <summary>
/// 同盟入侵的各关，来自配置表 group_step
/// </summary>
public static class GroupM
{
    /// <summary>
    /// Returns the first row whose step cell equals step as text, or null when none match.
    /// </summary>
    public static IRow GetStepData(int step)
    {
        return GameConfig_group_step.instance.FindByKey("step", step);
    }

    public static int GetMonsterLevel(int step)
    {
        // An unknown step gives a null row, so this call throws NullReferenceException.
        return GetStepData(step).Query<int>("level");
    }

    public static string GetStepDesc(int step)
    {
        return GetStepData(step).Query<string>("desc");
    }
}
