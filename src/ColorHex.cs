/*
 * Unpacks 0xRRGGBB into an opaque Color; e.g. 0xFF8000 gives (1, 128/255, 0).
 */
using UnityEngine;

public static class ColorHex
{
    /// <summary>
    /// 0xRRGGBB 转为颜色
    /// </summary>
    public static Color GetColor(int rgb)
    {
        return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
    }
}
