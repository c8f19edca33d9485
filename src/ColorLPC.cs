/// <summary>
/// 颜色号：2 蓝、3 黄、7 暗金、8 绿（头像表为 194 蓝、195 黄、197 暗金、196 绿），其余为白
/// </summary>
public static class ColorLPC
{
    /// <summary>
    /// Turns a color number into the "#n" form that GetNGUIColor(string) matches, so 2 gives "#2".
    /// </summary>
    public static string GetColorString(int color)
    {
        return "#" + color;
    }

    /// <summary>
    /// 颜色串（"#颜色号"）对应的 NGUI 颜色标记
    /// </summary>
    public static string GetNGUIColor(string color)
    {
        // Each number shares its tag with its avatar-table twin. Any other string, including null
        // or one without the "#", falls to the default tag.
        switch (color)
        {
            case "#2":
            case "#194":
                return "[46bfb8]";
            case "#3":
            case "#195":
                return "[ffc75a]";
            case "#7":
            case "#197":
                return "[e4751b]";
            case "#8":
            case "#196":
                return "[b6ff83]";
            default:
                return "[d9d9d9]";
        }
    }

    /// <summary>
    /// Goes through the string form, so 194 becomes "#194" and then "[46bfb8]".
    /// </summary>
    public static string GetNGUIColor(int color)
    {
        return GetNGUIColor(GetColorString(color));
    }
}
