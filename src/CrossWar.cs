/*
 * Runs the cross-server war screen: three tab buttons over matching panels, a shared text panel
 * that shows either chat or clicked player details, and a stage countdown label refreshed every
 * frame. Awake's scheduled setup picks the starting tab from the static selectIndex, so a reopened
 * screen returns to the last tab. The fighting-detail hook and the chat event are keyed to this
 * instance and released in OnDestroy. The static isFighting and inTeam flags and the isChat flag
 * are shared with CrossWarFight and the player widgets.
 */
using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;

public class CrossWar : MonoBehaviour
{
    public List<GameObject> menuBtns;
    public List<GameObject> panels;
    public GameObject crossFightingPanel;
    private ScrollInfoPanel infoPanel;
    public UILabel timeLabel;
    public Texture returnTex;
    public Texture chatTex;

    /// <summary>
    /// CrossWarFight and the player widgets reach the textures, isChat and ShowInfo through this.
    /// </summary>
    public static CrossWar singleton;
    public static bool isFighting = false;
    public static bool inTeam = false;
    /// <summary>
    /// Detail clicks set this false, so new chat stops replacing the shown text and ShowInfo stops
    /// scrolling to the end.
    /// </summary>
    public bool isChat = true;

    private string[] menuBtnName = 
    {
        L.CrossWar_16,
        L.CrossWar_17,
        L.CrossWar_18
    };

    /// <summary>
    /// Static, so the chosen tab outlives this object; -1 means no tab is showing.
    /// </summary>
    public static int selectIndex = 0;

    void Awake()
    {
        Scheduler.Call(delegate
        {
            singleton = this;
            // 玩家在本区的参战队伍中（cross_war/in_team）
            inTeam = ME.user.dbase.Query("cross_war/in_team", 0) != 0;

            InitMenuBtn();
            GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject go = GameObjectLoader.InstantiateLayer(prefab, transform);
            infoPanel = go.GetComponent<ScrollInfoPanel>();
            infoPanel.scrollText.maxWidth = 600;

            // Tab 0 is gray for players outside the team, and MenuClicked ignores gray buttons, so
            // a remembered 0 would open nothing; tab 1 is used instead.
            if (!inTeam && selectIndex == 0)
            {
                selectIndex = 1;
            }
            int index = selectIndex;
            // Reset to -1 so MenuClicked's same-tab check cannot return early and it never hides
            // panels[-1].
            selectIndex = -1;
            MenuClicked(menuBtns[index]);
            if (isFighting)
            {
                crossFightingPanel.SetActive(true);
            }

            ClearButtons();
            MsgM.RegisterDoneHook("MSG_CROSS_FIGHTING_DETAIL", gameObject.GetInstanceID().ToString(), ShowCrossFight);

            ChatRoomM.eventNewChat += OnNewChat;
        });
    }
    /// <summary>
    /// Skipped while the fight panel is open, because CrossWarFight refreshes its own panel on the
    /// same event.
    /// </summary>
    void OnNewChat(LPCValue msg)
    {
        if (isChat && !crossFightingPanel.activeInHierarchy)
        {
            ShowInfo(CrossWarM.chatMsg);
        }
    }
    void Update()
    {
        if (timeLabel != null)
        {
            timeLabel.text = "[ffc75a]" + GetTimeDesc();
        }
    }

    /// <summary>
    /// Chooses a status line from the cross stage and, in group or final, the round stage;
    /// unmatched cases return an empty string.
    /// </summary>
    public static string GetTimeDesc()
    {
        switch (CrossWarM.GetCrossStage())
        {
            case "group_prepare":
                {
                    return L.CrossWar_1 + GetTimeDesc((CrossWarM.GetCrossStageTime() - Communicate.ServerTime));
                }
            case "group":
                {
                    if (!CrossWarM.IsCrossGroupFinished())
                    {
                        if (CrossWarM.GetRoundStage() == "rest")
                        {
                            return L.CrossWar_2 + GetTimeDesc(CrossWarM.GetFinalRoundStage().AsMapping["timeout"].AsInt - Communicate.ServerTime);
                        }
                        else if (CrossWarM.GetRoundStage() == "gaming")
                        {
                            return L.CrossWar_3;
                        }
                    }
                    else
                    {
                        // Indexed by DayOfWeek, where Sunday is 0, so these seven entries must run
                        // Sunday first.
                        string[] dayMsg = { L.CrossWar_4, L.CrossWar_5, L.CrossWar_6, L.CrossWar_7, L.CrossWar_8, L.CrossWar_9, L.CrossWar_10 };
                        DateTime start = GameUtil.GetServerTime(CrossWarM.GetCrossStageTime());
                        return string.Format(L.CrossWar_11, dayMsg[Convert.ToInt16(start.DayOfWeek)], start.ToString("HH：mm"));
                    }
                    break;
                }
            case "final_prepare":
                {
                    return L.CrossWar_12 + GetTimeDesc((CrossWarM.GetCrossStageTime() - Communicate.ServerTime));
                }
            case "final":
                {
                    if (CrossWarM.GetRoundStage() == "rest")
                    {
                        if (CrossWarM.GetFinalServer(1).Count == 0)
                        {
                            return L.CrossWar_13 + GetTimeDesc(CrossWarM.GetFinalRoundStage().AsMapping["timeout"].AsInt - Communicate.ServerTime);
                        }
                        return L.CrossWar_14;
                    }
                    else if (CrossWarM.GetRoundStage() == "gaming")
                    {
                        return L.CrossWar_15;
                    }
                    break;
                }
        }
        return string.Empty;
    }

