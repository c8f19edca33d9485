/// <summary>
/// 客户端启动步骤日志
/// </summary>
public static class ClientLogUtil
{
    /// <summary>
    /// Writes the startup step number through App.log, tagged with this file's name.
    /// </summary>
    public static void Log(int step)
    {
        App.log.To("ClientLogUtil.cs", "启动步骤{0}", step);
    }
}
