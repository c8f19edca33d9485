using Logic.LPC;

/// <summary>
/// 服务器列表：LPC 数组，每项为 (["id":区号, "name":区名, ...])
/// </summary>
public static class ServerListM
{
    static LPCValue servers = LPCValueFactory.CreateArray();

    public static void Set(string text)
    {
        servers = LPCRestoreString.RestoreFromString(text.Trim());
    }
}
