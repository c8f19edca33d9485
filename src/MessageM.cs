/*
 * Shows a floating message from the Message prefab under the 新界面 object, or with no parent when
 * that object is absent, and destroys it after 3 seconds.
 */
using UnityEngine;

/// <summary>
/// 屏幕上飘出的消息，几秒后消失
/// </summary>
public static class MessageM
{
    public static void ShowMessage(string msg)
    {
        GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Message");
        GameObject root = GameObject.Find("新界面");
        GameObject go = GameObjectLoader.InstantiateLayer(prefab, root == null ? null : root.transform);
        go.GetComponentInChildren<UILabel>().text = msg;
        Object.Destroy(go, 3f);
    }
}
