/*
 * Drives one main-menu button whose behaviour is chosen by the string in itemName. Awake defers
 * its setup through Scheduler.Call: it fills the slot table, registers database triggers keyed by
 * the object's instance ID, and runs UpdateData once. After that, changes to level, charge_vip or
 * online_bonus re-run UpdateData, the activity hint or OnOnlineReward. UpdateData and
 * UpdateActivityHint show or hide the button and decide whether its tip sprite is lit, using the
 * static IsFade and fadePicture dictionaries shared by every item. The online-reward item keeps
 * its countdown in the static onlineRewardTime, which Update ticks, and lights its tip when the
 * countdown reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logic;
using Logic.LPC;

public class MainMenuItem : MonoBehaviour {
	public string itemName;
	public UISprite tip;
	public CButton menuBtn;
	public LPCValue onlineRewardInfo;
	private UILabel onlineRewardLabel;
	private float colorSpeed = 3;
	private float scaleSpeed = 30;
	//改变颜色速度
	private float endColorSpeed = 1;
	private float endScaleSpeed = 30;
	private float fadeTime = 50;

	private static float  fbase = 2;

	/// <summary>
	/// Fixed slots for the top-row buttons. When the table is empty UpdateData returns at once, so
	/// trigger calls that arrive before Awake's deferred block has filled it do nothing.
	/// </summary>
	Dictionary<string, Vector3> pos = new Dictionary<string, Vector3>();
	/// <summary>
	/// Static, so one countdown target is shared by all instances. A value of 0 means no countdown
	/// is running, and Update skips its work.
	/// </summary>
	public static int onlineRewardTime = 0;
	/// <summary>
	/// Holds, per item name, whether its tip is lit. An entry that turns false stays false until it
	/// is removed, because UpdateActivityHint recomputes only entries that are true.
	/// </summary>
	public static Dictionary<string, bool> IsFade = new Dictionary<string, bool>();
	public static Dictionary<string, UISprite> fadePicture = new Dictionary<string, UISprite>();
	void Awake()
	{
        Scheduler.Call(() =>
        {
            menuBtn = GetComponent<CButton>();

            pos.Add("日常", new Vector3(504, -47, 0));
            pos.Add("VIP", new Vector3(607, -47, 0));
            pos.Add("系统", new Vector3(710, -47, 0));
            pos.Add("好友", new Vector3(815, -47, 0));

            pos.Add("在线奖励", new Vector3(820, -155, 0));

            // Trigger keys start with the instance ID so several items can register for the same
            // field; OnDestroy removes these same keys.
            Logic.ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "level", new string[] { "level" }, new Task(UpdateData));
            Logic.ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "charge_vip", new string[] { "charge_vip" }, new Task((para, list) =>
            {
                if (itemName == "ChargeReward")
                {
                    UpdateActivityHint();
                    MainMenu.instance.grid.Reposition();
                }
            }));
            // Called once by hand so the button's visibility and slot match the current data
            // before any field changes.
            UpdateData(null, null);

            if (itemName == "在线奖励")
            {
                onlineRewardLabel = U3DUtil.FindChild(gameObject, "Label(在线奖励)").GetComponent<UILabel>();
                Logic.ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "online_bonus", new string[] { "online_bonus" }, new Task(OnOnlineReward));
                OnOnlineReward(null, null);
            }
        });
	}

    void OnDestroy()
    {
        Scheduler.Call(() =>
        {
            // Triggers are removed only while the player is in game; otherwise the removals are
            // skipped.
            if (Logic.ME.isInGame)
            {
                Logic.ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "level");
                Logic.ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "charge_vip");
                if (itemName == "在线奖励")
                {
                    Logic.ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "online_bonus");
                }
            }
        });
    }

	public void StartShow(bool downMenu = false)
	{
		//"在线奖励"按钮特殊处理
		if (itemName == "在线奖励")
			OnOnlineReward(null, null);
		else
			gameObject.SetActive(true);
	}

	IEnumerator _Show(bool downMenu)
	{
		GetComponent<NGUI_Fade>().Play();
		MoveLine ml = GetComponent<MoveLine>();
		ml.endPos = ml.stopPos = transform.localPosition;
		if (!downMenu)
			ml.startPos = ml.endPos + new Vector3( -100, -300, 0);
		else
			ml.startPos = ml.endPos + new Vector3( -100, 300, 0);
		ml.Play();
		yield break;
	}

	void OnClick()
	{
		// Clicking one of these four activity buttons re-evaluates its visibility and tip.
		if (itemName == "ChargeReward" || itemName == "InvestGem" || itemName == "MorrowLogin" || itemName == "SevenDaysTask")
			UpdateActivityHint();
	}

	public void UpdateData(object para, object[] list)
	{
		if(pos.Count == 0)
			return;
		if (itemName == "QQVip") { gameObject.SetActive(false); }
		else if (itemName == "日常") gameObject.SetActive(MainMenu.CheckActive("daily"));
		else if (itemName == "VIP")
		{
			// With the daily button hidden, VIP, 系统 and 好友 each take the slot of the button to
			// their left and close the gap. For example, VIP moves from x 607 to 504.
			if( MainMenu.CheckActive("daily") == false)
				gameObject.transform.localPosition = pos["日常"];
			else
				gameObject.transform.localPosition = pos["VIP"];
		}
		else if(itemName == "系统")
		{
			if( MainMenu.CheckActive("daily") == false)
				gameObject.transform.localPosition = pos["VIP"];
			else
				gameObject.transform.localPosition = pos["系统"];
		}
		else if(itemName == "好友")
		{
			gameObject.SetActive(MainMenu.CheckActive("friend"));
			if( MainMenu.CheckActive("daily") == false)
				gameObject.transform.localPosition = pos["系统"];
			else
				gameObject.transform.localPosition = pos["好友"];
		}
		else if(itemName == "ChargeReward")
		{
			UpdateActivityHint();
			gameObject.SetActive(ActivityM.GetChargeRewardStatus());
		}
		else if (itemName == "InvestGem")
		{
			UpdateActivityHint();
			// The button is hidden only when the investment step is 3 and the investment is
			// finished; any other combination keeps it visible.
			gameObject.SetActive(ActivityM.GetGemInvestStep() != 3 || !ActivityM.IsInvestFinished());
		}
		else if (itemName == "MorrowLogin")
		{
			UpdateActivityHint();
			gameObject.SetActive(!ActivityM.IsMorrowRewardFinish());
		}
		else if (itemName == "SevenDaysTask")
		{
			UpdateActivityHint();
			gameObject.SetActive(!ActivityM.IsSevenDaysTaskFinish());
		}
		else if (itemName == "在线奖励")
		{
			UpdateActivityHint();
		}
	}

	void OnOnlineReward(object para, object[] list)
	{
		LPCValue lastBonus = ME.user.Query("online_bonus");
		if (lastBonus == null || !lastBonus.IsMapping)
		{
			gameObject.SetActive(false);
			return;
		}
		// The stored bonus holds the last claimed tier, and the next tier's row is found by id +
		// 1. When no such row exists, all tiers are done and the button hides.
		IRow nextLevelRow = GameConfig_online_bonus.instance.FindByKey("id", lastBonus.AsMapping["id"].AsInt + 1);
		if (nextLevelRow != null)
		{
			gameObject.SetActive(true);
			// The target time is the stored start_time plus the next tier's wait: a start of 1000
			// and a time of 600 give 1600.
			onlineRewardTime = lastBonus.AsMapping["start_time"].AsInt + nextLevelRow.Query<int>("time");
			onlineRewardInfo = LPCRestoreString.RestoreFromString(nextLevelRow.Query<string>("bonus_arg"));
		}
		else
		{
			gameObject.SetActive(false);
		}
		UpdateActivityHint();
	}
	void Update()
	{
        Scheduler.Call(() =>
        {
            if (itemName == "在线奖励" && onlineRewardTime != 0)
            {
                int dTime = onlineRewardTime - Logic.Communicate.ServerTime;
                if (dTime > 0)
                {
                    // A dTime of 3725 shows as 01：02：05, from 3725/3600 = 1 hour, 125/60 = 2
                    // minutes and 5 seconds.
                    onlineRewardLabel.text = string.Format("{0}：{1}：{2}", (dTime / 3600).ToString("D2"), (dTime % 3600 / 60).ToString("D2"), (dTime % 60).ToString("D2"));
                }
                else
                {
                    // The entries are dropped so that UpdateActivityHint adds them again with a
                    // fresh CanGetReward value; an entry left at false would never be recomputed.
                    fadePicture.Remove(itemName);
                    IsFade.Remove(itemName);
                    UpdateActivityHint();
                    onlineRewardLabel.text = string.Empty;
                    // Setting it to 0 stops Update's countdown until OnOnlineReward sets a new
                    // target.
                    onlineRewardTime = 0;
                }
            }
        });
	}

    private void UpdateActivityHint()
    {
		// sinceReset is an int, so this test passes only when it equals 1. In that one second the
		// shared dictionaries are replaced, and each item rebuilds its hint from CanGetReward on
		// its next call.
		int sinceReset = Communicate.ServerTime - GameUtil.GetTodayTime(5);
		if (sinceReset > 0 && sinceReset < 2)
		{
			IsFade = new Dictionary<string, bool>();
			fadePicture = new Dictionary<string, UISprite>();
		}
		if (itemName == "InvestGem")
		{
			gameObject.SetActive(ActivityM.GetGemInvestStep() != 3 || !ActivityM.IsInvestFinished());
		}
		else if (itemName == "MorrowLogin")
		{
			gameObject.SetActive(!ActivityM.IsMorrowRewardFinish());
		}
		else if (itemName == "ChargeReward")
		{
			gameObject.SetActive(ActivityM.GetChargeRewardStatus());
		}
		else if (itemName == "SevenDaysTask")
		{
			gameObject.SetActive(!ActivityM.IsSevenDaysTaskFinish());
		}

		// The tip is handled only for an active button; a hidden one leaves its entries unchanged.
		if (gameObject.activeInHierarchy)
		{
			GameObject picture = U3DUtil.FindChild(gameObject, "Sprite");
			if (picture != null)
			{

				UISprite pictureSprite = picture.GetComponent<UISprite>();
				if (pictureSprite != null)
				{
					if (fadePicture != null)
					{
						// The first time an item is seen, its sprite is recorded and its hint
						// computed. Later calls swap in a replaced sprite and recompute only hints
						// that are still lit.
						if (!fadePicture.ContainsKey(itemName))
						{
							fadePicture.Add(itemName, pictureSprite);
							IsFade.Add(itemName, CanGetReward(itemName));
						}
						else
						{
							if (fadePicture.ContainsKey(itemName) &&  fadePicture[itemName] != pictureSprite)
							{
								fadePicture[itemName] = pictureSprite;
							}
							if (IsFade.ContainsKey(itemName) && IsFade[itemName])
							{
								IsFade[itemName] = CanGetReward(itemName);
							}
						}
					}
					if (fadePicture != null && fadePicture.Count > 0 && IsFade != null && IsFade.ContainsKey(itemName))
					{
						UISprite fadeSprite = fadePicture[itemName];
						if (fadeSprite != null)
						{
							// The tip follows the stored flag rather than a fresh CanGetReward, so
							// a hint that has turned off stays off.
							tip.gameObject.SetActive(IsFade[itemName]);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Decides per activity whether a reward is waiting; any other name returns false.
	/// </summary>
	private bool CanGetReward(string activityName)
	{
		if (activityName == "InvestGem")
		{
			if (ActivityM.GetGemInvestStep() == 0)
				return true;
			else
			{
				// At step 0 the method returns true at once. Otherwise each step below the current
				// one counts if it is unfinished and has an unclaimed rebate 1 or 2 within 29
				// days, an unclaimed rebate per IsGetRabate, or an unclaimed final rebate at 29
				// days or more. The first match returns true; if none matches, the method falls
				// through to false.
				for (int step = 0; step < ActivityM.GetGemInvestStep(); step++)
				{
					if (!ActivityM.IsInvestFinished(step) && !ActivityM.IsGetInvestRebate(1, step) && ActivityM.GetGemInvestDays(1, step) <= 29)
						return true;
					if (!ActivityM.IsInvestFinished(step) && !ActivityM.IsGetInvestRebate(2, step) && ActivityM.GetGemInvestDays(2, step) <= 29)
						return true;
					if (!ActivityM.IsInvestFinished(step) && !ActivityM.IsGetRabate(step))
						return true;
					if (!ActivityM.IsInvestFinished(step) && !ActivityM.IsGetFinalRebat(step) && ActivityM.GetGemInvestDays(0, step) >= 29)
						return true;
				}
			}
		}
		else if (activityName == "MorrowLogin")
		{
			return ActivityM.HaveMorrowReward();
		}
		else if (activityName == "ChargeReward")
		{
			return ActivityM.CanGetChargeReward();
		}
		else if (activityName == "SevenDaysTask")
		{
			return !ActivityM.IsSevenDaysTaskFinish();
		}
		else if (activityName == "在线奖励")
		{
			// Ready once the countdown target is at or before the server time.
			return onlineRewardTime - Communicate.ServerTime <= 0;
		}
		return false;
	}
}
