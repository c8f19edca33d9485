/*
 * Shows a blacksmith reward dialog with one slot per reward entry. When it is opened for purchase
 * types 1 to 4, it also shows the player's balance and the price of another purchase. ShowReward
 * is the entry point. The first call downloads and instantiates the prefab, whose Awake stores the
 * instance in the static singleton and wires the buttons. Later calls on the open dialog count the
 * balance label down with EffLabel and refill the slots through SetReward. Confirm runs the
 * purchase handler set at creation, and cancel, Escape or a disconnect destroy the dialog.
 */
using UnityEngine;
using System.Collections;
using Logic.LPC;
using System.Collections.Generic;

public class Anim10RewardDialog:MonoBehaviour
{
    public delegate void Confirm(GameObject dialog);

    public Confirm ConfirmHandler;
    public CButton cancelBtn;
    public CButton confirmBtn;
    public List<GameObject> items;
    public GameObject downItems;

    public UILabel prict;
    public UITexture prictUnit;

    public UILabel btnPrict;
    public UITexture btnPrictUnit;
    /// <summary>
    /// Holds the open dialog. Unity's overloaded == makes a destroyed instance compare equal to
    /// null, so ShowReward builds a new dialog after this one has closed.
    /// </summary>
    private static Anim10RewardDialog singleton;


    public static void ShowReward(LPCValue result, int type)
    {
        if (singleton == null)
        {
            ResourceCtr.DownLoad("prefabs/BlackSmith/Anim10RewardDialog", delegate(Object prefab)
            {
                // The dialog is parented under the scene object named Model. singleton is read
                // right after this call, so the new dialog's Awake must already have assigned it.
                GameObject go = GameObject.Find("Model");
                GameObjectLoader.InstantiateLayer(prefab as GameObject, go.transform);

                if (type > 0)
                {
                    // The handler is set only when the dialog is created, so later calls on the
                    // open dialog keep buying with the type captured here.
                    singleton.ConfirmHandler = delegate(GameObject gameObject)
                    {
                        EnchantMatUI.singleton.DoBuyEnchant(type, gameObject);
                    };
                    singleton.prictUnit.gameObject.SetActive(true);
                    singleton.btnPrictUnit.gameObject.SetActive(true);
                    // Types 1 and 2 both show the money balance with a price of 900000, and types
                    // 3 and 4 show the gem balance with 1980. Any other positive type turns on the
                    // unit icons but does not set either label.
                    switch (type)
                    {
                        case 1: 
                            singleton.prict.text = Logic.ME.user.QueryAttrib("money").ToString();
                            singleton.btnPrict.text = (900000).ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            break;
                        case 2:
                            singleton.prict.text = Logic.ME.user.QueryAttrib("money").ToString();
                            singleton.btnPrict.text = (900000).ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.moneyTex;
                            break;
                        case 3: 
                            singleton.prict.text = Logic.ME.user.QueryGem().ToString();
                            singleton.btnPrict.text = (1980).ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            break;
                        case 4: 
                            singleton.prict.text = Logic.ME.user.QueryGem().ToString();
                            singleton.btnPrict.text = (1980).ToString();
                            singleton.prictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            singleton.btnPrictUnit.mainTexture = EnchantMatUI.singleton.gemTex;
                            break;
                    }
                }
                else
                { 
                    // With no type the price labels are left empty.
                    singleton.prict.text = string.Empty;
                    singleton.btnPrict.text = string.Empty;
                    singleton.prictUnit.gameObject.SetActive(false);
                    singleton.btnPrictUnit.gameObject.SetActive(false);
                } 
                singleton.SetReward(result);
            }, ResourceCtr.PRIORITY.HIGHT, 0);
        }
        else
        {
            // The label still holds the old balance, so it counts down from there to the new
            // value; a label left empty (shown with no type) counts from 0, writing it at once.
            int balance;
            int.TryParse(singleton.prict.text, out balance);
            // Each type sets how much the label drops per frame: 10000 and 90000 for money, 20 and
            // 200 for gems. For example, type 2 with the label at 500000 and a new balance of
            // 320000 shows 410000, then 320000, and stops.
            switch (type)
            {
                    case 1: 
                        Coroutine.DispatchService(singleton.EffLabel(balance, Logic.ME.user.QueryAttrib("money"), 10000), singleton.gameObject);
                        break;
                    case 2: 
                        Coroutine.DispatchService(singleton.EffLabel(balance, Logic.ME.user.QueryAttrib("money"), 90000), singleton.gameObject);
                        break;
                    case 3: 
                        Coroutine.DispatchService(singleton.EffLabel(balance, Logic.ME.user.QueryAttrib("gem"), 20), singleton.gameObject);
                        break;
                    case 4: 
                        Coroutine.DispatchService(singleton.EffLabel(balance, Logic.ME.user.QueryAttrib("gem"), 200), singleton.gameObject);
                        break;
                    default:
                        singleton.prict.text = string.Empty;
                        break;
            }
            singleton.SetReward(result);
        }
    }
     
    /// <summary>
    /// Coroutine that lowers the balance label by speed each frame while it is above newNum, then
    /// writes newNum after one more frame. If speed does not divide the gap, a value below newNum
    /// shows briefly: from 25 down to 10 by 20, the label shows 5 before 10.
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
        yield return null;
        prict.text = newNum.ToString();
    }
    /// <summary>
    /// Deferred through Scheduler.Call, this makes the instance the singleton and subscribes to the
    /// buttons and the disconnect event. OnDestroy removes the disconnect subscription again.
    /// </summary>
    void Awake()
    {
        Scheduler.Call(delegate()
        {
            singleton = this;
            confirmBtn.ClickHandler += ConfirmClickHandler;
            cancelBtn.ClickHandler += ButtonClicked;
            Logic.MsgM.eventDisconnect += DestroyDialog;
        });
    }

    void Update()
    {
        Scheduler.Call(delegate()
        {
            // Escape acts like the cancel button, playing the click sound and closing the dialog.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ButtonClicked(this.gameObject);
            }
        });
    }

    void OnDestroy()
    {
        Logic.MsgM.eventDisconnect -= DestroyDialog;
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
        // There is no handler when the dialog was created with type 0 or less, and then confirm
        // just closes the dialog like cancel.
        if (this.ConfirmHandler != null)
        {
            ConfirmHandler(this.gameObject);
        }
        else
        {
            ButtonClicked(null);
        }
    }

    /// <summary>
    /// Fills the fixed slots in order: slot i shows reward entry i, and slots past the last entry
    /// are hidden. Entries beyond items.Count get no slot.
    /// </summary>
    public void SetReward(LPCValue reward)
    {
        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = items[i];

            if (reward.AsArray.Count > i)
            {
                item.SetActive(true);
                item.AddComponent<AnimRewardItem>();
                item.GetComponent<AnimRewardItem>().SetItem(reward.AsArray[i]);
            }
            else
            {
                item.SetActive(false);
            }
        }

        // The grid is repositioned after slot visibility changes. The row is then moved to x -315
        // when there are more than 10 entries and to -250 otherwise, keeping y and z.
        downItems.GetComponent<UIGrid>().Reposition();
        if (reward.AsArray.Count > 10)
        {
            downItems.transform.localPosition = new Vector3(-315, downItems.transform.localPosition.y, downItems.transform.localPosition.z);
        }
        else
        {
            downItems.transform.localPosition = new Vector3(-250, downItems.transform.localPosition.y, downItems.transform.localPosition.z);
        }
    }
}
