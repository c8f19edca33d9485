/*
 * Displays one reward slot of the animated reward dialog. Reset turns it into an invisible
 * placeholder; SetItem then reads a reward mapping, derives an NGUI color tag from the type or
 * color id, and reveals the icon, the name and the framed background. Single or gold-colored
 * rewards get a glow effect and a reveal 0.4 s later with a burst; the others appear at once.
 * Reset clears isShow, so a delayed reveal left over from an earlier draw does nothing.
 */
using UnityEngine;
using System;
using Logic;
using Logic.LPC;

public class AnimationRewardItem : MonoBehaviour {
	public UISprite imgBackground;
	public UISprite imgColor;
	public UISprite imgCritical;
	public UITexture icon;
	public UILabel lbName;

	/// <summary>
	/// Texture the icon has in the prefab; Reset restores it while the slot is empty.
	/// </summary>
	private Texture black;
	
	private string type;
	private int amount;
	private int classId;
	private int stoneId;
	private int colorId;
	private string color;

	//item是否是暴击
	private bool isCritical;
	/// <summary>
	/// Set by SetItem and cleared by Reset; OnShowItem checks it because its call can arrive 0.4 s
	/// later.
	/// </summary>
	private bool isShow;
	private UISprite imgEffect;

	private float colorSpeed = 2f;
	private float scaleSpeed = 250f;
	private float endColorSpeed = 2f;
	private float endScaleSpeed = 150f;
	private float mulNum = 1.7f;
	private float spot = 0.6f;

	void Awake() {
		// Looks up the widgets by child name, replacing any references set in the inspector.
		imgBackground = U3DUtil.FindChildDeep (gameObject, "ImgBackground").GetComponent<UISprite> ();
		imgColor = U3DUtil.FindChildDeep (gameObject, "ImgColor").GetComponent<UISprite> ();
		imgCritical = U3DUtil.FindChildDeep (gameObject, "ImgCritical").GetComponent<UISprite> ();
		icon = U3DUtil.FindChildDeep (gameObject, "Icon").GetComponent<UITexture> ();
		lbName = U3DUtil.FindChildDeep (gameObject, "Name").GetComponent<UILabel> ();
		//black保存初始状态下UITexture的mainTexture
		black = icon.mainTexture;
	}
		
	public void Reset() 
	{
		//如果AnimationRewardItem中有EffectHintTool，detach
		if (gameObject.GetComponent<EffectHintTool>() != null) {
			// Removes a glow or burst effect still attached from the previous reward.
			gameObject.GetComponent<EffectHintTool> ().DetachEffect ();
		}
		// The slot stays fully transparent until the dialog's alpha tween fades it in.
		OnUpdateAlpha (0f);
		imgColor.gameObject.SetActive (false);
		imgCritical.gameObject.SetActive (false);
		imgBackground.spriteName = "方形框80";
		//初始状态下UITexture mainTexture是以下图片内容
		icon.mainTexture = black;
		lbName.text = string.Empty;
		isShow = false;
	}

	//动画效果过程中每一帧调用的回调函数
	//对AnimationRewardItem展示的item图标，颜色图标，以及背景框的alpha值进行设置
	public void OnUpdateAlpha(float alpha) {
		// Receives values from 0 to 1 from the dialog's tweens; the name label and the critical
		// mark are not faded.
		imgBackground.alpha = alpha;
		imgColor.alpha = alpha;
		icon.alpha = alpha;
	}

	//设置AnimationRewardItem的类型，数量等等字段，根据物品的类型不同，会拥有不同的显示结果
	//1.物品类型为SP，BSP，G_SP：以及静态阵营石头，动态阵营石头(color已知)
	//2.物品类型为E_STONE，HEAD，BODY，FOOT，LEG，WEAPON，BIBLE：(color可能已知)
	//3.物品类型为MONEY，GEM，SOLOR：(color未知)
	public void SetItem(LPCValue bonus) {
		type = bonus.AsMapping ["type"].AsString;
		// Missing fields fall back to amount 1 and ids 0; only the effect value critical marks a
		// critical hit.
		amount = bonus.AsMapping ["amount"] != null ? bonus.AsMapping ["amount"].AsInt : 1;
		classId = bonus.AsMapping ["class_id"] != null ? bonus.AsMapping ["class_id"].AsInt : 0;
		colorId = bonus.AsMapping ["color"] != null ? bonus.AsMapping ["color"].AsInt : 0;
		stoneId = bonus.AsMapping ["stone_id"] != null ? bonus.AsMapping ["stone_id"].AsInt : 0;
		isCritical = bonus.AsMapping ["effect"] != null ? bonus.AsMapping ["effect"].AsString == "critical" : false;
		isShow = true;
		CheckColor ();
		// Example: 50 sp gives color [d9d9d9] and amount 50, so it appears at once. A pet without
		// an amount, or any lords_stone, gets the glow and the delayed reveal. gsp is excluded
		// despite its gold tag.
		if (amount == 1 || color == "[e4751b]" || (color == "[ffc75a]" && type != "gsp")){
			//ep_ef_ui_022b 光芒
			EffectHintTool.Get (gameObject).AttachEffect ("EffectPrefabs/ep_ef_ui_022b", transform, new Vector3 (0, 3, 0));
			iTween.CallBackLater (gameObject, iTween.Hash (
				"time", 0.4f, 
				"onComplete", "OnShowItem",
				"onCompleteParams", true));
		}else {
			OnShowItem (false);
		}
	}

