/*
 * Drives the full-screen tournament lobby, which shows status text, entry buttons and a list of
 * reward entries, all driven by TournamentM state and script formulas. Awake builds the background
 * and info panel and wires every button to a server command or dialog. It then fills the view
 * through InitLabel, InitBtn and InitReward. An activity-time hook reruns all three whenever the
 * "tournament" task is reported, so the view follows state changes without being reopened.
 * InitReward and ItemSelected share selectedItem so that only one reward row is highlighted at a
 * time.
 */
using UnityEngine;
using System.Collections.Generic;

using Logic;
using Logic.LPC;
using static Logic.Operation;

/// <summary>
/// 竞技大赛
/// </summary>
public class Tournament : MonoBehaviour
{
	public UILabel title;						// 标题背景文字	
	public UILabel label1;						// 状态文字1
	public UILabel label2;						// 状态文字2
	public GameObject joinBtn;					// 报名参加按钮
	public GameObject preBtn;					// 预赛报名按钮
	public GameObject prayBtn;					// 祈祷纳贡按钮
	public UIGrid grid;							// 奖励
	public GameObject itemPrefab;				// 奖励格子预设
	/// <summary>
	/// Holds only the rows built by the latest InitReward call, because that method destroys and
	/// clears the old ones before adding new ones.
	/// </summary>
	public List<ActivityItem> items = new List<ActivityItem>();	// 所有物品条目
	public Texture returnBtn;					// 退出按钮
	public Texture rewardBtn;					// 领取奖金按钮
	public Texture jigsawBtn;					//  拼图活动按钮
	public Texture gemIcon;						// 充值货币图标
	public Texture darkCrestIcon;			// 家族贡献度

	private ScrollInfoPanel infoPanel;			// 信息面板
	/// <summary>
	/// The highlighted reward row. ItemSelected unselects it before replacing it, and it is null
	/// when the reward list is empty.
	/// </summary>
	private ActivityItem selectedItem;			// 选中物品

	void Awake()
	{
		GameObject prefabBg = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Background");
		GameObjectLoader.InstantiateLayer (prefabBg, transform.FindChild ("Panel"));
		
		GameObject prefabInfoPanel = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
		GameObject infoPanelObj = GameObjectLoader.InstantiateLayer (prefabInfoPanel, transform.FindChild ("Panel"));
		infoPanel = infoPanelObj.GetComponent<ScrollInfoPanel>();

		infoPanel.AddAttribInfo("heraldry", darkCrestIcon);
		infoPanel.AddAttribInfo("gem", gemIcon);
		
		// While the user holds the TOURNAMENT status, the return button sends focus status 0
		// instead of closing. The full-screen UI is closed directly only outside that status.
		infoPanel.AddButton(returnBtn, delegate(int index)
			{
				if(ME.user.status.CheckStatus("TOURNAMENT"))
				{
					CmdChangeTournamentFocusStatus.Go(0);
				}
				else
				{
					FullScreenUICtr.Close();
				}
			}
		);

		infoPanel.AddButton(jigsawBtn,
		                    delegate(int index)
		                    {
			JigsawActivityDialog.Show(JigsawActivityType.Tournament);
		}
		);
		
		infoPanel.AddButton(rewardBtn, 
		                    delegate(int index)
							{
								CmdFetchTournamentBonus.Go() ;
							}
		);
		
		joinBtn.GetComponent<CButton> ().ClickHandler += JoinBtnClicked;

		// Clicks are ignored while InitBtn has grayed the button, which it does when
		// TournamentM.CanAutoPre is false.
		preBtn.GetComponent<CButton> ().ClickHandler += delegate(GameObject sender) 
		{
			if(!GrayCtr.IsGray(preBtn))
			{
				// The same literal 28 is shown in the prompt and checked against the user's gems.
				// With fewer gems, only an alert appears and no command is sent.
				MenuFactory.ShowBoolDialog(string.Format(L.Tournament_15, 28), string.Empty, delegate(GameObject dialog) 
				{
					if(28 <= ME.user.QueryAttrib("gem"))
					{
						CmdApplyTournament.Go(1);
					}
					else
					{
						App.alart.Show(L.Tournament_14);
					}	
				});
			} 
		};

		prayBtn.GetComponent<CButton>().ClickHandler += delegate(GameObject sender) 
		{
			if(!GrayCtr.IsGray(prayBtn))
			{
				// The gem price comes from the pray-cost formula called with 5. The dialog text
				// and the local gem check both use that one value, so the player is never charged
				// a different amount than the one shown.
				LPCValue v = ScriptM.Formula<LPCValue>("CALC_TOURNAMENT_PRAY_COST", 5);
				int gem = v.AsMapping["gem"].AsInt;
				MenuFactory.ShowBoolDialog(string.Format(L.Tournament_16, gem), string.Empty, delegate(GameObject dialog) 
				{
					if(gem <= ME.user.QueryAttrib("gem"))
					{
						CmdBuySpesialTournamentStatus.Go(0, 1);
					}
					else
					{
						App.alart.Show(L.Tournament_14);
					}	
				});
			}
		};
		
		InitLabel();
		InitBtn();
		InitReward();
		
		// Keyed by this object's instance ID, so OnDestroy can remove exactly this registration.
		// Notifications for other tasks are ignored.
		MsgM.RegisterDoneHook("msg_notify_activity_time", gameObject.GetInstanceID().ToString(), delegate(string cmd, LPCValue para) 
		                      {
			if(para.AsMapping["task_name"].AsString == "tournament")
			{
				InitReward();
				InitLabel();
				InitBtn();
			}
			
		});
	}
	
