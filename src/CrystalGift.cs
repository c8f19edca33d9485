/*
 * Drives a gem-gift activity panel. The reward tiers come from the
 * CALC_CRYSTAL_GIFT_ACTIVITY_REWARD formula, ActivityM's CrystalGift queries mark each tier
 * claimable, claimed or pending, and the claim button follows the selected tier. Start does the
 * setup through Scheduler.Call. After that, a trigger on crystal_gift_gem and crystal_gift_bonus
 * re-runs the button, hint and item refreshes whenever either field changes. The selected tier id
 * lives in selectedID, whose setter re-checks the button, and GetReward sends that id to the
 * server.
 */
using Logic;
using Logic.LPC;

using System;
using UnityEngine;

public class CrystalGift : ActivityPanel
{
    public UILabel label1;
    public UILabel label2;
    public UILabel label3;

    /// <summary>
    /// ItemSelected writes through this setter, so each selection change re-checks the claim
    /// button; 0 means no tier is selected.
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
    int _selectedID=0;
    /// <summary>
    /// Set by InitReward. UpdateItems and Show loop over it, so InitReward has to run before them,
    /// as Start orders it.
    /// </summary>
    int rewardCount=0;

    // Use this for initialization
    void Start()
    {
        Scheduler.Call(delegate()
        {
            label1.text = "[ffc75a]" + L.CrystalGift_1;
            label2.text = "[ffc75a]" + L.CrystalGift_2;
            label3.text = "[df624d]" + L.CrystalGift_3;

            // init items
            InitReward();
            InitImage();
            UpdateItems();
            UpdateTime();

            // register trigger
            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(),
                new string[] { "crystal_gift_gem", "crystal_gift_bonus" },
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
            // The integer-seconds test holds for every frame inside that second, so the countdown
            // is rewritten on each frame of one second per minute.
            if ((int)Time.time % 60 == 0)
            {
                UpdateTime();
            }
        });
    }

    void UpdateTime()
    {
        // Chooses the coarsest unit that fits: 1 day 5 hours formats days and hours, 45 minutes
        // formats minutes only, and a span below zero falls through to the plain CrystalGift_7
        // text with no color tag.
        TimeSpan ts = GameUtil.GetTimeSpan(ActivityM.CrystalGiftFinishTime);
        if (ts.Days >= 1)
        {
            label2.text = string.Format("[ffc75a]" + L.CrystalGift_4, ts.Days, ts.Hours);
        }
        else if (ts.Hours >= 1)
        {
            label2.text = string.Format("[ffc75a]" + L.CrystalGift_5, ts.Hours, ts.Minutes);
        }
        else if (ts.TotalSeconds >= 0)
        {
            label2.text = string.Format("[ffc75a]" + L.CrystalGift_6, ts.Minutes);
        }
        else
        {
            label2.text = L.CrystalGift_7;
        }
    }

    void OnDestroy()
    {
        Scheduler.Call(delegate()
        {
            if (ME.isInGame)
                ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        });
    }

    protected override void InitReward()
    {
        base.InitReward();
        rewardCount = reward.AsArray.Count;

        // Items are indexed from 0 while ActivityM tiers are numbered from 1, hence i-1. A tier
        // shows completed only when it has no pending bonus and counts as finished for its gemNum.
        for (int i = 1; i <= rewardCount; i++)
        {
            if (items[i-1] != null)
            {
                items[i-1].SetNum(items[i-1].data.AsMapping["gemNum"].AsInt);
                if (ActivityM.GetCrystalGiftBonus(i) <= 0 &&
                    ActivityM.GetCrystalGiftFinished(i, items[i-1].data.AsMapping["gemNum"].AsInt))
                {
                    items[i-1].SetCompleted(true);
                }
            }
        }
    }

    void UpdateItems()
    {
        // The formula is re-read on each refresh but rewardCount is not, so the array must keep
        // the length it had in InitReward.
        reward = GetRewardData();

        for (int i = 0; i < rewardCount; i++)
        {
            items[i].data = reward.AsArray[i];
            if (ActivityM.GetCrystalGiftBonus(i + 1) > 0)  // 能领取
            {
                EffectHintTool.Get(items[i].gameObject).AttachEffectAsScale("EffectPrefabs/ef_ui_008_2",
                    items[i].transform, new Vector3(0.5f, 0.5f, 0.5f));
            }
            else
            {
                EffectHintTool.Get(items[i].gameObject).DetachEffect();
            }

            if (ActivityM.GetCrystalGiftBonus(i + 1) <= 0 &&
                ActivityM.GetCrystalGiftFinished(i+1, items[i].data.AsMapping["gemNum"].AsInt)) // 已完成
            {
                items[i].SetCompleted(true);
            }
            else
            {
                items[i].SetCompleted(false);
            }
        }
        if (selectedItem != null && selectedItem.gameObject.activeInHierarchy)  // 刷新当前描述
        {
            ShowDesc(selectedItem.data);
        }
    }

    protected override void UpdateRewardBtn()
    {
        if (ActivityM.GetCrystalGiftBonus(_selectedID) > 0)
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
        UpdateMenuHint(ActivityM.GetCrystalGiftNum());

        // The menu effect shows only while nothing is pending, not every bonus has been taken, and
        // server time is inside the activity window, both ends inclusive.
        if (ActivityM.GetCrystalGiftNum() <= 0 &&
             !ActivityM.GetCrystalGiftAllBonus() &&
             Communicate.ServerTime >= ActivityM.CrystalGiftStartTime &&
             Communicate.ServerTime <= ActivityM.CrystalGiftFinishTime)
        {
            UpdateMenuEffect(true);
        }
        else
        {
            UpdateMenuEffect(false);
        }
    }

    protected override void GetReward()
    {
        if (selectedID != 0)
        {
            Operation.CmdFetchCrystalGift.Go(selectedID);
        }

        NewBie.RecordNewbieOp("GetActivityReward","CrystalGift");
    }

    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_CRYSTAL_GIFT_ACTIVITY_REWARD");
    }

    public override void Show()
    {
        base.Show();

        if (ActivityM.GetCrystalGiftNum() > 0)
        {
            // When gifts are pending, this selects the lowest tier with a bonus, which through
            // selectedID also enables the claim button.
            for (int i = 1; i <= rewardCount; i++)
            {
                if (ActivityM.GetCrystalGiftBonus(i) > 0)
                {
                    ItemSelected(items[i - 1]);
                    break;
                }
            }
        }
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
        if ((Communicate.ServerTime >= ActivityM.CrystalGiftStartTime &&
                Communicate.ServerTime <= ActivityM.CrystalGiftFinishTime)
                || ActivityM.GetCrystalGiftNum() > 0)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
    }
}
