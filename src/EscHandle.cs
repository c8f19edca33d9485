/*
 * Each frame, an Escape press sends OnClick to button while it exists and is active; a missing
 * receiver is ignored.
 */
using UnityEngine;

/// <summary>
/// 按返回键（Escape）相当于点击 button
/// </summary>
public class EscHandle : MonoBehaviour
{
    public GameObject button;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && button != null && button.activeInHierarchy)
        {
            button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
