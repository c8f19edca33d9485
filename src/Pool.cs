using UnityEngine;

/// <summary>
/// 对象池，挂在 GameConfig 上
/// </summary>
public class Pool : MonoBehaviour
{
    public static Pool instance = null;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 对象池跨场景保留
    /// </summary>
    public static void Init()
    {
        DontDestroyOnLoad(instance.gameObject);
    }
}
