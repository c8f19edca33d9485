/*
 * Shrinks the button to 0.9 of its size while it is pressed and puts back the size it had before.
 */
using UnityEngine;

/// <summary>
/// 按下按钮时缩小，松开时还原
/// </summary>
public class ButtonClickEffect : MonoBehaviour
{
    Vector3 scale;
    bool pressed = false;

    void OnPress(bool isPressed)
    {
        // A repeated press or release is ignored, so the button never shrinks twice and the size
        // that is put back is always the one from before the press.
        if (!enabled || isPressed == pressed)
        {
            return;
        }
        pressed = isPressed;
        if (isPressed)
        {
            scale = transform.localScale;
            transform.localScale = scale * 0.9f;
        }
        else
        {
            transform.localScale = scale;
        }
    }
}
