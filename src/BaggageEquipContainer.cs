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
            LPCValue baggage = ME.user.Query("baggage");
            for (int i = 0; i < items.Count; i++)
            {
                string rid = null;
                if (baggage != null && baggage.IsArray)
                {
                    foreach (LPCValue item in baggage.AsArray)
                    {
                        if (item.AsMapping["pos"].AsString == "0-0-" + i)
                            rid = item.AsMapping["rid"].AsString;
                    }
                }
                items[i].SetItem(rid);
            }
        });
    }
}
