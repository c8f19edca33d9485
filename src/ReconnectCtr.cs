/// <summary>
/// 断线重连控制
/// </summary>
public static class ReconnectCtr
{
    // 为真表示这次断线是玩家主动的（注销），不必重连
    public static bool normalDisconnect = false;
}
