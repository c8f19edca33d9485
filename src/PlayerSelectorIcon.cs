using UnityEngine;

/// <summary>
/// 角色选择栏上的头像：玩家或出战灵宠，可拖到灵宠格子上
/// </summary>
public class PlayerSelectorIcon : MonoBehaviour
{
    public string rid;
}
