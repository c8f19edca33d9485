using UnityEngine;

/// <summary>
/// 可拖动的格子：能拖时按住拖动，图标跟着手指走，放开后回原处；
/// 别的对象拖到这里放下时调用 dropItemEvent(被拖的对象, 本对象)
/// </summary>
public class UIDragItem : MonoBehaviour
{
    public delegate void DropItemHandler(GameObject go, GameObject sender);

    public UITexture icon;
    public bool canDrag = true;
    public DropItemHandler dropItemEvent;

    Vector3 iconPos;

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // The position is saved on press, and release puts the icon back there.
            iconPos = icon.transform.localPosition;
        }
        else
        {
            icon.transform.localPosition = iconPos;
        }
    }

    void OnDrag(Vector2 delta)
    {
        // When canDrag is false the icon stays put, but press and release still save and restore
        // it.
        if (canDrag)
        {
            icon.transform.localPosition += new Vector3(delta.x, delta.y, 0);
        }
    }

    void OnDrop(GameObject go)
    {
        // 拖不动的格子（空格、锁定格）什么也没拖过来
        UIDragItem src = go.GetComponent<UIDragItem>();
        // Dragged objects without a UIDragItem still reach dropItemEvent.
        if (src != null && !src.canDrag)
        {
            return;
        }
        if (dropItemEvent != null)
        {
            // The first argument is the dragged object. The second is this target.
            dropItemEvent(go, gameObject);
        }
    }
}
