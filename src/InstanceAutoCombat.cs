using Logic;

/// <summary>
/// 副本中的自动战斗
/// </summary>
public static class InstanceAutoCombat
{
    public static bool auto = false;

    /// <summary>
    /// 按玩家的设置（auto_combat）恢复自动战斗
    /// </summary>
    public static void CheckAutoCombat()
    {
        auto = ME.user.dbase.Query("auto_combat", 0) != 0;
    }
}
