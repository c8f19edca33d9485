/*
 * Awake adds an EquipEnchaseItem to each slot object and publishes emptyIcon statically. OnEnable
 * feeds slot i from element i of the equipment's enchase array. Clicking a filled slot shows its
 * property and position descriptions.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// 铁匠铺的镶嵌页：装备的镶嵌孔（dbase 的 enchase）。有数据的孔为已开启，其中的数组为镶嵌的属性、0 为空孔；
/// 没有数据的孔未解锁。点已镶嵌的孔在信息栏中显示其属性。
/// </summary>
public class EquipEnchaseUI : MonoBehaviour
{
    public static EquipEnchaseUI singleton;
    public static Texture emptyTex;

    public List<GameObject> propItems;
    // 空孔的图标
    public Texture emptyIcon;

    void Awake()
    {
        singleton = this;
        emptyTex = emptyIcon;
        foreach (GameObject item in propItems)
        {
            item.AddComponent<EquipEnchaseItem>();
        }
    }

    void OnEnable()
    {
        BlackSmithUI.singleton.ClearButtons();

        LPCValue enchase = BlackSmithUI.singleton.GetEquipProp().Query("enchase");
        for (int i = 0; i < propItems.Count; i++)
        {
            // Example: with three slots and enchase [[...], 0], slot 0 is enabled with data, slot
            // 1 is enabled but empty, and slot 2 is locked.
            bool enable = enchase != null && enchase.IsArray && enchase.AsArray.Count > i;
            // Only array elements count as data; anything else, such as 0, is passed as null.
            LPCValue v = enable && enchase.AsArray[i].IsArray ? enchase.AsArray[i] : null;
            propItems[i].GetComponent<EquipEnchaseItem>().SetData(v, enable);
        }
        BlackSmithUI.singleton.infoPanel.UpdateText(PropertyDescM.GetDesc(BlackSmithUI.singleton.GetEquipProp(), ME.user.GetRid()));
    }

    public void OnItemClick(GameObject item)
    {
        // Reads propId from the clicked slot's EquipEnchaseItem, so the object must be one of the
        // slots set up in Awake.
        int propId = item.GetComponent<EquipEnchaseItem>().propId;
        BlackSmithUI.singleton.infoPanel.UpdateText(BlackSmithUIM.GetEnchasePropDasc(propId, true) + "\n" + BlackSmithUIM.GetEnchasePosDasc(propId, true));
    }
}
