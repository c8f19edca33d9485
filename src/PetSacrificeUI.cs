using UnityEngine;

/// <summary>
/// 灵宠献祭界面；startFrom 记下从哪里打开（1 为聚魂界面）
/// </summary>
public class PetSacrificeUI : MonoBehaviour
{
    public int startFrom;
}
