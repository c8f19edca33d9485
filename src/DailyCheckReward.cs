/*
 * Runs a daily sign-in panel: the check button sends the sign-in command, and rewards from the
 * CALC_SIGN_IN_REWARD formula pay out by step. State is held in three user attributes: sign_in
 * (sign-in count), sign_in_time (last sign-in) and sign_in_bonus, with steps up to that value
 * treated as claimed. A step is claimable when step <= sign_in and step > sign_in_bonus, a test
 * that UpdateItems, UpdateRewardBtn, GetReward and UpdateHint each apply on their own. Start
 * registers a trigger on all three attributes that refreshes labels, button, items and hint;
 * OnDestroy removes it.
 */
using UnityEngine;

using Logic;

using Logic.LPC;

public class DailyCheckReward : ActivityPanel
{
    public GameObject checkBtn;
    public UILabel label1;
    public UILabel label2;

    private int _selectStep = 0;
    public int selectedStep
    {
        get
        {
            return _selectStep;
        }
        set
        {
            _selectStep = value;
        }
    }

    void Start()
    {
        Scheduler.Call(delegate()
        {
            InitReward();
            InitImage();
            InitLabel();
            UpdateItems();

            checkBtn.GetComponentInChildren<CButton>().ClickHandler += delegate(GameObject sender)
            {
                // Once the user has signed in today, or has reached 30 sign-ins, clicks are
                // ignored so the command is not sent again.
                if (IsChecked())
                    return;
                Operation.CmdSignIn.Go();
            };

            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(),
                                                    new string[] { "sign_in_time", "sign_in", "sign_in_bonus" }, new Task(delegate(object para, object[] list)
            {
                InitLabel();
                UpdateRewardBtn();
                UpdateItems();
                UpdateHint();
            }));
        });
    }

    void OnDestroy()
    {
        if (ME.isInGame)
            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
    }

    void InitLabel()
    {
        if (IsChecked())
        {
            // Each branch passes the color tag as {0} and, for label2, the sign-in count as {1};
            // the checked branch also grays the button.
            label1.text = string.Format(L.DailyCheckReward_1, "[ffc75a]");
            label2.text = string.Format(L.DailyCheckReward_2, "[ffc75a]", ME.user.QueryAttrib("sign_in"));
            checkBtn.GetComponentInChildren<UILabel>().text = L.DailyCheckReward_3;
            GrayCtr.StartGray(checkBtn);
        }
        else
        {
            label1.text = string.Format(L.DailyCheckReward_4, "[ffc75a]");
            label2.text = string.Format(L.DailyCheckReward_5, "[ffc75a]", ME.user.QueryAttrib("sign_in"));
            checkBtn.GetComponentInChildren<UILabel>().text = L.DailyCheckReward_6;
            GrayCtr.StopGray(checkBtn);
        }
    }

    bool IsChecked()
    {
        // From 30 sign-ins on, the panel counts as checked regardless of the date, so the button
        // stays gray.
        if (ME.user.QueryAttrib("sign_in") >= 30)  // 满足连续签到
            return true;

        return GameUtil.IsGetReward(ME.user.QueryAttrib("sign_in_time"), 5);  // 判断是否是同一天
    }

    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_SIGN_IN_REWARD");
    }

    void UpdateItems()
    {
        int sign_in = ME.user.QueryAttrib("sign_in");
        int sign_in_bonus = ME.user.QueryAttrib("sign_in_bonus");

        for (int i = 0; i < items.Count; i++)
        {
            int step = items[i].data.AsMapping["step"].AsInt;
            items[i].SetNum(step + L.DailyCheckReward_7);

            // Example: sign_in 3 and sign_in_bonus 1 mark steps 1 to 3 completed, highlight steps
            // 2 and 3, and leave step 4 plain.
            if (step <= sign_in)
                items[i].SetCompleted(true);
            else
                items[i].SetCompleted(false);

            if (step <= sign_in && step > sign_in_bonus)
            {
                if (selectedItem == null)  // 可领取的第一个作为选中项
                    selectedItem = items[i];
                EffectHintTool.Get(items[i].gameObject).AttachEffectAsScale("EffectPrefabs/ef_ui_008_2",
                    items[i].transform, new Vector3(0.5f, 0.5f, 0.5f));
            }
            else
            {
                EffectHintTool.Get(items[i].gameObject).DetachEffect();
            }
        }

        if (selectedItem != null && selectedItem.gameObject.activeInHierarchy)
        {
            ShowDesc(selectedItem.data);
        }
    }


    protected override void UpdateRewardBtn()
    {
        int sign_in = ME.user.QueryAttrib("sign_in");
        int sign_in_bonus = ME.user.QueryAttrib("sign_in_bonus");

        int step = 0;
        for (int i = 0; i < items.Count; i++)
        {
            step = items[i].data.AsMapping["step"].AsInt;
            // Any claimable step enables the button, and the scan stops at the first one.
            if (step <= sign_in && step > sign_in_bonus)
            {
                EnableRewardBtn(true);
                return;
            }
        }

        EnableRewardBtn(false);
    }

    protected override void GetReward()
    {
        int sign_in = ME.user.QueryAttrib("sign_in");
        int sign_in_bonus = ME.user.QueryAttrib("sign_in_bonus");

        int step = 0;

        NewBie.RecordNewbieOp("GetActivityReward","DailyCheckReward");

        // Claims only the first claimable step in item order per click, without consulting
        // selectedStep. With steps 2 and 3 claimable, step 2 is sent now and step 3 on the next
        // click.
        for (int i = 0; i < items.Count; i++)
        {
            step = items[i].data.AsMapping["step"].AsInt;
            if (step <= sign_in && step > sign_in_bonus)
            {
                Operation.CmdDoSignInBonus.Go(step);
                return;
            }
        }
    }

    public override void Init()
    {
        int sign_in_bonus = ME.user.QueryAttrib("sign_in_bonus");

        // The menu entry is shown while sign_in_bonus is below 30, and only from newbie step 1400
        // on.
        if (sign_in_bonus < 30 && NewBie.Step >= 1400)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
    }

    public override void UpdateHint()
    {
        // Reads the formula array rather than items. The count is one for an unsigned day plus one
        // per claimable step, e.g. 3 when today is unsigned and steps 2 and 3 are claimable. Below
        // newbie step 1400 it stays 0.
        LPCValue rewards = GetRewardData();
        int sign_in = ME.user.QueryAttrib("sign_in");
        int sign_in_bonus = ME.user.QueryAttrib("sign_in_bonus");

        int step = 0;
        int hint = 0;
        if (NewBie.Step >= 1400)
        {
            if (!IsChecked())
            {
                hint++;
            }

            for (int i = 0; i < rewards.AsArray.Count; i++)
            {
                step = rewards.AsArray[i].AsMapping["step"].AsInt;
                if (step <= sign_in && step > sign_in_bonus)
                {
                    hint++;
                }
            }
        }
        UpdateMenuHint(hint);
    }

    protected override void ItemSelected(ActivityItem item)
    {
        base.ItemSelected(item);

        if (item == null)
        {
            selectedStep = 0;
        }
        else
        {
            selectedStep = item.data.AsMapping["step"].AsInt;
        }
    }
}
