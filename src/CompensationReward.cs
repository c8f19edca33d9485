/*
 * Shows a gem compensation panel driven by the amount ActivityM reports: the reward button, the
 * menu hint object and its count are on only while that amount is positive. Each gem compensation
 * info message refreshes the button and hint through a hook keyed by type name and removed in
 * OnDestroy.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

public class CompensationReward : ActivityPanel
{
    public UILabel label;

    void Start()
    {
        Scheduler.Call(delegate
        {
            InitReward();
            InitImage();
            InitLabel();

            MsgM.RegisterDoneHook("msg_notify_gem_compensate_info", GetType().Name, delegate(string cmd, LPCValue para)
            {
                UpdateRewardBtn();
                UpdateHint();
            });
        });
    }

    void OnDestroy()
    {
        MsgM.RemoveDoneHook("msg_notify_gem_compensate_info", GetType().Name);
    }

    void InitLabel()
    {
        // ActivityM's description replaces the localized default when it is non-empty.
        string desc = L.ACTIVITYUI_PANEL_9_4;
        if (!string.IsNullOrEmpty(ActivityM.GetCompensationDesc()))
        {
            desc = ActivityM.GetCompensationDesc();
        }
        label.text = desc;
    }

    protected override LPCValue GetRewardData()
    {
        // Builds a one-entry reward list: an item with the gem icon whose description is formatted
        // with the amount.
        int num = ActivityM.GetCompensationReward();

        LPCValue array = LPCValueFactory.CreateArray();
        LPCValue mapping = LPCValueFactory.CreateMapping();
        mapping.AsMapping.Add("type", LPCValueFactory.Create("item"));
        mapping.AsMapping.Add("icon", LPCValueFactory.Create("gem"));
        mapping.AsMapping.Add("desc", LPCValueFactory.Create(string.Format(L.CompensationReward_1, num)));
        array.AsArray.Add(mapping);
        return array;
    }

    protected override void UpdateRewardBtn()
    {
        if (ActivityM.GetCompensationReward() > 0)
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
        if (ActivityM.GetCompensationReward() > 0)
        {
            UpdateMenuHint(1);
        }
        else
        {
            UpdateMenuHint(0);
        }
    }

    protected override void GetReward()
    {
        Logic.Operation.CmdGetGemCompensate.Go();
        NewBie.RecordNewbieOp("GetActivity", "CompensationReward");
    }
    public override void Init()
    {
        if (ActivityM.GetCompensationReward() > 0)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
    }
}
