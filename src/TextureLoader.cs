using Logic;

/// <summary>
/// 图标的资源路径
/// </summary>
public static class TextureLoader
{
    public static string GetItemIconTexture(string name)
    {
        return "Textures/itemIcon/" + name;
    }

    /// <summary>
    /// 物品编号对应的图标，来自物品表
    /// </summary>
    public static string GetItemIconTexture(int classId)
    {
        string icon;
        // Without an icon entry, the class id is used as the name, for example 1001 gives
        // Textures/itemIcon/1001.
        if (!ItemM.GetDescTable(classId).TryGetValue("icon", out icon))
        {
            icon = classId.ToString();
        }
        return GetItemIconTexture(icon);
    }

    public static string GetMonsterIconbyClassId(int classId)
    {
        // The class id is the default when the monster base has no icon, so GetGappIcon never
        // receives a missing value here.
        return "Textures/monsterIcon/monstericon_" + GetGappIcon(PropertyM.QueryMonsterBase(classId).Query("icon", classId.ToString()));
    }

    public static string GetGappIcon(object icon)
    {
        return icon.ToString();
    }

    public static string GetMiracleChipTexture(string godId)
    {
        // For example, godId 3 gives Textures/itemIcon/miracle_chip_3.
        return GetItemIconTexture("miracle_chip_" + godId);
    }

    public static string GetPlayerSmallIcon(int style)
    {
        return "Textures/playerIcon/small_" + style;
    }

    public static string GetPlayerBigIcon(int style)
    {
        return "Textures/playerIcon/big_" + style;
    }

    public static string GetPlayerPortraitIcon(int portraitId)
    {
        return GetPlayerPortraitIcon(portraitId.ToString());
    }

    public static string GetPlayerPortraitIcon(string portraitId)
    {
        return "Textures/portrait/portrait_" + portraitId;
    }

    /// <summary>
    /// 自己的头像：玩家数据 user_portrait_info 的第一项
    /// </summary>
    public static string GetMyPortraitIcon()
    {
        // user_portrait_info must hold at least one element.
        return GetPlayerPortraitIcon(ME.user.Query("user_portrait_info").AsArray[0].AsInt);
    }
}
