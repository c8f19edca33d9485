/*
 * One cell of an activity reward list. SetItem keeps the entry and fetches its icon by the entry's
 * icon key, and the setters show the count, the done mark and the highlight. A click passes the
 * cell to whoever subscribed to itemSelected, which is how ActivityPanel learns what was picked.
 */
using UnityEngine;
using Logic.LPC;

/// <summary>
/// 活动奖励列表的一格：图标、数目、已完成和选中的标记；点击时通知 itemSelected
/// </summary>
public class ActivityItem : MonoBehaviour
{
    public delegate void ItemSelected(ActivityItem item);

    public event ItemSelected itemSelected;

    public LPCValue data;

    public UITexture icon;
    public UILabel num;
    public GameObject completed;
    public GameObject selected;

    public void SetItem(LPCValue v)
    {
        data = v;
        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(v.AsMapping["icon"].AsString),
            delegate(Object ob)
            {
                // The download finishes later, so the cell may be destroyed by then; a destroyed
                // icon compares equal to null and is then skipped.
                if (icon != null)
                {
                    icon.mainTexture = ob as Texture;
                }
            }, ResourceCtr.PRIORITY.NORMAL, 0);
    }

    public void SetNum(int n)
    {
        SetNum(n.ToString());
    }

    public void SetNum(string text)
    {
        num.text = text;
    }

    public void SetCompleted(bool isCompleted)
    {
        completed.SetActive(isCompleted);
    }

    public void SetSelected(bool isSelected)
    {
        selected.SetActive(isSelected);
    }

    void OnClick()
    {
        // With no subscriber a click does nothing.
        if (itemSelected != null)
        {
            itemSelected(this);
        }
    }
}
