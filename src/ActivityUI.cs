/*
 * Hosts the activity screen: a pageable column of menu buttons, each paired by position with an
 * ActivityPanel, plus a shared info panel whose reward button calls whichever getReward delegate
 * is set. Awake, deferred through Scheduler, builds the info panel and background, wires the
 * return and reward buttons, and asks the server for gem-return info, whose reply rebuilds the
 * menu. Start builds the menu, picks the first panel from the static quickSelectMenu or the first
 * active button, and hooks the page buttons. Panels reach back through the static singleton, for
 * example to drive the countdown label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Logic;

public class ActivityUI : MonoBehaviour
{
    public ScrollInfoPanel infoPanel;
    public Texture rewardBtn;
    public Texture returnBtn;
    public Texture buyBtn;
    public Texture getRewardBtn;

    public static ActivityUI singleton;

    private const int MENU_SIZE = 6;

    /// <summary>
    /// Buttons that were self-active when InitMenu ran, in menuBtns order; paging and quick
    /// selection index into this list, not into menuBtns.
    /// </summary>
    private List<GameObject> activityMenu = new List<GameObject>();

    public GetReward getReward;
    public GameObject rewardBtnOb;
    public GameObject menu;
    public List<CButton> menuBtns;
    public CButton prePage;
    public CButton nextPage;
    public List<ActivityPanel> activityPanels;

    public delegate void GetReward();

    public UILabel timeLabel;
    private int time = 0;

    /// <summary>
    /// Index in activityMenu of the first button on the visible page; MenuPageDown can clamp it to
    /// a value that is not a multiple of MENU_SIZE.
    /// </summary>
    private int menuIndex = 0;
    public int selectIndex = 0;
    /// <summary>
    /// Static, so it outlives instances; Start consumes it and resets it to empty.
    /// </summary>
    public static string quickSelectMenu;

    public UIGrid grid;

    public ActivityPanel _selectedPanel = null;
    public ActivityPanel selectedPanel
    {
        get { return _selectedPanel; }
        set
        {
            if (_selectedPanel != null)
            {
                _selectedPanel.Hide();
            }
            _selectedPanel = value;
            _selectedPanel.Show();
        }
    }

    void Awake()
    {
        Scheduler.Call(delegate
        {
            singleton = this;
            GameObject infoPanelPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject infoPanelObj = GameObjectLoader.InstantiateLayer(infoPanelPrefab, transform.FindChild("Panel"));
            infoPanel = infoPanelObj.GetComponent<ScrollInfoPanel>();

            GameObject backGroundPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Background");
            GameObject backGroundObj = GameObjectLoader.InstantiateLayer(backGroundPrefab, transform.FindChild("Panel"));

            // Return goes back to the main city when the current scene is the world map, and
            // otherwise closes the full-screen UI.
            infoPanel.AddButton(returnBtn, delegate(int index)
            {
                if (SceneM.currScene == "WorldMap")
                {
                    WorldMapControl.Back2MainCity();
                }
                else
                {
                    FullScreenUICtr.Close();
                }
            });

            // The button object is kept; its click only forwards to getReward when one is set.
            rewardBtnOb = infoPanel.AddButton(rewardBtn, delegate(int index)
            {
                if (getReward != null)
                {
                    getReward();
                }
            });

            // Keyed by type name so OnDestroy removes the same hook; each reply reruns InitMenu.
            MsgM.RegisterDoneHook("MSG_NOTIFY_GEM_RETURN_INFO", GetType().Name, delegate(string cmd, Logic.LPC.LPCValue para)
            {
                InitMenu();
            });

            Logic.Operation.CmdGetGemReturnInfo.Go();
        });
    }

    void Start()
    {
        Scheduler.Call(delegate
        {
            InitMenu();
            grid.Reposition();

            bool isQuickSelected = false;
            bool isRepos = false;

            // With no explicit target, Valentine is chosen when charge_vip/sum_score is positive
            // and the Valentine end time is after server time.
            if (String.IsNullOrEmpty(quickSelectMenu))
            {
                int sum_score = ME.user.dbase.Query("charge_vip/sum_score", 0);
                if (sum_score > 0 && ActivityM.GetValentineEndTime() > Communicate.ServerTime)
                {
                    quickSelectMenu = "Valentine";
                }
            }

            // A requested target hides the menu and shifts the panel even when no matching button
            // is found; clearing the static stops the next opening from repeating it.
            if (!String.IsNullOrEmpty(quickSelectMenu))
            {
                isQuickSelected = GetQuickSelectIndex();
                quickSelectMenu = string.Empty;
                menu.SetActive(false);
                isRepos = true;
            }
            // Falls back to the first button active in the hierarchy; if none is, selectIndex
            // keeps its current value.
            if (!isQuickSelected)
            {
                for (int i = 0; i < menuBtns.Count; i++)
                {
                    if (menuBtns[i].gameObject.activeInHierarchy)
                    {
                        selectIndex = i;
                        break;
                    }
                }
            }

            SetMenuSelected(selectIndex);

            selectedPanel = activityPanels[selectIndex];
            if (isRepos == true)
            {
                selectedPanel.GetComponentInChildren<UIPanel>().transform.localPosition = new Vector3(0, 40, 0);
            }

            prePage.ClickHandler += MenuPageUp;
            nextPage.ClickHandler += MenuPageDown;
        });
    }
    /// <summary>
    /// Maps the key to a localized menu title, finds the first activityMenu button showing it,
    /// moves menuIndex to the start of its page (position 9 gives 9 - 9 % 6 = 6) and sets
    /// selectIndex to its position in menuBtns. An unknown key leaves the title empty, which never
    /// matches, so it returns false.
    /// </summary>
    private bool GetQuickSelectIndex()
    {
        string menu_name = string.Empty;
        if (quickSelectMenu == "InvestGem")
        {
            menu_name = L.ACTIVITYUI_MENU_14;
        }
        else if (quickSelectMenu == "ChargeReward")
        {
            menu_name = L.ACTIVITYUI_MENU_2;
        }
        else if (quickSelectMenu == "MorrowLogin")
        {
            menu_name = L.ACTIVITYUI_MENU_17;
        }
        else if (quickSelectMenu == "Valentine")
        {
            menu_name = L.ACTIVITYUI_MENU_19;
        }
        else if (quickSelectMenu == "GemReward")
        {
             menu_name = L.ACTIVITYUI_MENU_11;
        }

        for (int i = 0; i < activityMenu.Count; i++)
        {
            if (FindSelectIndex(activityMenu[i].gameObject, menu_name))
            {
                menuIndex = i - i % MENU_SIZE;
                for (int j = 0; j < menuBtns.Count; j++)
                {
                    if (FindSelectIndex(menuBtns[j].gameObject, menu_name))
                    {
                        selectIndex = j;
                        break;
                    }
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Matches when the "Label" child has a LocalizeCtr whose key resolves through L._ to the given
    /// text; an empty key never matches.
    /// </summary>
    private bool FindSelectIndex(GameObject menuBtn, string key)
    {
        if (!string.IsNullOrEmpty(key))
         {
            GameObject child = U3DUtil.FindChild(menuBtn, "Label");
            if (child != null && child.GetComponent<LocalizeCtr>() != null)
            {
                LocalizeCtr loc = child.GetComponent<LocalizeCtr>();
                if (loc != null && L.@_(loc.r) == key)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void OnDestroy()
    {
        Scheduler.Call(delegate
        {
            MsgM.RemoveDoneHook("MSG_NOTIFY_GEM_RETURN_INFO", GetType().Name);
        });
    }

    void Update()
    {
        if (this.time <= 0) return;

        TimeSpan ts = GameUtil.GetTimeSpan(this.time);
        timeLabel.text = string.Format("[ffc75a]" + L.ActivityUI_1, ts.Hours, ts.Minutes);
    }

    /// <summary>
    /// Steps back one page, clamping at 0: 8 goes to 2, then to 0.
    /// </summary>
    void MenuPageUp(GameObject sender)
    {
        if (this.menuIndex <= 0) return;
        this.menuIndex -= MENU_SIZE;
        if (this.menuIndex < 0) this.menuIndex = 0;
        this.ShowMenu(menuIndex);
    }

    /// <summary>
    /// Steps forward but never past Count - MENU_SIZE, so the last page is full: with 14 buttons, 0
    /// goes to 6, then 12 is clamped to 8, showing buttons 8 to 13.
    /// </summary>
    void MenuPageDown(GameObject sender)
    {
        if (this.menuIndex >= this.activityMenu.Count - MENU_SIZE) return;
        this.menuIndex += MENU_SIZE;
        if (this.menuIndex > this.activityMenu.Count - MENU_SIZE) this.menuIndex = this.activityMenu.Count - MENU_SIZE;
        this.ShowMenu(menuIndex);
    }

    /// <summary>
    /// Only the SelectOb child of the button at index is turned on; an out-of-range index turns
    /// them all off.
    /// </summary>
    void SetMenuSelected(int index)
    {
        for (int i = 0; i < menuBtns.Count; i++)
        {
            if (index == i)
            {
                menuBtns[i].transform.FindChild("SelectOb").gameObject.SetActive(true);
            }
            else
            {
                menuBtns[i].transform.FindChild("SelectOb").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pairs menuBtns[i] with activityPanels[i] up to the shorter list, skipping null buttons: the
    /// panel gets the button's ActivityMenuHint, runs Init and UpdateHint, and the button's click
    /// switches to that panel.
    /// </summary>
    void InitMenu()
    {
        for (int i = 0; i < menuBtns.Count; i++)
        {
            if (activityPanels.Count <= i)
            {
                break;
            }

            if (menuBtns[i] == null)
            {
                continue;
            }

            // Copy of the loop variable so each click handler keeps its own position.
            int index = i;

            activityPanels[i].menuHint = menuBtns[i].gameObject.GetComponent<ActivityMenuHint>();
            activityPanels[i].Init();
            activityPanels[i].UpdateHint();

            menuBtns[i].ClickHandler += delegate(GameObject sender)
            {
                if (selectIndex != index)
                {
                    selectIndex = index;
                    SetMenuSelected(index);
                    selectedPanel = activityPanels[index];
                }
            };

            if (menuBtns[i].gameObject.activeSelf)
            {
                // The IndexOf check keeps a button from being listed twice when InitMenu runs
                // again on the gem-return reply.
                if (this.activityMenu.IndexOf(menuBtns[i].gameObject) == -1)
                {
                    this.activityMenu.Add(menuBtns[i].gameObject);
                }
            }
        }

        this.ShowMenu(menuIndex);
    }

    /// <summary>
    /// With at most one page the paging buttons are hidden; otherwise previous is grayed on the
    /// first page, next on the last, and only buttons index to index + MENU_SIZE - 1 stay active.
    /// </summary>
    private void ShowMenu(int index)
    {
        if (this.activityMenu.Count <= MENU_SIZE)
        {
            this.prePage.gameObject.SetActive(false);
            this.nextPage.gameObject.SetActive(false);
            return;
        }
        this.prePage.gameObject.SetActive(true);
        this.nextPage.gameObject.SetActive(true);

        if (index <= 0)
        {
            GrayCtr.StartGray(this.prePage.gameObject);
        }
        else
        {
            GrayCtr.StopGray(this.prePage.gameObject);
        }

        if (index >= this.activityMenu.Count - MENU_SIZE)
        {
            GrayCtr.StartGray(this.nextPage.gameObject);
        }
        else
        {
            GrayCtr.StopGray(this.nextPage.gameObject);
        }

        for (int i = 0; i < this.activityMenu.Count; i++)
        {
            if (i >= index && i < index + MENU_SIZE)
            {
                this.activityMenu[i].SetActive(true);
            }
            else
            {
                this.activityMenu[i].SetActive(false);
            }
        }
        grid.Reposition();
    }

    /// <summary>
    /// Only zero clears the label; a negative value leaves the last drawn text.
    /// </summary>
    public void ShowCountDown(int t)
    {
        this.time = t;
        if (this.time == 0 && this.timeLabel != null)
        {
            this.timeLabel.text = string.Empty;
        }
    }
}
