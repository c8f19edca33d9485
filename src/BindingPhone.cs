/*
 * Shows the phone-binding reward panel and keeps it in step with the user's mobile_auth attribute.
 * Start builds the panel, makes the bind button open a configured page, registers a dbase trigger
 * on mobile_auth that refreshes the label, reward button and hint, and asks the server to check
 * the binding. Any nonzero value counts as bound, but only 1 enables the reward button and the
 * hint count.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// Panel granting a reward for binding a phone. mobile_auth 0 is unbound and 1 is bound with the
/// reward unclaimed.
/// </summary>
public class BindingPhone : ActivityPanel
{
    public GameObject bindBtn;
    public UILabel label1;
    public UILabel label2;

    void Start()
    {
        Scheduler.Call(delegate
        {
            InitReward();
            InitImage();
            InitLabel();

            bindBtn.GetComponentInChildren<CButton>().ClickHandler += delegate(GameObject sender)
            {
                // Once bound, the button does nothing.
                if (IsBindPhone()) return;
                string url = string.Format(LocalConfigM.GetConfigValue("BindingPhoneURL"));
                // The web player opens the page through a script call in the browser window; other
                // platforms use Application.OpenURL.
                if (Application.isWebPlayer)
                {
                    Application.ExternalEval(string.Format("window.open('{0}')", url));
                }
                else
                {
                    Application.OpenURL(url);
                }
            };

            // Keyed by this object's instance ID, the same key OnDestroy removes.
            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new string[] { "mobile_auth" }, new Task(delegate(object para, object[] list)
            {
                InitLabel();
                UpdateRewardBtn();
                UpdateHint();
            }));

            Logic.Operation.CmdCheckMobileAuth.Go();
        });
    }

    void OnDestroy()
    {
        // The trigger is removed only while ME.isInGame is true.
        if (ME.isInGame)
        {
            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        }
    }

    void OnEnable()
    {
        Scheduler.Call(delegate
        {
            // Re-checks each time the panel is enabled while still unbound.
            if (ME.user.QueryAttrib("mobile_auth") == 0)
            {
                Logic.Operation.CmdCheckMobileAuth.Go();
            }
        });
    }

    private void InitLabel()
    {
        if (this.label1 == null ||
            this.label2 == null ||
            this.bindBtn == null)
        {
            return;
        }

        if (IsBindPhone())
        {
            label1.text = string.Format(L.BindingPhone_1, "[ffc75a]");
            label2.text = string.Format(L.BindingPhone_3, "[ffc75a]");

            if (bindBtn.GetComponentInChildren<UILabel>() != null)
            {
                bindBtn.GetComponentInChildren<UILabel>().text = L.BindingPhone_4;
            }
            // The bound state also grays the button.
            GrayCtr.StartGray(bindBtn);
        }
        else
        {
            label1.text = string.Format(L.BindingPhone_5, "[ffc75a]");
            label2.text = string.Format(L.BindingPhone_6, "[ffc75a]");

            if (bindBtn.GetComponentInChildren<UILabel>() != null)
            {
                bindBtn.GetComponentInChildren<UILabel>().text = L.BindingPhone_7;
            }
        }
    }

    private bool IsBindPhone()
    {
        return ME.user.QueryAttrib("mobile_auth") == 0 ? false : true;
    }
    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_BINDING_PHONE_REWARD");
    }

    protected override void UpdateRewardBtn()
    {
        // Only 1 enables the button; 0 and values above 1 disable it.
        if (ME.user.QueryAttrib("mobile_auth") == 1)
        {
            EnableRewardBtn(true);
        }
        else
        {
            EnableRewardBtn(false);
        }
    }

    protected override void GetReward()
    {
        // Same guard as UpdateRewardBtn, checked again when the claim is made.
        if (ME.user.QueryAttrib("mobile_auth") != 1)
        {
            return;
        }
        Logic.Operation.CmdDoMobileAuthBonus.Go();
        NewBie.RecordNewbieOp("GetActivityReward", "BindingPhone");
    }

    public override void UpdateHint()
    {
        // The count is 1 only when the value is 1 and the newbie step has reached
        // ActivityPanelGetBoundReward.
        if (ME.user.QueryAttrib("mobile_auth") == 1 && NewBie.Step >= (int)NewBie.StepVal.ActivityPanelGetBoundReward)
        {
            UpdateMenuHint(1);
        }
        else
        {
            UpdateMenuHint(0);
        }
    }
    public override void Init()
    {
        // The hint object is shown for values up to 1, so unbound users see it too once the step
        // is reached; its count comes from UpdateHint.
        if (ME.user.QueryAttrib("mobile_auth") <= 1 && NewBie.Step >= (int)NewBie.StepVal.ActivityPanelGetBoundReward)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
    }
}
