/*
 * Shows a reward popup with up to eleven item slots that fly in one by one, while labels count the
 * player's money or gem, sp, bsp and gsp totals up from zero. ShowReward loads the prefab and
 * calls Show, or reuses the open dialog through UpdateShow; both paths end in SetCost, which grays
 * the buttons, and in SetItem, which picks slots by reward count and calls StartAnimation. Timed
 * iTween callbacks then run OnStartMove and OnComplete, which hands each reward entry to its
 * AnimationRewardItem, and finally OnShowDialog, which unlocks the buttons. Trigger fields
 * registered in Show keep the totals live until DestroyDialog removes them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
public class AnimationRewardDialog : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; ShowReward uses it to choose between loading a new dialog and updating
	/// the open one.
	/// </summary>
	public static AnimationRewardDialog instance;
  
	/// <summary>
	/// Run by the Again button; with no handler the button closes the dialog the way Confirm does.
	/// </summary>
	public delegate void Again();

	/// <summary>
	/// At least eleven slots are expected, because Show and ResetAnimation read indexes 0 to 10 and
	/// Show stores their editor positions as rest positions.
	/// </summary>
	public List<GameObject> itemList;
  //遮罩
  public UISprite backGround;
  //中心显示,根据获取方式不同显示状态不同(点蓝球,点白球,开囊子,开钻石宝箱)
  public UISprite center;
  //说明文字
  public UILabel lbCenter;
  //再试一次
  public CButton btnAgain;
  //确定按钮
  public CButton btnConfirm;
  //再试一次
	public UILabel lbAgain;
  //确定按钮
  public UILabel lbConfirm;
  //消费
  public GameObject pnCost;
  //金币或蓝钻图标
  public UITexture iconMoney;
  //金币或蓝钻图标
  public UITexture iconCost;
  public Texture textureGold;
  public Texture textureGem;
  //金币或蓝钻
  public UILabel lbMoney;
  //花费
  public UILabel lbCost;
  //白魂球和蓝魂球
  public GameObject pnSp;
  //白魂球的值
  public UILabel lbSp;
  //蓝魂球的值
  public UILabel lbBsp;
  //黄魂球的值
  public UILabel lbGsp;

	/// <summary>
	/// Array of reward mappings whose count (1, 3, 10 or 11) selects the layout; entry k is shown
	/// in slot k plus offesetIndex.
	/// </summary>
	private LPCValue rewardInfo;
	private int rewardType;
	private List<Vector3> arrItemPos;
	/// <summary>
	/// Start delays for slots 0 to 9: slots 0-4 start at 0, 0.4 … 1.6 s and slots 5-9 at 0.2 … 1.8
	/// s, so the two rows alternate. Slot 10 has no entry and is animated by StartElevenAnimation.
	/// </summary>
	private List<float> arrDelayTime = new List<float> {
		0f, 0.4f, 0.8f, 1.2f, 1.6f, 0.2f, 0.6f, 1f, 1.4f, 1.8f
	};
	/// <summary>
	/// First slot of the current run; OnComplete subtracts it from a slot index to find the reward
	/// entry.
	/// </summary>
	private int offesetIndex;
	/// <summary>
	/// Set after StartElevenAnimation shifts slots 5-9 sideways, so the next ResetAnimation moves
	/// them back.
	/// </summary>
	private bool isResetPos;

	/// <summary>
	/// Reward types given to ShowReward; SP and ENCHANTMENT_MONEY show gold, BSP and
	/// ENCHANTMENT_GEM show gems.
	/// </summary>
	public static int SP = 1;
	public static int BSP = 2;
	public static int ENCHANTMENT_MONEY = 3;
	public static int ENCHANTMENT_GEM = 4;

	public Again againHandler;
	private int againCost;

	void Awake () {
		Scheduler.Call (delegate {
			instance = this;
			btnAgain.ClickHandler += AgainClickHandler;
			btnConfirm.ClickHandler += ConfirmClickHandler;
			lbConfirm.text = L.DIALOG_1;
			lbAgain.text = L.AnimationRewardDialog_1;
			// DestroyDialog runs on disconnect; OnDestroy unsubscribes it again.
			MsgM.eventDisconnect += DestroyDialog;
		});
	}
	//键盘响应事件
	void Update() {
		Scheduler.Call (delegate {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// Escape acts like Confirm, even while the buttons are still disabled during the
				// animation.
				ConfirmClickHandler(gameObject);
			}
		});
	}
	//销毁回调
	void OnDestroy() {
		DestroyDialog ();
		MsgM.eventDisconnect -= DestroyDialog;
	}
	//销毁
	void DestroyDialog() {
    // Keys are the instance ID plus the suffixes used in Show, so only this dialog's triggers are
    // removed.
    ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "money");
	  ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "gem");
	  ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "sp");
	  ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "bsp");
	  ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "gsp");
		Destroy (gameObject);
	}

	//显示
	public static void ShowReward(int type, LPCValue reward, int againCost, Again again) {
		// Cleared again in OnShowDialog once the reveal animation ends.
		RewardDialog.isWait = true;
		if (instance == null) {
			ResourceCtr.DownLoad("prefabs/BlackSmith/AnimationRewardDialog", delegate (UnityEngine.Object frame)
			{
				GameObject model = GameObject.Find("Model");
				GameObjectLoader.InstantiateLayer(frame as GameObject, model.transform);
				// Uses the static instance that the new object's Awake assigns.
				instance.Show(type, reward, againCost, again);
			}, ResourceCtr.PRIORITY.HIGHT);
		} else {
			// A repeat draw keeps the frame, the triggers and the stored rest positions, and only
			// refreshes the cost and the slots.
			instance.UpdateShow(reward, againCost, again);
		}
	}

	//通过ResourceCtr.DownLoad加载过后的回调函数，进行RewardDialog的实例化，并对其数据进行初始化
	void Show(int type, LPCValue reward, int cost, Again again) {
		rewardType = type;
		rewardInfo = reward;
		againCost = cost;
		againHandler = again;
		//注册Field的Task()
    ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "money", new string[]{"money"}, 
        new Task (delegate(object para, object[] param) {
        // Each trigger task forwards to a Change method that tweens its label from the number now
        // shown to the new attribute value.
        instance.moneyChange();
      }));
		// This trigger watches both bind_gem and gem, but gemChange only reads gem.
		ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "gem", new string[]{"bind_gem","gem"}, 
			new Task (delegate(object para, object[] param) {
			instance.gemChange();
		}));
    ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "sp", new string[]{"sp"}, 
        new Task (delegate(object para, object[] param) {
        instance.SpChange();
      }));
    ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "bsp", new string[]{"bsp"}, 
        new Task (delegate(object para, object[] param) {
        instance.BspChange();
      }));
    ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "gsp", new string[]{"gsp"}, 
        new Task (delegate(object para, object[] param) {
        instance.GspChange();
      }));

		// Captured before any animation moves the slots; OnStartMove, OnComplete and
		// ResetAnimation return slots to these positions.
		arrItemPos = new List<Vector3>{
			itemList[0].transform.localPosition, itemList[1].transform.localPosition, 
			itemList[2].transform.localPosition, itemList[3].transform.localPosition, 
			itemList[4].transform.localPosition, itemList[5].transform.localPosition, 
			itemList[6].transform.localPosition, itemList[7].transform.localPosition, 
			itemList[8].transform.localPosition, itemList[9].transform.localPosition,
			itemList[10].transform.localPosition
		};
		SetFrame ();
		SetMoney ();
		SetCost ();
		SetItem ();
	}

	void UpdateShow(LPCValue reward, int cost, Again again) {
		rewardInfo = reward;
		againCost = cost;
		againHandler = again;
		SetCost ();
		SetItem ();
	}

	//设置background,center,lbCenter
	void SetFrame() {
		if (rewardType == SP) {
			// A count of exactly 3 picks the first text; every other count picks the second.
			lbCenter.text = rewardInfo.AsArray.Count == 3 ? L.AnimationRewardDialog_2 : L.AnimationRewardDialog_3;
			center.spriteName = "白魂球";
		} else if (rewardType == BSP) {
			lbCenter.text = rewardInfo.AsArray.Count == 3 ? L.AnimationRewardDialog_4 : L.AnimationRewardDialog_5;
			center.spriteName = "蓝魂球";
		} else if (rewardType == ENCHANTMENT_MONEY) {
			pnSp.gameObject.SetActive (false);
			center.spriteName = "箱子";
		} else if (rewardType == ENCHANTMENT_GEM) {
			pnSp.gameObject.SetActive (false);
			center.spriteName = "钻石宝箱";
		}
		center.MakePixelPerfect ();
	}

	//设置lbMoney和lbSp，lbGsp,lbBsp
	void SetMoney() {
		if (rewardType == SP || rewardType == ENCHANTMENT_MONEY) {
			// lbMoney counts to money for gold types and to gem for gem types, each from 0 over
			// one second.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", ME.user.QueryAttrib("money"), "time", 1.0f, "onupdate", "OnUpdateMoney"));
			iconCost.mainTexture = textureGold;
			iconMoney.mainTexture = textureGold;
		} else if (rewardType == BSP || rewardType == ENCHANTMENT_GEM ){
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", ME.user.QueryAttrib("gem"), "time", 1.0f, "onupdate", "OnUpdateGem"));
			iconCost.mainTexture = textureGem;
			iconMoney.mainTexture = textureGem;
		}
		// The bsp and gsp updates prefix a color tag that BspChange and GspChange later strip
		// before parsing.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", ME.user.QueryAttrib("sp"), "time", 1.0f, "onupdate", "OnUpdateSp"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", ME.user.QueryAttrib("gsp"), "time", 1.0f, "onupdate", "OnUpdateGsp"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", ME.user.QueryAttrib("bsp"), "time", 1.0f, "onupdate", "OnUpdateBsp"));
	}

	//设置花费
	void SetCost(){
		//花费为0时，不显示再试一次的花费
		if (againCost == 0) {
			iconCost.gameObject.SetActive(false);
			lbCost.text = string.Empty;
		} else {
			iconCost.gameObject.SetActive(true);
			lbCost.text =againCost.ToString();
		}
		//动画播放时将“再试一次”和“确认”按钮置灰
		btnAgain.GetComponent<BoxCollider>().enabled = false;
		btnConfirm.GetComponent<BoxCollider>().enabled = false;
		// OnShowDialog reverses both the collider and the gray steps when the animation ends.
		GrayCtr.StartGray(btnAgain.gameObject);
		GrayCtr.StartGray(btnConfirm.gameObject);
	}

	//通过rewardInfo的count数目，展现不同的动画效果
	void SetItem() {
		// Count 1 uses only slot 2, count 3 uses slots 1 to 3, and 10 or 11 use slots 0 to 9, with
		// slot 10 added later for 11. Any other count starts no animation, so OnShowDialog is not
		// reached and the buttons stay disabled.
		switch (rewardInfo.AsArray.Count) {
		case 1:
			// One and three rewards put the cost panel and Again button left of Confirm at y -450;
			// the larger layouts keep the prefab positions.
			pnCost.transform.localPosition = new Vector3 (-110f, -450f, 0);
			btnAgain.transform.localPosition = new Vector3 (-110f, -450f, 0);
			btnConfirm.transform.localPosition = new Vector3 (110f, -450f, 0);
			StartAnimation (2, 2);
			break;
		case 3:
			pnCost.transform.localPosition = new Vector3 (-110f, -450f, 0);
			btnAgain.transform.localPosition = new Vector3 (-110f, -450f, 0);
			btnConfirm.transform.localPosition = new Vector3 (110f, -450f, 0);
			StartAnimation (1, 3);
			break;
		case 10:
		case 11:
			StartAnimation (0, 9);
			break;
		}
	}

	//开启展现动画
	void StartAnimation(int beginIndex, int endIndex) {
		//开启动画之前先设置item的初始状态
		ResetAnimation ();
		
		// Lets OnComplete map a slot back to its reward entry.
		offesetIndex = beginIndex;
		// Delays are relative to the first slot: for slots 1 to 3 they are 0.4-0.4=0, 0.8-0.4=0.4
		// and 1.2-0.4=0.8 s.
		for (int i = beginIndex; i <= endIndex; i++) {
			//当前Callback结束后，间隔time开启下一个
			iTween.CallBackLater (itemList [i], iTween.Hash (
        "time", arrDelayTime [i] - arrDelayTime [beginIndex],
        "onComplete", "OnStartMove",
        "onCompleteTarget", gameObject,
        "onCompleteParams", i));
		}
		// This end delay uses the last slot's absolute delay plus the 0.6 s flight: slots 0 to 9
		// give 1.8+0.6=2.4 s, when slot 9 lands; slots 1 to 3 give 1.8 s. With 11 entries, slot 10
		// starts at 3.1 s instead.
		if (rewardInfo.AsArray.Count != 11) {
			//动画播放完毕的延时时间
			iTween.CallBackLater (gameObject, iTween.Hash (
        "time", arrDelayTime [endIndex] + 0.6f,
        "onComplete", "OnShowDialog"));
		}
		else {
			//第二次动画开启的延时时间
			iTween.CallBackLater (gameObject, iTween.Hash (
				"time", 3.1f,
				"onComplete", "StartElevenAnimation"));
		}
	}
	//item较初始状态晃动
	void OnStartMove(int index) {
		GameObject item = itemList [index];
		// Each slot starts small at the same point near the center, flies to its rest position
		// over 0.6 s and fades in during the second half.
		item.transform.localPosition = new Vector3 (0, 20, 0);
		item.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
		// OnComplete is called on the dialog, not on the slot, and receives the slot index.
		iTween.MoveTo (item, iTween.Hash (
			"position", arrItemPos [index],
			"islocal", true,
			"easeType", iTween.EaseType.easeInExpo,
			"time", 0.6f,
			"onComplete", "OnComplete",
			"onCompleteTarget", gameObject,
			"onCompleteParams", index));
		iTween.ScaleTo (item, iTween.Hash (
			"scale", new Vector3(1, 1, 1),
			"easeType", iTween.EaseType.easeInExpo,
			"time", 0.6f));
		iTween.ValueTo (item, iTween.Hash (
			"from", 0f, "to", 1f, "time", 0.3f,
			"delay", 0.3f,
			"onupdate", "OnUpdateAlpha"));
	}

	//开启第二次动画
	void StartElevenAnimation() {
		// Slot 10 does not fly in; it pops up in place, is filled at 0.4 s, and the buttons unlock
		// at 1.4 s.
		GameObject item = itemList [10];
		item.transform.localScale = new Vector3 (0.3f, 0.3f, 1);
		iTween.ScaleTo(item, iTween.Hash("scale", new Vector3(1,1,1),  "easeType", iTween.EaseType.easeOutElastic, "time", 0.8f ));
		iTween.ValueTo(item, iTween.Hash("from", 0f, "to", 1f, "time", 0.6f, "onupdate", "OnUpdateAlpha"));
		iTween.CallBackLater(item, iTween.Hash(
			"time", 0.4f, 
			"onComplete", "OnComplete", 
			"onCompleteTarget", this.gameObject, 
			"onCompleteParams", 10));
		iTween.CallBackLater(gameObject, iTween.Hash(
			"time", 1.4f, 
			"onComplete", "OnShowDialog"));

		// Slots 5-7 move 65 units left and slots 8-9 move 65 units right; isResetPos records this
		// so ResetAnimation can undo it.
		for (int i = 5; i <= 7; i++) {
			iTween.MoveTo (itemList[i], iTween.Hash (
				"position", new Vector3(arrItemPos[i].x - 65, arrItemPos[i].y, arrItemPos[i].z),
				"islocal", true,
				"easeType", iTween.EaseType.easeOutBack,
				"time", 0.5f,
				"delay", 0.1f));
		}
		for (int i = 8; i <= 9; i++) {
			iTween.MoveTo (itemList[i], iTween.Hash (
				"position", new Vector3(arrItemPos[i].x + 65, arrItemPos[i].y, arrItemPos[i].z),
				"islocal", true,
				"easeType", iTween.EaseType.easeOutBack,
				"time", 0.5f,
				"delay", 0.1f));
		}
		isResetPos = true;
	}

	//展现item动画回调，item从较初始状态晃动回到初始状态
	void OnComplete(int index) {
		GameObject item = itemList[index];
		// Snaps the slot to its exact rest position and full scale if the move ended elsewhere,
		// before the reward is shown.
		if (item.transform.localPosition != arrItemPos [index]) {
			item.transform.localPosition = arrItemPos [index];
			item.transform.localScale = new Vector3 (1, 1, 1);
		}
		// Example: with 3 entries offesetIndex is 1, so slot 3 shows entry 2.
		item.GetComponent<AnimationRewardItem>().SetItem(rewardInfo.AsArray[index - offesetIndex]);
	}

	//初始化item的AnimationRewardItem中的字段
	void ResetAnimation() {
		// Resets all eleven slots, not only the ones this run uses, so rewards from a previous
		// draw are hidden; the item component is added on first use.
		for (int i = 0; i <= 10; i++) {
			GameObject item = itemList[i];
			if (item.GetComponent<AnimationRewardItem>() == null) {
				item.AddComponent<AnimationRewardItem>();
			}
			item.GetComponent<AnimationRewardItem>().Reset ();
		}
		if (isResetPos) {
			for (int i = 5; i <= 9; i++) {
				itemList[i].transform.localPosition = arrItemPos [i];
			}
			isResetPos = false;
		}
	}

	//动画播放完毕后回调的处理
	void OnShowDialog() {
		// Lets RewardDialog stop waiting, then unlocks and un-grays both buttons.
		RewardDialog.isWait = false;
		btnAgain.GetComponent<BoxCollider>().enabled = true;
		btnConfirm.GetComponent<BoxCollider>().enabled = true;
		GrayCtr.StopGray(btnAgain.gameObject);
		GrayCtr.StopGray(btnConfirm.gameObject);
	}

	//再试一次点击后的回调函数
	void AgainClickHandler(GameObject button) {
		if (againHandler != null) {
			againHandler();
		}
		else {
			ConfirmClickHandler(null);
		}
	}

	//确定按钮点击后的回调函数
	void ConfirmClickHandler(GameObject sender) {
		SoundPlay.Play ("ef_btn_001");
		// OnDestroy then removes the trigger fields and unsubscribes from disconnect.
		Destroy(gameObject);
	}

	//金币或者钻石变化的回调函数
	void moneyChange() {
		if (rewardType == SP || rewardType == ENCHANTMENT_MONEY) {
			// Starts from the number now displayed, so lbMoney must hold a plain integer for the
			// parse to succeed.
			iTween.ValueTo(gameObject, iTween.Hash("from", Convert.ToInt32(lbMoney.text), "to", ME.user.QueryAttrib("money"), "time", 1.0f, "onupdate", "OnUpdateMoney"));
		}
	}

  void OnUpdateMoney(int value) {
    lbMoney.text = value.ToString();
  }

	void gemChange() {
		if (rewardType == BSP || rewardType == ENCHANTMENT_GEM) {
			// Shares lbMoney with money; only the gem reward types react.
			iTween.ValueTo(gameObject, iTween.Hash("from", Convert.ToInt32(lbMoney.text), "to", ME.user.QueryAttrib("gem"), "time", 1.0f, "onupdate", "OnUpdateGem"));
		}
	}

	void OnUpdateGem(int value) {
		lbMoney.text = value.ToString();
	}

  //白魂球变化的回调函数
  void SpChange() {
    // lbSp carries no color tag, so its whole text is parsed.
    iTween.ValueTo(gameObject, iTween.Hash("from", Convert.ToInt32(lbSp.text), "to", ME.user.QueryAttrib("sp"), "time", 1.0f, "onupdate", "OnUpdateSp"));
  }

  void OnUpdateSp(int value) {
    lbSp.text = value.ToString();
  }
  //蓝魂球变化的回调函数
  void BspChange() {
    // Skips the 8-character color tag written by OnUpdateBsp, so OnUpdateBsp must have run at
    // least once before this.
    string valueStr = lbBsp.text.Substring (8);
    iTween.ValueTo(gameObject, iTween.Hash("from", Convert.ToInt32(valueStr), "to", ME.user.QueryAttrib("bsp"), "time", 1.0f, "onupdate", "OnUpdateBsp"));
  }

  void OnUpdateBsp(int value) {
    lbBsp.text = "[46bfb8]" + value.ToString();
  }

  void GspChange() {
    // Strips the tag written by OnUpdateGsp, in the same way BspChange does.
    string valueStr = lbGsp.text.Substring (8);
    iTween.ValueTo(gameObject, iTween.Hash("from", Convert.ToInt32(valueStr), "to", ME.user.QueryAttrib("gsp"), "time", 1.0f, "onupdate", "OnUpdateGsp"));
  }

  void OnUpdateGsp(int value) {
    lbGsp.text = "[ffc75a]" + value.ToString();
  }
}
