using UnityEngine;

/// <summary>
/// 按钮变灰：变灰时碰撞盒关闭，点不到
/// </summary>
public class GrayCtr : MonoBehaviour
{
    bool gray = false;

    public static void StartGray(GameObject go)
    {
        Set(go, true);
    }

    public static void StopGray(GameObject go)
    {
        Set(go, false);
    }

    public static bool IsGray(GameObject go)
    {
        GrayCtr g = go.GetComponent<GrayCtr>();
        return g != null && g.gray;
    }

    static void Set(GameObject go, bool gray)
    {
        if (go == null)
        {
            return;
        }
        GrayCtr g = go.GetComponent<GrayCtr>();
        if (g == null)
        {
            g = go.AddComponent<GrayCtr>();
        }
        g.gray = gray;
        foreach (BoxCollider c in go.GetComponentsInChildren<BoxCollider>(true))
        {
            c.enabled = !gray;
        }
    }
}
