/*
 * A click passes the inverse of the static expand flag to MainMenu.Reset. HideRight and ShowRight
 * set that flag and toggle the right panel through the last awakened instance.
 */
using UnityEngine;

/// <summary>
/// 主界面的展开按钮：点击展开或收起功能菜单，右侧的菜单随之显示或隐藏
/// </summary>
public class Player : MonoBehaviour
{
    // 功能菜单是否展开
    public static bool expand = false;
    static Player instance;
    public GameObject right;

    void Awake()
    {
        instance = this;
    }

    void OnClick()
    {
        MainMenu.Reset(!expand);
    }

    public static void HideRight()
    {
        expand = false;
        if (instance != null)
        {
            instance.right.SetActive(false);
        }
    }

    public static void ShowRight()
    {
        expand = true;
        if (instance != null)
        {
            instance.right.SetActive(true);
        }
    }
}
