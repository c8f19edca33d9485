/*
 * Manages the row of temp slots that receive won rewards. Start hooks each slot's click to show
 * its description in the raffle UI's panel. LockChildSlot sets how many slots are usable, and
 * PutItemInSlots fills the first slot still Normal.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;
using Logic.LPC;

public class InstanceTempSlots : MonoBehaviour
{
    #region 翻牌区
    public UIScrollTextList textDesc;
    public List<InstanceRaffleSlot> tempSlots = new List<InstanceRaffleSlot>();
    #endregion;
    void Start()
    {
        Scheduler.Call(delegate {
            textDesc = InstanceRaffleUI.instance.descPanel.scrollText;
            UIEventListener listener = null;
            foreach (InstanceRaffleSlot slot in tempSlots)
            {
                listener = UIEventListener.Get(slot.gameObject);
                listener.onClick += OnClickEventHandler;
                if (slot.mask != null)
                {
                    slot.mask.gameObject.SetActive(false);
                }
                slot.count.text = string.Empty;
            }
        });
    }

    /// <summary>
    /// For example, count 3 with 5 slots leaves slots 0–2 Normal and locks 3–4; a count at or above
    /// the slot count locks none.
    /// </summary>
    public void LockChildSlot(int count)
    {
        int i = count;
        foreach (InstanceRaffleSlot slot in tempSlots)
        {
            slot.TheSlotStatus = InstanceRaffleSlot.SlotStatus.Normal;
        }
        for (; i < tempSlots.Count; ++i)
        {
            tempSlots[i].TheSlotStatus = InstanceRaffleSlot.SlotStatus.Lock;
        }
    }

    /// <summary>
    /// Returns false for a null value; when no slot is Normal it shows an alert and returns false.
    /// </summary>
    public bool PutItemInSlots(LPCValue v,string rid)
    {
        if (v == null)
        {
            return false;
        }
        InstanceRaffleSlot slot = null;
        foreach (InstanceRaffleSlot i in tempSlots)
        {
            if (i.TheSlotStatus == InstanceRaffleSlot.SlotStatus.Normal)
            {
                slot = i;
                break;
            }
        }
        if (slot == null)
        {
            App.alart.Show("无位置可以用");
            return false;
        }
        slot.SetIcon(v);
        slot.rid = rid;
        return true;
    }

    /// <summary>
    /// Clicking an empty slot does nothing.
    /// </summary>
    void OnClickEventHandler(GameObject go)
    {
        InstanceRaffleSlot slot = go.GetComponent<InstanceRaffleSlot>();
        if (slot == null || slot.v == null)
        {
            return;
        }
        textDesc.UpdateText(slot.GetDesc());
    }  
}
