/// <summary>
/// 玩家的职业（style 1-5）
/// </summary>
public static class PlayerStyle
{
    /// <summary>
    /// NPC 对这一职业的称呼
    /// </summary>
    public static string DescCallName(int style)
    {
        return new string[] { L.PlayerStyle_1, L.PlayerStyle_2, L.PlayerStyle_3, L.PlayerStyle_4, L.PlayerStyle_5 }[style - 1];
    }
}
