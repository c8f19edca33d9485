/*
 * Rebuilds on every enable. It clears the blacksmith buttons and shows the equipment description.
 * It then destroys the previous rows, creates one EnchantItem per id in the equipment's enchant
 * array and repositions the grid. A missing or non-array enchant value leaves the grid empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// 铁匠铺的附魔页：装备的附魔属性（dbase 的 enchant，属性编号的数组），每项一个 EnchantItem
/// </summary>
public class EnchantUI : MonoBehaviour
{
    public UIGrid grid;
    public GameObject itemPrefab;
    public Texture upgradeTex;

    public List<GameObject> items = new List<GameObject>();

    void OnEnable()
    {
        BlackSmithUI.singleton.ClearButtons();
        BlackSmithUI.singleton.infoPanel.UpdateText(PropertyDescM.GetDesc(BlackSmithUI.singleton.GetEquipProp(), ME.user.GetRid()));

        foreach (GameObject item in items)
        {
            Destroy(item);
        }
        items.Clear();
        LPCValue enchant = BlackSmithUI.singleton.GetEquipProp().Query("enchant");
        if (enchant == null || !enchant.IsArray)
        {
            return;
        }
        foreach (LPCValue id in enchant.AsArray)
        {
            GameObject item = GameObjectLoader.InstantiateLayer(itemPrefab, grid.transform);
            item.SetActive(true);
            // EnchantItem is added at runtime, so the prefab needs no script of its own; SetData
            // starts the icon download.
            item.AddComponent<EnchantItem>().SetData(id.AsInt);
            items.Add(item);
        }
        grid.Reposition();
    }
}
