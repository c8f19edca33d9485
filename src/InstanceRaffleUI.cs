/*
 * Runs the reward wheel shown after a dungeon, covering manual and automatic spins, cost display,
 * selling a won item and leaving. A spin starts in OnClickEventHandler, which checks canContinue,
 * sends CmdGambleChoose and stamps spinTick. The server's answer reaches OnResultComing, which
 * sets the wheel's target and starts Cirle.Loop. When the wheel stops, the loop-finish handler
 * refreshes balances and cost, puts the won value into a temp slot and applies the configured sell
 * settings. It then sets preDone, either directly or through WaitForSell once the sale is
 * confirmed. Automatic runs chain spins by polling spinTick and preDone, and spins used are
 * counted from the "selected" flags in the gamble list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
/// <summary>
/// Drives the post-dungeon reward wheel: manual and automatic spins, per-spin cost display, selling
/// a won item and returning to the map. Many actions are gated by spinTick, the tick of the last
/// spin request, which blocks input for 5000 ms after a spin starts.
/// </summary>
public class InstanceRaffleUI : MonoBehaviour
{
    #region Val
    public GameObject raffleBtn;
    public UILabel RaffleTimes;
    public LoopCirle Cirle;

    public UILabel RaffleCost;
    public UILabel raffleTag;
    public UISprite moneyIcon;

    public InstanceTempSlots tempSlots;

    public GameObject returnBtn, sellBtn;
    public UILabel moneyLabel;
    public UILabel gemLabel;
    public CButton OpenBtn;
    public UILabel freeIcon;

    public GameObject waiting;

    public Texture iconSell, iconReturn;

    /// <summary>
    /// Handlers reset this to 0 when a spin is refused or the wheel stops, which lifts the 5000 ms
    /// gate at once instead of waiting it out.
    /// </summary>
    private int spinTick = 0;

    /// <summary>
    /// Wheel target computed in OnResultComing from the server's oper_info plus one.
    /// </summary>
    int selectedIndex = -1;
    /// <summary>
    /// True during an automatic run: it blocks opening settings, and makes canContinue, SetCost and
    /// GetCost use the formula cost instead of the cost_info table.
    /// </summary>
    bool isAutoRuning = false;
    /// <summary>
    /// Sent with CmdGambleChoose; Start sets it to 0 when the gamble setting is 3 or less,
    /// otherwise 1.
    /// </summary>
    int GambleMode = 1;
    /// <summary>
    /// Cached from InstanceM.GetGambleCost by canContinue and SetCost; GetCost reads it in manual
    /// mode.
    /// </summary>
    LPCValue gambleCost = null;
    /// <summary>
    /// Total spins allowed; the remaining count shown everywhere is leftTime minus
    /// GetHasSelectedTimes().
    /// </summary>
    int leftTime = 0;

    /// <summary>
    /// Set by OnDoSell after a sell is sent. The loop-finish handler then starts WaitForSell
    /// instead of setting preDone, and WaitForSell clears it.
    /// </summary>
    public bool shouldWaitSell = false;

    /// <summary>
    /// Rid of the item just won, taken from the result message; the auto-sell helpers look the item
    /// up by it.
    /// </summary>
    public string curRid = string.Empty;
    /// <summary>
    /// sellDone turns true when a vanish message matches lastSellRid. preDone marks a spin as fully
    /// handled, and _OnGambleCount polls it.
    /// </summary>
    public bool sellDone = false;
    public bool preDone  = false;
    public string lastSellRid = string.Empty;

    const int GemMode = 1;
    const int MoneyMode = 0;
    #endregion;

    #region static interface;
    /// <summary>
    /// Assigned inside Awake's scheduled callback; InstanceTempSlots reads descPanel through it.
    /// </summary>
    public static InstanceRaffleUI instance;
    #endregion

    #region Unity触发接口
    public ScrollInfoPanel descPanel;
    void Awake()
    {
        Scheduler.Call(delegate {
            instance = this;

            // All three hooks use this file name as key; OnDestroy removes them with the same key.
            MsgM.RegisterDoneHook("MSG_GAMBLE_OPERATE_RESULT", "InstanceRaffleUI.cs", OnResultComing);
            MsgM.RegisterDoneHook("MSG_PROPERTY_VANISHED", "InstanceRaffleUI.cs", OnSellDone);
            MsgM.RegisterDoneHook("MSG_GAMBLE_LIST", "InstanceRaffleUI.cs", OnListUpdate);

            var res = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");

            var obj = GameObjectLoader.InstantiateLayer(res, transform);
            descPanel = obj.GetComponent<ScrollInfoPanel>();
            returnBtn = descPanel.AddButton(iconReturn, OnReturnEventHandler);
            // The sell handler acts only when the last chosen slot's rid resolves to a property
            // whose class id equals the class_id stored in that slot's value, and that property is
            // an item.
            sellBtn = descPanel.AddButton(iconSell, delegate(int index)
            {
                Property prop = Rid.FindObjectByRid(InstanceRaffleSlot.lastSlot.rid);
                if (prop == null ||
                    InstanceRaffleSlot.lastSlot.v == null ||
                    InstanceRaffleSlot.lastSlot.v.AsMapping["class_id"] == null ||
                    InstanceRaffleSlot.lastSlot.v.AsMapping["class_id"].AsInt != prop.GetClassID())
                {
                    return;
                }

                if (!PropertyM.IsItem(prop))
                {
                	return;
                }

                Item item = prop as Item;
                int color = item.Query("color").AsInt;
                string strColor = ColorLPC.GetNGUIColor(color);
                //NewBie,这里是结束的一步
                NewBie.RecordNewbieOp("Gamble", "DoSell");
                // Items with either of these two color tags sell at once; any other color first
                // asks through a dialog that shows the item name in its own color.
                if (strColor.Equals("[46bfb8]") || strColor.Equals("[d9d9d9]"))
                {
                    OnDoSell();
                }
                else
                {
                    MenuFactory.ShowBoolDialog(string.Format(L.InstanceRaffleUI_1, strColor, prop.GetName(), "[d9d9d9]"), string.Empty, delegate(GameObject dialog)
                    {
                        OnDoSell();
                    });
                }
            });

            returnBtn.AddComponent<CButtonLightEffect>();
            returnBtn.AddComponent<ButtonClickEffect>();

            raffleTag.text = L.InstanceRaffleUI_12;
            sellBtn.SetActive(false);
            // Clears the effect on the last chosen slot, then opens settings unless an auto run is
            // active or a spin started less than 5000 ms ago.
            OpenBtn.ClickHandler += (sender)=>{
                if(InstanceRaffleSlot.lastSlot != null){
                    EffectHintTool.Get(InstanceRaffleSlot.lastSlot.gameObject).DetachEffect();
                }

                if (isAutoRuning || GameUtil.Tick - spinTick < 5000 || transform == null)
                {
                    return;
                }
                // Reuses an existing sibling panel if there is one, otherwise downloads the
                // prefab. The callback rechecks that this component and its parent still exist and
                // that no settings instance is already open, because the UI may have changed by
                // the time it runs.
                Transform res = transform.parent.FindChild("InstanceRaffleSettingUI");
                if (res != null)
                {
                    gameObject.SetActive(false);
                    res.gameObject.SetActive(true);
                }
                else
                {
                    ResourceCtr.DownLoad("prefabs/instance/InstanceRaffleSetting", delegate(UnityEngine.Object prefab) {
                        if (prefab == null || this == null || transform == null ||
                            transform.parent == null ||
                            InstanceRaffleSetting.setting != null)
                        {
                            return;
                        }
                        GameObject res = GameObjectLoader.Instantiate(prefab as GameObject, transform.parent);

                        gameObject.SetActive(false);
                        res.SetActive(true);
                        // This name is what the FindChild lookup above searches for, so the next
                        // open reuses the panel.
                        res.name = "InstanceRaffleSettingUI";
                        res.GetComponent<InstanceRaffleSetting>().CreateSettingContents();
                    }, ResourceCtr.PRIORITY.HIGHT);
                }
                NewBie.RecordNewbieOp("Gamble", "OpenSetting");
            };
            Cirle.textDesc = descPanel.scrollText;

            Cirle.OnLoopFinishEventHandler += delegate ()
            {
                // Runs when the wheel stops; it refreshes balances and the remaining-spin label
                // before the reward is handled.
                moneyLabel.text = "[ffc75a]" + ME.user.Query<int>("money");
                moneyIcon.gameObject.SetActive(true);
                freeIcon.gameObject.SetActive(false);
                gemLabel.text = "[ffc75a]" + ME.user.QueryGem();
                int usedTimes = GetHasSelectedTimes();
                RaffleTimes.text = string.Format(L.InstanceRaffleUI_10, leftTime - usedTimes);
                //显示花费
                if (usedTimes >= leftTime)
                {
                    RaffleCost.text = string.Empty;
                    moneyIcon.gameObject.SetActive(false);
                }
                else
                {
                    SetCost();
                }
                // The sell button appears only when the won value has a class_id that is
                // equipment.
                LPCValue item = Cirle.seletedItem.v.AsMapping["class_id"];
                if (item != null)
                {
                    
                    if (PropertyM.IsEquipment(item.AsInt))
                    {
                        sellBtn.SetActive(true);
                    }
                    else
                    {
                        sellBtn.SetActive(false);
                    }
                }
                else
                {
                    sellBtn.SetActive(false);
                }
                // The won value goes into the first Normal temp slot together with the rid from
                // the result message.
                tempSlots.PutItemInSlots(Cirle.seletedItem.v,
                        curRid);
                Cirle.seletedItem.mask.gameObject.SetActive(true);
                spinTick = 0;

                //自动摇奖
                List<int> sellSettings = InstanceRaffleSetting.GetCurSellSetting();
                foreach (int item_index in sellSettings)
                {
                    DoGamebleBySetting(item_index);
                }

                // If a sell was sent, preDone waits for its confirmation, so an automatic run does
                // not start the next spin before the sale is done.
                if (shouldWaitSell)
                {
                    Coroutine.DispatchService( WaitForSell(), gameObject);
                }
                else
                {
                    preDone = true;
                }
            }; 
        });
    }

    /// <summary>
    /// Hooks the raffle button, shows balances, and keeps the waiting overlay up while the gamble
    /// list is still empty.
    /// </summary>
    void Start()
    {
        Scheduler.Call(delegate {
            UIEventListener listener = UIEventListener.Get(raffleBtn);
            listener.onClick += OnClickEventHandler;

            //player save info
            moneyLabel.text = "[ffc75a]" + ME.user.Query<int>("money");
            gemLabel.text = "[ffc75a]" + ME.user.QueryGem();
            ME.user.baggage.eventCarryChange += OnBaggageChange;

            SetWaiting(InstanceM.GetGambleList().AsMapping.Count == 0);

            // For example, an instance_gamble attribute of 1 gives 3 spins. Temp slots from index
            // leftTime onward are locked below.
            leftTime = 2 + ME.user.QueryAttrib("instance_gamble");
            if (NewBie.Step < 390)
            {
                leftTime = 1;
            }
            RaffleTimes.text = (string.Format(L.InstanceRaffleUI_10, leftTime - GetHasSelectedTimes()));

            SetCost();
            tempSlots.LockChildSlot(leftTime);

            // An automatic start happens only before any spin is used and only when a gamble
            // setting of 0 or more is configured.
            if (GetHasSelectedTimes() > 0)
                return;

            int sellSetting = InstanceRaffleSetting.GetCurGambleSetting();
            if (sellSetting < 0)
                return;
            // Set before canContinue so that canContinue checks the formula cost rather than the
            // table cost.
            isAutoRuning = true;

            if (!canContinue())
            {
                isAutoRuning = false;
                return;
            }
            // The run needs at least sellSetting spins left; with leftTime 3 and a setting of 4,
            // no auto run starts.
            if ((leftTime - GetHasSelectedTimes()) < sellSetting)
            {
                isAutoRuning = false;
                return;
            }
            if (sellSetting <= 3)
            {
                GambleMode = 0;
            }
            else
            {
                GambleMode = 1;
            }
            DoGamebleBySetting(sellSetting);
        });
    }

    /// <summary>
    /// Setting 0 or 1 runs one color-based auto-sell, values above 1 start a run of that many
    /// spins, and negative values do nothing.
    /// </summary>
    void DoGamebleBySetting(int i)
    {
        if (i == 0)
        {
            OnAutoSellWEquip();
        }
        if (i == 1)
        {
            OnAutoSellBEquip();
        }
        if (i > 1)
        {
            OnGambleCount(i);
        }
    }

    /// <summary>
    /// Looks up the won item by curRid and sells only equipment with this one color tag; OnDoSell
    /// itself sells the item in InstanceRaffleSlot.lastSlot.
    /// </summary>
    void OnAutoSellBEquip()
    {
        Property prop = Rid.FindObjectByRid(curRid);

        if (PropertyM.IsItem(prop))
        {

            if (PropertyM.IsEquipment(prop))
            {
                int color = (prop as Item).Query("color").AsInt;
                string btnDesc = ColorLPC.GetNGUIColor(color);
                if (btnDesc.Equals("[46bfb8]"))
                {
                    OnDoSell();
                }
            }
        }
    }

    /// <summary>
    /// Same as OnAutoSellBEquip but matches the other color tag.
    /// </summary>
    void OnAutoSellWEquip()
    {
        Property prop = Rid.FindObjectByRid(curRid) ;
        if (PropertyM.IsItem(prop))
        {
            if (PropertyM.IsEquipment(prop))
            {
                int color = (prop as Item).Query("color").AsInt;
                string btnDesc = ColorLPC.GetNGUIColor(color);

                if (btnDesc.Equals("[d9d9d9]"))
                {
                    OnDoSell();
                }
            }
        }
    }

    void OnDoSell()
    {
        // Selling is ignored during the 5000 ms gate. The price comes from the item base's
        // sell_price/money, defaulting to 0, and class id 0 is used when the rid no longer
        // resolves.
        if (GameUtil.Tick - spinTick >= 5000)
        {
            Property prop = Rid.FindObjectByRid(InstanceRaffleSlot.lastSlot.rid);
            int classId = prop == null ? 0 : prop.GetClassID();
            Dbase itemBase = PropertyM.QueryItemBase(classId);
            int price = itemBase.Query("sell_price/money", 0);

            // This money mapping replaces the icon of every slot that held the sold value.
            LPCValue moneyinfo = LPCValueFactory.CreateMapping();
            moneyinfo.AsMapping.Add("attrib", LPCValueFactory.Create("money"));
            moneyinfo.AsMapping.Add("amount", LPCValueFactory.Create(price));
            if ((InstanceRaffleSlot.lastSlot != null) &&             
            	(! string.IsNullOrEmpty(InstanceRaffleSlot.lastSlot.rid)))
            {
                string ridstr = InstanceRaffleSlot.lastSlot.rid;
                lastSellRid = ridstr;
                // Sends the sell for a count of 1 and marks that the loop-finish handler or
                // WaitForSell must wait for the vanish message.
                Operation.CmdSellProperty.Go(ridstr, 1);
                shouldWaitSell = true;
                sellDone = false;
                // If the wheel's selected slot is a different object holding the same value, it is
                // switched to the money icon as well.
                if (InstanceRaffleSlot.lastSlot != Cirle.seletedItem &&
                   Cirle.seletedItem.v == InstanceRaffleSlot.lastSlot.v)
                {
                    Cirle.seletedItem.SetIcon(moneyinfo);
                    Cirle.seletedItem.rid = string.Empty;
                }
                // Every temp slot whose value equals the sold value shows the money icon and has
                // its rid cleared.
                foreach (InstanceRaffleSlot slot in tempSlots.tempSlots)
                {
                    if (slot.v != null && slot.v.Equals(InstanceRaffleSlot.lastSlot.v))
                    {
                        slot.SetIcon(moneyinfo);
                        slot.rid = string.Empty;
                        InstanceRaffleSlot.lastSlot.SetIcon(moneyinfo);
                        InstanceRaffleSlot.lastSlot.rid = string.Empty;
                    }
                }

                InstanceRaffleSlot.lastSlot.SetIcon(moneyinfo);
                // The count label now shows the sell price instead of the item count.
                InstanceRaffleSlot.lastSlot.count.text = price.ToString();
            }
            //设置描述
            Cirle.textDesc.UpdateText(InstanceRaffleSlot.lastSlot.GetDesc());
            sellBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Only the vanish of the rid sold last counts as the sale being done.
    /// </summary>
    void OnSellDone(string cmd, LPCValue para)
    {
        LPCMapping paras = para.AsMapping;
        if (lastSellRid == paras["rid"].AsString)
        {
            sellDone = true;
        }
    }

    /// <summary>
    /// Polls every frame for up to 10000 ms. On timeout it shows an alert and leaves preDone false,
    /// so a waiting auto run times out too. On success it clears curRid and sets preDone.
    /// </summary>
    IEnumerator WaitForSell()
    {
        shouldWaitSell = false;
        int waitTime = GameUtil.Tick;
        while (!sellDone)
        {
            if (TimeOut(waitTime))
            {
                App.alart.Show(L.InstanceRaffleUI_17);
                yield break;
            }
            yield return null;
        }
        curRid = string.Empty;
        preDone = true;
        yield break;
    }

    bool TimeOut(int waitTime)
    {
        // True only when strictly more than 10000 ms have passed.
        if (GameUtil.Tick - waitTime > 10000)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes the manual click handler for the length of the run so player clicks cannot
    /// interleave with it; both exits of _OnGambleCount add it back.
    /// </summary>
    void OnGambleCount(int i)
    {
        isAutoRuning = true;
        UIEventListener listener = UIEventListener.Get(raffleBtn);
        listener.onClick -= OnClickEventHandler;
        SetCost();
        Coroutine.DispatchService(_OnGambleCount(i), gameObject);
    }

    /// <summary>
    /// After a 1000 ms delay it runs min(i, remaining) spins, with the remaining count read once.
    /// For example, i=5, leftTime 3 and 1 used gives 2 spins.
    /// </summary>
    IEnumerator _OnGambleCount(int i)
    {
        yield return new WaitForMSeconds(1000);
        int j = 0;
        int times = leftTime - GetHasSelectedTimes();
        while (j < Mathf.Min(i, times) && times != 0)
        {
            // Waits out the gate; the loop-finish handler zeroes spinTick, so this ends as soon as
            // the wheel stops.
            while (GameUtil.Tick - spinTick < 5000)
            {
                yield return null;
            }
            // Called directly with a null object, since the handler ignores its argument.
            OnClickEventHandler(null);
            int waitTime = GameUtil.Tick;
            while (!preDone)
            {
                if (TimeOut(waitTime))
                {
                    isAutoRuning = false;
                    SetCost();
                    UIEventListener listener = UIEventListener.Get(raffleBtn);
                    listener.onClick += OnClickEventHandler;
                    yield break;
                }
                yield return null;                
            }
            ++j;
        }

        // After the last spin, waits for the gate before restoring manual control and the cost
        // display.
        while (GameUtil.Tick - spinTick < 5000)
        {
            yield return null;
        }
        isAutoRuning = false;
        SetCost();
        UIEventListener listener1 = UIEventListener.Get(raffleBtn);
        listener1.onClick += OnClickEventHandler;
        yield break;
    }

    /// <summary>
    /// Refuses while the gate is active or canContinue fails. Otherwise it clears the wheel's
    /// selected slot so no stale value stays visible, and sends the spin request.
    /// </summary>
    void OnClickEventHandler(GameObject go)
    {
        if(!canContinue() || GameUtil.Tick - spinTick < 5000)
        {
            return;
        }

        Cirle.seletedItem.mask.gameObject.SetActive(false);
        Cirle.seletedItem.v = null;
        Cirle.seletedItem.rid = string.Empty;
        curRid = string.Empty;

        Operation.CmdGambleChoose.Do(GambleMode);
        spinTick = GameUtil.Tick;
        preDone = false;        
        NewBie.RecordNewbieOp("Gamble", "GamebleMode="+GambleMode);
    }

    void OnResultComing(string cmd, LPCValue para)
    {
        // A "finish" result whose oper_info is 0 is ignored.
        if (para.AsMapping["oper"].AsString == "finish" &&
            para.AsMapping["oper_info"].AsInt == 0)
        {
            return;
        }
        
        UpdateRaffleTimes();
        
        raffleTag.text = L.InstanceRaffleUI_7;
        if(para == null || !para.IsMapping)
        {
            return;
        }
        // 抽中装备时，服务器随结果发来它放进背包后的 rid
        if (para.AsMapping["rid"] != null)
        {
            curRid = para.AsMapping["rid"].AsString;
        }
        selectedIndex = para.AsMapping["oper_info"].AsInt + 1; //has to plus 1
        int spinCount = 1;

        if (isAutoRuning)
        {
            spinCount = 1;
        }

        // With spinCount fixed at 1, oper_info 4 gives selectedIndex 5, so the wheel steps 15
        // times over 0.3 s.
        Cirle.totalCount = selectedIndex + 10*spinCount;
        Cirle.totalTime = spinCount * 0.3f;
        Cirle.Loop();        
    }

    /// <summary>
    /// Checks run in order: spins left and a cost table, then a free bag position, then the price.
    /// Refusals with an alert also reset spinTick to 0; in auto mode, missing funds return false
    /// without an alert.
    /// </summary>
    bool canContinue()
    {
        gambleCost = InstanceM.GetGambleCost();
        int usedTimes = GetHasSelectedTimes();
        if (leftTime - usedTimes == 0 || gambleCost == null)
        {
            App.alart.Show(L.InstanceRaffleUI_2);
            spinTick = 0;
            RaffleCost.text = string.Empty;
            moneyIcon.gameObject.SetActive(false);            
            return false;
        }

        string posName = ContainerM.GetFreePos(ME.user, 1);

        if (string.IsNullOrEmpty(posName))
        {
            App.alart.Show(L.InstanceRaffleUI_3);
            spinTick = 0;
            return false;
        }

        if (isAutoRuning)
        {
            int money = ME.user.QueryAttrib("money");
            int gem = ME.user.QueryGem();
            LPCValue cost = GetCost() ;
            // The formula result's tag decides whether cost is compared with money or with gems.
            if (cost.AsMapping["tag"].AsString == L.InstanceRaffleUI_4)
            {
                int needMoney = cost.AsMapping["cost"].AsInt;
                if (needMoney > money)
                {
                    return false;
                }
            }
            else
            {
                int needGem = cost.AsMapping["cost"].AsInt;
                if (needGem > gem)
                {
                    return false;
                }
            }

            return true;
        }
        // The first spin is free, so here it only switches the display to the free icon.
        if(usedTimes == 0)
        {
            if (!isAutoRuning)
            {
                RaffleCost.text = string.Empty;
                moneyIcon.gameObject.SetActive(false);
                freeIcon.gameObject.SetActive(true);
            }
        }
        else
        {
            // && binds before ||, so gappMode alone selects the money cost for any used count.
            if (OptionM.gappMode || usedTimes >= 1 && usedTimes<= 2 ) // cost money ;
            {
                moneyIcon.gameObject.SetActive(true);
                freeIcon.gameObject.SetActive(false);
                // cost_info is indexed by the number of spins already used, so entry 1 is the
                // price of the second spin.
                int money = gambleCost.AsMapping["cost_info"].AsArray[usedTimes].AsMapping["money"].AsInt;
                if (money > ME.user.Query<int>("money"))
                {
                    App.alart.Show(L.InstanceRaffleUI_5);
                    spinTick = 0;
                    return false;
                }                
            }
            else if (usedTimes >= 3) // cost gem;
            {
                moneyIcon.gameObject.SetActive(true);
                freeIcon.gameObject.SetActive(false);
                int gem = gambleCost.AsMapping["cost_info"].AsArray[usedTimes].AsMapping["gem"].AsInt;
                if (gem > ME.user.QueryGem())
                {
                    App.alart.Show(L.InstanceRaffleUI_6);
                    spinTick = 0;
                    return false;
                }
            }
        }

        return true;
    }

    void UpdateRaffleTimes()
    {
        int usedTimes = GetHasSelectedTimes();
        RaffleTimes.text = string.Format(L.InstanceRaffleUI_10, leftTime - usedTimes);
    }

    void OnListUpdate(string msg ,LPCValue para)
    {
        // 奖品列表到了：收起等待，把奖品排上转盘
        SetWaiting(false);
        Cirle.ResetGambleList();
        UpdateRaffleTimes();
    }

    /// <summary>
    /// Counts bonus_info entries whose selected is 1; for example, flags 1, 0, 1 give 2, and an
    /// empty list gives 0.
    /// </summary>
    int GetHasSelectedTimes()
    {
        if (InstanceM.GetGambleList().AsMapping.Count == 0)
        {
            return 0;
        }
        LPCArray ar = InstanceM.GetGambleList().AsMapping["bonus_info"].AsArray;
        int res = 0;
        for (int i = 0; i < ar.Count; ++i)
        {
            if (ar[i].AsMapping["selected"] != null && ar[i].AsMapping["selected"].AsInt == 1)
            {
                ++res;
            }
        }
        return res;
    }
    #endregion;

    #region 辅助旋转区
    void OnCircleSlectedEventHandler(InstanceRaffleSlot slot)
    {
        tempSlots.PutItemInSlots(slot.v,slot.rid);
    }
    #endregion

    #region 返回及购买区
    /// <summary>
    /// The index argument is not used. Leaving is blocked during a spin, and asks for confirmation
    /// when no spin has been used yet.
    /// </summary>
    void OnReturnEventHandler(int index)
    {
        if (GameUtil.Tick - spinTick < 5000)
        {
            return;
        }
            if (GetHasSelectedTimes() == 0)
            {
                //询问玩家是否要放弃未开启宝箱
                MenuFactory.ShowBoolDialog(L.InstanceRaffleUI_8, string.Empty, delegate(GameObject dialog)
                {
                    ConfirmReturn();
                });
            }
            else
            {
                ConfirmReturn();
            }        
    }

    /// <summary>
    /// Sends the finish command, then goes to the main city up to newbie step 1900. Past that it
    /// opens the world map only outside the "Newbie" scene and when AutoOpen returns false.
    /// </summary>
    void ConfirmReturn()
    {
        Operation.CmdGambleFinish.Do();
        if (NewBie.Step <= 1900)
        {
            WorldMapControl.Back2MainCity();
        }
        else if (SceneM.currScene != "Newbie" && !WorldMapOpenStandalon.AutoOpen())
        {
            WorldMapControl.Show();
        }
    }

    /// <summary>
    /// In auto mode it shows the formula cost for sellSetting while curTimes is at most
    /// sellSetting, then returns. In manual mode cost_info[curTimes] picks free at 0, money at 1–2
    /// or in gappMode, and the gem sprite at 3 or more; a missing or short table hides the price.
    /// </summary>
    void SetCost()
    {
        int curTimes = GetHasSelectedTimes();
        if (isAutoRuning)
        {
            int sellSetting = InstanceRaffleSetting.GetCurGambleSetting();
            if (curTimes <= sellSetting)
            {
                LPCValue cost = ScriptM.Formula<LPCValue>("CALC_INSTANCE_GAMBEL_COST", sellSetting);
                if (cost != null)
                {
                    int costNum = cost.AsMapping["cost"].AsInt;
                    string tag = cost.AsMapping["tag"].AsString;
                    freeIcon.gameObject.SetActive(false);
                    moneyIcon.gameObject.SetActive(true);
                    // The formula's tag picks the sprite: L.InstanceRaffleUI_9 outside gappMode
                    // shows the gem sprite.
                    if (!OptionM.gappMode && tag == L.InstanceRaffleUI_9)
                    {
                        moneyIcon.spriteName = "蓝钻";
                    }
                    else
                    {
                        moneyIcon.spriteName = "smallGoldenMoney"; 
                    }
                    RaffleCost.text = costNum.ToString();
                }
            }
                return;
        }
        int costnum = 0;
        gambleCost = InstanceM.GetGambleCost();
        LPCValue price = null;
        if (gambleCost !=null && gambleCost.AsMapping["cost_info"]!=null)
        {
            price = gambleCost.AsMapping["cost_info"];
        }

        if (price !=null && price.IsArray && (curTimes < price.AsArray.Count))
        {
            if (curTimes == 0)
            {
                if (freeIcon && moneyIcon && RaffleCost)
                {
                    freeIcon.gameObject.SetActive(true);
                    moneyIcon.gameObject.SetActive(false);
                    RaffleCost.text = string.Empty;
                }
            }
            else if (curTimes > 0 && (OptionM.gappMode || curTimes < 3))
            {
                costnum = gambleCost.AsMapping["cost_info"].AsArray[curTimes].AsMapping["money"].AsInt;
                freeIcon.gameObject.SetActive(false);
                moneyIcon.gameObject.SetActive(true);
                moneyIcon.spriteName = "smallGoldenMoney";
                RaffleCost.text = costnum.ToString();
            }
            else if(curTimes >= 3)
            {
                costnum = gambleCost.AsMapping["cost_info"].AsArray[curTimes].AsMapping["gem"].AsInt;
                moneyIcon.spriteName = "蓝钻";
                moneyIcon.MakePixelPerfect();
                RaffleCost.text = costnum.ToString();
            }
        }
        else
        {
            if (freeIcon && moneyIcon && RaffleCost)
            {
                if (curTimes == 0)
                {
                    freeIcon.gameObject.SetActive(true);
                }
                else
                {
                    freeIcon.gameObject.SetActive(false);
                }
            
                moneyIcon.gameObject.SetActive(false);
                RaffleCost.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns the formula mapping in auto mode, or null once curTimes exceeds the setting. In
    /// manual mode it returns the cost_info entry for the next spin.
    /// </summary>
    LPCValue GetCost()
    {
        int curTimes = GetHasSelectedTimes();
        if (isAutoRuning)
        {
            int sellSetting = InstanceRaffleSetting.GetCurGambleSetting();
            if (GetHasSelectedTimes() <= sellSetting)
            {
                LPCValue cost = ScriptM.Formula<LPCValue>("CALC_INSTANCE_GAMBEL_COST", sellSetting);
                return cost;
            }
        }
        else
        {
            return gambleCost.AsMapping["cost_info"].AsArray[curTimes];
        }
        return null;
    }

    void OnBaggageChange(string[] pos)
    {
        moneyLabel.text = "[ffc75a]" + ME.user.Query<int>("money");
        gemLabel.text = "[ffc75a]" + ME.user.QueryGem();
    }
    #endregion

    /// <summary>
    /// Hooks and the baggage event are removed only while ME.isInGame. The gamble list is reset to
    /// an empty mapping so the next raffle opens in the waiting state.
    /// </summary>
    void OnDestroy()
    {
        Scheduler.Call(delegate{
            if (ME.isInGame)
            {
                MsgM.RemoveDoneHook("MSG_GAMBLE_OPERATE_RESULT", "InstanceRaffleUI.cs");
                MsgM.RemoveDoneHook("MSG_PROPERTY_VANISHED", "InstanceRaffleUI.cs");
                MsgM.RemoveDoneHook("MSG_GAMBLE_LIST", "InstanceRaffleUI.cs");
                ME.user.baggage.eventCarryChange -= OnBaggageChange;
                InstanceM.SetGambleList(LPCValueFactory.CreateMapping());
            }
            if (NewBie.Step >= 2000)
            {
                SoundPlay.Stop();
            }
            SoundPlay.Play(SoundPlay.GetSoundFile("pathing"), true, true);
        });
    }

    // 要等服务器
    public void SetWaiting(bool wait)
    {
        // Only a change to shown starts the polling coroutine; repeated calls with the same value
        // do nothing.
        if (waiting.activeSelf != wait)
        {
            waiting.SetActive(wait);
            if (wait)
            {
                Coroutine.DispatchService(_Waiting(), gameObject);
            }
        }
    }

    /// <summary>
    /// Ticks every 300 ms and re-queries gamble info on every tenth tick, starting with the first.
    /// The label appends a prefix of L.InstanceRaffleUI_16 whose length cycles 0..Length, so length
    /// 3 gives 0,1,2,3,0. It stops once OnListUpdate hides the overlay.
    /// </summary>
    IEnumerator _Waiting()
    {
        int count = 0;
        while (waiting != null && waiting.activeSelf)
        {
            if (count % 10 == 0)
            {
                Operation.CmdQueryGambleInfo.Go();
            }
            waiting.GetComponentInChildren<UILabel>().text = L.InstanceRaffleUI_15 + L.InstanceRaffleUI_16.Substring(0, count++ % (L.InstanceRaffleUI_16.Length + 1));
            yield return new WaitForMSeconds(300f);
        }
    }
}
