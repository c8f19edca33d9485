using Logic.LPC;

/// <summary>
/// 服务器列表：LPC 数组，每项为 (["id":区号, "name":区名, ...])
/// </summary>
public static class ServerListM
{
    /// <summary>
    /// Empty until Set is called, so lookups return the id itself.
    /// </summary>
    static LPCValue servers = LPCValueFactory.CreateArray();

    public static void Set(string text)
    {
        // Replaces the whole list. Surrounding whitespace is trimmed first.
        servers = LPCRestoreString.RestoreFromString(text.Trim());
    }

    /// <summary>
    /// 区号为 id 的区名
    /// </summary>
    public static string GetServerName(string id)
    {
        foreach (LPCValue server in servers.AsArray)
        {
            // The comparison uses the integer's string form, so an id such as "01" never matches.
            if (server.AsMapping["id"].AsInt.ToString() == id)
            {
                return server.AsMapping["name"].AsString;
            }
        }
        // An unknown id is shown as its own name.
        return id;
    }
}