	void OnDestroy()
	{
		MsgM.RemoveDoneHook("msg_notify_activity_time", gameObject.GetInstanceID().ToString());
	}

	/// <summary>
	/// Picks the two status lines from whether the event has finished, whether the user applied or
	/// auto-applied, and the sign of the step. For example, with step 0 and no application, the
	/// text is Tournament_5 and Tournament_6. The title is set in every case.
	/// </summary>
	private void InitLabel()
	{
		if(TournamentM.IsFinished())		// 已经结束
		{
			label1.text = L.Tournament_1;
			label2.text = "[df624d]" + L.Tournament_2;
		}
		else
		{
			int step = TournamentM.GetStep();
			if(TournamentM.IsAplly() || TournamentM.IsAutoAplly())			// 报名截止
			{
				if(step <= 0)			// 淘汰赛
				{
					label1.text = L.Tournament_4;
					label2.text = "[df624d]" + L.Tournament_6;
				}
				else					// 精英赛
				{
					label1.text = L.Tournament_7;
					label2.text = "[df624d]" + L.Tournament_8; 
				}
			}
			else							// 开始报名
			{
				if(step < 0)
				{
					label1.text = L.Tournament_3;
					label2.text = string.Empty;
				}
				else if(step == 0)
				{
					label1.text = L.Tournament_5;
					label2.text = "[df624d]" + L.Tournament_6;
				}
				else
				{
					label1.text = L.Tournament_7;
					label2.text = "[df624d]" + L.Tournament_12; 
				}
			}
		}

		title.text = string.Format("{0} {1}", L.Tournament_13, TournamentM.GetTournamentType());
	}

	/// <summary>
	/// Sets visibility and gray state for the three lobby buttons and for info-panel button 2. Once
	/// finished, the entry buttons are hidden, and button 2 appears with an attached effect only if
	/// a reward can still be claimed.
	/// </summary>
	private void InitBtn()
	{
		if(TournamentM.IsFinished())		// 已经结束
		{
			joinBtn.SetActive(false);
			prayBtn.SetActive(false);
			preBtn.SetActive(false);

			if(TournamentM.CanGetReward() && infoPanel.isExsitButton(2))
			{
				infoPanel.GetButton(2).SetActive(true);
				EffectHintTool.Get(infoPanel.GetButton(2)).AttachEffect("EffectPrefabs/ef_ui_008_1",infoPanel.GetButton(2).transform, new Vector3(-162.5f,49.5f,0));
			}
			else
			{
				infoPanel.GetButton(2).SetActive(false);
			}
		}
		else
		{
			joinBtn.SetActive(true);
			prayBtn.SetActive(true);
			preBtn.SetActive(true);
			
			infoPanel.GetButton(2).SetActive(false);

			// These conditions mirror JoinBtnClicked, so they must be kept in step with it. Step 0
			// without an application gives the Tournament_9 label and a click applies. Step 2 with
			// an application gives Tournament_10 and a click sends focus 1. Any other case is
			// grayed with Tournament_11, and a click does nothing.
			if((TournamentM.GetStep() >= 0 || TournamentM.GetIsInTime()) && !TournamentM.IsAplly())
			{
				GrayCtr.StopGray(joinBtn);
				joinBtn.GetComponentInChildren<UILabel>().text = L.Tournament_9;
			}
			else if(TournamentM.GetStep() > 0 && TournamentM.IsAplly())
			{
				GrayCtr.StopGray(joinBtn);
				joinBtn.GetComponentInChildren<UILabel>().text = L.Tournament_10;
			}
			else
			{
				GrayCtr.StartGray(joinBtn);
				joinBtn.GetComponentInChildren<UILabel>().text = L.Tournament_11;
			}
		}

		// The pray and preliminary gray states are applied even when the event has finished and
		// both buttons are hidden.
		if(TournamentM.CanAutoPray())
		{
			GrayCtr.StopGray(prayBtn);
		}
		else
		{
			GrayCtr.StartGray(prayBtn);
		}
		
		if(TournamentM.CanAutoPre())
		{
			GrayCtr.StopGray(preBtn);
		}
		else
		{
			GrayCtr.StartGray(preBtn);
		}
	}

