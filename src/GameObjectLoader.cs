/*
 * Instantiate clones a prefab under a parent but keeps the prefab's own local position and scale.
 * InstantiateLayer then moves the whole cloned tree onto the parent's layer, so cameras that cull
 * by layer treat the clone like its parent. With a null parent, both return the clone as created.
 */
using UnityEngine;

public static class GameObjectLoader
{
    /// <summary>
    /// 实例化到 parent 下，保持预制件中的本地位置、缩放
    /// </summary>
    public static GameObject Instantiate(GameObject prefab, Transform parent)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (parent != null)
        {
            Vector3 pos = go.transform.localPosition;
            Vector3 scale = go.transform.localScale;
            // Setting parent keeps the world pose by rewriting local values, so the saved values
            // are restored afterward.
            go.transform.parent = parent;
            go.transform.localPosition = pos;
            go.transform.localScale = scale;
        }
        return go;
    }

    /// <summary>
    /// 实例化到 parent 下，并且整棵树用 parent 的层
    /// </summary>
    public static GameObject InstantiateLayer(GameObject prefab, Transform parent)
    {
        GameObject go = Instantiate(prefab, parent);
        if (parent != null)
        {
            SetLayer(go.transform, parent.gameObject.layer);
        }
        return go;
    }

    static void SetLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        foreach (Transform c in t)
        {
            SetLayer(c, layer);
        }
    }
}
