/*
 * Publishes itself on Awake and clears the singleton on destroy only if no newer instance has
 * replaced it.
 */
using UnityEngine;

/// <summary>
/// 场景中的功能菜单，打开全屏界面时隐藏
/// </summary>
public class FunctionSelect : MonoBehaviour
{
    public static FunctionSelect singleton;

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
}
