using UnityEngine;

/// <summary>
/// 关卡面板顶上的提示，显示在同一对象的 UILabel 上
/// </summary>
public class InstanceTitle : MonoBehaviour
{
    public void ChangeClue(string clue)
    {
        GetComponent<UILabel>().text = clue;
    }
}
