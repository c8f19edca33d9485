/*
 * Does nothing without an art font; otherwise the art font becomes the UI font, and its dynamic
 * font is set to Arial or cleared.
 */
using UnityEngine;

/// <summary>
/// 切换界面字体
/// </summary>
public static class FontSwitchCtr
{
    /// <summary>
    /// 界面用美术字；App.dynamicFont 为真时它改用系统的动态字体
    /// </summary>
    public static void SwitchFont()
    {
        if (App.artFont == null)
        {
            return;
        }
        App.uiFont = App.artFont;
        App.uiFont.dynamicFont = App.dynamicFont ? new Font("Arial") : null;
    }
}
