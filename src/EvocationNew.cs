/*
 * Drives the new evocation screen, which has two views: a gather panel where the player pays money
 * or gem for single or batch draws on sp or bsp, and a convert panel that sends sp or bsp exchange
 * requests in amounts of 1 or 10. Setup runs in two scheduled steps: InitOnAwake wires buttons,
 * effect downloads and data triggers, then InitOnStart builds the shared info panel and fills the
 * gather view. Changes to sp, bsp, gsp, charge_vip, daily_sp and bsp_free in the user's dbase call
 * back into UpdateSp and updateGatherInfo, and the msg_evocation_info_new done hook shows the draw
 * results. The same price table (100000 or 900000 money, 75 or 658 gem) appears in the dialogs,
 * checkCanGo, ShowResults and updateGatherInfo, so these must change together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Logic;
using Logic.LPC;

public class EvocationNew : PetStore
{
    /// <summary>
    /// Container of the gather buttons; its active state decides which labels UpdateSp refreshes
    /// and whether ShowGatherInfo shows the ball effects.
    /// </summary>
    public GameObject panelGather;
    public UISprite WSPSprite;
    public UISprite BSPSprite;

    /// <summary>
    /// WSP
    /// </summary>
    public CButton btnWSP;
    public UILabel lblWGDesc;
    public Texture iconWGMoney;
    public UILabel lblWGCost;
    public UISprite iconWGTip;

    /// <summary>
    /// BSP
    /// </summary>
    public CButton btnBSP;
    public UILabel lblBGDesc;
    public Texture iconBGMoney;
    public UILabel lblBGCost;
    public UISprite iconBGTip;

    /// <summary>
    /// Shown in place of panelGather by HandleConvert and swapped back by HandleReturn.
    /// </summary>
    public GameObject panelConvert;

    /// <summary>
    /// SP
    /// </summary>
    public UILabel lblWSP;
    public UILabel lblBSP;
    public UILabel lblGSP;
    public CButton btnW2B1;
    public CButton btnW2B10;
    public CButton btnB2G1;
    public CButton btnB2G10;
    /// <summary>
    /// Effect anchors: indexes 0 and 1 hold the idle ball effects, while indexes 2 and 4 receive
    /// the conversion effect, so the array needs at least five entries.
    /// </summary>
    public GameObject[] ballEffPos;
    /// <summary>
    /// Downloaded effect prefabs: slot 0 is the idle ball effect and slot 1 the conversion effect;
    /// both stay null until their downloads finish.
    /// </summary>
    private GameObject[] ballEffs = new GameObject[2];

    /// <summary>
    /// Icon for the info panel button that opens the sacrifice screen.
    /// </summary>
    public Texture sacrificeIcon;
    public Texture iconGem;
    public Texture iconMoney;
    public Texture iconReturn;
    public Texture iconChange;

    /// <summary>
    /// Deferred through the scheduler; registers handlers and triggers once, keyed by this object's
    /// instance id so that ClearOnDestroy can remove them.
    /// </summary>
    protected override void InitOnAwake()
    {
        Scheduler.Call(() => {
            singleton = this;

            // Downloads run only while slot 0 is empty; each callback checks this == null because
            // the component may be destroyed before the resource arrives.
            if (ballEffs[0] == null)
            {
                ResourceCtr.DownLoad("EffectPrefabs/SoulSphere", delegate(UnityEngine.Object o) {
                    if (this == null) return;
                    ballEffs[0] = o as GameObject;
                }
     , ResourceCtr.PRIORITY.NORMAL, 0);

                ResourceCtr.DownLoad("EffectPrefabs/white/SP_ToSuper", delegate(UnityEngine.Object o) {
                    if (this == null) return;
                    ballEffs[1] = o as GameObject;
                }
     , ResourceCtr.PRIORITY.NORMAL, 0);
            }
            

            // Paging wraps around: with MAX_PAGE at 3, going up from page 2 gives 0 and going down
            // from page 0 gives 2.
            pageUp.ClickHandler += delegate(GameObject sender)
            {
                pageNum++;

                if (pageNum >= MAX_PAGE)
                    pageNum = 0;

                ShowPets(pageNum);

            };

            pageDown.ClickHandler += delegate(GameObject sender)
            {
                pageNum--;

                if (pageNum < 0)
                    pageNum = MAX_PAGE - 1;

                ShowPets(pageNum);

            };

            btnWSP.ClickHandler += this.HandleWspGather;
            btnBSP.ClickHandler += this.HandleBspGather;

            btnW2B1.ClickHandler += this.HandleW2B1;
            btnW2B10.ClickHandler += this.HandleW2B10;
            btnB2G1.ClickHandler += this.HandleB2G1;
            btnB2G10.ClickHandler += this.HandleB2G10;

            // Both trigger registrations share one key, the instance id string, so a single
            // RemoveTriggerField call clears both.
            Logic.ME.user.dbase.RegisterTriggerField(this.gameObject.GetInstanceID().ToString(), new string[] { "sp", "bsp", "gsp"}, new Task(this.UpdateSp));
            Logic.ME.user.dbase.RegisterTriggerField(this.gameObject.GetInstanceID().ToString(), new string[] { "charge_vip", "daily_sp", "bsp_free"}, new Task(this.updateGatherInfo));

            // Draw results arrive through this done hook; ShowResults then reads them from
            // EvocationM.evocationNew.
            Logic.MsgM.RegisterDoneHook("msg_evocation_info_new", "EvocationNew", (string cmd, LPCValue para) =>
            {
                ShowResults();
            });
        });
  
    }

    /// <summary>
    /// Builds the scrolling info panel under the gather panel's parent, then loads pages and pets
    /// and sets up the gather view; infoPanel must exist before ShowGatherInfo, which skips all its
    /// work when infoPanel is null.
    /// </summary>
    protected override void InitOnStart()
    {
        Scheduler.Call(() =>
        {
        GameObject prefabROInfo = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject objRO = GameObjectLoader.InstantiateLayer(prefabROInfo, this.panelGather.transform.parent);
            this.infoPanel = objRO.GetComponent<ScrollInfoPanel>();

            InitMaxPage();
            InitPets();
            UpdateSp(null, null);
            ShowPets(pageNum);

            // Attribute rows on the info panel for gem and money.
            infoPanel.AddAttribInfo("gem", iconGem);
            infoPanel.AddAttribInfo("money", iconMoney);

            // Return is added before convert, and the gather and conversion views later show or
            // hide button 1 by index.
            infoPanel.AddButton(iconReturn, this.HandleReturn);
            infoPanel.AddButton(iconChange, this.HandleConvert);

            // The screen opens on the gather view with the convert panel hidden.
            if (panelConvert != null)
            {
                panelConvert.SetActive(false);
            }
            if (panelGather != null)
            {
                panelGather.SetActive(true);
            }

            ShowGatherInfo();
            // Sets the button labels once at start; after that, the dbase trigger keeps them
            // current.
            updateGatherInfo(null, null);
        });

    }

    /// <summary>
    /// Selecting a pet swaps in the pet button set and shows that pet's details.
    /// </summary>
    public override void PlayerSelected(string rid)
    {
        selectedRid = rid;
        ShowButtons();
        ShowPetInfo(rid);

    }

    /// <summary>
    /// Rebuilds the info panel buttons from scratch: return and convert first, then refine and
    /// sacrifice for the selected pet.
    /// </summary>
    protected override void ShowButtons()
    {
        this.infoPanel.ClearButton();
        this.infoPanel.AddButton(iconReturn, this.HandleReturn);
        this.infoPanel.AddButton(iconChange, this.HandleConvert);
        this.infoPanel.AddButton(refineBtn, (int index) =>
        {
            this.PetRefine();
        });
        this.infoPanel.AddButton(sacrificeIcon, (int index) =>
        {
            this.OpenPetSacrifice();
        });
    }
    
    /// <summary>
    /// Destroys this screen at once, then opens the sacrifice UI full screen and sets startFrom to
    /// 1 on the new panel.
    /// </summary>
    private void OpenPetSacrifice()
	{
        UnityEngine.Object.DestroyImmediate(this.gameObject);

        string prefabName = "prefabs/PetStore/PetSacrificeUI";
        FullScreenUICtr.Open(prefabName, delegate(UnityEngine.GameObject prefab)
        {
            GameObject uiLayer = FullScreenHardPoint.instance.gameObject;
            GameObject objSave = GameObjectLoader.InstantiateLayer(prefab, uiLayer.transform);

            PetSacrificeUI panel = objSave.GetComponent<PetSacrificeUI>();
            panel.startFrom = 1;

        });

	}

    /// <summary>
    /// Every frame, while bsp_free is still later than server time and the user has a VIP rank,
    /// refreshes the bsp countdown label.
    /// </summary>
    private void Update()
    {
        Scheduler.Call(() => {
            int backTime = Logic.ME.user.Query<int>("bsp_free");
            bool bBack = Logic.Communicate.ServerTime > backTime;
            if (!bBack && VipM.GetUserVipRankLevel() > 0)
            {
                UpdateTime();
            }
        });
    }

    /// <summary>
    /// Days are folded into the hour field, so a span of 1 day, 5 hours and 3 minutes shows as 29
    /// hours, 3 minutes, then the seconds.
    /// </summary>
    private void UpdateTime()
    {
        TimeSpan timeSpan = GameUtil.get72HourTimeSpan(Logic.ME.user.Query<int>("bsp_free"));
        lblBGDesc.text = String.Format("[8e8e8e]" + L.Evocation_New_191, timeSpan.Days * 24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }

    /// <summary>
    /// From the convert view, return switches back to the gather view and refreshes its info and
    /// labels; from the gather view it closes the full screen UI.
    /// </summary>
    private void HandleReturn(int index)
    {
        if (panelConvert.activeInHierarchy == true)
        {
            if (panelConvert != null)
            {
                panelConvert.SetActive(false);
            }
            if (panelGather != null)
            {
                panelGather.SetActive(true);
            }
            ShowGatherInfo();
            UpdateSp(null, null);
        }
        else
        {
            FullScreenUICtr.Close();
        }
    }

    /// <summary>
    /// Refreshes the active view: the plain labels on gather and the animated counters on convert.
    /// When the sp, bsp or gsp trigger calls it, the arguments go unused.
    /// </summary>
    protected override void UpdateSp(System.Object para, System.Object[] list)
    {
        if (panelGather.activeInHierarchy == true)
        {
            spLabel.text = "[d9d9d9]" + Logic.ME.user.QueryAttrib("sp").ToString();
            bspLabel.text = "[46bfb8]" + Logic.ME.user.QueryAttrib("bsp").ToString();
            gspLabel.text = "[ffc75a]" + Logic.ME.user.QueryAttrib("gsp").ToString();
        }

        if (panelConvert.activeInHierarchy == true)
        {
            ShowConvertSp();
        }
    }

    #region 
    /// <summary>
    /// Builds the option dialog for an sp draw: button 1 is a single draw with no money label while
    /// daily_sp is below 1, and 100000 money otherwise; button 2 is a batch costing 900000 money.
    /// </summary>
    private void HandleWspGather(GameObject sender)
    {
        int ssp = Logic.ME.user.Query<int>("daily_sp");
        bool bFree = ssp < 1;

        LPCValue lpTemp = LPCValueFactory.CreateMapping();
        lpTemp.AsMapping.Add("title", LPCValueFactory.Create(L.Evocation_New_01));

        string strDesc = "[d9d9d9]" + L.Evocation_New_02;
        strDesc += "[e4751b]" + L.Evocation_New_03;
        lpTemp.AsMapping.Add("desc", LPCValueFactory.Create(strDesc));

        lpTemp.AsMapping.Add("enableBtn1", LPCValueFactory.Create(1));

        lpTemp.AsMapping.Add("lblBtn1", LPCValueFactory.Create(L.Evocation_New_04));


        if (false == bFree)
        {
            lpTemp.AsMapping.Add("lblMoney1", LPCValueFactory.Create("100000"));
        }

        lpTemp.AsMapping.Add("enableBtn2", LPCValueFactory.Create(1));
        lpTemp.AsMapping.Add("lblBtn2", LPCValueFactory.Create(L.Evocation_New_05));
        lpTemp.AsMapping.Add("lblMoney2", LPCValueFactory.Create("900000"));

        lpTemp.AsMapping.Add("iconMoney1", LPCValueFactory.Create("money"));
        lpTemp.AsMapping.Add("iconMoney2", LPCValueFactory.Create("money"));
        lpTemp.AsMapping.Add("iconBox", LPCValueFactory.Create("白魂球"));
        lpTemp.AsMapping.Add("iconLight", LPCValueFactory.Create("光效2"));

        // The first callback sends the single draw (fast_mode 0) and the second sends the batch
        // (1); checkCanGo runs again at click time, so changes made since the dialog opened are
        // also checked.
        OptionDialog.ShowDialog(lpTemp, delegate
        {
            if (checkCanGo(1, false))
            {
                Logic.Operation.CmdDoEvocationNew.Go("sp", 0);
            }

        }, delegate
        {
            if (checkCanGo(1, true))
            {
                Logic.Operation.CmdDoEvocationNew.Go("sp", 1);
            }
        },null);
    }

    
    /// <summary>
    /// Does nothing while the button is grayed, which updateGatherInfo does for users without a VIP
    /// rank.
    /// </summary>
    private void HandleBspGather(GameObject sender)
    {
        if (GrayCtr.IsGray(btnBSP.gameObject))
        {
            return;
        }
        int backTime = Logic.ME.user.Query<int>("bsp_free");
        // The single bsp draw is free once server time passes bsp_free; otherwise it costs 75 gem,
        // and the batch costs 658 gem.
        bool bFree = Logic.Communicate.ServerTime > backTime;
        
        LPCValue lpTemp = LPCValueFactory.CreateMapping();
        lpTemp.AsMapping.Add("title", LPCValueFactory.Create(L.Evocation_New_07));

        string strDesc = "[d9d9d9]" + L.Evocation_New_08;
        strDesc += "[e4751b]" + L.Evocation_New_09;
        lpTemp.AsMapping.Add("desc", LPCValueFactory.Create(strDesc));

        lpTemp.AsMapping.Add("enableBtn1", LPCValueFactory.Create(1));

        lpTemp.AsMapping.Add("lblBtn1", LPCValueFactory.Create(L.Evocation_New_10));


        if (false == bFree)
        {
            lpTemp.AsMapping.Add("lblMoney1", LPCValueFactory.Create("75"));
        }

        lpTemp.AsMapping.Add("enableBtn2", LPCValueFactory.Create(1));
        lpTemp.AsMapping.Add("lblBtn2", LPCValueFactory.Create(L.Evocation_New_11));
        lpTemp.AsMapping.Add("lblMoney2", LPCValueFactory.Create("658"));

        lpTemp.AsMapping.Add("iconMoney1", LPCValueFactory.Create("gem"));
        lpTemp.AsMapping.Add("iconMoney2", LPCValueFactory.Create("gem"));
        lpTemp.AsMapping.Add("iconBox", LPCValueFactory.Create("蓝魂球"));
        lpTemp.AsMapping.Add("iconLight", LPCValueFactory.Create("光效2"));

        OptionDialog.ShowDialog(lpTemp, delegate
        {
            if (checkCanGo(2, false))
            {
                Logic.Operation.CmdDoEvocationNew.Go("bsp", 0);
            }

        }, delegate
        {
            if (checkCanGo(2, true))
            {
                Logic.Operation.CmdDoEvocationNew.Go("bsp", 1);
            }

        },null);
    }

    /// <summary>
    /// Check run before every draw request. It fails when baggage page 2 has at most one free slot,
    /// for example 49 items carried on a page of size 50. It then checks money for type 1 or gem
    /// for type 2 against the prices the dialogs show, and opens the recharge dialog when gem is
    /// short.
    /// </summary>
    public static bool checkCanGo(int type, bool batch)
    {
        if (Logic.ME.user.baggage.GetPageCarry(2).Count >= Logic.ME.user.baggage.GetPageSize(2) - 1)
        {
            MessageM.ShowMessage(L.Evocation_New_00);
            return false;
        }


        int ssp = Logic.ME.user.Query<int>("daily_sp");
        bool bFree = ssp < 1;
        int backTime = Logic.ME.user.Query<int>("bsp_free");
        bool bBack = Logic.Communicate.ServerTime > backTime;


        // Type 1 is the sp draw, paid in money; a free single draw needs 0, so it passes with any
        // amount of money.
        if (type == 1)
        {
            int iNeedNum = 0;
            if (!batch)
            {
                if (false == bFree)
                {
                    iNeedNum = 100000;
                }
            }
            else
            {
                iNeedNum = 900000;
            }

            if (Logic.ME.user.QueryAttrib("money") < iNeedNum)
            {
                MessageM.ShowMessage(L.Evocation_New_M);
                return false;
            }
        }

        // Type 2 is the bsp draw, paid in gem; any other type value gets only the baggage check.
        if (type == 2)
        {
            int iNeedNum2 = 0;
            if (!batch)
            {
                if (false == bBack)
                {
                    iNeedNum2 = 75;
                }
            }
            else
            {
                iNeedNum2 = 658;
            }

            if (Logic.ME.user.QueryGem() < iNeedNum2)
            {
                MenuFactory.ShowRechargeDialog();
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns early when the last draw result is missing, is not a mapping, or is empty.
    /// </summary>
    private void ShowResults()
    {
        if (EvocationM.evocationNew == null ||
            EvocationM.evocationNew.IsMapping == false ||
            EvocationM.evocationNew.AsMapping.Count == 0)
        {
            return;
        }

        // attrib and fast_mode are kept so that the reward dialog's repeat callback sends the same
        // kind of draw again.
        string evoType = EvocationM.evocationNew.AsMapping["attrib"].AsString;
        int batch = EvocationM.evocationNew.AsMapping["fast_mode"].AsInt;
        LPCValue li = EvocationM.evocationNew.AsMapping["evocation_info"];

        bool ten = batch == 1;

        // Any attrib other than bsp is treated as type 1.
        int type = 1;
        if (evoType == "sp")
        {
            type = 1;
        }
        else if (evoType == "bsp")
        {
            type = 2;
        }

        // The cost passed to the reward dialog is the paid price, even when the draw that just ran
        // was free.
        int iNeedNum = 0;
        if (type == 1 && batch == 0)
        {
            iNeedNum = 100000;
        }
        if (type == 1 && batch == 1)
        {
            iNeedNum = 900000;
        }

        if (type == 2 && batch == 0)
        {
            iNeedNum = 75;
        }
        if (type == 2 && batch == 1)
        {
            iNeedNum = 658;
        }

        // The callback repeats the same draw once checkCanGo passes.
        AnimationRewardDialog.ShowReward(type, li, iNeedNum, delegate
        {
            if (checkCanGo(type, ten))
            {
                Logic.Operation.CmdDoEvocationNew.Go(evoType, batch);
            }
        });

    }

    /// <summary>
    /// Called by the trigger on charge_vip, daily_sp or bsp_free, and once at start, so the button
    /// labels follow the server state.
    /// </summary>
    public void updateGatherInfo(System.Object para, System.Object[] list)
    {
        int ssp = Logic.ME.user.Query<int>("daily_sp");
        bool bFree = ssp < 1;
        int backTime = Logic.ME.user.Query<int>("bsp_free");
        bool bBack = Logic.Communicate.ServerTime > backTime;
        int vipLevel = VipM.GetUserVipRankLevel();
        bool isVip = vipLevel > 0;
        // sp side: after the free draw is used (daily_sp at 1 or more) it shows the 100000 cost;
        // otherwise it shows the free texts.
        if (false == bFree)
        {
            this.lblWGDesc.text = "[8e8e8e]" + L.Evocation_New_20;
            this.lblWGCost.text = "100000";
            this.iconWGTip.spriteName = L.Evocation_New_21;
        }
        else
        {
            this.lblWGDesc.text = L.Evocation_New_22;
            this.lblWGCost.text = L.Evocation_New_23;
            this.iconWGTip.spriteName = L.Evocation_New_21;
        }

        // bsp side: without a VIP rank the button is grayed and shows the locked texts; with a
        // rank, a bsp_free later than server time shows the countdown and the 75 cost, and
        // otherwise the free texts.
        if (false == isVip)
        {
            GrayCtr.StartGray(this.btnBSP.gameObject);
            this.lblBGDesc.text = "[8e8e8e]" + L.Evocation_New_24;
            this.lblBGCost.text = L.Evocation_New_23;
            this.iconBGTip.spriteName = L.Evocation_New_25;
        }
        else
        {
            GrayCtr.StopGray(this.btnBSP.gameObject);
            if (false == bBack)
            {
                UpdateTime();
                this.lblBGCost.text = "75";
                this.iconBGTip.spriteName = L.Evocation_New_26;
            }
            else
            {
                this.lblBGDesc.text = L.Evocation_New_27;
                this.lblBGCost.text = L.Evocation_New_23;
                this.iconBGTip.spriteName = L.Evocation_New_25;
            }
        }
    }

    /// <summary>
    /// Writes money and gem into labels found by name anywhere under objTemp, all with one color
    /// prefix.
    /// </summary>
    private void ShowBagMoney(GameObject objTemp)
    {
        int bmoney = Logic.ME.user.QueryAttrib("money");
        int gem = Logic.ME.user.QueryGem();
        int bindGem = Logic.ME.user.QueryGem();

        string color = "[ffc75a]";
        foreach (UILabel comp in U3DUtil.GetComponentsInChildren<UILabel>(objTemp))
        {
            if (comp.name == "Lab_BagMoney")
            {
                comp.text = color + bmoney.ToString();
            }
            else if (comp.name == "Lab_BagGem")
            {
                comp.text = color + gem.ToString();
            }
            else if (comp.name == "Lab_BagBindGem")
            {
                comp.text = color + bindGem.ToString();
            }
        }
    }

    /// <summary>
    /// Fills the info panel text from the CALC_EVOCATION_NEW script formula, passing the VIP, free
    /// sp draw and free bsp draw flags in that order.
    /// </summary>
    private void ShowGatherInfo()
    {
        if (this.infoPanel != null)
        {
            int ssp = Logic.ME.user.Query<int>("daily_sp");
            bool bFree = ssp < 1;
            int backTime = Logic.ME.user.Query<int>("bsp_free");
            bool bBack = Logic.Communicate.ServerTime > backTime;
            int vipLevel = VipM.GetUserVipRankLevel();
            bool isVip = vipLevel > 0;
            List<string> formula = ScriptM.Formula<List<string>>("CALC_EVOCATION_NEW", isVip, bFree, bBack);

            if (this.infoPanel != null)
            {
                this.infoPanel.UpdateText(formula);
                ShowBagMoney(this.infoPanel.gameObject);
            }
            ShowConvertSp();

            // Shows the two idle anchors while the gather panel is active, and instantiates the
            // idle effect only under anchors that have no Animation yet, so repeated calls don't
            // stack copies.
            for (int i = 0; i < 2; i++)
            {
                if (this.panelGather.activeInHierarchy == true)
                {
                    this.ballEffPos[i].SetActive(true);
                }
                if (this.ballEffPos[i].GetComponentInChildren<Animation>() == null)
                {
                    GameObjectLoader.InstantiateLayer(this.ballEffs[0], this.ballEffPos[i].transform);
                }

            }

            // Shows button 1 again, since ShowConversionInfo hides it.
            if (this.infoPanel.isExsitButton(1) == true)
            {
                this.infoPanel.ShowButton(1, true);
            }
        }
    }


    /// <summary>
    /// Switches to the convert view and replaces the info text.
    /// </summary>
    private void HandleConvert(int index)
    {
        if (panelGather != null)
        {
            panelGather.SetActive(false);
        }
        if (panelConvert != null)
        {
            panelConvert.SetActive(true);
        }

        ShowConversionInfo();
    }

    /// <summary>
    /// Each exchange handler dispatches its effect right after sending the request, not on the
    /// request's result; sp exchanges play at anchor 2.
    /// </summary>
    private void HandleW2B1(GameObject sender)
    {
        Logic.Operation.Cmd_sp_exchange.Go("sp", 1);
        Coroutine.DispatchService(ShowConvertEffect(2), this.gameObject, null, string.Empty);
    }

    private void HandleW2B10(GameObject sender)
    {
        Logic.Operation.Cmd_sp_exchange.Go("sp", 10);
        Coroutine.DispatchService(ShowConvertEffect(2), this.gameObject, null, string.Empty);
    }

    /// <summary>
    /// bsp exchanges play their effect at anchor 4.
    /// </summary>
    private void HandleB2G1(GameObject sender)
    {
        Logic.Operation.Cmd_sp_exchange.Go("bsp", 1);
        Coroutine.DispatchService(ShowConvertEffect(4), this.gameObject, null, string.Empty);
    }

    private void HandleB2G10(GameObject sender)
    {
        Logic.Operation.Cmd_sp_exchange.Go("bsp", 10);
        Coroutine.DispatchService(ShowConvertEffect(4), this.gameObject, null, string.Empty);
    }

    /// <summary>
    /// Instantiates the conversion effect under the chosen anchor and destroys it after 2000 ms.
    /// </summary>
    public IEnumerator ShowConvertEffect(int pos)
    {
        GameObject objOld = GameObjectLoader.InstantiateLayer(this.ballEffs[1], this.ballEffPos[pos].transform);
        yield return new WaitForMSeconds(2000);
        UnityEngine.Object.Destroy(objOld);

    }
    #endregion

    #region 
    /// <summary>
    /// Replaces the info text with the conversion description, formatted with the bsp and gsp color
    /// codes, hides the two idle anchors and hides button 1.
    /// </summary>
    private void ShowConversionInfo()
    {
        if (this.infoPanel != null)
        {
            List<string> Desc = new List<string>();

            string strSp = string.Format(L.Evocation_27, "[46bfb8]", "[ffc75a]");
            Desc.Add(strSp);

            if (this.infoPanel != null)
            {
                this.infoPanel.UpdateText(Desc);
            }
            ShowConvertSp();

            for (int i = 0; i < 2; i++)
            {
                if (i < 2)
                {
                    this.ballEffPos[i].SetActive(false);
                }
                else if (this.ballEffPos[i].GetComponentInChildren<Animation>() == null)
                {
                    GameObjectLoader.InstantiateLayer(this.ballEffs[0], this.ballEffPos[i].transform);
                }
                
            }

            if (this.infoPanel.isExsitButton(1) == true)
            {
                this.infoPanel.ShowButton(1, false);
            }
        }
    }

    /// <summary>
    /// For each counter label, writes the value directly when the label reads 0 or is empty, and
    /// otherwise animates from the shown number to the new one; the color prefix stays in front of
    /// the digits.
    /// </summary>
    private void ShowConvertSp()
    {
        int spW = Logic.ME.user.QueryAttrib("sp");
        int spB = Logic.ME.user.QueryAttrib("bsp");
        int spG = Logic.ME.user.QueryAttrib("gsp");
        string strColor = "[ffc75a]";

        if (this.lblWSP != null)
        {
            strColor = "[d9d9d9]";
            int iOldNum = GetTextNum(this.lblWSP.text);
            if (0 == iOldNum)
            {
                this.lblWSP.text = strColor + spW.ToString();
            }
            else
            {
                Coroutine.DispatchService(ShowSp(this.lblWSP, iOldNum, spW, strColor), this.gameObject, null, string.Empty);
            }
        }
        
        if (this.lblBSP != null)
        {
            strColor = "[46bfb8]";
            int iOldNum = GetTextNum(this.lblBSP.text);
            if (0 == iOldNum)
            {
                this.lblBSP.text = strColor + spB.ToString();
            }
            else
            {
                Coroutine.DispatchService(ShowSp(this.lblBSP, iOldNum, spB, strColor), this.gameObject, null, string.Empty);
            }
        }
        
        if (this.lblGSP != null)
        {
            strColor = "[ffc75a]";
            int iOldNum = GetTextNum(this.lblGSP.text);
            if (0 == iOldNum)
            {
                this.lblGSP.text = strColor + spG.ToString();
            }
            else
            {
                Coroutine.DispatchService(ShowSp(this.lblGSP, iOldNum, spG, strColor), this.gameObject, null, string.Empty);
            }
        }
    }
    /// <summary>
    /// Step size aims at about one second of counting at the current frame time: at 0.02 s per
    /// frame fProcess is 50, so going from 100 to 600 moves by ceil(500 / 50) = 10 each frame. The
    /// loops can overshoot, so the last line sets the exact value.
    /// </summary>
    public IEnumerator ShowSp(UILabel labNum, int iOldNum, int iNewNum, string strColor)
    {
        int iCurNum = GetTextNum(labNum.text);
        bool bAdd = false;
        if (iNewNum > iOldNum)
        {
            bAdd = true;
        }

        float fDelta = 1;
        float fProcess = fDelta / Time.deltaTime;
        int iAddValue = 0;
        if (iOldNum < iNewNum)
        {
            iAddValue = Mathf.CeilToInt((iNewNum - iOldNum) / fProcess);
        }
        else
        {
            iAddValue = Mathf.CeilToInt((iOldNum - iNewNum) / fProcess);
        }

        if (iAddValue > 0 && iAddValue < 1)
        {
            iAddValue = 1;
        }


        if (bAdd)
        {
            while (iCurNum < iNewNum)
            {
                iCurNum = iCurNum + iAddValue;
                labNum.text = string.Format("{0}{1}", strColor , iCurNum);
                yield return null;
            }
        }
        else
        {
            while (iCurNum > iNewNum)
            {
                iCurNum = iCurNum - iAddValue;
                labNum.text = string.Format("{0}{1}", strColor, iCurNum);
                yield return null;
            }
        }

        labNum.text = string.Format("{0}{1}", strColor, iNewNum);
    }


    /// <summary>
    /// Parses the number after the first ] of a color-prefixed label, so [46bfb8]120 gives 120; an
    /// empty string gives 0, and text without ] is parsed whole because IndexOf returns -1.
    /// </summary>
    private int GetTextNum(string strTextNum)
    {
        int iNum = 0;
        if (strTextNum.Length > 0)
        {
            string strNum = strTextNum.Substring(strTextNum.IndexOf("]") + 1);
            iNum = Logic.GameUtil.atoi(strNum);
        }

        return iNum;
    }
    #endregion


    /// <summary>
    /// Deferred like the setup; removes both dbase triggers under the instance id key, as well as
    /// the results hook.
    /// </summary>
    protected override void ClearOnDestroy()
    {
        Scheduler.Call(() =>
        {
            Logic.ME.user.dbase.RemoveTriggerField(this.gameObject.GetInstanceID().ToString());

            Logic.MsgM.RemoveDoneHook("msg_evocation_info_new", "EvocationNew");
            Logic.ME.user.baggage.eventCarryChange -= this.CarryChanged;
        });

    }


}
