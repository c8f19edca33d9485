/*
 * Adds a NewbieModel prefab instance under the target. It is removed again by finding the child
 * named NewbieModel(Clone), so removal relies on the instance keeping the name Unity gives clones.
 */
using UnityEngine;

/// <summary>
/// 新手引导的提示模型，放在要点的对象上
/// </summary>
public static class NewbieModel
{
    public static void ShowModel(GameObject go)
    {
        GameObjectLoader.InstantiateLayer(ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Newbie/NewbieModel"), go.transform);
    }

    public static void HideModel(GameObject go)
    {
        Transform model = go.transform.Find("NewbieModel(Clone)");
        if (model != null)
        {
            Object.Destroy(model.gameObject);
        }
    }
}
