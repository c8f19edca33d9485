using UnityEngine;

/// <summary>
/// 本地化文字：标签显示 L 中名为 r 的字符串
/// </summary>
public class LocalizeCtr : MonoBehaviour
{
    public string r;

    void Awake()
    {
        GetComponent<UILabel>().text = L._(r);
    }
}
