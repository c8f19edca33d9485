/*
 * A check box whose state lives in isSelected. The go object shows the tick, and listeners on
 * OnBoxSelectedEvent hear every change, whether it comes from a click or from code.
 */
using UnityEngine;

/// <summary>
/// 勾选框：点一下切换勾选，勾 go 随之显示或隐藏，并通知 OnBoxSelectedEvent
/// </summary>
public class CheckBox : MonoBehaviour
{
    public delegate void OnBoxSelectedHandler(bool isSelected);

    public event OnBoxSelectedHandler OnBoxSelectedEvent;

    public GameObject go;

    bool isSelected;

    public bool IsSelected
    {
        get
        {
            return isSelected;
        }
        set
        {
            // Any assignment, even of the current value, sets the tick and raises the event.
            isSelected = value;
            go.SetActive(value);
            if (OnBoxSelectedEvent != null)
            {
                OnBoxSelectedEvent(value);
            }
        }
    }

    void OnClick()
    {
        IsSelected = !IsSelected;
    }
}
