using System.Collections.Generic;
using Logic.LPC;
using UnityEngine;

/// <summary>
/// 竞技大赛排行榜：每行为名次、名字和积分，点击关闭
/// </summary>
public class TournamentTop : MonoBehaviour
{
    public UIScrollTextList list;

    public void SetData(LPCValue data)
    {
        List<string> lines = new List<string>();
        LPCArray top = data.AsMapping["top"].AsArray;
        for (int i = 0; i < top.Count; i++)
        {
            // The rank is the position in top plus 1, so the server's order is the rank order.
            lines.Add(string.Format(L.TournamentTop_1, i + 1, top[i].AsMapping["name"].AsString, top[i].AsMapping["score"].AsInt));
        }
        // UpdateText also scrolls back to the first line.
        list.UpdateText(lines);
    }

    void OnClick()
    {
        gameObject.SetActive(false);
    }
}
