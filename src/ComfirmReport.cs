using UnityEngine;

/// <summary>
/// 确认战报的界面，开着时 instance 为它
/// </summary>
public class ComfirmReport : MonoBehaviour
{
    public static ComfirmReport instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
