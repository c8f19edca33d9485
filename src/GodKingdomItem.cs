/*
 * The static selectedItem allows only one selection: selecting deselects the previous item and
 * asks GodKingdomUI to show this index. Deselecting only hides the highlight.
 */
using UnityEngine;

/// <summary>
/// 神之王国的一项（0 点燃神火、1 挑战、2 神技、3 神）：同时只选中一项，选中时信息栏换成这一项的说明和按钮
/// </summary>
public class GodKingdomItem : MonoBehaviour
{
    public int index;
    public GameObject selectedOb;

    public static GodKingdomItem selectedItem;

    void OnClick()
    {
        Seleted(true);
    }

    public void Seleted(bool isSelect)
    {
        if (isSelect)
        {
            if (selectedItem != null && selectedItem != this)
            {
                selectedItem.Seleted(false);
            }
            selectedItem = this;
            GodKingdomUI.singleton.ShowDesc(index);
        }
        selectedOb.SetActive(isSelect);
    }
}
