using Logic.LPC;
using UnityEngine;

/// <summary>
/// 竞技大赛赛场上的一位选手：名字和等级，没有选手时为空
/// </summary>
public class TournamentPlayer : MonoBehaviour
{
    private UILabel playerName;
    private UILabel level;

    void Awake()
    {
        // The children Name and Level must exist under this object.
        playerName = U3DUtil.FindChild(gameObject, "Name").GetComponent<UILabel>();
        level = U3DUtil.FindChild(gameObject, "Level").GetComponent<UILabel>();
    }

    public void SetData(LPCValue data)
    {
        // Passing null clears both labels, which leaves the slot empty.
        playerName.text = data == null ? string.Empty : data.AsMapping["name"].AsString;
        level.text = data == null ? string.Empty : string.Format(L.TournamentPlayer_1, data.AsMapping["level"].AsInt);
    }
}
