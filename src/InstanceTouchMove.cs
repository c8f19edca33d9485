/// <summary>
/// 副本中点屏幕移动；打开界面时停止响应
/// </summary>
public static class InstanceTouchMove
{
    /// <summary>
    /// Starts true, so tap movement responds until StopListen is called.
    /// </summary>
    public static bool listening = true;

    public static void StartListen()
    {
        listening = true;
    }

    public static void StopListen()
    {
        listening = false;
    }
}
