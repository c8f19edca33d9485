/*
 * Drives one selectable reward in RankRewardDialog's row. Awake finds the Name, Icon and selectOb
 * children, and SetData fills the name and downloads the icon. The static selectedItem holds the
 * current choice. Clicking deselects the previous item, selects this one, shows its marker and
 * writes its name into the dialog.
 */
using System;
using UnityEngine;
using Logic;
using Logic.LPC;

public class RankSelectItem : MonoBehaviour
{
    UITexture icon;
    UILabel itemName;
    private GameObject selectedOb;
    public static RankSelectItem selectedItem;
    public Logic.LPC.LPCValue data;

    private void Awake()
    {
        Scheduler.Call(new Scheduler.SafeCallFunc(delegate()
        {
            // Children are found by name, so the item prefab must contain Name, Icon and selectOb.
            itemName = U3DUtil.FindChildDeep(this.gameObject, "Name").GetComponent<UILabel>();
            icon = U3DUtil.FindChildDeep(this.gameObject, "Icon").GetComponent<UITexture>();
            selectedOb = U3DUtil.FindChildDeep(this.gameObject, "selectOb");
        }));
    }

    void OnClick()
    {
        SetSelected(true);
    }

    public void SetSelected(bool selected)
    {
        if (selected)
        {
            if (null != selectedItem)
            {
                // Clears the previous item's marker so only one is shown.
                selectedItem.SetSelected(false);
            }
            SoundPlay.Play("ef_btn_001");
            selectedItem = this;
        }

        selectedOb.SetActive(selected);

        // This also runs on deselect, but the newly selected item writes its own name afterwards,
        // so its name is the one that stays.
        if (itemName != null)
            RankRewardDialog.singleton.selectName.text = string.Format("[ffc75a]{0}",itemName.text);
    }

    public void SetData(LPCValue item)
    {
        if (item == null) return;
        data = item;
        var path = item.AsMapping["icon"].AsString;

        if (itemName != null)
        {
            itemName.text = item.AsMapping["desc"].AsString;
        }
        ResourceCtr.DownLoad(
        TextureLoader.GetItemIconTexture(path ),
        delegate(UnityEngine.Object ob)
        {
            // Guards against the item being destroyed before the download finishes.
            if (icon != null)
            {
                icon.GetComponent<UITexture>().mainTexture = ob as Texture;
            }
        },
        ResourceCtr.PRIORITY.NORMAL, 0);

    }
}
