/*
 * Builds the portrait shop screen: a paged grid of PortraitItem cells, an info panel for the
 * selected portrait and a view of the portrait in use. Awake sets the static singleton the cells
 * call back into, adds the info panel with currency fields and a return button, listens to
 * user_portrait_info and fills the first page. Start works out the page count from listData and
 * wires the arrows, which wrap around. ShowShopList reuses up to pageSize cells, giving each the
 * row at its page offset or null, then selects the first cell, which makes ShowInfoDesc describe
 * it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// 处理玩家头像商店
/// 整体写死，显示随机
/// </summary>
public class PortraitShop : MonoBehaviour
{
    public ScrollInfoPanel infoPanel;                       //历史遗留问题， 拖移显示框体
    /// <summary>
    /// Pool of cell objects, created on demand in ShowShopList and reused on every page.
    /// </summary>
    private List<GameObject> items = new List<GameObject>();            //每个产品obj的生命周期管理，
    public UIGrid grid;                                             //生成每个产品obj的grid 布局管理者
    public GameObject shopItem;                                     //每个产品格子，每个格子代表一个头像
                                                                        
    private  static GameObject lastSelectOb;                    
    public UILabel curPorDesc;          //当前头像显示
    public UITexture curPorIcon;  

    public static PortraitShop singleton;

    public UILabel label1;              //头像列表按钮
    public UILabel label2;              //购买历史按钮
    public UILabel label3;              //头像设置按钮

    public CButton leftArrow;           //左箭头
    public CButton rightArrow;          //右箭头
    public UILabel pageLabel;           //页码

    public UnityEngine.Texture  returnIcon;   //返回
    public UnityEngine.Texture moneyIcon;       //金币
    public UnityEngine.Texture gemIcon;         //钻石

    static private FullScreenUICtr.OpenFunc openFunc;    
    
    /// <summary>
    /// Filled once by ShowShopList with every config row followed by the user's own portrait row,
    /// which stays the last element; ShowCurPortrait reads it from there when the user has no
    /// portrait id.
    /// </summary>
    private List<IRow> listData = new List<IRow>();         //不变数据源头，头像所有信息
    //翻页相关
    public int pageSize = 6;
    public int curPage = 1;
    public int maxPage = 5;
    


    void Awake()
    {
        Scheduler.Call(delegate()
        {
            // Must be set before any cell is selected, since PortraitItem.SetSelectd calls
            // PortraitShop.singleton.ShowInfoDesc.
            singleton = this;
            label1.text = L.PortraitShop_1;
            label2.text = L.PortraitShop_2;
            label3.text = L.PortraitShop_3;
            GameObject infoPanelOb = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject infoPanelCopy = GameObjectLoader.InstantiateLayer(infoPanelOb, transform);
            infoPanel = infoPanelCopy.GetComponent<ScrollInfoPanel>();

            GameObject bg = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Background");
            GameObjectLoader.InstantiateLayer(bg, transform.FindChild("Panel"));

            infoPanel.AddAttribInfo("money", moneyIcon);
            infoPanel.AddAttribInfo("gem", gemIcon);
            infoPanel.AddButton(returnIcon, delegate(int index)
            {
                OpenAttribUI();
            });


            // When the user's portrait info changes, this redraws the selected cell's buy button,
            // the info text and the current portrait view. The key is the instance id, so
            // OnDestroy removes only this listener.
            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new[]{ "user_portrait_info" },new Task(delegate(object para,object[] list)    //数据源更新,首值更新
            {
                if (PortraitItem.selectdItem != null)
                {
                    PortraitItem.selectdItem.SetBuyBtn();                    
                    ShowInfoDesc(PortraitItem.selectdItem.data);
                    ShowCurPortrait();
                }
            })
            );

            ShowShopList();
        }
        );
    }
    
    void Start()
    {
        Scheduler.Call(
            delegate()
            {
                ShowCurPortrait();
                //页码设置
                if (listData != null)
                {
                    int listnum = listData.Count;                    
                    // Rounds the page count up: 13 rows with pageSize 6 give 13 % 6 = 1, so
                    // maxPage = 13 / 6 + 1 = 3; 12 rows give 2, and no rows give 0.
                    if (listnum % pageSize> 0)
                    {
                        maxPage =listnum/pageSize+1;
                    }
                    else
                    {
                        maxPage = listnum / pageSize;
                    }
                }
                pageLabel.text = string.Format("{0}/{1}", curPage, maxPage);       //显示页码和总页码数
                if (pageSize != 0)
                {
                 rightArrow.ClickHandler += delegate(GameObject sender)
                 {
                    // On the last page curPage is set to 0 so the pre-increment shows page 1; with
                    // maxPage 3, page 3 goes to 1.
                    if (curPage == maxPage)
                    {
                        curPage = 0;
                    }
                    
                    pageLabel.text = string.Format("{0}/{1}", ++curPage, maxPage);      //显示页码和总页码数
                    ShowShopList();
                 };

                 leftArrow.ClickHandler += delegate(GameObject sender)
                 {
                    // On page 1 curPage becomes maxPage + 1, so the pre-decrement lands on the
                    // last page.
                    if (curPage == 1)
                    {
                        curPage = maxPage+1;
                    }
                    pageLabel.text = string.Format("{0}/{1}", --curPage, maxPage);     
                    ShowShopList();
                 };
                }
            }
        );
    }
    void OnDestroy()
    {
        Scheduler.Call(delegate()
        {
            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        }
        );
    }
    //通过公式pageSize*(curpage-1)+i 每页6个
    private void ShowShopList()
    {
        IRow myPor = PortraitM.GetMyPorRow();
      
    
        // listData is filled only when empty, so paging reuses the same rows and myPor stays last.
        if (listData == null || listData.Count == 0)        //第一次加载很重要，确保指针不为空
        {
            listData.AddRange(GameConfig_portrait.instance.Values);
            listData.Add(myPor);                                //一次性改到数据源
        }

        if (listData != null && listData.Count > 0)
        {
            for (int i = 0; i < pageSize ; i++)       
            {
                // Index of this slot in listData: on page 2 with pageSize 6, slot 0 takes row 6,
                // and slots past the end get null, which hides the cell.
                int idx = i + (curPage - 1) * pageSize ;
                IRow row = null;
                if (idx < listData.Count)
                {
                    row = listData[i + (curPage - 1) * pageSize ];
                }
                                
                GameObject item = null;
                bool created = false;
                // Cells are reused by slot number; a new one is created only when the pool has
                // fewer than i + 1 entries, and it joins the pool after SetData.
                if (items != null && items.Count > i)                //进行数据索引
                {
                    item = items[i];                   
                }
                else
                {
                    item = GameObjectLoader.InstantiateLayer(shopItem, grid.transform);
                    created = true;
                }
                if (item == null)
                {
                    continue;
                }
                item.SetActive(true);
                PortraitItem itemControl = item.GetComponent<PortraitItem>();
                itemControl.SetData(row);                   //null 关闭itemOb   
                if (created)
                    items.Add(item);                        //数据整理
            }
        }
       
        //初始化默认点击第一个item
        if (items !=null && items.Count > 0)
        {
            // The first cell is selected on every page change, which also refreshes the info panel
            // when that cell has data.
            PortraitItem first = items[0].GetComponent<PortraitItem>();
            first.SetSelectd(true);
        }
        // Lays out the grid so that newly created cells take their places.
        grid.Reposition();
    }

    //当前玩家头像的状态
    public void ShowCurPortrait()
    {
        int curporid = PortraitM.GetMyId();
        // A portrait id of 0 uses the last element of listData, the user's own row, so this needs
        // ShowShopList to have filled listData first.
        IRow data = curporid == 0 ? listData[listData.Count - 1]: GameConfig_portrait.instance.FindByKey("id", curporid);       
        if (data == null)
        {
            return;
        }

        string iconId = data.Query<string>("icon");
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
                // The texture is applied only if the portrait in use has not changed while it was
                // loading.
                if(curPorIcon != null && PortraitM.GetMyId() == curporid)
                {
                    curPorIcon.mainTexture = texture as UnityEngine.Texture;
                }
            }, ResourceCtr.PRIORITY.NORMAL, 0);
        }
        

        string curColor = ColorLPC.GetNGUIColor(ColorLPC.GetColorString(data.Query<int>("color")));       
        string attrib = data.Query<string>("attrib");
        if (curPorDesc != null)
        {
            // A row with no attrib text shows a fixed label instead of the bonus description.
            if (string.IsNullOrEmpty(attrib))
            {               
                curPorDesc.text = L.PortraitShop_9;
            }
            else
            {
                //总描述
                curPorDesc.text = PortraitM.GetPropDesc(attrib, curColor);
            }
        }
    }
    
    //处理显示框里的内容显示
    public void ShowInfoDesc(IRow row)
    {
        if (row == null)
        {
            return;
        }        

        string desc = string.Empty;

        int time = row.Query<int>("time");
        // time counts seconds, so 259200 gives 3 days and any value under 86400 gives 0.
        int day = time / (24 * 60 * 60);  
      
        string curColor = ColorLPC.GetNGUIColor(ColorLPC.GetColorString(row.Query<int>("color")));
        desc += string.Format(L.PortraitShop_4, curColor, row.Query<string>("name"));
        desc += string.Format(L.PortraitShop_5,row.Query<string>("information"));
        
        //根据时限显示不用的提示，以及计算时限
        if (day <= 0)
	    {
             // A row without a whole day of time gets this fixed text; the portrait in use shows
             // the time left from element 1 of user_portrait_info; any other row shows its price
             // and day count.
             desc += L.PortraitShop_6;
        }
        else if (row.Query<int>("id") == PortraitM.GetMyId())           //当前使用的头像显示剩余时间
        {
            LPCValue lpc = ME.user.Query("user_portrait_info");
            if (lpc != null)
            {

                time = lpc.AsArray[1].AsInt;

                TimeSpan physicalTime = GameUtil.GetTimeSpan(time);
                desc += string.Format(L.PortraitShop_7, physicalTime.Days, physicalTime.Hours, physicalTime.Minutes);
            }
        }
        else
        {            
             desc += string.Format(L.PortraitShop_8, row.Query<int>("price"),day);
        }

        //有属性加成的展示
        desc += PortraitM.GetPropDesc(row.Query<string>("attrib"), curColor);
        
        infoPanel.UpdateText(desc);
    }

    private void OpenAttribUI()
    {
        FullScreenUICtr.Open("prefabs/Attribute/Attribute", delegate(GameObject prefab)
        {
            // The attribute screen is shown and attached only when both the function selector and
            // player selector singletons exist.
            if (FunctionSelect.singleton != null && PlayerSelector.singleton != null)
            {
                FunctionSelect.singleton.gameObject.SetActive(true);
                PlayerSelector.singleton.Show();
                FullScreenHardPoint.Attach(prefab);
            }            
        }
        );
    }


}
