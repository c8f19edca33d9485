/*
 * Opens the QQ VIP prefab full-screen and attaches it to the full-screen hard point.
 */
using UnityEngine;

/// <summary>
/// QQ 会员界面
/// </summary>
public static class QQVipUI
{
    public static void Show()
    {
        FullScreenUICtr.Open("prefabs/QQVip/QQVip", delegate(GameObject prefab)
        {
            FullScreenHardPoint.Attach(prefab);
        });
    }
}
