/*
 * Runs a VIP-rank feedback panel. Each tier from CALC_FEEDBACK_ACTIVITY_REWARD carries a vip
 * requirement, GetHolidayFinished decides which tiers the user's rank reaches, and
 * ActivityM.GetHolidayFBBonus reports which were claimed. Items are indexed from 0, while
 * selectedID holds the tier's id field and is turned into an index by subtracting one. Start wires
 * the charge button, a done hook on msg_notify_activity_time, and a trigger on vip_feedback_bonus
 * and charge_vip; OnDestroy removes the hook and the trigger. Update rewrites the countdown every
 * frame.
 */
using Logic.LPC;
using Logic;

using System;
using UnityEngine;

public class HolidayFeedback : ActivityPanel
{
    public UILabel label1;
    public UILabel label2;
    public UILabel label3;
    public CButton chargeBtn;

    /// <summary>
    /// Each selection change passes through this setter and re-checks the claim button; 0 means no
    /// tier is selected.
    /// </summary>
    public int selectedID
    {
        get
        {
            return _selectedID;
        }
        set
        {
            _selectedID = value;
            UpdateRewardBtn();
        }
    }
    int _selectedID = 0;
    int rewardCount = 0;

    void Start()
    {
        Scheduler.Call(delegate()
        {
            label1.text = "[ffc75a]" + L.HolidayFeedback_1;
            label2.text = "[ffc75a]" + L.HolidayFeedback_2;
            label3.text = "[df624d]" + L.HolidayFeedback_3;

            chargeBtn.ClickHandler += ChargeBtnURL;
            InitReward();
            InitImage();
            UpdateItems();

            // Pushed activity times refresh only the hint and the button; items wait for the field
            // trigger.
            MsgM.RegisterDoneHook("msg_notify_activity_time", "feedback", delegate(string cmd, LPCValue para)
            {
                UpdateHint();
                UpdateRewardBtn();
            });

            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(),
                new string[] { "vip_feedback_bonus", "charge_vip" },
                new Task(delegate(object para, object[] list)
                {
                    UpdateRewardBtn();
                    UpdateHint();
                    UpdateItems();
                }));
        });
    }

    void Update()
    {
        Scheduler.Call(delegate()
        {
            // A finish time of 0 skips the countdown and shows the fixed HolidayFeedback_4 text.
            if (ActivityM.vipFeedbackFinishTime == 0)
            {
                if (label2 != null)
                {
                    label2.text = L.HolidayFeedback_4;
                }
                return;
            }
            TimeSpan ts = GameUtil.GetTimeSpan(ActivityM.vipFeedbackFinishTime);
            // Picks the coarsest unit that fits, e.g. 2 days 3 hours shows days and hours, and 20
            // minutes shows minutes only. Below zero seconds, the plain HolidayFeedback_8 text is
            // shown.
            if (ts.Days >= 1)
            {
                label2.text = string.Format("[ffc75a]" + L.HolidayFeedback_5, ts.Days, ts.Hours);
            }
            else if (ts.Hours >= 1)
            {
                label2.text = string.Format("[ffc75a]" + L.HolidayFeedback_6, ts.Hours, ts.Minutes);
            }
            else if (ts.TotalSeconds >= 0)
            {
                label2.text = string.Format("[ffc75a]" + L.HolidayFeedback_7, ts.Minutes);
            }
            else
            {
                label2.text = L.HolidayFeedback_8;
            }
        });
    }

    void OnDestroy()
    {
        Scheduler.Call(delegate()
        {
            if (ME.isInGame)
                ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
            MsgM.RemoveDoneHook("msg_notify_activity_time", "feedback");
        });
    }

    protected override void InitReward()
    {
        base.InitReward();
        UpdateDesc();
    }

    void UpdateDesc()
    {
        // cnt counts reached tiers whether claimed or not, so with 2 of 4 tiers reached, label3 is
        // filled with 2 and 4. The label2 text set here is a whole-day countdown that Update later
        // rewrites.
        rewardCount = reward.AsArray.Count;
        int cnt = 0;
        for (int i = 0; i < rewardCount; i++)
        {
            if (GetHolidayFinished(i))
            {
                cnt++;
                if (ActivityM.GetHolidayFBBonus(i) && items[i] != null)
                {
                    items[i].SetCompleted(true);
                }
            }
            // The item number is VIP followed by the tier's requirement, e.g. VIP3.
            items[i].SetNum("VIP" + reward.AsArray[i].AsMapping["vip"].AsInt);
        }

        label2.text = string.Format("[ffc75a]" + L.HolidayFeedback_9,
                GameUtil.GetTimeSpan(ActivityM.vipFeedbackFinishTime).Days);
        label3.text = string.Format("[df624d]" + L.HolidayFeedback_10, cnt, rewardCount);
    }

    void UpdateItems()
    {
        reward = GetRewardData();
        
        for (int i = 0; i < rewardCount; i++)
        {
            items[i].data = reward.AsArray[i];
            // Highlights tiers that are reached but unclaimed, and clears the effect on all
            // others.
            if (GetHolidayFinished(i) && !ActivityM.GetHolidayFBBonus(i))
            {
                EffectHintTool.Get(items[i].gameObject).AttachEffectAsScale("EffectPrefabs/ef_ui_008_2",
                    items[i].transform, new Vector3(0.5f, 0.5f, 0.5f));
            }
            else
            {
                EffectHintTool.Get(items[i].gameObject).DetachEffect();
            }

            // This loop only ever marks items completed, never back to not completed.
            if (ActivityM.GetHolidayFBBonus(i) && items[i] != null)
            {
                items[i].SetCompleted(true);
            }
        }
        if (selectedItem != null && selectedItem.gameObject.activeInHierarchy)  // 刷新当前描述
        {
            ShowDesc(selectedItem.data);
        }
        // Runs last so that rewardCount and both labels are recomputed from the reward just
        // assigned.
        UpdateDesc();
    }

    /// <summary>
    /// No VIP rank, or an index outside the entries (-1: nothing selected), is never reached.
    /// Index 0 is reached at any VIP rank.
    /// Other indexes are reached when the rank meets their requirement or exceeds the previous
    /// entry's. For example, with tiers 1, 3 and 5, rank 4 reaches all three, because 4 &gt; 3
    /// unlocks the tier-5 entry.
    /// </summary>
    bool GetHolidayFinished(int id)
    {
        // The formula is re-evaluated on every call, so each loop pass and each button check runs
        // it again.
        LPCValue rewards = GetRewardData();
        int vipLevel = VipM.GetUserVipRankLevel();

        if (vipLevel == 0 || id < 0 || id >= rewards.AsArray.Count)
            return false;

        if (id == 0)    // vip0开启，可以领
            return true;

        int reqVipLevel = rewards.AsArray[id].AsMapping["vip"].AsInt;

        if (vipLevel >= reqVipLevel)
            return true;

        if (id > 0 && vipLevel > rewards.AsArray[id - 1].AsMapping["vip"].AsInt)  // 当前vip比前一个reward的vip等级大
            return true;

        return false;
    }

    protected override void UpdateRewardBtn()
    {
        // Enabled only for a tier the rank reaches that has not yet been claimed, looked up by
        // index selectedID minus one.
        if (GetHolidayFinished(_selectedID-1) && !ActivityM.GetHolidayFBBonus(_selectedID - 1))
        {
            EnableRewardBtn(true);
        }
        else
        {
            EnableRewardBtn(false);
        }
    }

    public override void UpdateHint()
    {
        UpdateMenuHint(ActivityM.HolidayRewardNum());
    }

    protected override void GetReward()
    {
        // A claim is refused with a message once server time is past the finish time; a time
        // exactly equal still goes through.
        if (Communicate.ServerTime > ActivityM.vipFeedbackFinishTime)
        {
            MessageM.ShowMessage(L.HolidayFeedback_11);
            return;
        }

        // With no selection nothing is sent, yet the newbie operation is still recorded.
        if (selectedID != 0)
        {
            Operation.CmdFetchVipFeedback.Go(selectedID);
        }

        NewBie.RecordNewbieOp("GetActivityReward","HolidayFeedback");
    }

    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_FEEDBACK_ACTIVITY_REWARD");
    }

    protected override void ItemSelected(ActivityItem item)
    {
        base.ItemSelected(item);

        if (item == null)
        {
            selectedID = 0;
        }
        else
        {
            selectedID = item.data.AsMapping["id"].AsInt;
        }
    }

    public override void Init()
    {
        // The menu entry stays visible up to and including the finish time.
        if (Communicate.ServerTime <= ActivityM.vipFeedbackFinishTime)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
    }

    private void ChargeBtnURL(GameObject sender)
    {
        VipUI.Charge();
    }
}
