/*
 * A negative startTime means idle. Play sets startTime and places the object at startPos, and
 * Update then lerps each frame until the end, snaps to stopPos and goes idle again.
 */
using UnityEngine;

/// <summary>
/// 直线移动：Play 后 time 秒内，本地位置从 startPos 移向 endPos，最后停在 stopPos
/// </summary>
public class MoveLine : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;
    public Vector3 stopPos;
    public float time = 0.3f;
    private float startTime = -1;

    public void Play()
    {
        startTime = Time.time;
        transform.localPosition = startPos;
    }

    void Update()
    {
        if (startTime < 0)
            return;
        // With time 0.3, 0.15 s after Play gives t = 0.5, which places the object at the midpoint.
        float t = Mathf.Clamp01((Time.time - startTime) / time);
        transform.localPosition = Vector3.Lerp(startPos, endPos, t);
        if (t >= 1)
        {
            transform.localPosition = stopPos;
            startTime = -1;
        }
    }
}
