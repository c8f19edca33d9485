using UnityEngine;

/// <summary>
/// 灵宠界面阵容中的出战灵宠，可拖到灵宠格子上
/// </summary>
public class PetStoreFighterItem : MonoBehaviour
{
    public string rid;
}