	void OnShowItem(bool isShowEffct) {
		if (!isShow) {
			return;
		}
		//ef_ui_040a_O 爆炸
		if (isShowEffct) {
			EffectHintTool.Get (gameObject).AttachEffect ("EffectPrefabs/ef_ui_040a_O", gameObject.transform, new Vector3 (0, 5, -50));
		}
		SetIcon ();
		SetName ();
		SetBeckGround ();
	}

	//根据item的类型设置color
	void CheckColor() {
		switch (type) {
		case "sp":
			color = "[d9d9d9]";
			break;
		case "bsp":
			color = "[46bfb8]";
			break;
		case "gsp":
		case "lords_stone":
		case "devil_stone":
			color = "[ffc75a]";
			break;
		default:
			// Other types take their tag from the color id, which is 0 when absent.
			color = ColorLPC.GetNGUIColor (colorId);
			break;
		}
	}

	//设置item本身的图片icon
	void SetIcon() {
		string iconURL = string.Empty;
		switch (type) {
		case "pet":
			// Pets use the class id and stones the stone id; every other type maps through its
			// type name.
			iconURL = TextureLoader.GetMonsterIconbyClassId (classId);
			break;
		case "lords_stone":
		case "devil_stone":
			iconURL = TextureLoader.GetItemIconTexture(stoneId);
			break;
		default:
			iconURL = TextureLoader.GetItemIconTexture(RewardM.GetIconName(type));
			break;
		}
		ResourceCtr.DownLoad (iconURL, delegate(UnityEngine.Object texture) {
			// The download completes later, so the slot may already be destroyed by then.
			if(icon != null) {
				icon.mainTexture = texture as Texture;
			}
		});
	}

	//根据item的type设置name
	void SetName() {
		string name;
		// Stones always use the amount format, other non-pet types use it only when the amount is
		// not 1, and pets never use it.
		switch (type) {
		case "pet":
			name = AttribM.GetMonsterName(classId);
			lbName.text = string.Format("{0}{1}", color, name);
			break;
		case "lords_stone":
		case "devil_stone":
			name = ItemM.GetItemName (stoneId);
			lbName.text = string.Format(L.AnimationRewardDialog_6, color, name, amount);
			break;
		default:
			name = RewardM.GetTargetName (type);
			lbName.text = amount == 1 ? string.Format("{0}{1}", color, name) 
				: string.Format(L.AnimationRewardDialog_6, color, name, amount);
			break;
		}
	}

	//根据type和color设置item背后的图片(该图片可能颜色不一致)
	void SetBeckGround() {
		switch (type) {
		case "pet":
			imgColor.gameObject.SetActive(false);
			imgBackground.spriteName = "圆形框76";
			break;
		case "sp":
		case "bsp":
		case "gsp":
		case "lords_stone":
		case "devil_stone":
			imgColor.gameObject.SetActive(false);
			imgBackground.spriteName = "方形框80";
			break;
		default:
			imgColor.gameObject.SetActive(true);
			// Four color tags get a matching overlay sprite; any other tag hides the overlay.
			if ( color == "[46bfb8]" ) {
				imgColor.spriteName = "图标（蓝）";
			} else if ( color == "[b6ff83]" ) {
				imgColor.spriteName = "图标（绿）";
			} else if ( color == "[ffc75a]" ) {
				imgColor.spriteName = "图标（黄）";
			} else if ( color == "[e4751b]" ) {
				imgColor.spriteName = "图标（暗金）";
			} else {
				imgColor.gameObject.SetActive(false);
			}
			imgBackground.spriteName = "方形框80";
			break;
		}
		if (isCritical) {
			startCriticalAnimation();
		}
	}

	//当item是暴击时，启动的动画
	void startCriticalAnimation() {
		imgCritical.gameObject.SetActive (true);
		// The critical mark scales up from zero with an elastic bounce over 1 s, while its alpha
		// rises from 0.3 to 1 in 0.1 s.
		iTween.ScaleFrom(imgCritical.gameObject, iTween.Hash("scale", new Vector3(0,0,1),
			"easeType", iTween.EaseType.easeOutElastic, "time", 1.0f));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.3f, "to", 1f, 
			"time", 0.1f, "onupdate", "OnCriticalAlpha"));
	}

	void OnCriticalAlpha(float alpha) {
		imgCritical.alpha = alpha;
	}
}
