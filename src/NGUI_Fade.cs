/*
 * Fades every UIWidget under this object from alpha 0 to 1; a negative startTime means idle.
 */
using UnityEngine;

/// <summary>
/// 淡入：Play 后 time 秒内，自身和子对象上控件的透明度从 0 变到 1
/// </summary>
public class NGUI_Fade : MonoBehaviour
{
    public float time = 0.3f;
    private float startTime = -1;

    public void Play()
    {
        startTime = Time.time;
        // Calling Update at once sets alpha 0 on the same frame, so the widgets don't first show
        // at their old alpha.
        Update();
    }

    void Update()
    {
        if (startTime < 0)
            return;
        float alpha = Mathf.Clamp01((Time.time - startTime) / time);
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
            w.alpha = alpha;
        if (alpha >= 1)
            startTime = -1;
    }
}
