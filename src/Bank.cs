/*
 * Runs the bank screen, where the player trades gems for money a limited number of times. Awake
 * builds the info panel with Return and Exchange buttons, the background and the money and gem
 * displays. It also registers UpdateBank on the user's bank_times field. Start calls ShowStart,
 * which derives how many exchanges remain. The add and reduce buttons move the selected count
 * within that range, and Recount prices it through script formulas. Exchange sends the request,
 * and the bank_times trigger recomputes the screen when that field changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;

/// <summary>
/// 银行
/// </summary>
public class Bank : MonoBehaviour
{
    public static Bank instance;
    public UILabel lab_RemainNum;
    public UILabel lab_ExcNum;
    public UILabel lab_CostGem;
    public UILabel lab_GetMoney;
    public UITexture image;
    public UILabel bankLab;
    public CButton btn_AddExcNum;
    public CButton btn_ReduceExcNum;
    ScrollInfoPanel infoPanel;

    public Texture iconReturn;
    public Texture iconExc;
    public Texture iconMoney;
    public Texture iconGem;
    /// <summary>
    /// Forms the portrait texture path used by InitLoad.
    /// </summary>
    public int imageID = -1;

    private int iExcNum_Max;//最大值
    private int iExcNum_Cur;//当前值
    private int iExcNum_Remain;//剩余数
    private int iExcNum_Sel;//选中值
    private int iCostGem;
    private int iGetMoney;
    /// <summary>
    /// GameUtil.Tick of the last exchange press. UpdateBank resets it to 0 so the next press passes
    /// the throttle.
    /// </summary>
    private int lastExchangeTick;

    void Awake()
    {
        Scheduler.Call(delegate()
        {
            InitLoad();

            GameObject ScrollInfoPanelPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject infoPanelObj = GameObjectLoader.InstantiateLayer(ScrollInfoPanelPrefab, this.transform);
            infoPanel = infoPanelObj.GetComponent<ScrollInfoPanel>();
            infoPanel.AddButton(iconReturn, delegate(int index)
            {
                Handle_Btn_Return_ClickHandler(null);
            });
            infoPanel.AddButton(iconExc, delegate(int index)
            {
                Handle_Btn_Exchange_ClickHandler(null);
            });

            GameObject BackgroundPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Background");
            GameObjectLoader.InstantiateLayer(BackgroundPrefab, this.transform);

            infoPanel.AddAttribInfo("money", iconMoney);
            infoPanel.AddAttribInfo("gem", iconGem);

            btn_AddExcNum.ClickHandler += Handle_Btn_AddExcNum_ClickHandler;
            btn_ReduceExcNum.ClickHandler += Handle_Btn_ReduceExcNum_ClickHandler;

            // The trigger key is prefixed with this object's instance id, so each bank screen has
            // its own registration. OnDestroy removes it with the same key.
            ME.user.dbase.RegisterTriggerField(this.gameObject.GetInstanceID().ToString() + "bank_times", new string[] { "bank_times" }, new Task(UpdateBank));
            instance = this;
        });
    }

    private void InitLoad()
    {
        //加载头像
        ResourceCtr.DownLoad(string.Format("Textures/monsterHalfIcon/monsterhalficon_{0}", imageID),
            delegate(Object ob)
            {
                // The screen may be destroyed before the portrait arrives.
                if (image == null) return;
                image.mainTexture = ob as Texture;
            }, ResourceCtr.PRIORITY.NORMAL, 0);

        if (bankLab != null)
        {
            bankLab.text = L.Bank_7;
        }
    }
    void OnDestroy()
    {
        Scheduler.Call(delegate()
        {
            btn_AddExcNum.ClickHandler -= Handle_Btn_AddExcNum_ClickHandler;
            btn_ReduceExcNum.ClickHandler -= Handle_Btn_ReduceExcNum_ClickHandler;

            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "bank_times");
        });
    }

    void Start()
    {
        Scheduler.Call(delegate()
        {
            ShowStart();
        });
    }

    public static void Open()
    {
    }

    private void ShowStart()
    {
        // One exchange is allowed on top of exchange_money. For example, exchange_money 2 and
        // bank_times 1 give a max of 3 and 2 remaining, with 1 selected.
        iExcNum_Max = 1 + Logic.ME.user.QueryAttrib("exchange_money");//最大值
        iExcNum_Cur = Logic.ME.user.QueryAttrib("bank_times");//当前值

        iExcNum_Remain = iExcNum_Max - iExcNum_Cur;//剩余数
        // When nothing remains, including when bank_times exceeds the max, remaining is clamped to
        // 0 and the selection is 0. Both add and reduce then refuse and show an alert.
        if (iExcNum_Remain > 0) iExcNum_Sel = 1; else { iExcNum_Sel = 0; iExcNum_Remain = 0; }
        if (lab_RemainNum != null)
        {
            lab_RemainNum.text = string.Format(L.Bank_1, "[d9d9d9]", "[ffc75a]", iExcNum_Remain.ToString());
        }
        if (lab_ExcNum != null) lab_ExcNum.text = "[ffc75a]" + iExcNum_Sel.ToString();
        Recount();

        ShowTextInfo();
    }
    void Handle_Btn_Return_ClickHandler(GameObject sender)
    {
        FullScreenUICtr.Close();
    }
    void Handle_Btn_Exchange_ClickHandler(GameObject sender)
    {
        // Ignores presses within 5 seconds of the last request; UpdateBank resets
        // lastExchangeTick once bank_times changes, so the next exchange is allowed at once.
        if (GameUtil.Tick - lastExchangeTick < 5 * 1000) return;
        // The tick is stamped before the checks below, so a press rejected for no selection or too
        // few gems also starts the wait.
        lastExchangeTick = GameUtil.Tick;

        if (iExcNum_Sel <= 0) { App.alart.Show(L.Bank_3); return; }
        int gem = Logic.ME.user.QueryGem();
        // Compares against the gem cost from the last Recount, which matches the current
        // selection.
        if (gem < iCostGem)
        {
            App.alart.Show(L.Bank_2);
            return;
        }
        Logic.Operation.CmdBankExchange.Go(iExcNum_Sel);
    }
    void Handle_Btn_AddExcNum_ClickHandler(GameObject sender)
    {
        // The selection can rise up to the remaining count, and through the reduce button it never
        // drops below 1.
        if (iExcNum_Sel < iExcNum_Remain)
        {
            iExcNum_Sel++;
            Recount();
        }
        else App.alart.Show(L.Bank_3);
    }
    void Handle_Btn_ReduceExcNum_ClickHandler(GameObject sender)
    {
        if (iExcNum_Sel > 1)
        {
            iExcNum_Sel--;
            Recount();
        }
        else App.alart.Show(L.Bank_4);
    }

    /// <summary>
    /// Triggered when bank_times changes. It clears the throttle and recomputes from the new count,
    /// which resets the selection to 1 or 0.
    /// </summary>
    public void UpdateBank(System.Object para, System.Object[] list)
    {
        lastExchangeTick = 0;
        ShowStart();
    }
    /// <summary>
    /// Greys the reduce button at selection 1 or below and the add button at the remaining limit.
    /// It then sums each formula over the exchanges the selection would make: with bank_times 2 and
    /// 3 selected, n runs 3, 4 and 5. The money formula also takes the player's level.
    /// </summary>
    void Recount()
    {
        if (iExcNum_Sel > 1)
        {
            btn_ReduceExcNum.GetComponent<UISprite>().spriteName = "翻页2";
        }
        else
        {
            btn_ReduceExcNum.GetComponent<UISprite>().spriteName = "翻页2（置灰）";
        }
        if (iExcNum_Sel < iExcNum_Remain)
        {
            btn_AddExcNum.GetComponent<UISprite>().spriteName = "翻页2";
        }
        else
        {
            btn_AddExcNum.GetComponent<UISprite>().spriteName = "翻页2（置灰）";
        }

        iCostGem = 0;
        int n;
        for (int i = 1; i <= iExcNum_Sel; i++)
        {
            n = iExcNum_Cur + i;
            iCostGem += ScriptM.Formula<int>("CALC_BANK_EXCHANGE_COST", n);
        }

        iGetMoney = 0;
        for (int i = 1; i <= iExcNum_Sel; i++)
        {
            n = iExcNum_Cur + i;
            iGetMoney += ScriptM.Formula<int>("CALC_BANK_EXCHANGE_GET", n, ME.user.QueryAttrib("level"));
        }
        if (lab_CostGem != null) lab_CostGem.text = "[ffc75a]" + iCostGem.ToString();
        if (lab_GetMoney != null) lab_GetMoney.text = "[ffc75a]" + iGetMoney.ToString();

        if (lab_ExcNum != null) lab_ExcNum.text = "[d9d9d9]" + iExcNum_Sel.ToString();
    }


    /// <summary>
    /// Shows two localized info lines in the panel, each formatted with the same colour tag.
    /// </summary>
    private void ShowTextInfo()
    {
        if (infoPanel != null)
        {
            string color = string.Empty;

            List<string> paraList = new List<string>();

            color = "[ffc75a]";
            paraList.Add(string.Format(L.Bank_5, color));

            paraList.Add(string.Format(L.Bank_6, color));


            if (infoPanel != null)
            {
                infoPanel.UpdateText(paraList);
            }
        }

    }
}
