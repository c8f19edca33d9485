/*
 * Keeps at most one effect per host object. Get finds or adds the component, and every
 * AttachEffect overload ends in the full one. That one destroys the previous effect, instantiates
 * the prefab from path under parent on parent's layer, and then sets its local position and scale.
 */
using UnityEngine;

/// <summary>
/// 在对象上挂一个提示特效，同时只挂一个
/// </summary>
public class EffectHintTool : MonoBehaviour
{
    public GameObject effectOb;

    public static EffectHintTool Get(GameObject go)
    {
        EffectHintTool t = go.GetComponent<EffectHintTool>();
        if (t == null)
        {
            t = go.AddComponent<EffectHintTool>();
        }
        return t;
    }

    public GameObject AttachEffect(string path, Transform parent, Vector3 pos)
    {
        // Default scale is one on every axis.
        return AttachEffect(path, parent, pos, Vector3.one);
    }

    public GameObject AttachEffect(string path, Transform parent, Vector3 pos, Vector3 scale)
    {
        // effectOb tracks only one instance, so the old one must be destroyed before the reference
        // is replaced.
        DetachEffect();
        effectOb = GameObjectLoader.InstantiateLayer(ResourceLoader<GameObject, DefaultParser>.RawObject(path), parent);
        effectOb.transform.localPosition = pos;
        effectOb.transform.localScale = scale;
        return effectOb;
    }

    /// <summary>
    /// 特效放在 parent 的中心，按 scale 缩放
    /// </summary>
    public GameObject AttachEffectAsScale(string path, Transform parent, Vector3 scale)
    {
        return AttachEffect(path, parent, Vector3.zero, scale);
    }

    public void DetachEffect()
    {
        if (effectOb != null)
        {
            Destroy(effectOb);
            effectOb = null;
        }
    }
}
