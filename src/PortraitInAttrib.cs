/*
 * Shows the player's current portrait on the main screen with its remaining time, or a button for
 * getting a first portrait, and either one opens the portrait shop when clicked. Awake picks which
 * button is visible from PortraitM.GetMyId and loads the icon. Update refreshes the time text each
 * frame while the object is active. Once the time is nearly up it re-runs SetIcon, so the view
 * falls back to the first-portrait button when the id drops to zero.
 */
using UnityEngine;

using System;
using Logic;

/// <summary>
/// 处理主界面按钮
/// 图标显示，按钮倒计时
/// </summary>
///
public class PortraitInAttrib : MonoBehaviour
{
    public UITexture icon;                  //头像图标框
    public UILabel TimeLabel;               //数字倒计时计数
    private int myId ;                      //玩家头像id

    static private FullScreenUICtr.OpenFunc openFunc;    

    void Awake()
    {
        Scheduler.Call(delegate()
        {                       
            ShowPortraitBtn(PortraitM.GetMyId() <= 0);         //玩家无头像时显示  new btn
            SetIcon();                                                              
        }
        );
    }

    void Update()
    {
        Scheduler.Call(delegate()
        {
            if(gameObject == null || gameObject.activeInHierarchy == false) //active 权限更大些
                return ;
            UpdateTime();
        }
        );
    }

    void HandleClick(GameObject sender)
    {
        OnClick();
    }

    void OnClick()
    {
        // Loads the shop prefab through FullScreenUICtr and places it under the full-screen hard
        // point.
        FullScreenUICtr.Open("prefabs/PortraitShop/PortraitShop", delegate(GameObject prefab)
            {
                GameObject obj = FullScreenHardPoint.instance.gameObject;                                                
                GameObjectLoader.InstantiateLayer(prefab, obj.transform);
            }
        );
    }

    //
    // 玩家主界面 头像
    //
    private void SetIcon()
    {
        myId = PortraitM.GetMyId();
        if (myId > 0)
        {
            //找出玩家头像图标
            IRow row = GameConfig_portrait.instance.FindByKey("id", myId);
            if(row == null)
                return ;
            string iconId = row.Query<string>("icon");
            string path = string.Empty;

            // An icon id equal to the user's style attribute uses the player's own small icon, and
            // any other id uses a monster icon path; Convert.ToInt32 throws on an icon value that
            // is not a number.
            if (Convert.ToInt32(iconId) == ME.user.QueryAttrib("style"))
            {
                path = TextureLoader.GetPlayerSmallIcon(ME.user.QueryAttrib("style"));
            }
            else
            {
                path = "Textures/monsterIcon/monstericon_" + iconId;
            }


            if (!string.IsNullOrEmpty(path))
            {
                ResourceCtr.DownLoad(path, delegate(UnityEngine.Object texture)
                {
                    if (icon != null && row.Query<string>("icon") == iconId)
                    {
                        icon.mainTexture = texture as UnityEngine.Texture;
                    }
                }, 
                ResourceCtr.PRIORITY.NORMAL, 0);    
            }  
            
        }
        else
        {
            ShowPortraitBtn(true);              //防止购买头像时，点击使用，图标却没有变
        }
    }

    //
    // 定时刷新时间显示
    //
    private void UpdateTime()
    {
        if (myId > 0)
        {
            int timeLimit = PortraitM.GetMyPorLimitTime();
            TimeSpan day = GameUtil.GetTimeSpan(timeLimit);
            if (TimeLabel != null)
            {
                // Each shown unit is raised by one: 1 day 3 hours shows 2 days, 0 days 5 hours
                // shows 6 hours, and minutes are shown only when more than 4 remain.
                if (day.Days > 0)
                {
                    TimeLabel.text = "[ffc75a]" + string.Format(L.PortraitInAttrib_1, day.Days + 1);
                }
                else if (day.Hours > 0)
                {
                    TimeLabel.text = "[ffc75a]" + string.Format(L.PortraitInAttrib_2, day.Hours + 1);
                }
                else if (day.Minutes > 4)
                {
                    TimeLabel.text = "[ffc75a]" + string.Format(L.PortraitInAttrib_3, day.Minutes + 1);
                }
                else
                {
                    // With no days or hours and 4 minutes or fewer left, SetIcon runs every frame,
                    // so an ended portrait is replaced by the first-portrait button as soon as
                    // GetMyId returns 0.
                    TimeLabel.text = "[ffc75a]" + L.PortraitInAttrib_4;
                    SetIcon();
                }
            }
        }
    }


    //
    // 控制NEw=1 和 close=0的显示问题
    //
    private void ShowPortraitBtn(bool isInit)
    {
        GameObject frame = U3DUtil.FindChild(gameObject, "Frame");
        GameObject initIcon = U3DUtil.FindChild(gameObject, "InitIcon");

        if (frame != null)
        {
            // SetIcon calls this again, so the handler is taken off before it is added.
            frame.GetComponent<CButton>().ClickHandler -= HandleClick;
            frame.GetComponent<CButton>().ClickHandler += HandleClick;

            // Frame and TimeLabel are shown for an owned portrait; InitIcon is shown only when
            // isInit is true.
            frame.SetActive(!isInit);
        }

        if (initIcon != null)
        {
            initIcon.GetComponent<CButton>().ClickHandler -= HandleClick;
            initIcon.GetComponent<CButton>().ClickHandler += HandleClick;

            initIcon.SetActive(isInit);
        }

        TimeLabel.gameObject.SetActive(!isInit);


    }

}
