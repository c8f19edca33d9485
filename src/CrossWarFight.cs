/*
 * Shows one live cross-war bout: two team rows, a round label, a countdown to the next fight and
 * its own info panel for chat and player details. Awake builds that panel with textures from
 * CrossWar.singleton, so that screen must already be set up. Start registers for fighting-detail
 * messages, each of which refreshes the timer, labels and players. Once team 1 has a result, the
 * panel hides itself after five seconds and clears CrossWar.isFighting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;

public class CrossWarFight : MonoBehaviour {

    public UILabel title;
    public UILabel time;
    public UILabel round;
    public CrossWarFightTeam team1;
    public CrossWarFightTeam team2;
    public ScrollInfoPanel infoPanel;

    public static CrossWarFight singleton;

    /// <summary>
    /// Server time of the next fight; Update counts down to it.
    /// </summary>
    private int nextTime;

    /// <summary>
    /// Indexed by GetFightingRound, so rounds 0 to 5 are valid; rounds 4 and 5 share one label.
    /// </summary>
    private string[] roundName = new string[]{
        L.CrossWarFight_3,
        L.CrossWarFight_4,
        L.CrossWarFight_5,
        L.CrossWarFight_6,
        L.CrossWarFight_7,
        L.CrossWarFight_7
    };

    void Awake()
    {
        Scheduler.Call(delegate
        {
            singleton = this;

            GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject go = GameObjectLoader.InstantiateLayer(prefab, transform);
            infoPanel = go.GetComponent<ScrollInfoPanel>();
            infoPanel.scrollText.maxWidth = 600;

            // Leaves spectating, hides this panel and hands chat display back to CrossWar's info
            // panel.
            infoPanel.AddButton(CrossWar.singleton.returnTex, delegate(int index)
            {
                Operation.CmdCrossCancleLookOn.Go();
                gameObject.SetActive(false);
                CrossWar.singleton.isChat = true;
                CrossWar.singleton.ShowInfo(CrossWarM.chatMsg);
            });

            if (ME.user.QueryAttrib("level") >= 20)
            {
                infoPanel.AddButton(CrossWar.singleton.chatTex, delegate(int index)
                {
                    TypeChatDialog.ShowChatDialog(L.CHATDIALOG_1, delegate(string text, int sandType)
                    {
                        OnSend(text, sandType);
                    });
                    CrossWar.singleton.isChat = true;
                    infoPanel.UpdateText(CrossWarM.chatMsg);
                    infoPanel.scrollText.ShowLastText();
                });
            }

            InitLabel();
            ChatRoomM.eventNewChat += OnNewChat;
        });
    }
    void OnNewChat(LPCValue msg)
    {
        if (CrossWar.singleton.isChat && gameObject.activeInHierarchy)
        {
            infoPanel.UpdateText(CrossWarM.chatMsg);
            infoPanel.scrollText.ShowLastText();
        }
    }
    void OnSend(string text, int sandType)
    {
        text = text.Trim();
        text = text.Replace(@"\n", string.Empty);//去掉含有的 "\n"
        if (string.IsNullOrEmpty(text)) return;
        string err = ChatUIM.canSay;
        if (!string.IsNullOrEmpty(err) && sandType != 1)
        {
            infoPanel.AddString(err);
            return;
        }
        ChatUIM.Send(text, sandType);
    }
    // Use this for initialization
    void Start()
    {
        Scheduler.Call(delegate
        {
            nextTime = CrossWarM.GetNextFightingTime();
            InitPlayers();

            MsgM.RegisterDoneHook("MSG_CROSS_FIGHTING_DETAIL", gameObject.GetInstanceID().ToString(), delegate(string cmd, LPCValue para)
            {
                // The timer is not moved while the player has COMBAT status.
                if (!ME.user.status.CheckStatus("COMBAT"))
                {
                    nextTime = CrossWarM.GetNextFightingTime();
                }
                InitLabel();
                InitPlayers();
                // 分出胜负后关闭
                if (CrossWarM.GetTeamResult(1) != 0 && gameObject.activeInHierarchy)
                {
                    StartCoroutine(ClosePanel());
                }
            });
        });
    }

    /// <summary>
    /// Runs on every activation, so reopening resets the timer and returns the panel to chat mode
    /// at the last line.
    /// </summary>
    void OnEnable()
    {
        nextTime = CrossWarM.GetNextFightingTime();
        CrossWar.singleton.isChat = true;
        infoPanel.UpdateText(CrossWarM.chatMsg);
        infoPanel.scrollText.ShowLastText();
    }

    void OnDestroy()
    {
        MsgM.RemoveDoneHook("MSG_CROSS_FIGHTING_DETAIL", gameObject.GetInstanceID().ToString());
        ChatRoomM.eventNewChat -= OnNewChat;
    }

    /// <summary>
    /// The wait leaves the WIN and LOSE marks visible before hiding.
    /// </summary>
    IEnumerator ClosePanel()
    {
        yield return new WaitForSeconds(5);
        CrossWar.isFighting = false;
        gameObject.SetActive(false);
    }

    void Update()
    {
        // For example, 125 seconds left fills the format with 02 and 05; a rest stage overrides
        // the countdown, and zero or less shows the expired text.
        int t = nextTime - Communicate.ServerTime;
        if (CrossWarM.GetRoundStage() == "rest")
        {
            time.text = L.CrossWarFight_9;
        }
        else if (t <= 0)
        {
            time.text = L.CrossWarFight_1;
        }
        else
        {
            time.text = string.Format(L.CrossWarFight_2, (t / 60).ToString("D2"), (t % 60).ToString("D2"));
        }
    }

    void InitLabel()
    {
        title.text = string.Format(L.CrossWarFight_8, CrossWarM.GetGroupName());
        round.text = roundName[CrossWarM.GetFightingRound()];
    }

    void InitPlayers()
    {
        LPCValue v = CrossWarM.GetCrossFightingDetail();
        if (v == null) return;
        // Reverse formation swaps screen sides: team1 shows side 2 data, while ids still follow
        // the data side for death and result lookups.
        if (CrossWarM.IsReverseFormation())
        {
            team1.SetData(2, v.AsMapping["dist2"].AsString, v.AsMapping["formation2"]);
            team2.SetData(1, v.AsMapping["dist1"].AsString, v.AsMapping["formation1"]);
        }
        else
        {
            team1.SetData(1, v.AsMapping["dist1"].AsString, v.AsMapping["formation1"]);
            team2.SetData(2, v.AsMapping["dist2"].AsString, v.AsMapping["formation2"]);
        }
    }
}
