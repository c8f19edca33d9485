/*
 * Drives one product cell of the portrait shop. PortraitShop calls SetData with a config row or
 * null, which shows or hides the cell and then loads the icon and sets the price, the color frame
 * and the buy button state. A click selects the cell through the shared static selectdItem and
 * asks PortraitShop.singleton to show the row's details. The buy button checks gems and opens a
 * confirm dialog that sends CmdBuyPortrait, while lastGrayBuyBtn keeps the button of the portrait
 * in use grayed and disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Logic;
using Logic.LPC;

/// <summary>
/// 对头像商店每一个商品obj的操作
/// </summary>
/// 
public class PortraitItem : MonoBehaviour
{
    public UITexture icon;                  //头像图片
    public CButton buyBtn;                  //购买按钮
    public UISprite moneyIcon;              //货币图标
    public UILabel money;               //价格

    public UISprite image;
    public GameObject itemOb;               //商品显示obj
    public GameObject selecetOb;            //选中框
    public IRow data;
    public UISprite colorTex;               //颜色框

    /// <summary>
    /// Static and filled on the first Awake only, because Dictionary.Add throws on a key that is
    /// already present; it maps a row's color value to a frame sprite.
    /// </summary>
    private static Dictionary<int, string> color2Tex = new Dictionary<int, string>();
    private string pos;
        
    public static PortraitItem selectdItem;                     //当前选中的item
    public static GameObject lastGrayBuyBtn;

    //头像数据源id
    private int id
    {
        // Read from data on each use, so it follows whatever row the cell holds now and is 0 for
        // an empty cell.
        get
        {
            if (data != null)
                return data.Query<int>("id");
            return 0;
        }
    }

    void Awake()
    {
        Scheduler.Call(delegate()
        {
            selecetOb.SetActive(false);
            buyBtn.ClickHandler += BuyItem;
            if (color2Tex.Count == 0)
            {
                color2Tex.Add(196, "图标（绿）");
                color2Tex.Add(194, "图标（蓝）");
                color2Tex.Add(195, "图标（黄）");
                color2Tex.Add(197, "图标（暗金）");
            }
            
        }
        );
    }
    /// <summary>
    /// 对被点击的进行泛亮显示
    /// </summary>
    public void SetSelectd(bool selected)
    {
        if (selected)
        {
            // The previous cell is turned off through the false branch, which does not recurse
            // further, before this cell becomes the selection.
            if (selectdItem != null)
            {
                selectdItem.SetSelectd(false);
            }
            selectdItem = this;
            if (data != null)
            {
                PortraitShop.singleton.ShowInfoDesc(data);
            }
        }
        selecetOb.SetActive(selected);
    }

    void OnClick()
    {
        // Hidden cells and the cell already selected ignore clicks, so a repeated click does not
        // redraw the info panel.
        if (!itemOb.activeInHierarchy || selectdItem == this)
        {
            return;
        }
        SoundPlay.Play("ef_btn_001");
        SetSelectd(true);

    }
    private void BuyItem(GameObject sender)
    {
        if (data == null)
            return;
        // Selects this cell before buying so the info panel shows the portrait being bought.
        OnClick();

        int price = data.Query<int>("price");
        //检查玩家货钻量
        if (ME.user.QueryGem() < price)
        {
            //弹出充值提示框
            MenuFactory.ShowRechargeDialog();     
            // With fewer gems than the price, the recharge dialog opens instead and no purchase is
            // offered.
            return;
        }  

        int curporid = PortraitM.GetMyId();                 //玩家当前头像id
        //获得数据源上的颜色值
        string curColor = ColorLPC.GetNGUIColor(ColorLPC.GetColorString(data.Query<int>("color")));

        //玩家当前使用头像信息
        if (curporid > 0)
        {                                  
            // The limit comes from element 1 of user_portrait_info; when that value is missing or
            // has fewer than two elements, the limit stays 0.
            int timeLimit = 0;                               //头像时限
            LPCValue lpc = ME.user.Query("user_portrait_info");        //两个值 [1]为id [2]为时限

            if (lpc != null)
            {
                if (lpc.IsArray && lpc.AsArray.Count > 1)
                    timeLimit = lpc.AsArray[1].AsInt;
            }

            TimeSpan day = GameUtil.GetTimeSpan(timeLimit);

            MenuFactory.ShowBoolDialog(
                //title
                string.Empty,
                //content,
            string.Format(L.PortraitItem_1, curColor, data.Query<string>("name"), PortraitM.GetMyCurPorName(curporid),
                "[b6ff83]" ,day.Days, day.Hours, day.Minutes),
                delegate(GameObject Dialog)
                {                   
                   // id is read when the dialog is confirmed, from the row the cell holds at that
                   // moment.
                   Logic.Operation.CmdBuyPortrait.Go(id);                    
                }
            );
        }
        else
        {
            // With no current portrait, the dialog shows the price instead of the current portrait
            // and its remaining time.
            MenuFactory.ShowBoolDialog(             //no use item and buy new
                string.Empty,
                string.Format(L.PortraitItem_2,
                 price, curColor, data.Query<string>("name")),
                delegate(GameObject Dialog)
                {
                    Logic.Operation.CmdBuyPortrait.Go(id);
                }
                );
        }
    }


    //为每一个item设置数据源
    public void SetData(IRow data)
    {       
        // A null row hides the display object but leaves the data field holding the previous row.
        if (data == null)
        {
            itemOb.SetActive(false);        //不显示
            return;
        }
        itemOb.SetActive(true);

        this.data = data;
        int price = data.Query<int>("price");
        string iconId = data.Query<string>("icon");

        int color = data.Query<int>("color");

        moneyIcon.spriteName = "蓝钻";     //统一娃娃皮肤为蓝钻				
        money.text = price.ToString();

        


        //头像图片
        string path = string.Empty;
        if (Convert.ToInt32(iconId) == Logic.ME.user.QueryAttrib("style"))
        {
            path = TextureLoader.GetPlayerSmallIcon(Logic.ME.user.QueryAttrib("style"));
        }
        else
        {
            path = "Textures/monsterIcon/monstericon_" + iconId;
        }

        if (!string.IsNullOrEmpty(path))
        {
            ResourceCtr.DownLoad(path, delegate(UnityEngine.Object texture)
            {
                // Cells are reused across pages, so the texture is applied only if the cell still
                // holds a row with the same icon id.
                if (icon != null && this.data != null && this.data.Query<string>("icon") == iconId)
                {
                    icon.mainTexture = texture as UnityEngine.Texture;
                }
            },
            ResourceCtr.PRIORITY.NORMAL, 0);
        }
      
        SetColorTextrue(color);
        SetBuyBtn();
    }

    /// <summary>
    /// 判断按钮可不可按
    /// </summary>
    public void SetBuyBtn()
    {
        if (buyBtn != null)
        {
            int myid = 0;
            LPCValue lpc = ME.user.Query("user_portrait_info");

            if (lpc != null)
            {
                if (lpc.IsArray && lpc.AsArray.Count > 1)
                    myid = lpc.AsArray[0].AsInt;
            }


            // Element 0 of user_portrait_info is the id in use. The matching cell's button is
            // grayed and its collider disabled, and the button grayed before it is restored, so
            // only one buy button is grayed at a time.
            if (id == myid)
            {

                if (lastGrayBuyBtn != null)
                {
                   
                    GrayCtr.StopGray(lastGrayBuyBtn);
                    lastGrayBuyBtn.GetComponent<BoxCollider>().enabled = true;
                }
                
                lastGrayBuyBtn = buyBtn.gameObject;
                GrayCtr.StartGray(buyBtn.gameObject);
            }
            else 
            {
                GrayCtr.StopGray(buyBtn.gameObject);
                
            }
            buyBtn.GetComponent<BoxCollider>().enabled = id == myid ? false : true;            
        }
     }

    /// <summary>
    /// 依据颜色值展示颜色框
    /// </summary>
    void SetColorTextrue(int color)
    {
        // An unmapped color hides the frame; a mapped one shows it with the matching sprite.
        if (!color2Tex.ContainsKey(color))
        {
            colorTex.gameObject.SetActive(false);
            return;
        }
        foreach (KeyValuePair<int, string> item in color2Tex)
        {
            if (item.Key.Equals(color))
            {
                colorTex.gameObject.SetActive(true);
                colorTex.spriteName = item.Value;                
            }

        }
    }
    int GetColorByRank(string rank)
    {
        // Maps a rank name to a color value; white and any unknown rank give the same value.
        if (rank == "white")
        {
            return 193;
        }
        else if (rank == "blue")
        {
            return 194;
        }
        else if (rank == "gold")
        {
            return 195;
        }
        else if (rank == "orange")
        {
            return 197;
        }
        return 193;
    }
}
