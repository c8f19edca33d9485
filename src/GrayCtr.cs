/*
 * A GrayCtr component on an object marks it as gray. StartGray adds the component and records
 * every widget's color, inactive children included, then sets RGB to 0.5 and keeps alpha. StopGray
 * restores the recorded colors and removes the component immediately, so IsGray is false at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按钮变灰：对象和子对象上的控件都变成灰色，恢复时还原颜色
/// </summary>
public class GrayCtr : MonoBehaviour
{
    Dictionary<UIWidget, Color> colors = new Dictionary<UIWidget, Color>();

    public static void StartGray(GameObject go)
    {
        if (go == null || IsGray(go))
        {
            return;
        }
        GrayCtr g = go.AddComponent<GrayCtr>();
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            g.colors[w] = w.color;
            w.color = new Color(0.5f, 0.5f, 0.5f, w.color.a);
        }
    }

    public static void StopGray(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        GrayCtr g = go.GetComponent<GrayCtr>();
        if (g == null)
        {
            return;
        }
        foreach (KeyValuePair<UIWidget, Color> c in g.colors)
        {
            // Widgets destroyed while gray compare equal to null and are skipped.
            if (c.Key != null)
            {
                c.Key.color = c.Value;
            }
        }
        // Immediate destruction lets StartGray run again in the same frame.
        DestroyImmediate(g);
    }

    public static bool IsGray(GameObject go)
    {
        return go != null && go.GetComponent<GrayCtr>() != null;
    }
}
