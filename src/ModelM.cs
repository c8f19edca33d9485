/// <summary>
/// Model module whose Init only writes a trace line to the app log.
/// </summary>
public static class ModelM
{
    public static void Init()
    {
        App.log.Trace("ModelM.cs", "初始化");
    }
}
