/*
 * Drives the in-match tournament view. It is visible only while the user holds the TOURNAMENT
 * status and TournamentM reports a fight in progress, and a dbase trigger on "status" and
 * "tournament" toggles it as those change. Start builds up to three left/right fighter pairs from
 * cloned templates and an info panel with return, chat and pray buttons. It also registers message
 * hooks that append battle and chat lines, refresh labels and fighters, and open the ranking
 * panel. Update rewrites the round countdown every frame from the step, the round number and the
 * server time. OnDestroy removes every hook and the trigger, using the same instance-ID key.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Logic;
using Logic.LPC;
using static Logic.Operation;

public class TournamentFight : MonoBehaviour
{
	/// <summary>
	/// PLAYER_NUM is the number of fighter pairs, so the view has twice as many slots. PRAY_COUNT
	/// and BURST_COUNT cap the uses shown as remaining.
	/// </summary>
	private const int PLAYER_NUM = 3;
	private const int PRAY_COUNT = 5;
	private const int BURST_COUNT = 3;
	/// <summary>
	/// Total number of rounds. Update subtracts the current round from it to show how many rounds
	/// are left.
	/// </summary>
	private const int TOTOL_ROUND = 25;

	public UILabel titleLabel ;
	public UILabel roundLabel ;
	public UILabel fightLabel1 ;
	public UILabel fightLabel2 ;
	public UILabel leftTimeLabel ;
	public GameObject fightBtn ;
	public GameObject reportBtn ;
	public GameObject topPanel ;

	public GameObject player1 ;
	public GameObject player2 ;
	private GameObject prayEffect;
	// 祈祷按钮
	public Texture prayBtn ;
	// 退出按钮
	public Texture returnBtn ;
	// 喊话按钮
	public Texture charBtn ;
	
	public Texture moneyIcon;
	public Texture gemIcon;

	/// <summary>
	/// Set in Awake to the latest instance, so other code can reach the open view.
	/// </summary>
	public static TournamentFight singleton;

	private ScrollInfoPanel infoPanel;
	/// <summary>
	/// Filled in pair order: left 0, right 0, left 1, right 1, and so on. UpdatePlayers relies on
	/// this order.
	/// </summary>
	private List<TournamentPlayer> players = new List<TournamentPlayer>() ;
	/// <summary>
	/// -1 marks that no count has been seen yet, so the first UpdateLabels call records the count
	/// without playing the pray effect.
	/// </summary>
	private int prayCount = -1;
	/// <summary>
	/// Set during an odd step that still has time left, and cleared during an even step that still
	/// has time left. Update uses it to choose between a countdown and the static round text once
	/// the even step's time runs out.
	/// </summary>
	private bool timeZero = false;
	
	void Awake()
	{
		singleton = this;
		// Clearing the cached ranking here makes the report button query the server again for each
		// new view.
		TournamentM.tournamentTop = null;
		// 进出赛场（TOURNAMENT 状态）或比赛开始、结束时显示或隐藏
		ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new string[] { "status", "tournament" }, new Task(delegate(object para, object[] list)
		{
			gameObject.SetActive(ME.user.status.CheckStatus("TOURNAMENT") && TournamentM.IsFighting());
		}));
		// Start runs only once the object is active, so a view deactivated here builds itself
		// later, when the trigger reactivates it.
		if(!ME.user.status.CheckStatus("TOURNAMENT") || !TournamentM.IsFighting())
		{
			gameObject.SetActive(false);
			return ;
		}
	}
	void Start()
	{
		// These three calls do not use infoPanel, so they can run before it exists. SetPrayCost
		// does use it, so it runs only after the panel and its buttons have been added.
		UpdateLabels();
		InitPlayers();
		InitButtons();
		
		GameObject prefabBg = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Background");
		GameObjectLoader.InstantiateLayer(prefabBg, transform.FindChild("Panel"));
		
		GameObject prefabInfoPanel = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
		GameObject infoPanelObj = GameObjectLoader.InstantiateLayer (prefabInfoPanel, transform.FindChild("Panel"));
		infoPanel = infoPanelObj.GetComponent<ScrollInfoPanel>();
		
		infoPanel.AddButton(returnBtn, 
		                    delegate(int index) 
		                    {
								CmdChangeTournamentFocusStatus.Go(0);
							});

		infoPanel.AddButton(charBtn, delegate(int index) 
		{
			TypeChatDialog.ShowChatDialog(string.Empty, delegate(string content, int sandType) 
			{
				// Blank input is dropped. A non-empty ChatUIM.canSay string is shown locally
				// instead of sending, and anything else is word-filtered and sent on type 3, the
				// only type the msg_channel hook shows.
				content = content.Trim();
				if(string.IsNullOrEmpty(content))
				{
					return ;
				}

				string canSayStr = ChatUIM.canSay;
				if(!string.IsNullOrEmpty(canSayStr))
				{
					infoPanel.AddString(canSayStr);
					return ;
				}

				content = BanWordM.GenHarmoniousWord(content);
				ChatUIM.Send(content, 3);
			});
		});

		infoPanel.AddButton(prayBtn, delegate(int index) 
		                    {
								// The price depends on how many prays the user has used. "money"
								// is checked before "gem", and if neither key is present the
								// prompt shows an empty currency and a price of 0.
								LPCValue cost = ScriptM.Formula<LPCValue>("CALC_TOURNAMENT_PRAY_COST", TournamentM.GetUserPrayCount());
								string currency = string.Empty ;
								int price = 0 ;
								if(cost.AsMapping.ContainsKey("money"))
								{
									currency = L.TournamentFight_1;
									price = cost.AsMapping["money"].AsInt;
								}
								else if(cost.AsMapping.ContainsKey("gem"))
								{
									currency = L.TournamentFight_2;
									price = cost.AsMapping["gem"].AsInt;
								}

								// The remaining blessings are PRAY_COUNT minus the used count.
								MenuFactory.ShowBoolDialog(string.Format(L.TournamentFight_3, "[b6ff83]", PRAY_COUNT - TournamentM.GetUserPrayCount()),
								                           string.Format(L.TournamentFight_4, price, currency),
								                           delegate(GameObject dialog) 
								                           {
									// The parameters 0, 0 differ from the lobby's pray request,
									// which uses 0, 1.
									CmdBuySpesialTournamentStatus.Go(0, 0);
								} );
							});

		SetPrayCost() ;

		infoPanel.AddAttribInfo("money", moneyIcon);
		infoPanel.AddAttribInfo("gem", gemIcon);	
		
		MsgM.RegisterDoneHook("msg_notify_activity_time", gameObject.GetInstanceID().ToString(), delegate(string cmd, LPCValue para) 
		                      {
			if(para.AsMapping["task_name"].AsString == "tournament")
			{
				SetPrayCost();
				UpdateLabels();
				UpdatePlayers();
			}
			
		});

		MsgM.RegisterDoneHook("msg_notify_tournament_msg", gameObject.GetInstanceID().ToString(), delegate(string cmd, LPCValue para) 
		                      {
			string msg = "[d9d9d9]" + L.TournamentFight_18 + para.AsMapping["msg"].AsString;
			infoPanel.AddString(msg);
		});
		
		MsgM.RegisterDoneHook("msg_channel", gameObject.GetInstanceID().ToString(), delegate(string cmd, LPCValue para) 
		{
			// Only type 3 messages with non-empty text reach the cache and the panel, so other
			// chat channels never show here.
			if(para.AsMapping["type"].AsInt != 3 || string.IsNullOrEmpty(para.AsMapping["message"].AsString))
			{
				return ;
			}

			TournamentM.AddCharMsg(para);
			infoPanel.AddString(ChatUIM.ConvertMessage(para));

		});
		
		MsgM.RegisterDoneHook("msg_notify_tournament_top", gameObject.GetInstanceID().ToString(), delegate(string cmd, LPCValue para) 
		                      {
			// Shows the ranking panel with whatever data arrives, including the reply to the
			// report button's query.
			topPanel.SetActive(true);
			topPanel.GetComponent<TournamentTop>().SetData(para);
		});

		infoPanel.scrollText.maxWidth = 600f;
		// Replays the battle log already gathered in TournamentM before scrolling to the newest
		// line.
		infoPanel.UpdateText(TournamentM.tournamentMsg) ;
		infoPanel.scrollText.ShowLastText();
	}

	void OnDestroy()
	{
		MsgM.RemoveDoneHook("msg_notify_activity_time", gameObject.GetInstanceID().ToString());
		MsgM.RemoveDoneHook("msg_notify_tournament_msg", gameObject.GetInstanceID().ToString());
		MsgM.RemoveDoneHook("msg_notify_tournament_top", gameObject.GetInstanceID().ToString());
		MsgM.RemoveDoneHook("msg_channel", gameObject.GetInstanceID().ToString());
		ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
	}
	
	void Update()
	{
		// With a step of zero or below, the text is always the knockout label. Otherwise, an odd
		// step with time left shows the countdown with round TOTOL_ROUND minus (round - 1). For
		// example, at round 3 with 90 seconds left, it shows 23 and 01:30.
		if(TournamentM.GetStep() <= 0)								// 淘汰赛
		{
			 roundLabel.text = L.TournamentFight_5 ;
		}
		else if(TournamentM.GetStep() % 2 == 1 && TournamentM.GetNextRoundTime() - Communicate.ServerTime > 0)		// 精英赛 正好到时间点
		{
			timeZero = true ;
			TimeSpan t = new TimeSpan(0, 0, TournamentM.GetNextRoundTime() - Communicate.ServerTime);
			roundLabel.text = string.Format(L.TournamentFight_6, TOTOL_ROUND - (TournamentM.GetRound() - 1), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
		}
		else
		{	// 剩余时间等于0时需要消除判断所用时间偏移~
			// On an even step, 250000000 ticks, which is 25 seconds, are added to the remaining
			// time. So 5 seconds left shows as 00:30 with round 25 - 3 = 22 at round 3. A
			// remaining time that has gone negative still counts down from that extra margin.
			if(TournamentM.GetStep() % 2 == 0 && TournamentM.GetNextRoundTime() - Communicate.ServerTime > 0)
			{
				timeZero = false ;
			}
			TimeSpan t = new TimeSpan(0, 0, TournamentM.GetNextRoundTime() - Communicate.ServerTime);
			if(TournamentM.GetStep() % 2 == 0 && !timeZero)
			{
				t = new TimeSpan(t.Ticks + 250000000L) ;
				roundLabel.text = string.Format(L.TournamentFight_6, TOTOL_ROUND - TournamentM.GetRound(), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
			}
			else							// 精英赛 第1轮次随时显示
			{
				// Used when an odd step's time has run out, or when an even step begins with no
				// time left right after an odd step set timeZero.
				roundLabel.text = string.Format(L.TournamentFight_7, TOTOL_ROUND - TournamentM.GetRound() + 1);
			}
		}
	}

	/// <summary>
	/// 更新标签
	/// </summary>
	private void UpdateLabels()
	{
		// The effect plays only when the pray count has changed since the previous call. The first
		// load creates the effect under fightLabel1, and later changes replay its animation.
		if(prayCount != -1 && prayCount != TournamentM.GetUserPrayCount())
		{
			ResourceCtr.DownLoad("EffectPrefabs/ep_ef_ui_013_qid", delegate(UnityEngine.Object ob) 
			{
				// The download finishes asynchronously, and this check stops the callback from
				// touching a view destroyed in the meantime.
				if(this == null)
				{
					return ;
				}
				if(prayEffect != null)
				{
					prayEffect.GetComponent<Animation>().Play();
				}
				else
				{
					prayEffect = GameObjectLoader.InstantiateLayer(ob as GameObject, fightLabel1.transform) ;
				}
			}, ResourceCtr.PRIORITY.HIGHT, 300);
		}
		prayCount = TournamentM.GetUserPrayCount();

		// Each pray shows as 20, so three prays display 60. An active burst shows 30, otherwise 0.
		// The remaining bursts are BURST_COUNT minus the used count.
		fightLabel1.text = string.Format(L.TournamentFight_9, (20 * TournamentM.GetUserPrayCount()));
		fightLabel2.text = string.Format("[ffc75a]" + L.TournamentFight_10, TournamentM.IsBurst() ? 30 : 0);
		leftTimeLabel.text = string.Format("[8e8e8e]" + L.TournamentFight_11, BURST_COUNT - TournamentM.GetUserBurstCount());
		titleLabel.text = string.Format("{0} {1}", L.Tournament_13, TournamentM.GetTournamentType()) ;
	}

	private void SetPrayCost()
	{
		// The burst button is grayed while a burst is active. Its click handler also returns early
		// in that state.
		if(TournamentM.IsBurst())
		{
			GrayCtr.StartGray(fightBtn);
		}
		else
		{
			GrayCtr.StopGray(fightBtn);
		}
		// Once PRAY_COUNT prays are used, panel button 2 is hidden and the cost formula is not
		// evaluated.
		if(TournamentM.GetUserPrayCount() >= PRAY_COUNT)
		{
			infoPanel.ShowButton(2, false);
			return ;
		}
		LPCValue cost = ScriptM.Formula<LPCValue>("CALC_TOURNAMENT_PRAY_COST", TournamentM.GetUserPrayCount());
		if(cost.AsMapping.ContainsKey("money"))
		{
			infoPanel.SetButtonCost(2, cost.AsMapping["money"].AsInt, moneyIcon);
		}
		else if(cost.AsMapping.ContainsKey("gem"))
		{
			infoPanel.SetButtonCost(2, cost.AsMapping["gem"].AsInt, gemIcon);
		}
		else
		{
			infoPanel.ClearButtonCost(2);
		}
	}

	private void InitButtons()
	{
		fightBtn.GetComponent<CButton>().ClickHandler += delegate(GameObject sender) 
		{
			if(TournamentM.IsBurst())
			{
				return ;
			}
			MenuFactory.ShowBoolDialog( string.Format(L.TournamentFight_13, "[b6ff83]", BURST_COUNT - TournamentM.GetUserBurstCount()),
			                         L.TournamentFight_14,
			                         delegate(GameObject dialog) 
			                         {
				CmdBuySpesialTournamentStatus.Go(1, 0);
			} );
		};

		reportBtn.GetComponent<CButton>().ClickHandler += delegate(GameObject sender) 
		{
			// Without a cached ranking, the server is queried and the msg_notify_tournament_top
			// hook opens the panel on reply. With a cached one, the panel opens at once.
			if(TournamentM.tournamentTop == null)
			{
				CmdQueryTournamentTop.Go();
			}
			else
			{
				topPanel.SetActive(true);
				topPanel.GetComponent<TournamentTop>().SetData(TournamentM.tournamentTop);
			}
		};
	}

	private void InitPlayers()
	{
		LPCValue fighters = TournamentM.GetTournamentFighters() ;
		if(fighters == null)
		{
			return ;
		}
		// Every pair gets both slots even when the data is shorter. A missing pair, a non-array
		// entry or a missing side passes null to SetData, so six slots always exist once fighters
		// are known.
		for(int i = 0; i < PLAYER_NUM; i++)
		{
			LPCValue playerA = null ;
			if(fighters.AsArray.Count > i)
			{
				playerA = fighters.AsArray[i];
			}

			// Clones are placed beside the player1 and player2 templates under the same parents,
			// and the two grids are repositioned after the loop.
			GameObject slot = GameObjectLoader.InstantiateLayer(player1, player1.transform.parent) ;
			slot.SetActive(true);
			TournamentPlayer tp = slot.AddComponent<TournamentPlayer>();
			if(playerA != null && playerA.IsArray && playerA.AsArray.Count > 0)
			{
				tp.SetData(playerA.AsArray[0]);
			}
			else
			{
				tp.SetData(null);
			}
			players.Add(tp);

			slot = GameObjectLoader.InstantiateLayer(player2, player2.transform.parent) ;
			slot.SetActive(true);
			tp = slot.AddComponent<TournamentPlayer>();
			if(playerA != null && playerA.IsArray && playerA.AsArray.Count > 1)
			{
				tp.SetData(playerA.AsArray[1]);
			}
			else
			{
				tp.SetData(null);
			}
			players.Add(tp);
		}

		player1.transform.parent.GetComponent<UIGrid>().Reposition();
		player2.transform.parent.GetComponent<UIGrid>().Reposition();
	}

	public void UpdatePlayers()
	{
		LPCValue fighters = TournamentM.GetTournamentFighters() ;
		if(fighters == null)
		{
			return ;
		}
		// Fighters absent when the view started left the list empty; their slots are made now.
		if(players.Count == 0)
		{
			InitPlayers();
			return ;
		}
		// Reuses the existing slots by index instead of creating new ones. A pair absent from the
		// new data gets null on both sides.
		for(int i = 0; i < PLAYER_NUM; i++)
		{
			LPCValue playerA = null ;
			if(fighters.AsArray.Count > i)
			{
				playerA = fighters.AsArray[i];
			}
			
			// The layout is pair i at index 2i (left side) and 2i+1 (right side).
			TournamentPlayer tp = players[i * 2];
			if(playerA != null && playerA.IsArray && playerA.AsArray.Count > 0)
			{
				tp.SetData(playerA.AsArray[0]);
			}
			else
			{
				tp.SetData(null);
			}
			
			tp = players[i * 2 + 1];
			if(playerA != null && playerA.IsArray && playerA.AsArray.Count > 1)
			{
				tp.SetData(playerA.AsArray[1]);
			}
			else
			{
				tp.SetData(null);
			}
		}
	}
}
