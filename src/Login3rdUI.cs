/*
 * Login UI component whose Platform gives the current Unity runtime platform name as a string.
 */
using UnityEngine;

/// <summary>
/// 第三方平台登录界面
/// </summary>
public class Login3rdUI : MonoBehaviour
{
    // 客户端平台名，登录时告诉帐号服务器
    public static string Platform
    {
        get { return Application.platform.ToString(); }
    }
}
