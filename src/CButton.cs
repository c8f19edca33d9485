/*
 * Turns NGUI's OnClick message into the ClickHandler event, with the button's own object as
 * sender; with no subscriber a click does nothing.
 */
using UnityEngine;

/// <summary>
/// 按钮：点击时通知 ClickHandler
/// </summary>
public class CButton : MonoBehaviour
{
    public delegate void Click(GameObject sender);

    public event Click ClickHandler;

    void OnClick()
    {
        if (ClickHandler != null)
        {
            ClickHandler(gameObject);
        }
    }
}
