/*
 * Keeps one NewbieModel instance under 新界面, created on first use and afterward only shown or
 * hidden. Once that instance is destroyed, the static reference reads null and the next call
 * creates a new one.
 */
using UnityEngine;

/// <summary>
/// 新手引导的提示模型，在 新界面 上显示或隐藏
/// </summary>
public static class NewbieModelPanel
{
    static GameObject panel;

    public static void ShowModel(bool show)
    {
        if (panel == null)
        {
            panel = GameObjectLoader.InstantiateLayer(ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Newbie/NewbieModel"), GameObject.Find("新界面").transform);
        }
        panel.SetActive(show);
    }
}
