/*
 * Drives one round entry in an instance selection grid and the shared info panel it fills when
 * that round is selected. Init binds the item to a round from InstancePanel2.instance.data.rounds
 * by index and sets the corner flag, tag texture, background, monster icon and lock mask. The
 * Select setter rebuilds the panel's title, enter, mop-up and bonus buttons and its text. Those
 * buttons lead to OnFight, OnMopupCost, OnAcMopupCost and OnBonus, which send the server commands.
 * Awake registers an ins_bonus trigger that OnDestroy removes, and isDoing and bonusTick throttle
 * repeated presses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using static Logic.Operation;

public class InstancePanel_Item : MonoBehaviour
{
	public UITexture background;
	public UITexture icon;

	public UILabel level;
	public UILabel instanceName;
	public GameObject instanceNameMask;
	public UISlicedSprite mask;
	public UITexture tagTexture;
	public UISprite flag;

	/// <summary>
	/// Set only by Init; Select, the click handler and every action method read it directly, so
	/// Init must run before any of them.
	/// </summary>
	public InstanceMapRound data = null;
	private GameObject bonusBtn = null;
	private GameObject enterBtn = null;

	/// <summary>
	/// Holds the tick of the last map or tower entry; _EnterMap and EnterTower ignore calls within
	/// 5000 ticks of it, and both mop-up paths reset it to 0.
	/// </summary>
	public int isDoing = 0;///防止刷新的时候多次调用
	private int bonusTick = 0; ///领取奖励的过CD 时间

	void Awake()
	{
		// The trigger key is this GameObject's instance id as a string, the same key OnDestroy
		// removes, so each item keeps its own registration on the ins_bonus field.
		Scheduler.Call(delegate
		{
			ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new string[] { "ins_bonus" }, new Task((para, list) =>
			{
				bonusTick = 0;
				// The rounds are refreshed before CanRecvBouns is read, so the check sees the
				// updated bonus state; the hint effect is detached once nothing is left to claim.
				InstancePanel2.instance.data.UpdateRounds();
				if (!data.CanRecvBouns())
					EffectHintTool.Get(gameObject).DetachEffect();
			}));

			// Clears labels and the mask and fixes the name layout before Init fills them.
			level.text = string.Empty;
			instanceName.text = string.Empty;
			mask.gameObject.SetActive(false);
			instanceName.lineWidth = 18;
			instanceNameMask.transform.localScale = new Vector3(28.00f, 140.00f, 1.00f);

			background.GetComponent<CButton>().ClickHandler += delegate(GameObject sender)
			{
				// Clicking a locked round selects the last enterable child in grid order instead,
				// scanning from the end; e.g. with children 0 to 4 where only 0 to 2 are
				// enterable, item 2 is selected. If none is enterable the selection does not
				// change.
				if (data.EnterEnable)
					InstancePanel2.instance.Selected = data.index;
				else
				{
					Grid g = InstancePanel2.instance.grid;
					if (g == null)
						return;

					for (int i = g.children.Count - 1; i >= 0; i--)
					{
						// Assumes every grid child carries an InstancePanel_Item whose data is
						// already set.
						InstancePanel_Item item = g.children[i].GetComponent<InstancePanel_Item>();
						if (item.data.EnterEnable)
						{
							InstancePanel2.instance.Selected = item.data.index;
							break;
						}
					}
				}
			};
		});
	}

	void OnDestroy()
	{
		Scheduler.Call(delegate
		{
			// Only removes the trigger while ME.isInGame is true.
			if (ME.isInGame)
				ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
		});
	}

	public void Init(string instance, int index)
	{
		// Takes the first round whose index matches. If none matches, data keeps its previous
		// value, so the null check below only fires when no earlier Init set it.
		foreach (var r in InstancePanel2.instance.data.rounds)
		{
			if (r.index == index)
			{
				data = r;
				break;
			}
		}

		if (data == null)
			throw new Exception("不应该走到这里");

		//设置右上角标识
		if (data.CanRecvBouns())
			EnableFlag("奖励图标小");
		else if (data.Cn() != string.Empty && InstanceMapRound.LastCanEnterInstance(data.Cn()))
			EnableFlag("攻击图标小");
		else if (isInTheInstance())
			EnableFlag("攻击图标小");
		else
			DisableFlag();

		level.text = "Lv." + data.Level;
		// The GameObject name becomes the index string; Select and both mop-up paths parse it back
		// with Convert.ToInt32 into InstancePanel2.lastIndex, so it must stay numeric.
		name = index.ToString();
		instanceName.text = "[ffc75a]" + data.Cn();
		gameObject.transform.localScale = Vector3.one;
		// Starts at tagList[0]. The checks below run in order without else, so the last one that
		// matches wins, and tagList needs at least five entries.
		tagTexture.mainTexture = InstancePanel2.instance.tagList[0];

		if (data.CheckStatus(L.InstancePanel_Item_5, 1) && data.CheckStatus(L.InstancePanel_Item_6, 1) && data.CheckStatus(L.InstancePanel_Item_7, 1))
			tagTexture.mainTexture = InstancePanel2.instance.tagList[0];

		if (data.CheckStatus(L.InstancePanel_Item_8, 1) && !data.CheckStatus(L.InstancePanel_Item_9, 1) && !data.CheckStatus(L.InstancePanel_Item_10, 1))
			tagTexture.mainTexture = InstancePanel2.instance.tagList[1];

		if (data.CheckStatus(L.InstancePanel_Item_11, 1) && data.CheckStatus(L.InstancePanel_Item_12, 1) && !data.CheckStatus(L.InstancePanel_Item_13, 1))
			tagTexture.mainTexture = InstancePanel2.instance.tagList[2];

		if (data.CheckStatus(L.InstancePanel_Item_14, 1) && data.CheckStatus(L.InstancePanel_Item_15, 1) && data.CheckStatus(L.InstancePanel_Item_16, 1))
			tagTexture.mainTexture = InstancePanel2.instance.tagList[3];

		if (data.CheckStatus(L.InstancePanel_Item_17, 1) && !data.CheckStatus(L.InstancePanel_Item_18, 1) && data.CheckStatus(L.InstancePanel_Item_19, 1))
			tagTexture.mainTexture = InstancePanel2.instance.tagList[4];

		// Step -1 marks a normal instance round, which OnFight sends to _EnterMap, and it uses
		// PanelIconPath; other steps are tower rounds and use Texture. The callbacks test
		// background for null because the download can finish after the item is destroyed.
		if (data.step == -1)
		{
			string path = string.Format("Textures/InstanceIcon/{0}", data.PanelIconPath);
			ResourceCtr.DownLoad(path, delegate(UnityEngine.Object ob)
			{
				if (background != null)
					background.mainTexture = ob as Texture;
			} , ResourceCtr.PRIORITY.HIGHT);
		}
		else
		{
			ResourceCtr.DownLoad(string.Format("Textures/InstanceIcon/{0}", data.Texture), delegate(UnityEngine.Object ob)
			{
				if (background != null)
					background.mainTexture = ob as Texture;
			} , ResourceCtr.PRIORITY.HIGHT);
		}

		ResourceCtr.DownLoad("Textures/monsterIcon/monstericon_" + TextureLoader.GetGappIcon(data.Icon), delegate(UnityEngine.Object ob)
		{
			if (icon != null)
				icon.mainTexture = ob as Texture;
		} , ResourceCtr.PRIORITY.NORMAL);
		
		// Locked rounds keep the dark mask, because Select returns early for them and never hides
		// it.
		if (data.EnterEnable)
			mask.gameObject.SetActive(false);
		else
		{
			mask.gameObject.SetActive(true);
			mask.spriteName = "黑色遮罩";
		}
		// Resets scale and mask for enterable rounds so that none starts selected.
		Select = false;
	}

	public bool Select
	{
		set
		{
			// Selecting or deselecting a locked round has no effect.
			if (!data.EnterEnable)
				return;
			if (!value)
			{
				mask.gameObject.SetActive(false);
				transform.localScale = Vector3.one;
			}
			else
			{
				mask.gameObject.SetActive(true);
				mask.spriteName = "关卡选中遮罩";
				transform.localScale = Vector3.one * 1.10f;
				UIRoot.Broadcast("InstancePanelItemSelected");

				//Title
				if (data.step == -1)
					InstancePanel2.instance.title.ChangeClue(string.Format(L.InstancePanel_Item_22, data.Title, data.Vigor));
				else
					InstancePanel2.instance.title.ChangeClue(data.Title);

				UnityEngine.Transform enterIcon = null;//特效父
				InstancePanel2.instance.AddCloseButton();

				//进入
				enterBtn = InstancePanel2.instance.info.AddButton(InstancePanel2.instance.btEnter,
					delegate(int index)
					{
						OnFight();

						BtnEffectHint e = BtnEffectHint.Get(enterBtn.transform.FindChild("icon").gameObject);
						if (e.isPlaying)
							e.Stop();
					});

				// The enter icon starts with its effect stopped; the branches below play it only
				// in specific cases.
				BtnEffectHint enter = BtnEffectHint.Get(enterBtn.transform.FindChild("icon").gameObject);
				if (enter.isPlaying)
					enter.Stop();

				enterIcon = enterBtn.transform.FindChild("icon");

				// Normal, wilderness and festival rounds play the effect when the player is
				// already in this instance, which also swaps the icon to the continue texture and
				// stores lastIndex, or when this is the last enterable instance. Abyss rounds play
				// it only when step equals AbyssM.MaxStep.
				if (InstancePanel2.instance.instanceType == InstanceM.InstanceType.COMMON || InstancePanel2.instance.instanceType == InstanceM.InstanceType.WILDERNESS || InstancePanel2.instance.instanceType == InstanceM.InstanceType.FestivalActivity)
				{
					if (isInTheInstance())
					{
						InstancePanel2.lastIndex = Convert.ToInt32(name); 
						enterIcon.GetComponent<UITexture>().mainTexture = InstancePanel2.instance.btContinue;
						BtnEffectHint e = BtnEffectHint.Get(enterIcon.gameObject);
						if (!e.isPlaying)
							e.Play();
						EnableFlag("攻击图标小");
					}
					else
					{
						if (data.Cn() != string.Empty && InstanceMapRound.LastCanEnterInstance(data.Cn()))
						{
							BtnEffectHint e = BtnEffectHint.Get(enterIcon.gameObject);
							if (!e.isPlaying)
								e.Play();
							EnableFlag("攻击图标小");
						}
					}
				}
				else if (InstancePanel2.instance.instanceType == InstanceM.InstanceType.ABYSS)
				{
					if (data.step == AbyssM.MaxStep)
					{
						BtnEffectHint e = BtnEffectHint.Get(enterIcon.gameObject);
						if (!e.isPlaying)
							e.Play();
					}
				}

				//扫荡
				if (data.MopupEnable && data != null)
				{
					string instanceInfo = string.Empty;
					//调用虚拟传送条件时，获取状态数据
					LPCValue tpCon = StatusM.QueryCondition(ME.user, "INSTANCE_TELEPORT");
					if (tpCon != null)
					{
						instanceInfo = tpCon.AsMapping["name"].AsString;
					}
					if (InstanceM.GetNameEn(AroundM.dbase.Query("current_room/rno", 0)).ToLower() == data.En.ToLower())
					{
						//do nothing
					}////如果虚拟传送条件不为空并且返回的是要去扫荡的替身名字
					else if (!String.IsNullOrEmpty(instanceInfo) && instanceInfo.Equals(data.Cn()))
					{
						//do nothing
					}
					else
					{
						//扫荡
						GameObject mopupBtn = InstancePanel2.instance.info.AddButton(InstancePanel2.instance.btMopup, delegate
						{
							if (data.MopupRemain > 0)
							{
								OnMopupCost();
							}
						});

						// MopupCost is read as [currency, amount]: "money" shows the money icon
						// and any other currency the gem icon; e.g. ["gem", 20] shows 20 with the
						// gem icon. Slot 2 of the info buttons carries the mop-up cost and enabled
						// state.
						if (data.MopupRemain > 0)
						{
							LPCArray mopupCost = data.MopupCost;
							if (mopupCost[0].AsString == "money")
							{
								InstancePanel2.instance.info.SetButtonCost(2, mopupCost[1].AsInt, InstancePanel2.instance.iconMoney);
							}
							else
							{
								InstancePanel2.instance.info.SetButtonCost(2, mopupCost[1].AsInt, InstancePanel2.instance.iconGem);
							}

							InstancePanel2.instance.info.EnableButton(2, true);
						}
						else
						{
							InstancePanel2.instance.info.EnableButton(2, false);
						}

						if (mopupBtn != null)
						{
							BtnEffectHint e = BtnEffectHint.Get(mopupBtn.transform.FindChild("icon").gameObject);
							if (e.isPlaying)
								e.Stop();
						}
					}
				}
				else if (InstancePanel2.instance.instanceType == InstanceM.InstanceType.FestivalActivity ||
					InstancePanel2.instance.instanceType == InstanceM.InstanceType.WEEKEND)
				{
					if (InstanceM.AcMopUpEnable(data.index + 1, InstancePanel2.instance.instanceName, InstancePanel2.instance.instanceType))
					{

						GameObject acMopupBtn = InstancePanel2.instance.info.AddButton(InstancePanel2.instance.btMopup, delegate
						{
							if (InstanceM.TodayAcMopUpTimes() > 0)
							{
								OnAcMopupCost();
							}
						});

						if (InstanceM.TodayAcMopUpTimes() > 0)
						{
							LPCArray acMopupCost = data.AcMopupCost;
							if (acMopupCost[0].AsString == "money")
							{
								InstancePanel2.instance.info.SetButtonCost(2, acMopupCost[1].AsInt, InstancePanel2.instance.iconMoney);
							}
							else
							{
								InstancePanel2.instance.info.SetButtonCost(2, acMopupCost[1].AsInt, InstancePanel2.instance.iconGem);
							}

							InstancePanel2.instance.info.EnableButton(2, true);
						}
						else
						{
							InstancePanel2.instance.info.EnableButton(2, false);
						}

						if (acMopupBtn != null)
						{
							BtnEffectHint e = BtnEffectHint.Get(acMopupBtn.transform.FindChild("icon").gameObject);
							if (e.isPlaying)
								e.Stop();
						}
					}
				}

				//领取奖励
				if (data.CanRecvBouns())
				{
					// The bonus button image is picked by the claimable count, capped at the list
					// size; e.g. 3 claimable bonuses with 2 images uses btBonusList[1].
					int bonusNum = data.CanRecvBonusNum();

					if (bonusNum > InstancePanel2.instance.btBonusList.Count)
						bonusNum = InstancePanel2.instance.btBonusList.Count;

					bonusBtn = InstancePanel2.instance.info.AddButton(InstancePanel2.instance.btBonusList[bonusNum - 1],
						delegate(int bnIndex)
						{
							// The broadcast carries the icon's world position and is sent before
							// OnBonus.
							UIRoot.Broadcast("OnReceiveTreatureKeyEventHandler", icon.transform.position);
							OnBonus();
						});

					BtnEffectHint e = BtnEffectHint.Get(bonusBtn.transform.FindChild("icon").gameObject);
					if (!e.isPlaying)
						e.Play();
					EnableFlag("奖励图标小");
				}

				// The flag is hidden only when all three flag conditions fail; otherwise the flag
				// set above or in Init stays.
				if (!data.CanRecvBouns() && !isInTheInstance() && !InstanceMapRound.LastCanEnterInstance(data.Cn()))
					DisableFlag();

				// The text is filled after all buttons exist, and the panel data is then pointed
				// at this round's index.
				SetInfo();
				InstancePanel2.instance.data.GetCurRound(data.index);
			}
		}
	}

	///开始战斗
	private void OnFight()
	{
		//这里是新手指引记录。
		NewBie.RecordNewbieOp("EnterInstance", data.En);
		// If the current room is this round's instance, the full-screen UI closes instead of
		// entering again.
		if (InstanceM.GetNameEn(AroundM.dbase.Query("current_room/rno", 0)).ToLower() == data.En.ToLower())
		{
			//如果就在本替身界面就进行关闭
			FullScreenUICtr.Close();
			return;
		}

		int vigorCost = data.Vigor;
		int vigor     = ME.user.QueryAttrib("vigor");

		string instanceInfo = string.Empty;
		//虚拟传送(Tp)
		LPCValue tpCon = StatusM.QueryCondition(ME.user, "INSTANCE_TELEPORT");
		if (tpCon != null)
		{
			instanceInfo = tpCon.AsMapping["name"].AsString;
		}
		// Too little vigor blocks entry unless the teleport condition names this round; e.g. cost
		// 6, vigor 4 and a teleport name equal to Cn() lets the call continue.
		if (vigorCost > vigor)
		{
			//如果虚拟传送条件为空或返回的是已进入虚拟传送条件替身
			if (string.IsNullOrEmpty(instanceInfo) || instanceInfo != data.Cn())
			{
				App.alart.Show("[d9d9d9]" + L.InstancePanel_Item_26 + "[b6ff83]" + L.InstancePanel_Item_27);
				return;
			}
		}

		//锁住的不能进入
		if (!data.EnterEnable)
			return;

		// Cleared before both the tower and the map entry paths.
		ME.dbase.Delete("world_map"); // 点击后清除世界地图状态

		// Any step other than -1 goes to tower entry with no dialogs.
		if (data.step != -1)
			EnterTower();
		else//副本进入统一走特效和地图的处理
		{
			string instance = data.Cn();

			///如果有相同地图的有效传送条件，选择直接传送而不是重入
			if (ME.user.status.CheckStatus("INSTANCE_TELEPORT"))
			{
				if (tpCon != null && tpCon.AsMapping["name"].AsString == instance)
				{
					if (data.index == 6)
						WorldMapControl.lastInstance = string.Empty;
					CmdInstanceTeleport.Go();
					InstancePanel2.Hide();
					return;
				}
				else if (tpCon != null)
				{
					MenuFactory.ShowBoolDialog(
						string.Format(L.InstancePanel_Item_28, instance, "[d9d9d9]", "[b6ff83]", data.Vigor),
						string.Format(L.InstancePanel_Item_29, tpCon.AsMapping["name"].AsString, "[d9d9d9]"),
						delegate(GameObject dialog)
						{
							_EnterMap();
						}
						);
					return;
				}
			}

			if (InstanceM.GetNameEn(AroundM.dbase.Query("current_room/rno", 0)).ToLower() != string.Empty && InstanceM.IsInstanceRoom(AroundM.dbase.Query("current_room/rno", 0)))
			{
				MenuFactory.ShowBoolDialog(
					string.Format(L.InstancePanel_Item_30, instance, "[d9d9d9]", "[b6ff83]", data.Vigor),
					string.Format(L.InstancePanel_Item_31, InstanceM.GetNameCN(InstanceM.GetNameEn(AroundM.dbase.Query("current_room/rno", 0))), "[d9d9d9]"),
					delegate(GameObject dialog)
					{
						_EnterMap();
					}
					);
				return;
			}
			
			//否则,原地传送
			_EnterMap();
		}
	}

	///进入地图
	private void _EnterMap()
	{
		// Vigor is checked again here with no teleport waiver, because the dialog callbacks reach
		// this method later.
		int vigorCost = data.Vigor;
		int vigor     = ME.user.QueryAttrib("vigor");
		if (vigorCost > vigor)
		{
			App.alart.Show("[d9d9d9]" + L.InstancePanel_Item_32 + "[b6ff83]" + L.InstancePanel_Item_33);
			return;
		}

		// E.g. isDoing 10000 and Tick 13000 gives 3000 < 5000, so the press is ignored; at Tick
		// 15000 it goes through. EnterTower reads and sets the same field.
		if (GameUtil.Tick - isDoing < 5000)
			return;
		isDoing = GameUtil.Tick;

		// The stored lastRoundIndex and lastInstanceName are set only inside the callback;
		// OnMopupCost reads lastInstanceName to decide whether a mop-up needs a map switch. Newbie
		// step 390 is advanced to 400 here.
		WorldMapControl.LeaveThenEnter(delegate
		{
			CmdEnterInstance.Go(data.Cn());
			InstanceM.lastRoundIndex = data.index;
			InstanceM.lastInstanceName = data.Cn();

			SoundPlay.StopByType("world", true);

			if (NewBie.Step == 390)
				CmdNewbieChangeState.Go(400);
		});
	}

	///开始打塔
	private void EnterTower()
	{
		// Shares the isDoing throttle with _EnterMap, so an entry of either kind blocks both for
		// 5000 ticks.
		if (GameUtil.Tick - isDoing < 5000)
			return;
		isDoing = GameUtil.Tick;

		WorldMapControl.LeaveThenEnter(delegate
		{
			 // Sends the abyss task with this round's step as the floor.
			 CmdEnterTaskInstance.Go("abyss", data.step);
		});
	}

	///扫荡提示
	private void OnMopupCost()
	{
		// The checks run in order: mop-up enabled, vigor, currency balance, then throttle. A
		// currency other than money or gem skips the balance check.
		if (!data.MopupEnable) return;
		int vigor     = data.Vigor;
		int userVigor = ME.user.QueryAttrib("vigor");
		if (vigor > userVigor)
		{
			App.alart.Show("[d9d9d9]" + L.InstancePanel_Item_34  + "[b6ff83]" + L.InstancePanel_Item_35);
			return;
		}
		LPCArray cost = data.MopupCost;
		if (cost[0].AsString == "money")
		{
			if (cost[1].AsInt > ME.user.QueryAttrib("money"))
			{
				App.alart.Show(L.InstancePanel_Item_36);
				return;
			}
		}
		else if (cost[0].AsString == "gem")
		{
			if (cost[1].AsInt > ME.user.QueryGem())
			{
				App.alart.Show(L.InstancePanel_Item_37);
				return;
			}
		}

		if (GameUtil.Tick - isDoing < 5000)
			return;
		// isDoing is cleared, so mop-up presses are not throttled by this check after it passes;
		// the 5000 window only applies right after a map or tower entry.
		isDoing = 0;

		bool beTeled = false;//检查1,是否是通过大传送进来的
		string instanceInfo = string.Empty;
		//调用虚拟传送条件时，获取状态数据
		LPCValue tpCon = StatusM.QueryCondition(ME.user, "INSTANCE_TELEPORT");
		if (tpCon != null)
		{
			instanceInfo = tpCon.AsMapping["name"].AsString;
		}
		// && binds tighter than ||, so the player counts as teleported when a teleport name
		// exists, or when inside an instance whose room is not the world map.
		if (!string.IsNullOrEmpty(instanceInfo) || InstanceM.IsInInstance() && !RoomM.IsWorldMap(AroundM.dbase.Query("current_room/rno", 0)))
		{
			beTeled = true;
		}
		if (beTeled)
		{
			////如果是大地图，有备忘信息就走备忘,没有备忘信息，就原地直扫
			if (!string.IsNullOrEmpty(InstanceM.lastInstanceName))//需要切换地图
			{
				MenuFactory.ShowBoolDialog(string.Format(L.InstancePanel_Item_38, data.Cn(), "[d9d9d9]"), 
				                           string.Format(L.InstancePanel_Item_39, InstanceM.lastInstanceName, "[d9d9d9]"),
				                           delegate(GameObject dialog)
				{
					InstancePanel2.lastIndex = Convert.ToInt32(name);
					WorldMapControl.LeaveThenEnter(delegate
					                               {
						SceneM.currScene = "Instance";
						CmdInstanceMopUp.Go(data.Cn());

						PlayBonusSound();
					});
				});
				isDoing = 0;//点取消之后恢复再次点击
				return;
			}
		}

		CmdInstanceMopUp.Go(data.Cn());
		PlayBonusSound();

		//这里是新手指引记录。
		InstancePanel2.lastIndex = Convert.ToInt32(name);
		NewBie.RecordNewbieOp("InstanceMopUp", data.En);

		// After a direct mop-up the forbidden panel blocks input and every CButton under the panel
		// is greyed; one second later the timer ungreys the first info button and moves it to z
		// -210, provided the panel and that button still exist.
		InstancePanel2.instance.forbidden_panel.SetActive(true);
		foreach (CButton c in InstancePanel2.instance.gameObject.GetComponentsInChildren<CButton>())
			GrayCtr.StartGray(c.gameObject);

		new Timer(null, 1.00f, new Task((para, list) =>
		{
			if (InstancePanel2.instance != null && InstancePanel2.instance.info.GetButton(0) != null)
			{
				GameObject go = InstancePanel2.instance.info.GetButton(0);
				if (go.GetComponentInChildren<CButton>() != null)
					GrayCtr.StopGray(go.GetComponentInChildren<CButton>().gameObject);
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -210.00f);
			}
		}));
	}
	
	///活动扫荡提示
	private void OnAcMopupCost()
	{
		// Same flow as OnMopupCost, but it uses AcMopupCost, CmdActivityInstanceMopUp and its own
		// newbie op name, and it does not check MopupEnable first.
		int vigor = data.Vigor;
		int userVigor = ME.user.QueryAttrib("vigor");
		if (vigor > userVigor)
		{
			App.alart.Show("[d9d9d9]" + L.InstancePanel_Item_34 + "[b6ff83]" + L.InstancePanel_Item_35);
			return;
		}
		LPCArray cost = data.AcMopupCost;
		if (cost[0].AsString == "money")
		{
			if (cost[1].AsInt > ME.user.QueryAttrib("money"))
			{
				App.alart.Show(L.InstancePanel_Item_36);
				return;
			}
		}
		else if (cost[0].AsString == "gem")
		{
			if (cost[1].AsInt > ME.user.QueryGem())
			{
				App.alart.Show(L.InstancePanel_Item_37);
				return;
			}
		}
		
		if (GameUtil.Tick - isDoing < 5000)
			return;
		isDoing = 0;
		
		bool beTeled = false;//检查1,是否是通过大传送进来的
		string instanceInfo = string.Empty;
		//调用虚拟传送条件时，获取状态数据
		LPCValue tpCon = StatusM.QueryCondition(ME.user, "INSTANCE_TELEPORT");
		if (tpCon != null)
		{
			instanceInfo = tpCon.AsMapping["name"].AsString;
		}
		if (!string.IsNullOrEmpty(instanceInfo) || InstanceM.IsInInstance() && !RoomM.IsWorldMap(AroundM.dbase.Query("current_room/rno", 0)))
		{
			beTeled = true;
		}
		if (beTeled)
		{
			////如果是大地图，有备忘信息就走备忘,没有备忘信息，就原地直扫
			if (!string.IsNullOrEmpty(InstanceM.lastInstanceName))//需要切换地图
			{
				MenuFactory.ShowBoolDialog(string.Format(L.InstancePanel_Item_38, data.Cn(), "[d9d9d9]"), 
				                           string.Format(L.InstancePanel_Item_39, InstanceM.lastInstanceName, "[d9d9d9]"),
				                           delegate(GameObject dialog)
				{
					InstancePanel2.lastIndex = Convert.ToInt32(name);
					WorldMapControl.LeaveThenEnter(delegate
					                               {
						SceneM.currScene = "Instance";
						CmdActivityInstanceMopUp.Go(data.Cn());
						
						PlayBonusSound();
					});
				});
				isDoing = 0;//点取消之后恢复再次点击
				return;
			}
		}
		
		CmdActivityInstanceMopUp.Go(data.Cn());
		PlayBonusSound();
		
		//这里是新手指引记录。
		InstancePanel2.lastIndex = Convert.ToInt32(name);
		NewBie.RecordNewbieOp("ActivityInstanceMopUp", data.En);

		InstancePanel2.instance.forbidden_panel.SetActive(true);
		foreach (CButton c in InstancePanel2.instance.gameObject.GetComponentsInChildren<CButton>())
			GrayCtr.StartGray(c.gameObject);
		
		new Timer(null, 1.00f, new Task((para, list) =>
		                                {
			if (InstancePanel2.instance != null && InstancePanel2.instance.info.GetButton(0) != null)
			{
				GameObject go = InstancePanel2.instance.info.GetButton(0);
				if (go.GetComponentInChildren<CButton>() != null)
					GrayCtr.StopGray(go.GetComponentInChildren<CButton>().gameObject);
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -210.00f);
			}
		}));
	}
	
	///播放扫荡领取奖励声音
	private void PlayBonusSound()
	{
		// Stops whatever is playing so the bonus sound is not layered over it.
		SoundPlay.Stop();
		SoundPlay.Play("instance_bonus", false, false);
	}

	///领取奖励
	private void OnBonus()
	{
		// bonusTick throttles reward claims separately from isDoing: a claim is ignored within 5000 ticks
		// of the previous one, and the ins_bonus trigger in Awake sets bonusTick back to 0 so the next
		// claim is allowed as soon as the server updates the bonus field.
		if (GameUtil.Tick - bonusTick < 5000)
		{
			return;
		}
		bonusTick = GameUtil.Tick;

		// The claim goes through the panel data by round index, and the ins_bonus trigger in Awake
		// reacts when the server updates the field.
		InstancePanel2.instance.data.RecvCurBonus(data.index);
		
		//这里是新手指引记录。
		NewBie.RecordNewbieOp("InstanceBonus", data.En);
	}

	///设置说明
	private void SetInfo()
	{
		string name = data.Cn();
		List<string> ret = new List<string>();
		List<string> desc = InstanceM.GetDesc(name);
		// The mop-up cost line is appended to the last description entry. That entry appears only
		// for normal, festival and weekend rounds, since only they add desc; e.g. a normal round
		// with mop-up and two lines yields "", d0, d1 plus cost, "", then the bonus lines.
		int last = desc.Count - 1;

		if (data.MopupEnable)
		{
			LPCArray cost = data.MopupCost;
			string moneyType = string.Empty;
			if (cost[0].AsString == "money")
			{
				moneyType = L.InstancePanel_Item_40;
			}
			else if (cost[0].AsString == "gem")
			{
				moneyType = L.InstancePanel_Item_41;
			}
			// Adds a leading blank line only when mop-up is enabled.
			ret.Add(string.Empty);

			desc[last] += string.Format(L.InstancePanel_Item_42, "[8e8e8e]", cost[1].AsInt, moneyType, data.MopupRemain);  
		}
		if (InstancePanel2.instance.instanceType == InstanceM.InstanceType.COMMON ||
		    InstancePanel2.instance.instanceType == InstanceM.InstanceType.FestivalActivity || InstancePanel2.instance.instanceType == InstanceM.InstanceType.WEEKEND)
		{
			ret.AddRange(desc);
		}
		if (InstancePanel2.instance.instanceType == InstanceM.InstanceType.ABYSS)
		{
			// Abyss rounds show the floor description for their step instead of the instance text.
			ret.Add(AbyssM.FindDesc(data.step));
		}
		if (InstancePanel2.instance.instanceType == InstanceM.InstanceType.WILDERNESS)
		{
			ret.AddRange(InstanceM.GetDesc(name));
		}

		ret.Add(string.Empty);

		ret.AddRange(data.GetRoundBonusDesc());

		InstancePanel2.instance.info.UpdateText(ret);
	}

	/// <summary>
	/// True when the current room's English name matches this round's En ignoring case, or when the
	/// teleport condition names this round's Cn().
	/// </summary>
	private bool isInTheInstance()
	{
		string instanceInfo = string.Empty;
		LPCValue tpCon = StatusM.QueryCondition(ME.user, "INSTANCE_TELEPORT");
		if (tpCon != null)
		{
			instanceInfo = tpCon.AsMapping["name"].AsString;
		}

		if (InstanceM.GetNameEn(AroundM.dbase.Query("current_room/rno", 0)).ToLower() == data.En.ToLower() || 
		    (!string.IsNullOrEmpty(instanceInfo) && instanceInfo.Equals(data.Cn())))// 或者当前满足复制体传送条件
			return true;

		return false;
	}

	/// <summary>
	/// Activates both the parent and the flag, because DisableFlag hides only the parent.
	/// </summary>
	private void EnableFlag(string flagName)
	{
		flag.transform.parent.gameObject.SetActive(true);
		flag.gameObject.SetActive(true);
		flag.spriteName = flagName;
	}

	private void DisableFlag()
	{
		flag.transform.parent.gameObject.SetActive(false);

		// The flag object itself stays active, so EnableFlag only needs to reactivate the parent,
		// and the detached effect does not return with it.
		EffectHintTool.Get(flag.gameObject).DetachEffect();
	}
}
