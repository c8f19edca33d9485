using UnityEngine;

/// <summary>
/// 全屏界面旁的角色选择栏
/// </summary>
public class PlayerSelector : MonoBehaviour
{
    public static PlayerSelector singleton;

    void Awake()
    {
        singleton = this;
    }

    void OnDestroy()
    {
        if (singleton == this)
        {
            singleton = null;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
