/*
 * Sets every widget under the button to 0.7 alpha while it is pressed and back to 1 when released.
 */
using UnityEngine;

/// <summary>
/// 按下按钮时亮一下
/// </summary>
public class CButtonLightEffect : MonoBehaviour
{
    void OnPress(bool isPressed)
    {
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
        {
            w.alpha = isPressed ? 0.7f : 1f;
        }
    }
}
