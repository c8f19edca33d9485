/*
 * Runs a daily recharge reward panel whose single claim state comes from
 * ActivityM.GetDailyChargeBonus: 0 not claimable, 1 claimable, 2 claimed. Every item shows that
 * same state, the claim button enables only at 1, and the charge button opens VipUI.Charge. Start
 * registers a trigger on charge_vip, daily_charge and daily_charge_bonus that refreshes button,
 * hint and items; OnDestroy removes it.
 */
using UnityEngine;

using Logic;
using Logic.LPC;

public class GemReward : ActivityPanel
{
    public CButton chargeBtn;
    public UILabel title2;


    // Use this for initialization
    void Start()
    {
        Scheduler.Call(delegate()
        {
            chargeBtn.ClickHandler += ChargeBtnURL;

            InitReward();
            InitImage();
            UpdateItems();

            // register trigger
            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(),
                new string[] { "charge_vip", "daily_charge", "daily_charge_bonus" },
                new Task(delegate(object para, object[] list)
                {
                    UpdateRewardBtn();
                    UpdateHint();
                    UpdateItems();
                }));
        });
    }

    void OnDestroy()
    {
        if (ME.isInGame)
            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
    }

    protected override void ShowCountDown()
    {
        // The countdown is taken from ActivityM's timer for the daily_charge key rather than from
        // a field of this panel.
        ActivityUI.singleton.ShowCountDown(ActivityM.GetCountTime("daily_charge"));
    }

    protected override void UpdateRewardBtn()
    {
        if (ActivityM.GetDailyChargeBonus() == 1)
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
        UpdateMenuHint(ActivityM.GetDailyChargeBonusNum());
    }

    void UpdateItems()
    {
        int dbc = ActivityM.GetDailyChargeBonus();

        for (int i = 0; i < items.Count; i++)
        {
            // Evaluates the formula once per item, and the item count must not exceed the length
            // of the formula array.
            items[i].data = GetRewardData().AsArray[i];
            if (dbc == 0)   // 不能领取
            {
                EffectHintTool.Get(items[i].gameObject).DetachEffect();
                items[i].SetCompleted(false);
            }
            else if (dbc == 1)  // 可领取
            {
                EffectHintTool.Get(items[i].gameObject).AttachEffectAsScale("EffectPrefabs/ef_ui_008_2",
                    items[i].transform, new Vector3(0.5f, 0.5f, 0.5f));
                items[i].SetCompleted(false);
            }
            else if (dbc == 2)  // 已领取
            {
                EffectHintTool.Get(items[i].gameObject).DetachEffect();
                items[i].SetCompleted(true);
            }
        }

        if (selectedItem != null && selectedItem.gameObject.activeInHierarchy)
        {
            ShowDesc(selectedItem.data);
        }
    }

    private void ChargeBtnURL(GameObject sender)
    {
        VipUI.Charge();
    }

    protected override void GetReward()
    {
        LPCValue dbcb = ME.user.Query("daily_charge_bonus");
        // The step sent is one past the number of entries already in daily_charge_bonus: two
        // entries send step 3, and a missing or non-array value sends step 1.
        int step = 1;
        if (dbcb != null && dbcb.IsArray)
        {
            step = dbcb.AsArray.Count + 1;
        }

        Operation.CmdFetchDailyChargeBonus.Go(step);

        NewBie.RecordNewbieOp("GetActivityReward","GemReward");
    }

    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_DAILY_CHARGE_REWARD");
    }

    public override void Init()
    {
        // The menu entry stays visible until the bonus is claimed, which is state 2.
        if (ActivityM.GetDailyChargeBonus() <= 1)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
    }
}
