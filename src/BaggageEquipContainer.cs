/*
 * Fills equipment cell i with the rid of what is carried at position (0, 0, i), or null when that
 * slot is empty; it is filled once, at start.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// 身上的装备：第 i 格为位置 "0-0-i" 的装备；TotemContainer 为各部位的图腾
/// </summary>
public class BaggageEquipContainer : MonoBehaviour
{
    public List<BaggageItem> items;
    public GameObject TotemContainer;

    void Start()
    {
        Scheduler.Call(() =>
        {
            for (int i = 0; i < items.Count; i++)
            {
                Property item = ME.user.baggage.GetCarryByPos(POS.Make(0, 0, i));
                items[i].SetItem(item == null ? null : item.GetRid());
            }
        });
    }
}
