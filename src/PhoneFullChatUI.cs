/*
 * Opens the full-screen chat prefab and attaches the loaded instance to the full-screen hard
 * point.
 */
using UnityEngine;

/// <summary>
/// 全屏的聊天界面
/// </summary>
public static class PhoneFullChatUI
{
    public static void Open()
    {
        FullScreenUICtr.Open("prefabs/Chat/PhoneFullChatUI", delegate(GameObject prefab)
        {
            FullScreenHardPoint.Attach(prefab);
        });
    }
}
