/*
 * A two-choice dialog with a tip, two option buttons that each show texts and a cost, and a close
 * button. ShowDialog downloads and places the prefab, whose Awake sets the static singleton. It
 * then fills that instance's data mapping, textures, gray states, rebate marks and callbacks. The
 * scheduled Start copies the mapping into the labels, so the mapping must be filled before Start
 * runs. Each confirm runs its callback and then destroys the dialog, Escape acts like the close
 * button, and a disconnect destroys the dialog.
 */
using System;
using UnityEngine;
using Logic;
using Logic.LPC;

public class SelectDialog : MonoBehaviour
{
    public UILabel tip;                //提示label
    public CButton close;                //关闭按键
    public UILabel btn1Tip1,btn1Tip2;                //提示1(描述1文字说明，描述2文字说明)
    public UILabel btn1Cost;                         //Cost消耗值
    public UITexture btn1CostType;                   //Cost图标
    public CButton btn1;                             //确认按键
    public UILabel btn2Tip1, btn2Tip2;                //提示1(描述1文字说明，描述2文字说明)
    public UILabel btn2Cost;                          //Cost消耗值
    public UITexture btn2CostType;                    //Cost图标
    public CButton btn2;                             //确认按键
    public GameObject rebate1, rebate2;              //返还Cost提示

    /// <summary>
    /// Parameterless callbacks for the two buttons and the close action.
    /// </summary>
    public delegate void Confirm1();
    public delegate void Confirm2();
    public Confirm1 ConfirmHandler1;
    public Confirm2 ConfirmHandler2;
    public delegate void Cancel();
    public Cancel CancelHandler;

    /// <summary>
    /// Points at the newest dialog; ShowDialog writes into it right after instantiation.
    /// </summary>
    static private SelectDialog singleton;
    /// <summary>
    /// Carries texts, costs and sprite names from ShowDialog to Start; each instance starts with a
    /// fresh mapping.
    /// </summary>
    LPCValue data = LPCValueFactory.CreateMapping();
    void Awake()
    {
        singleton = this;
        btn1.ClickHandler += ConfirmClickHandler1;
        btn2.ClickHandler += ConfirmClickHandler2;
        close.ClickHandler += CancelClickHandler;
        // Unsubscribed in OnDestroy.
        MsgM.eventDisconnect += DestroyDialog;
    }
    void Start()
    {
        
        Scheduler.Call(delegate
        {
            //提示说明
            this.tip.text = data.AsMapping["tip"].AsString;
        //按键1
        this.btn1Tip1.text = data.AsMapping["btn1Tip1"].AsString;
            this.btn1Tip2.text = data.AsMapping["btn1Tip2"].AsString;
            this.btn1.gameObject.GetComponent<UISprite>().spriteName = data.AsMapping["btn1Name"].AsString;
            // A cost above 0 shows the number and icon; 0 shows the no-cost text at x 20.5 with no
            // icon; below 0 leaves the text empty at x 23.5.
            if (data.AsMapping["btn1Cost"].AsInt > 0)
            {
                this.btn1Cost.text = data.AsMapping["btn1Cost"].AsInt.ToString();
                this.btn1CostType.gameObject.SetActive(true);
            }
            else if (data.AsMapping["btn1Cost"].AsInt == 0)
            {
                this.btn1Cost.transform.localPosition = new Vector3(20.5f, this.btn1Cost.transform.localPosition.y, this.btn1Cost.transform.localPosition.z);
                this.btn1Cost.text = L.ScrollInfoPanel_1;    //无需消耗
            this.btn1CostType.gameObject.SetActive(false);
            }
            else
            {
                this.btn1Cost.transform.localPosition = new Vector3(23.5f, this.btn1Cost.transform.localPosition.y, this.btn1Cost.transform.localPosition.z);
                this.btn1Cost.text = string.Empty;
                this.btn1CostType.gameObject.SetActive(false);
            }
        //按键2
        this.btn2Tip1.text = data.AsMapping["btn2Tip1"].AsString;
            this.btn2Tip2.text = data.AsMapping["btn2Tip2"].AsString;
            this.btn2.gameObject.GetComponent<UISprite>().spriteName = data.AsMapping["btn2Name"].AsString;
            // Same cost rule as button 1, but the label is not moved.
            if (data.AsMapping["btn2Cost"].AsInt > 0)
            {
                this.btn2Cost.text = data.AsMapping["btn2Cost"].AsInt.ToString();
                this.btn2CostType.gameObject.SetActive(true);
            }
            else if (data.AsMapping["btn2Cost"].AsInt == 0)
            {
                this.btn2Cost.text = L.ScrollInfoPanel_1;    //无需消耗
            this.btn2CostType.gameObject.SetActive(false); 
            }
            else
            {
                this.btn2Cost.text = string.Empty;
                this.btn2CostType.gameObject.SetActive(false);
            }
        
        });
        
    }
    void OnDestroy()
    {
        MsgM.eventDisconnect -= DestroyDialog;
    }

