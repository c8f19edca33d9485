/*
 * The open callback hands the loaded prefab to the full-screen hard point for attachment.
 */
using UnityEngine;

/// <summary>
/// 主城的按钮（世界地图、物品）：点击打开全屏界面 path，挂到全屏界面挂载点
/// </summary>
public class FullScreenButton : MonoBehaviour
{
    public string path;

    void OnClick()
    {
        FullScreenUICtr.Open(path, delegate(GameObject prefab)
        {
            FullScreenHardPoint.Attach(prefab);
        });
    }
}
