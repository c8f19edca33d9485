using System.Collections.Generic;
using UnityEngine;

public static class U3DUtil
{
    /// <summary>
    /// 按路径找子对象（含未激活的）
    /// </summary>
    public static GameObject FindChild(GameObject go, string path)
    {
        // path uses / between child names and starts from the direct children.
        Transform t = go.transform.Find(path);
        return t == null ? null : t.gameObject;
    }

    /// <summary>
    /// 在所有后代中按名字找（含未激活的），先找浅层
    /// </summary>
    public static GameObject FindChildDeep(GameObject go, string name)
    {
        Queue<Transform> q = new Queue<Transform>();
        q.Enqueue(go.transform);
        while (q.Count > 0)
        {
            // Enumerating a Transform yields its direct children. The search is breadth-first, so
            // a shallower match wins, and go itself is never matched.
            foreach (Transform c in q.Dequeue())
            {
                if (c.name == name)
                {
                    return c.gameObject;
                }
                q.Enqueue(c);
            }
        }
        return null;
    }

    /// <summary>
    /// 自身和所有后代上的组件，含未激活的
    /// </summary>
    public static T[] GetComponentsInChildren<T>(GameObject go)
    {
        return go.GetComponentsInChildren<T>(true);
    }

    /// <summary>
    /// 立即隐藏，帧末销毁
    /// </summary>
    public static void DelayDestroy(GameObject go)
    {
        // Hidden at once, because Destroy waits until the end of the frame.
        go.SetActive(false);
        Object.Destroy(go);
    }

    public static bool IsSamePoint(Vector3 a, Vector3 b)
    {
        // Points count as the same when they are closer than 0.01 units.
        return Vector3.Distance(a, b) < 0.01f;
    }
}