    void DestroyDialog()
    {
        // Plays the button sound before removing the dialog.
        SoundPlay.Play("ef_btn_001", false, false);
        UnityEngine.Object.Destroy(gameObject);
    }

    void Update()
    {
        // Escape goes through CancelClickHandler with a null button.
        Scheduler.Call(
            delegate
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    CancelClickHandler(null);
                }
           }
        );
    }

    public static void ShowDialog(string tip, Cancel cancel, string btn1Tip1, string btn1Tip2, int btn1Cost, Texture btn1CostType, string btn1Name, bool btn1Enable, bool rebate1Show, Confirm1 ok1
        , string btn2Tip1, string btn2Tip2, int btn2Cost, Texture btn2CostType, string btn2Name, bool btn2Enable, bool rebate2Show, Confirm2 ok2)
    {

        ResourceCtr.DownLoad("prefabs/BlackSmith/SelectDialog", delegate(UnityEngine.Object prefab)
         {
             // The dialog is parented under the scene object named Model.
             GameObject layer = GameObject.Find("Model");
             GameObject dialog = GameObjectLoader.InstantiateLayer(prefab as GameObject, layer.transform);

             // Relies on the new dialog's Awake having set singleton; these keys must match the
             // names Start reads.
             singleton.data.AsMapping.Add("tip", LPCValueFactory.Create(tip));
            //按键 1
            singleton.data.AsMapping.Add("btn1Tip1", LPCValueFactory.Create(btn1Tip1));
            singleton.data.AsMapping.Add("btn1Tip2", LPCValueFactory.Create(btn1Tip2));
            singleton.data.AsMapping.Add("btn1Cost", LPCValueFactory.Create(btn1Cost));
            singleton.data.AsMapping.Add("btn1Name", LPCValueFactory.Create(btn1Name));
            //按键 2
            singleton.data.AsMapping.Add("btn2Tip1", LPCValueFactory.Create(btn2Tip1));
            singleton.data.AsMapping.Add("btn2Tip2", LPCValueFactory.Create(btn2Tip2));
            singleton.data.AsMapping.Add("btn2Cost", LPCValueFactory.Create(btn2Cost));
            singleton.data.AsMapping.Add("btn2Name", LPCValueFactory.Create(btn2Name));
            //默认图标
            singleton.btn1CostType.mainTexture = btn1CostType;
             singleton.btn2CostType.mainTexture = btn2CostType;

            //按键状态
            if (btn1Enable)
             {
                 // Gray state is set on the button's parent, which is what the click handlers
                 // test.
                 GrayCtr.StopGray(singleton.btn1.transform.parent.gameObject);
             }
             else
             {
                 GrayCtr.StartGray(singleton.btn1.transform.parent.gameObject);
             }
            if (btn2Enable)
            {
                GrayCtr.StopGray(singleton.btn2.transform.parent.gameObject);
            }
            else
            {
                GrayCtr.StartGray(singleton.btn2.transform.parent.gameObject);
            }
            //返还显示状态
             singleton.rebate1.SetActive(rebate1Show);
             singleton.rebate2.SetActive(rebate2Show);

             // A null ok leaves ConfirmHandler null, so that button falls back to only closing the
             // dialog.
             if (ok1 != null)
             {
                 singleton.ConfirmHandler1 = delegate
                 {
                     ok1();  //调用方法1
                    GameObject.Destroy(dialog);
                 };
             }
             if (ok2 != null)
             {
                 singleton.ConfirmHandler2 = delegate
                 {
                     ok2();  //调用方法2
                    GameObject.Destroy(dialog);
                 };
             }
             // A supplied cancel replaces the default, so this path does not destroy the dialog
             // itself.
             if (cancel != null)
             {
                 singleton.CancelHandler = delegate
                 {
                     cancel();
                 };
             }
         }, ResourceCtr.PRIORITY.HIGHT, 0);

    }

    void ConfirmClickHandler1(GameObject button)       //按键1点击事件检查
    {
        // Clicks on a grayed button do nothing.
        if (GrayCtr.IsGray(button.transform.parent.gameObject)) return;
        if (ConfirmHandler1 != null)
             {
                 ConfirmHandler1();
             }
             else
             {
                 DefaultComfirmHandle();
             }
    }

    void ConfirmClickHandler2(GameObject button)       //按键2点击事件检查
    {
        if (GrayCtr.IsGray(button.transform.parent.gameObject)) return;
        if (ConfirmHandler2 != null)
        {
            ConfirmHandler2();
        }
        else
        {
            DefaultComfirmHandle();
        }
    }

    /// <summary>
    /// The Escape path passes null, so this handler must not use its argument.
    /// </summary>
    void CancelClickHandler(GameObject button)      //关闭按钮点击事件检查
    {
        if (CancelHandler != null)
        {
            CancelHandler();
        }
        else
        {
            DefaultCancelHandle();
        }
    }

    /// <summary>
    /// Both defaults only destroy the dialog.
    /// </summary>
    void DefaultComfirmHandle()
    {
        GameObject.Destroy(gameObject);
    }

    void DefaultCancelHandle()
    {
        GameObject.Destroy(gameObject);
    }

}
