/*
 * Counts the UILabel on this object up from 0 to num over time seconds. A negative total means
 * only the number is shown, and a negative start means idle.
 */
using UnityEngine;

/// <summary>
/// 同一对象 UILabel 上的数字在 time 秒内从 0 跳到目标值，有总数时显示为 数/总数
/// </summary>
public class NumJumper : MonoBehaviour
{
    public float time = 0.5f;
    private int num;
    private int total = -1;
    private float start = -1f;

    public void Jump(int num)
    {
        Jump(num, -1);
    }

    public void Jump(int num, int total)
    {
        this.num = num;
        this.total = total;
        start = Time.time;
    }

    void Update()
    {
        if (start < 0)
        {
            return;
        }
        float t = Mathf.Clamp01((Time.time - start) / time);
        // With num 200 and time 0.5, 0.25 s in gives t = 0.5 and shows 100, or 100/300 when total
        // is 300.
        int n = Mathf.RoundToInt(num * t);
        GetComponent<UILabel>().text = total < 0 ? n.ToString() : string.Format("{0}/{1}", n, total);
        if (t >= 1f)
        {
            start = -1f;
        }
    }
}
