/*
 * Runs the god kingdom screen. It reads the current god's record from the user's "user_god_info"
 * field and shows the god's name, rank, portrait, reign time and crystal count, and it fills a
 * shared ScrollInfoPanel with a description and one action button chosen by an index. Awake defers
 * its setup through Scheduler.Call and registers data triggers, so UpdateGodInfo and UpdateDesc
 * redraw the screen when the watched user fields change. OnDestroy removes those triggers under
 * the same instance-id keys. Player actions such as lighting the god fire, challenging or choosing
 * a rank end in Logic.Operation commands, and the static singleton lets GodRankDialog call
 * SetGodRank.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.LPC;

public class GodKingdomUI : MonoBehaviour
{
    /// <summary>
    /// The two tab buttons. Their click handlers call ShowPanel to switch between the kingdom panel
    /// and the note record panel.
    /// </summary>
    public CButton godBtn;
    public CButton noteBtn;
    
    /// <summary>
    /// Textures handed to infoPanel: the return button, the action buttons for description indices
    /// 0 and 1, and the money and gem attribute and cost icons.
    /// </summary>
    public Texture returnIcon;
    public Texture godFireIcon;
    public Texture challengeIcon;
    public Texture moneyIcon;
    public Texture gemIcon;

    /// <summary>
    /// Portrait display: the icon sprite is the fallback when there is no portrait URL, and iconTx
    /// with frameTx is shown once a portrait texture has downloaded.
    /// </summary>
    public UISprite icon;
    public UITexture iconTx;
    public UISprite frameTx;
    public UILabel godName;
    /// <summary>
    /// godStyle names the fallback sprite, and godRank caches the rank text that is formatted into
    /// godName.
    /// </summary>
    public int godStyle;
    public string godRank;
    public UILabel time;
    public UILabel crystal;

    /// <summary>
    /// SetButtonStatus only works on exactly four entries. It never touches entry 0.
    /// </summary>
    public List<UnityEngine.GameObject> items;
    /// <summary>
    /// Paired by position with imageIDs; LoadImages loads nothing unless both lists have the same
    /// count.
    /// </summary>
    public List<UITexture> loadImages;
    private List<int> imageIDs = new List<int>
    {
        31023,31023,31024,31024
    };

    public UIPanel kingdomPanel;
    public UIPanel noteRecordPanel;
    public ScrollInfoPanel infoPanel;
    /// <summary>
    /// The "Select" highlight children of the two tab buttons. They may be null, and every use
    /// checks for that.
    /// </summary>
    GameObject godSelected;
    GameObject noteSelected;

    /// <summary>
    /// Static, so it outlives a single screen instance. UpdateGodInfo compares it with the incoming
    /// rid to detect that another player has become god.
    /// </summary>
    private static string godRid;

    public static GodKingdomUI singleton;

    private void Awake()
    {
        // All setup is deferred. infoPanel is created before the trigger registration and the
        // final ShowDesc(3), because ShowDesc dereferences infoPanel.
        Scheduler.Call( () => {
            singleton = this;
            LoadImages();
            // Seeds godRid with the god current at opening, so the first trigger does not report
            // that god as a change.
            if (godInfo != null && godInfo.AsMapping["rid"] != null)
            {
                godRid = godInfo.AsMapping["rid"].AsString;
            }

            GameObject infoPanelOb = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject infoPanelCopy = GameObjectLoader.InstantiateLayer(infoPanelOb, transform);
            infoPanel = infoPanelCopy.GetComponent<ScrollInfoPanel>();
            infoPanel.AddAttribInfo("money", moneyIcon);
            infoPanel.AddAttribInfo("gem", gemIcon);
            // ShowDesc only clears and re-adds the button at index 1, so this return button stays
            // through every description switch.
            infoPanel.AddButton(returnIcon, (int index) => {
                Destroy(gameObject);
            });
            godBtn.ClickHandler += HandleGodBtnClickHandler;
            noteBtn.ClickHandler += HandleNoteBtnClickHandler;

            godSelected = U3DUtil.FindChild(godBtn.gameObject, "Select");
            noteSelected = U3DUtil.FindChild(noteBtn.gameObject, "Select");

            if (godSelected != null)
            {
                godSelected.SetActive(true);
            }
            // The key is prefixed with the instance id so that OnDestroy can remove exactly this
            // registration. A change to any of the three god fields re-runs UpdateGodInfo.
            Logic.ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "god_kingdom", new string[]
            { 
                "user_god_info",
                "user_god_skill_info",
                "user_god_power"
            }, new Task(UpdateGodInfo));
            Logic.ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "god_fire", new string[] { "god_fire" }, new Task(UpdateDesc));
            ShowGodInfo();
            // Index 3 is the plain god description, with no action button.
            ShowDesc(3);       
        });
    }

    void LoadImages()
    {

        // On a count mismatch nothing is hidden or loaded.
        if (loadImages.Count == imageIDs.Count)
        {
            for (int i = 0; i < imageIDs.Count; i++)
            {
                int id = imageIDs[i];
                UITexture image = loadImages[i];
                // Hidden until its texture arrives. The callback captures this iteration's image,
                // and the null check skips textures whose UITexture was destroyed before the
                // download finished.
                image.alpha = 0;

                ResourceCtr.DownLoad("Textures/monsterHalfIcon/monsterhalficon_" + id.ToString(), (UnityEngine.Object ob) => {
                    if (image == null)
                    {
                        return;
                    }
                    image.mainTexture = ob as Texture;
                    image.alpha = 1;
                }, ResourceCtr.PRIORITY.NORMAL);
            }
        }
    }


    /// <summary>
    /// Trigger callback for the god fields. It may announce a new god, then redraws the header and
    /// description and refreshes an open skill-set window.
    /// </summary>
    void UpdateGodInfo(object para, object[] list)
    {
        string rid = string.Empty;
        if (godInfo != null)
        {
            if(godInfo.AsMapping["rid"] !=null)
            {
                rid = godInfo.AsMapping["rid"].AsString;
            }
            // A hint appears only when a god was known before, the rid has changed, and the new
            // god is not the player. Example: godRid "A" with a new rid "B" belonging to someone
            // else closes GodKingdomSetSkill and shows GodChangeHint. If the new god is the
            // player, nothing is shown.
            if (!string.IsNullOrEmpty(godRid) && godRid != rid && rid!=Logic.ME.user.GetRid())
            {
                if (GodKingdomSetSkill.singleton != null)
                {
                    GodKingdomSetSkill.singleton.KillSelf();
                }
                if(singleton!=null)
                    GodChangeHint();
            }
        }
        // Updated after the comparison. With no godInfo this becomes empty, so the next change
        // raises no hint.
        godRid = rid;
        ShowGodInfo();
        ShowDesc(3);
        if (GodKingdomSetSkill.singleton != null)
        {
            GodKingdomSetSkill.singleton.UpDateDesc();
        }
    }

    /// <summary>
    /// Trigger callback for "god_fire". It redraws the description of the selected GodKingdomItem,
    /// if one is selected, and re-evaluates which items are enabled.
    /// </summary>
    public void UpdateDesc(object para, object[] list)
    {
        if (GodKingdomItem.selectedItem != null)
            ShowDesc(GodKingdomItem.selectedItem.index);
        SetButtonStatus();
    }

    void HandleNoteBtnClickHandler(GameObject sender)
    {
        // Switching to the record tab also resets the description, clears the item selection, and
        // requests the log from the server.
        ShowPanel(false);
        ShowDesc(3);
        InitButton();
        Logic.Operation.CmdGetGodKingdomLog.Go();
    }

    void HandleGodBtnClickHandler(GameObject sender)
    {
        ShowPanel(true);
    }

    void ShowPanel(bool isKingdom)
    {
        kingdomPanel.gameObject.SetActive(isKingdom);
        noteRecordPanel.gameObject.SetActive(!isKingdom);
        if (godSelected != null)
        {
            godSelected.SetActive(isKingdom);
        }
        if (noteSelected != null)
        {
            noteSelected.SetActive(!isKingdom);
        }
    }

    void Start()
    {
        Scheduler.Call(() => { });
    }

    void OnDestroy()
    {
        // The keys must match those built in Awake, or the triggers would keep calling into a
        // destroyed object.
        Scheduler.Call( () => {
            Logic.ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "god_fire");
            Logic.ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "god_kingdom");
        } );
    }

    /// <summary>
    /// index picks the content: 0 is the god fire with a light button, 1 is the challenge with a
    /// challenge button, 2 is the god description and also opens the skill-setting window, and 3 is
    /// the description only. Any other value sets empty text. Button 1 is cleared first so that
    /// switching never stacks action buttons.
    /// </summary>
    public void ShowDesc(int index)
    {
        if (infoPanel.isExsitButton(1))
        {
            infoPanel.ClearButton(1);
        }
        string str = string.Empty;
        if (index == 0)
        {
            infoPanel.AddButton(godFireIcon, (int sender) => {
                LightGodFire();
            });
            if (infoPanel.isExsitButton(1))
            {
                infoPanel.SetButtonCost(1, ScriptM.Formula<Logic.LPC.LPCValue>("CALC_COST_FOR_LIGHT_GOD_FIRE").AsMapping["cost"].AsInt, gemIcon);
                // The light button is usable only while the "god_fire" attribute is 0. The
                // description is told whether that attribute equals 1.
                if (Logic.ME.user.QueryAttrib("god_fire") == 0)
                {
                    GrayCtr.StopGray(infoPanel.GetButton(1));
                }
                else
                {
                    GrayCtr.StartGray(infoPanel.GetButton(1));
                }
            }
            str = Logic.GodKingdomM.GetGodFireDesc(Logic.ME.user.QueryAttrib("god_fire") == 1);
        }
        else if (index == 1)
        {
            // 挑战按钮可象征性的显示
            infoPanel.AddButton(challengeIcon, (int sender) => {
                ChallengeGod();
            });
            // Zero past challenges shows the button as free. Otherwise the price is that of the
            // next attempt; for example, times 2 asks the formula with 3. If the formula returns
            // null, no cost is set.
            int times = challTimes;
            if (infoPanel.isExsitButton(1) && times == 0)
            {
                infoPanel.SetButtonShowFree(1);
            }
            else if (infoPanel.isExsitButton(1) && times > 0 && ScriptM.Formula<Logic.LPC.LPCValue>("CALC_COST_FOR_START_GOD_COMBAT", times + 1) != null)
            {
                infoPanel.SetButtonCost(1, ScriptM.Formula<Logic.LPC.LPCValue>("CALC_COST_FOR_START_GOD_COMBAT", times + 1).AsMapping["cost"].AsInt, gemIcon);
            }

            // The challenge button is grayed when the player is the current god.
            if (isMeGod)
            {
                GrayCtr.StartGray(infoPanel.GetButton(1));
            }
            else
            {
                GrayCtr.StopGray(infoPanel.GetButton(1));
            }

            str = Logic.GodKingdomM.GetChallengeGodDesc(Logic.ME.GetRid(), times, godInfo);
        }
        else if (index == 2)
        {
            str = Logic.GodKingdomM.GetGodDesc(true, godInfo);
            ShowGodKingdomSetSkill();
        }
        else if (index == 3)
        {
            str = Logic.GodKingdomM.GetGodDesc(true, godInfo);
        }
        infoPanel.UpdateText(str);
    }

    /// <summary>
    /// True only when godInfo exists, has a "rid", and that rid equals the player's own.
    /// </summary>
    public static bool isMeGod
    {
        get
        {
            return godInfo != null &&
                godInfo.AsMapping["rid"] != null &&
                Logic.ME.user.GetRid() == godInfo.AsMapping["rid"].AsString;
        }
    }

    /// <summary>
    /// Returns the field only when it is a mapping, so callers only need to test for null.
    /// </summary>
    public static Logic.LPC.LPCValue godInfo
    {
        get
        {
            if (Logic.ME.user.Query("user_god_info") != null &&
                Logic.ME.user.Query("user_god_info").IsMapping)
            {
                return Logic.ME.user.Query("user_god_info");
            }
            return null;
        }
    }

    /// <summary>
    /// Challenge count from "god_combat_info". It reads as 0 when the record's "time" fails
    /// GameUtil.IsGetReward(time, 5), and when either the record or its "times" field is missing.
    /// </summary>
    public int challTimes
    {
        get
        {
            LPCValue val = Logic.ME.user.Query("god_combat_info");
            if (val != null && val.IsMapping)
            {
                if (val.AsMapping["time"] != null)
                {
                    int time = val.AsMapping["time"].AsInt;
                    if (!GameUtil.IsGetReward(time, 5))
                    {
                        return 0;
                    }
                }
                if (val.AsMapping["times"] != null)
                {
                    return val.AsMapping["times"].AsInt;
                }
            }
            return 0;
        }
    }

    void LightGodFire()
    {
        int cost = ScriptM.Formula<Logic.LPC.LPCValue>("CALC_COST_FOR_LIGHT_GOD_FIRE").AsMapping["cost"].AsInt;
        // The gem check runs before the confirm dialog, and the command is sent only when the
        // player confirms.
        if (cost > Logic.ME.user.QueryGem())
        {
            MessageM.ShowMessage(L.GodKingdomUI_1);
            return;
        }
        MenuFactory.ShowBoolDialog(string.Empty, string.Format(L.GodKingdomUI_2, cost), (GameObject dialog) => {
            Logic.Operation.CmdLightUserGodFire.Go();
        });
    }

    void ChallengeGod()
    {
        // The first challenge goes straight to Fight. Later ones are priced with the same
        // challTimes + 1 argument that ShowDesc displays, and they need a confirmation.
        if (challTimes > 0)
        {
            int cost = ScriptM.Formula<Logic.LPC.LPCValue>("CALC_COST_FOR_START_GOD_COMBAT", challTimes + 1).AsMapping["cost"].AsInt;
            if (cost > Logic.ME.user.QueryGem())
            {
                MessageM.ShowMessage(L.GodKingdomUI_3);
                return;
            }
            MenuFactory.ShowBoolDialog(string.Empty, string.Format(L.GodKingdomUI_4, cost), (GameObject dialog) =>
            {
                Fight();
            });
        }
        else
        {
            Fight();
        }
    }

    void Fight()
    {
        // Sets a "GodKingdom_Fight" flag of 1 on the user before the combat command is sent.
        Logic.ME.user.Set("GodKingdom_Fight", Logic.LPC.LPCValueFactory.Create(1));
        Logic.Operation.CmdStartGodCombat.Go();
    }

    void InitButton()
    {
        // Clears the static item selection so that UpdateDesc stops redrawing that item's
        // description.
        if (GodKingdomItem.selectedItem != null)
        {
            GodKingdomItem.selectedItem.Seleted(false);
            GodKingdomItem.selectedItem = null;
        }
    }

    void ShowGodKingdomSetSkill()
    {
        // Places the skill-setting window under the object named "Model". A saved skill_id opens
        // that skill; otherwise ShowDesc(0, 0, 0) is called, with 0 meaning nothing chosen at any
        // of the three tiers.
        ResourceCtr.DownLoad("prefabs/GodKingdom/GodKingdomSetSkillUI", (UnityEngine.Object prefab) =>
        {
            GameObject parent = GameObject.Find("Model");

            GameObject ob = GameObjectLoader.Instantiate(prefab as GameObject, parent.transform);
            if (ob != null && ob.GetComponent<GodKingdomSetSkill>() != null)
            {
                LPCValue val = Logic.ME.user.Query("user_god_skill_info");
                if (val != null && val.AsMapping["skill_id"] != null && val.AsMapping["skill_id"] != null)
                {
                    int godSkillID = val.AsMapping["skill_id"].AsInt;
                    ob.GetComponent<GodKingdomSetSkill>().ShowGodSkillSet(godSkillID);
                }
                else
                {
                    ob.GetComponent<GodKingdomSetSkill>().ShowDesc(0, 0, 0);
                }
            }
        }, ResourceCtr.PRIORITY.HIGHT);
    }

    /// <summary>
    /// Chooses a portrait: the player's own when the player is god, otherwise portrait_id when it
    /// is a positive int or a string other than "0". With no URL, for example portrait_id 0, the
    /// sprite named by godStyle is shown instead.
    /// </summary>
    void ShowIcon(LPCValue godInfo)
    {
        string iconUrl = string.Empty;
        if (godInfo != null && godInfo.AsMapping["rid"] != null)
        {
            if (godInfo.AsMapping["rid"].AsString == Logic.ME.GetRid())
            {
                iconUrl = TextureLoader.GetMyPortraitIcon();
            }
            else if (godInfo.AsMapping["portrait_id"] != null)
            {
                if (godInfo.AsMapping["portrait_id"].IsInt && godInfo.AsMapping["portrait_id"].AsInt > 0)
                {
                    iconUrl = TextureLoader.GetPlayerPortraitIcon(godInfo.AsMapping["portrait_id"].AsInt);
                }
                else if (godInfo.AsMapping["portrait_id"].IsString && godInfo.AsMapping["portrait_id"].AsString != "0")
                {
                    iconUrl = TextureLoader.GetPlayerPortraitIcon(godInfo.AsMapping["portrait_id"].AsString);
                }
            }
        }

        if (string.IsNullOrEmpty(iconUrl))
        {
            if (icon != null)
            {
                icon.spriteName = godStyle.ToString();
                icon.gameObject.SetActive(true);
                iconTx.gameObject.SetActive(false);
                frameTx.gameObject.SetActive(false);
            }
        }
        else
        {
            // The download can finish after the screen is gone, so the callback checks iconTx
            // first.
            ResourceCtr.DownLoad(iconUrl,  (UnityEngine.Object texture) => {
                if (iconTx == null)
                {
                    return;
                }
                iconTx.mainTexture = texture as Texture;
                iconTx.gameObject.SetActive(true);
                frameTx.gameObject.SetActive(true);
                icon.gameObject.SetActive(false);
            }, ResourceCtr.PRIORITY.NORMAL, 300);
        }
    }

    /// <summary>
    /// Does nothing without godInfo, and missing fields keep their previous values. Rank is read
    /// before the name is formatted, and style before ShowIcon, because both depend on those
    /// values.
    /// </summary>
    void ShowGodInfo()
    {
        if (godInfo == null)
        {
            return;
        }
        if (godInfo.AsMapping["rank"] != null)
        {
            godRank = godInfo.AsMapping["rank"].AsString;
        }
        if (godInfo.AsMapping["name"] != null)
        {
            godName.text = string.Format(L.GodKingdomUI_5, "[d9d9d9]",godRank, godInfo.AsMapping["name"].AsString);
        }
        if (godInfo.AsMapping["style"] != null)
        {
            godStyle = godInfo.AsMapping["style"].AsInt;
        }

        ShowIcon(godInfo);

        if (godInfo.AsMapping["time"] != null)
        {
            time.text = L.GodKingdomUI_6 + Logic.GodKingdomM.GetBeGodTime(godInfo.AsMapping["time"].AsInt);
        }
        GameObject rightTop = U3DUtil.FindChild(gameObject, "RightTop");
        if (rightTop != null)
        {
            // The "RightTop" child and the crystal count from "user_god_power" are shown only to
            // the player who is god.
            rightTop.SetActive(isMeGod);
        }
        if (isMeGod)
        {
            crystal.text = Logic.ME.user.QueryAttrib("user_god_power").ToString();
        }

        SetButtonStatus();
    }

    /// <summary>
    /// Static entry point. It downloads the screen prefab and instantiates it under the parent
    /// named by that string, or does nothing if that parent is absent.
    /// </summary>
    public static void Show()
    {
        ResourceCtr.DownLoad("prefabs/GodKingdom/GodKingdomUI", (UnityEngine.Object prefab) =>
        {
            GameObject parent = GameObject.Find("新界面");
            if (parent == null)
            {
                return;
            }
            GameObjectLoader.InstantiateLayer(prefab as GameObject, parent.transform);
        }, ResourceCtr.PRIORITY.HIGHT, 300);

    }

    public void SetGodRank(string rank)
    {
        // Sends the rank choice, then writes the rank into the mapping returned by godInfo and
        // updates the label, so the new rank shows without waiting for a trigger. The local update
        // only happens when a "rank" field already exists.
        Logic.Operation.CmdChoiceGodRank.Go(rank);
        if (godInfo != null && godInfo.AsMapping["rank"] != null)
        {
            if (godInfo.AsMapping["rank"] != null)
            {
                godInfo.AsMapping["rank"].AsString = rank;
            }
            godRank = rank;
            if (godName != null && godInfo.AsMapping["name"] != null)
            {
                godName.text = string.Format(L.GodKingdomUI_7, "[d9d9d9]",rank, godInfo.AsMapping["name"].AsString);
            }
            ShowDesc(3);
        }
    }

    void SetButtonStatus()
    {
        // Entry 3 is always disabled, entry 2 is enabled only for the god while "god_fire" is 1,
        // and entry 1 is enabled whenever "god_fire" is 1.
        if (items == null || items.Count != 4)
        {
            return;
        }
        ButtonStatus(false, 3);
        if (isMeGod && Logic.ME.user.QueryAttrib("god_fire") == 1)
        {
            ButtonStatus(true, 2);
        }
        else
        {
            ButtonStatus(false, 2);
        }
        if (Logic.ME.user.QueryAttrib("god_fire") == 1)
        {
            ButtonStatus(true, 1);
        }
        else
        {
            ButtonStatus(false, 1);
        }
    }

    void ButtonStatus(bool enable, int index)
    {
        if (items[index] == null)
        {
            return;
        }
        // Enabling removes the gray and adds a 106 by 106 by 1 collider if none exists, so the
        // item can receive clicks. Disabling grays the item and destroys its collider, so it
        // cannot be clicked.
        if (enable)
        {
            GrayCtr.StopGray(items[index]);
            if (items[index].gameObject.GetComponent<BoxCollider>() == null)
            {
                items[index].gameObject.AddComponent<BoxCollider>().size = new Vector3(106, 106, 1);
            }
        }
        else
        {
            GrayCtr.StartGray(items[index]);
            if (items[index].gameObject.GetComponent<BoxCollider>() != null)
            {
                Destroy(items[index].gameObject.GetComponent<BoxCollider>());
            }
        }
    }

    public static void OpenSelectRankDialog()
    {
        ResourceCtr.DownLoad("prefabs/GodKingdom/GodRankDialog", (UnityEngine.Object prefab) =>
        {
            GameObject parent = GameObject.Find("Model");

            if (parent != null)
            {
                GameObject ob = GameObjectLoader.InstantiateLayer(prefab as GameObject, parent.transform);
                GodRankDialog dialog = ob.GetComponent<GodRankDialog>();
                if (dialog != null)
                {
                    // Rank titles come from the player's "style" attribute and go to the dialog's
                    // ShowNames.
                    dialog.ShowNames(GodKingdomM.GetRanks(Logic.ME.user.QueryAttrib("style")));
                }
            }
        }, ResourceCtr.PRIORITY.HIGHT);
    }

    void GodChangeHint()
    {
        // Needs the new god's name. A missing rank is shown as empty text.
        if (godInfo == null || godInfo.AsMapping["name"] == null)
        {
            return;
        }
        string rank = string.Empty;
        if (godInfo.AsMapping["rank"] != null)
        {
            rank = godInfo.AsMapping["rank"].AsString;
        }
        MessageM.ShowMessage(string.Format(L.GodKingdomUI_8,rank,godInfo.AsMapping["name"].AsString));
    }
}