	/// <summary>
	/// Has no branch for the grayed case in InitBtn, so clicking a grayed join button sends
	/// nothing.
	/// </summary>
	private void JoinBtnClicked(GameObject sender)
	{
		if((TournamentM.GetStep() >= 0 || TournamentM.GetIsInTime()) && !TournamentM.IsAplly())			// 报名参赛
		{
			// 先清空战斗信息
			TournamentM.tournamentMsg.Clear();
			CmdApplyTournament.Go(0);
		}
		else if(TournamentM.GetStep() > 0 && TournamentM.IsAplly())
		{
			CmdChangeTournamentFocusStatus.Go(1);
		}
	}
	
	/// <summary>
	/// 初始化奖励信息
	/// </summary>
	private void InitReward()
	{
		// 删除ActivityItem信息
		foreach(var item in items)
		{
			// Null entries are skipped so that rows already destroyed do not break the cleanup.
			if(item != null)
			{
				item.gameObject.SetActive (false);
				MonoBehaviour.DestroyObject(item.gameObject);
			}
		}
		items.Clear();

		LPCValue v;
		// A finished event lists the rewards earned, and a running one lists the reward
		// descriptions. Both formulas must return an array of mappings.
		if(TournamentM.IsFinished())
		{
			// 已经结束
			v = ScriptM.Formula<LPCValue>("CALC_TOURNAMENT_REWARD");
		}
		else
		{
			v = ScriptM.Formula<LPCValue>("CALC_TOURNAMENT_DESC");
		}

		// With no array, the method returns before selecting, so the grid stays empty.
		if(v == null || !v.IsArray)
		{
			return;
		}

		// Each array element becomes one cloned row under the grid and reports clicks through
		// ItemSelected. For example, three elements give three rows, and the first one is
		// selected.
		for(int i = 0; i < v.AsArray.Count; i++)
		{
			LPCValue data = v.AsArray[i] ;			
			GameObject itemObj = GameObjectLoader.InstantiateLayer (itemPrefab, grid.transform);			
			itemObj.SetActive(true);
			ActivityItem item = itemObj.GetComponent<ActivityItem>();			
			item.SetItem(data);			
			item.itemSelected += ItemSelected;				
			items.Add (item);
		}
		
		grid.Reposition();
		// Selecting the first row fills the info panel right away. An empty list passes null,
		// which clears the panel text.
		ItemSelected(items.Count > 0 ? items[0] : null);
	}
	
	/// <summary>
	/// Unselects the previous row before marking the new one, which keeps at most one row
	/// highlighted.
	/// </summary>
	private void ItemSelected(ActivityItem item)
	{
		if(selectedItem != null)
		{
			selectedItem.SetSelected(false);
		}
		
		selectedItem = item;
		
		if(item != null)
		{
			selectedItem.SetSelected(true);		
			ShowDesc(item.data);
		}
		else
		{
			infoPanel.UpdateText(string.Empty) ;
		}

	}
	
	protected void ShowDesc(LPCValue data)
	{
		// Expects each reward mapping to carry a "desc" string.
		infoPanel.UpdateText(data.AsMapping["desc"].AsString);
	}

	public static void OpenTournament()
	{
		// The callback returns without instantiating if a TournamentUI child already exists under
		// the "新界面" object, so repeated opens never stack a second lobby. Otherwise the prefab
		// goes under FullScreenHardPoint.
		FullScreenUICtr.Open ("prefabs/Tournament/TournamentUI", delegate(GameObject prefab) 
		                      {
			
			GameObject root = GameObject.Find("新界面");
			if(U3DUtil.FindChild(root, "TournamentUI") != null)
			{
				return ;
			}
			root = FullScreenHardPoint.instance.gameObject;

			GameObjectLoader.InstantiateLayer (prefab, root.transform);
		});
	}
}
