/// <summary>
/// Initialization only writes a trace log entry; nothing else happens.
/// </summary>
public static class EffectM
{
    public static void Init()
    {
        App.log.Trace("EffectM.cs", "初始化");
    }
}
