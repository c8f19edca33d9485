/*
 * Shows a single blacksmith reward. SetReward downloads the item icon, picks a frame sprite from
 * the item's colour tag, writes the name with its amount, and manages a glow effect. ShowReward is
 * the entry point. The first call instantiates the prefab and sets up balance and price labels for
 * purchase types 1 to 4. A call on the open dialog counts the balance label down with EffLabel and
 * shows the first element of the new result. Confirm runs the purchase handler and hides the
 * reward view until the next SetReward makes it visible again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logic.LPC;

public class Anim1RewardDialog:MonoBehaviour
{
    public delegate void Confirm(GameObject dialog);

	public UITexture icon;
    public UISprite colorSpr;
	public UILabel nameLab;
    public CButton cancelBtn;
    public CButton confirmBtn;

    public GameObject Reward;

    public UILabel prict;
    public UITexture prictUnit;


    public UILabel btnPrict;
    public UITexture btnPrictUnit;

    public Confirm ConfirmHandler;

    /// <summary>
    /// Set in Awake. Because a destroyed dialog compares equal to null under Unity's == operator, a
    /// call after closing loads a fresh prefab.
    /// </summary>
    private static Anim1RewardDialog singleton;


    public static void ShowReward(LPCValue result, int type)
    {
        if (singleton == null)
        {
            ResourceCtr.DownLoad("prefabs/BlackSmith/Anim1RewardDialog", delegate(Object prefab)
            {
                // singleton is used right after instantiation, so it relies on the new dialog's
                // Awake having assigned it by then.
                GameObject go = GameObject.Find("Model");
                GameObjectLoader.InstantiateLayer(prefab as GameObject, go.transform);

                if (type > 0)
                {
                    // The type is captured once at creation, so later calls on the open dialog
                    // keep buying with this type whatever type they pass.
                    singleton.ConfirmHandler = delegate(GameObject gameObject)
                    {
                        EnchantMatUI.singleton.DoBuyEnchant(type, gameObject);
                    };

                    singleton.btnPrictUnit.gameObject.SetActive(true);
                    singleton.prictUnit.gameObject.SetActive(true);

                    // Prices differ per type: 100000 and 900000 money for types 1 and 2, and 220
                    // and 1980 gems for types 3 and 4. The balance label shows money or gems to
                    // match.
                    switch (type)
                    {
                        case 1: //银币
                            singleton.btnPrict.text = (100000).ToString();
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            singleton.prict.text = Logic.ME.user.QueryAttrib("money").ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            break;
                        case 2:
                            singleton.btnPrict.text = (900000).ToString();
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            singleton.prict.text = Logic.ME.user.QueryAttrib("money").ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            break;
                        case 3: //钻石
                            singleton.btnPrict.text = (220).ToString();
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            singleton.prict.text = Logic.ME.user.QueryGem().ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            break;
                        case 4: //钻石
                            singleton.btnPrict.text = (1980).ToString();
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            singleton.prict.text = Logic.ME.user.QueryGem().ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            break;
                    }
                }
                else
                {
                    singleton.btnPrict.text = string.Empty;
                    singleton.btnPrictUnit.gameObject.SetActive(false);

                    singleton.prict.text = string.Empty;
                    singleton.prictUnit.gameObject.SetActive(false);
                }
                // Only the first entry of the result is shown, so the result must hold at least
                // one entry.
                singleton.SetReward(result.AsArray[0]);
            }, ResourceCtr.PRIORITY.HIGHT, 0);
        }
        else
        {
            // The current balance is parsed from the label with Convert.ToInt32, so this path
            // expects the label to hold a number, as written by a creation with type 1 to 4. Steps
            // per frame are 10000, 90000, 20 and 200 for types 1 to 4.
            switch (type)
            {
                    case 1: //银币
                        Coroutine.DispatchService(singleton.EffLabel(System.Convert.ToInt32(singleton.prict.text.Trim()), Logic.ME.user.QueryAttrib("money"), 10000), singleton.gameObject);
                        break;
                    case 2:
                        Coroutine.DispatchService(singleton.EffLabel(System.Convert.ToInt32(singleton.prict.text.Trim()), Logic.ME.user.QueryAttrib("money"), 90000), singleton.gameObject);
                        break;
                    case 3: //钻石
                        Coroutine.DispatchService(singleton.EffLabel(System.Convert.ToInt32(singleton.prict.text.Trim()), Logic.ME.user.QueryAttrib("gem"), 20), singleton.gameObject);
                        break;
                    case 4: //钻石
                        Coroutine.DispatchService(singleton.EffLabel(System.Convert.ToInt32(singleton.prict.text.Trim()), Logic.ME.user.QueryAttrib("gem"), 200), singleton.gameObject);
                        break;
                    default:
                        singleton.prict.text = string.Empty;
                        break;
            }
            singleton.SetReward(result.AsArray[0]);
        }
    }

    /// <summary>
    /// Lowers the label by speed each frame while it is above newNum, then writes newNum in the
    /// same frame the loop ends. For example, 1000 toward 600 with speed 200 shows 800, then 600,
    /// then 600 again.
    /// </summary>
    public IEnumerator EffLabel(int cruNum, int newNum, int speed)
    {
        while (cruNum > newNum)
        {
            if (cruNum > newNum)
            {
                cruNum = cruNum - speed;
            }
            prict.text = cruNum.ToString();
            yield return null;
        }
        prict.text = newNum.ToString();
    }

    void Awake()
    {
        // Deferred registration makes this the singleton and subscribes to the buttons and the
        // disconnect event. OnDestroy removes the disconnect subscription.
        Scheduler.Call(delegate()
        {

            singleton = this;
            confirmBtn.ClickHandler += this.ConfirmClickHandler;
            cancelBtn.ClickHandler += this.ButtonClicked;
            Logic.MsgM.eventDisconnect += this.DestroyDialog;
        });
    }

    void Update()
    {
        Scheduler.Call(delegate()
        {
            // Escape behaves like cancel: click sound, then the dialog is destroyed.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ButtonClicked(this.gameObject);
            }
        });
    }

    void OnDestroy()
    {
        Logic.MsgM.eventDisconnect -= this.DestroyDialog;
    }

    void DestroyDialog()
    {
        Destroy(this.gameObject);
    }

    void ButtonClicked(GameObject sender)
    {
        SoundPlay.Play("ef_btn_001", false, false);
        Destroy(this.gameObject);
    }

    void ConfirmClickHandler(GameObject button)
    {
        // After a purchase starts, the reward view is hidden. The next SetReward call shows it
        // again.
        if (this.ConfirmHandler != null)
        {
            ConfirmHandler(this.gameObject);

            Reward.SetActive(false);
        }
        else
        {
            // A dialog created with type 0 or less has no handler, so confirm just closes it.
            ButtonClicked(null);
        }
    }

    private static Dictionary<string, int> avi = new Dictionary<string, int>() {
        {"b6ff83",1},
        {"46bfb8",2},
        {"ffc75a",3},
        {"e7554a",4},
        {"2e54c7",5},
        {"ababab",6},
        {"d9d9d9",7},
        {"aaaaaa",8},
        {"fffee2",9},
        {"bb6bff",10}
    };
    /// <summary>
    /// Reads bonus_type, color and amount from the reward mapping. The icon is applied
    /// asynchronously, and only if the icon widget still exists, since the dialog may be destroyed
    /// before the texture arrives.
    /// </summary>
    public void SetReward(LPCValue reward)
    {
        Reward.SetActive(true);
        string bonusType = reward.AsMapping["bonus_type"].AsString;
        string iconPath = Logic.RewardM.GetIconName(bonusType);
        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(iconPath), delegate(Object texture)
        {
            if (icon != null)
            {
                icon.mainTexture = texture as Texture;
            }

        }, ResourceCtr.PRIORITY.NORMAL);


        LPCValue color = reward.AsMapping["color"];

        string nameColor = "";
        // A reward without color uses [d9d9d9]. That tag matches no case below, so the frame
        // sprite is hidden.
        if (color != null)
        {
            nameColor = ColorLPC.GetNGUIColor(color.AsInt);
        }
        else
        {
            nameColor = "[d9d9d9]";
        }

        // Only these four colour tags have a frame sprite; any other tag hides it.
        switch (nameColor)
        {
            case "[46bfb8]":
                colorSpr.gameObject.SetActive(true);
                colorSpr.spriteName = "图标（蓝）";
                break;
            case "[e4751b]":
                colorSpr.gameObject.SetActive(true);
                colorSpr.spriteName = "图标（暗金）";
                break;
            case "[ffc75a]":
                colorSpr.gameObject.SetActive(true);
                colorSpr.spriteName = "图标（黄）";
                break;
            case "[b6ff83]":
                colorSpr.gameObject.SetActive(true);
                colorSpr.spriteName = "图标（绿）";
                break;
            default:
                colorSpr.gameObject.SetActive(false);
                break;
        }

        string target = Logic.RewardM.GetTargetName(bonusType);
        // An amount of exactly 1 shows just the coloured name. Any other amount goes through the
        // localized format, with colour, name and amount as arguments 0 to 2.
        if (reward.AsMapping["amount"].AsInt == 1)
        {
            nameLab.text = string.Format("{0}{1}", nameColor, target);
        }
        else
        {
            nameLab.text = string.Format(L.EnchantMatUI_22, nameColor, target, reward.AsMapping["amount"].AsInt);
        }

        // The glow is added only when the dialog has no EffectHintTool yet. It is detached when a
        // later reward has an amount other than 1 and neither of these two tags.
        if (reward.AsMapping["amount"].AsInt == 1 || nameColor == "[ffc75a]" || nameColor == "[e4751b]")
        {
            if (this.gameObject.GetComponent<EffectHintTool>() == null)
            {
                EffectHintTool.Get(this.gameObject).AttachEffect("EffectPrefabs/ef_ui_040a", this.gameObject.transform, new Vector3(0,6,-50), new Vector3(110,110,1));
            }
        }
        else
        {
            if (this.gameObject.gameObject.GetComponent<EffectHintTool>() != null)
            {
                this.gameObject.GetComponent<EffectHintTool>().DetachEffect();
            }
        }
    }
}