    /// <summary>
    /// Seconds to hours, minutes and seconds with full-width colons: 7325 gives 02：02：05, zero or
    /// less gives all zeros, and hours are not wrapped, so 90000 gives 25：00：00.
    /// </summary>
    private static string GetTimeDesc(int t)
    {
        if (t <= 0) return "00：00：00";
        return string.Format("{0}：{1}：{2}", (t / 3600).ToString("D2"), (t % 3600 / 60).ToString("D2"), (t % 3600 % 60).ToString("D2"));
    }

    /// <summary>
    /// Marks the war as fighting, opens the fight panel and reruns InitMenuBtn so the gray state of
    /// tabs 0 and 2 follows current data.
    /// </summary>
    private void ShowCrossFight(string cmd, LPCValue para)
    {
        isFighting = true;
        crossFightingPanel.SetActive(true);
        InitMenuBtn();
    }

    void OnDestroy()
    {
        MsgM.RemoveDoneHook("MSG_CROSS_FIGHTING_DETAIL", gameObject.GetInstanceID().ToString());
        ChatRoomM.eventNewChat -= OnNewChat;
    }

    public ScrollInfoPanel InfoPanel
    {
        get { return infoPanel; }
    }

    /// <summary>
    /// Tab 0 is grayed outside the team and tab 2 during the final match; gray tabs cannot be
    /// selected.
    /// </summary>
    void InitMenuBtn()
    {
        foreach (GameObject btn in menuBtns)
        {
            btn.GetComponent<CButton>().ClickHandler += MenuClicked;
            btn.GetComponentInChildren<UILabel>().text = menuBtnName[menuBtns.IndexOf(btn)];
        }
        if (!inTeam)
        {
            GrayCtr.StartGray(menuBtns[0]);
        }
        else
        {
            GrayCtr.StopGray(menuBtns[0]);
        }
        if (CrossWarM.IsFinalMatch())
        {
            GrayCtr.StartGray(menuBtns[2]);
        }
        else
        {
            GrayCtr.StopGray(menuBtns[2]);
        }
    }

    /// <summary>
    /// Ignores the active or a gray tab; otherwise hides the old panel and its Selected marker,
    /// then shows the new pair.
    /// </summary>
    void MenuClicked(GameObject sender)
    {
        if (selectIndex == menuBtns.IndexOf(sender) || GrayCtr.IsGray(sender)) return;
        if (selectIndex >= 0)
        {
            panels[selectIndex].SetActive(false);
            U3DUtil.FindChild(menuBtns[selectIndex], "Selected").SetActive(false);
        }
        selectIndex = menuBtns.IndexOf(sender);
        U3DUtil.FindChild(menuBtns[selectIndex], "Selected").SetActive(true);
        panels[selectIndex].SetActive(true);
    }

    /// <summary>
    /// Return stores cross_war_panel as 1 before the close-scene command; the chat button appears
    /// only from level 20.
    /// </summary>
    public void ClearButtons()
    {
        infoPanel.ClearButton();
        infoPanel.AddButton(returnTex, delegate(int index)
        {
            ME.user.Set("cross_war_panel", LPCValueFactory.Create(1));
            Operation.CmdCrossCloseScene.Go();
        });

        if (ME.user.QueryAttrib("level") >= 20)
        {
            infoPanel.AddButton(chatTex, delegate(int index)
            {
                TypeChatDialog.ShowChatDialog(L.CHATDIALOG_1, delegate(string text, int sandType)
                {
                    OnSend(text, sandType);
                });
                isChat = true;
                ShowInfo(CrossWarM.chatMsg);
                infoPanel.scrollText.ShowLastText();
            });
        }
    }

    void OnSend(string text, int sandType)
    {
        text = text.Trim();
        // The verbatim literal matches the two characters backslash and n, not a line break.
        text = text.Replace(@"\n", string.Empty);//去掉含有的 "\n"
        if (string.IsNullOrEmpty(text)) return;
        string err = ChatUIM.canSay;
        // A nonempty canSay text blocks sending and is shown instead, except for send type 1.
        if (!string.IsNullOrEmpty(err) && sandType != 1)
        {
            infoPanel.AddString(err);
            return;
        }
        ChatUIM.Send(text, sandType);
    }

    /// <summary>
    /// Jumps to the last line only in chat mode.
    /// </summary>
    public void ShowInfo(string msg)
    {
        infoPanel.UpdateText(msg);
        if (isChat)
        {
            infoPanel.scrollText.ShowLastText();
        }
    }

    public void ShowInfo(List<string> msg)
    {
        infoPanel.UpdateText(msg);
        if (isChat)
        {
            infoPanel.scrollText.ShowLastText();
        }
    }
}
