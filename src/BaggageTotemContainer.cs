/*
 * Sets up each totem slot once at start: its label shows the level stored in dbase for equipment
 * position "0-0-i", and clicking it marks it as selected and sends its name and position to
 * BaggageUI. GetLevByEquipPos gives 0 when no level has been stored yet.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;

/// <summary>
/// 各部位的图腾：第 i 格（武器的一格名为 weapon）为身上位置 "0-0-i" 的图腾，等级在 dbase 的 totem 中。
/// 点一格选中它，信息栏显示其等级。
/// </summary>
public class BaggageTotemContainer : MonoBehaviour
{
    public List<GameObject> slots;
    public GameObject selected;

    public static int GetLevByEquipPos(string pos)
    {
        return ME.user.dbase.Query("totem/" + pos, 0);
    }

    void Start()
    {
        Scheduler.Call(() =>
        {
            List<string> names = BlackSmithUIM.totem2pos;
            for (int i = 0; i < slots.Count; i++)
            {
                GameObject slot = slots[i];
                // Names are matched to slots by index, so totem2pos needs at least as many entries
                // as there are slots.
                string name = names[i];
                string pos = "0-0-" + i;
                U3DUtil.FindChild(slot, "Level").GetComponent<UILabel>().text = "Lv" + GetLevByEquipPos(pos);
                // slot, name and pos are new for each pass of the loop, so each handler keeps the
                // values of its own slot.
                slot.GetComponent<CButton>().ClickHandler += (GameObject sender) =>
                {
                    selected = slot;
                    BaggageUI.instance.SelectTotem(name, pos);
                };
            }
        });
    }
}
