/*
 * One cell of the baggage or equipment view. SetItem records the rid, shows the amount only when
 * it is above 1, clears the icon and downloads the new one, and a click on an occupied cell
 * selects it in BaggageUI.
 */
using UnityEngine;
using Logic;

/// <summary>
/// 包裹或身上的一格：物品 rid 的图标和数量；空格 rid 为 null
/// </summary>
public class BaggageItem : MonoBehaviour
{
    public string rid;

    /// <summary>
    /// Both are looked up in Awake by the child names Icon and Num, so SetItem must not run before
    /// Awake.
    /// </summary>
    UITexture icon;
    UILabel num;

    void Awake()
    {
        icon = U3DUtil.FindChild(gameObject, "Icon").GetComponent<UITexture>();
        num = U3DUtil.FindChild(gameObject, "Num").GetComponent<UILabel>();
    }

    public void SetItem(string rid)
    {
        this.rid = rid;
        Property p = Rid.FindObjectByRid(rid);
        // Cleared first so the previous item's icon is not shown while the new one downloads, and
        // an empty cell stays blank.
        icon.mainTexture = null;
        num.text = p != null && p.QueryAttrib("amount") > 1 ? p.QueryAttrib("amount").ToString() : string.Empty;
        if (p == null)
            return;
        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(p.GetClassID()), (Object texture) =>
        {
            // 下载完时格子已换了物件（翻页快时）就不设
            if (icon != null && this.rid == rid)
                icon.mainTexture = texture as Texture;
        }, ResourceCtr.PRIORITY.NORMAL);
    }

    void OnClick()
    {
        // Empty cells, whose rid is null, ignore clicks.
        if (!string.IsNullOrEmpty(rid))
            BaggageUI.instance.Select(this);
    }
}
