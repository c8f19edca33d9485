/*
 * Runs the first-charge reward panel: it invites the user to charge or, once the user's VIP cost
 * is positive, shows a grayed charged state, and enables claiming when ActivityM reports the
 * first-charge reward available. A dbase trigger on charge_vip refreshes the button and hint, and
 * a coin query is sent on start.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

public class ChargeReward : ActivityPanel
{
    public CButton chargeBtn;
    public UILabel chargeLab;
    public UILabel prompt;
    public UILabel prompt1;
    public UILabel cost;
    /// <summary>
    /// Set once the charged state is shown, so the switch and the handler removal happen only once.
    /// </summary>
    private bool isCharge = false;

    void Start()
    {
        Scheduler.Call(delegate
        {
            UpdateLabel();
            if (VipM.GetUserVipCost() > 0)
            {
                HasChargeShow();
                isCharge = true;
            }
            else
            {
                // Users with no VIP cost get a charge button that calls VipUI.Charge.
                chargeBtn.ClickHandler += ChargeBtnURL;
            }

            InitReward();
            InitImage();

            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new string[] { "charge_vip" }, new Task(delegate(object para, object[] list)
            {
                UpdateRewardBtn();
                UpdateHint();
            }));

            Logic.Operation.CmdQueryCyCoin.Go();

        });
    }

    void UpdateLabel()
    {
        chargeLab.text = L.ChargeReward_5;
        prompt.text = L.ChargeReward_6;
        prompt1.text = L.ChargeReward_7;
        cost.text = "6888";
    }

    void OnDestroy()
    {
        if (ME.isInGame)
        {
            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        }
    }

    protected override void ShowCountDown()
    {
        ActivityUI.singleton.ShowCountDown(ActivityM.GetCountTime("first_charge"));
    }

    protected override void UpdateRewardBtn()
    {
        // Requires the panel to be active in the hierarchy as well as an available reward.
        if (gameObject.activeInHierarchy && ActivityM.CanGetChargeReward())
        {
            EnableRewardBtn(true);
        }
        else
        {
            EnableRewardBtn(false);
        }

        // A charge made after the panel opened switches to the charged state here and unhooks the
        // charge button.
        if (VipM.GetUserVipCost() > 0 && !isCharge)
        {
            HasChargeShow();
            chargeBtn.ClickHandler -= ChargeBtnURL;
            isCharge = true;
        }
    }
    public override void UpdateHint()
    {
        // A missing fc_bonus reads as 0, which shows a count of 1.
        if (ME.user.dbase.Query("charge_vip/fc_bonus", 0) == 0)
        {
            UpdateMenuHint(1);
        }
        else
        {
            UpdateMenuHint(0);
        }
    }

    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_ACTIVITY_REWARD");
    }

    protected override void GetReward()
    {
        // An empty result from GetFreePos(1) means no free baggage slot; the claim stops with a
        // message.
        if (ME.user.baggage.GetFreePos(1) == string.Empty)
        {
            MessageM.ShowMessage(L.ChargeReward_1);
            return;
        }
        Logic.Operation.CmdFetchFirstChargeBonus.Go();
        NewBie.RecordNewbieOp("GetActivityReward", "ChargeReward");
    }

    void ChargeBtnURL(GameObject sender)
    {
        VipUI.Charge();
    }

    void HasChargeShow()
    {
        GrayCtr.StartGray(chargeBtn.gameObject);
        chargeLab.text = L.ChargeReward_2;
        prompt1.text = L.ChargeReward_4;
        prompt.text = L.ChargeReward_3;
    }
    public override void Init()
    {
        if (ME.user.dbase.Query("charge_vip/fc_bonus", 0) == 0)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
    }
}
