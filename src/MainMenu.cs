/*
 * Drives the main menu's expandable button columns and routes button clicks to feature screens.
 * Awake publishes the component as the static instance that Reset and the expand coroutines use,
 * and hides the menu early in the newbie sequence. Start collapses the menu when the player isn't
 * expanded, binds click handlers, and subscribes to user-data changes and disconnects. Reset
 * either hides every button or runs two coroutines that reveal the upper and lower columns one
 * button at a time. OnSeletedEventHandler debounces clicks and resolves the item name through
 * pathTable, then either runs a command or loads a prefab and parents it by its layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public static MainMenu instance;
 
    public GameObject reputaionBtn;
    public GameObject talenBtn;
    public GameObject activityBtn;
    public GameObject miracleBtn;
    public GameObject qqVipBtn;
    public GameObject dailyBtn;
    public GameObject vipBtn;
    public GameObject sysBtn;
    public GameObject friendBtn;
    public GameObject onlineRewardBtn;
    public UIGrid grid;
     
    /// <summary>
    /// Items named here are redirected to the "活动" screen with that item preselected, except
    /// SevenDaysTask, which keeps its own pathTable entry.
    /// </summary>
    private List<string> activityQuick = new List<string>(){"InvestGem","ChargeReward","MorrowLogin","SevenDaysTask"};//快捷选择菜单
    
    /// <summary>
    /// Delay passed to WaitForMSeconds between revealing consecutive buttons in the expand
    /// coroutines.
    /// </summary>
    public float t = 100;
    /// <summary>
    /// Maps item names to prefab paths. An empty path makes the click show the L.MainMenu_3 alert.
    /// The "true" values only let the ContainsKey check pass, because those items return before the
    /// path is read.
    /// </summary>
    private Dictionary<string, object> pathTable = Logic.GameUtil.NewMapping(new object[]{
        "活动", "prefabs/Activity/ActivityUI", 
        "QQVip", "prefabs/QQVip/QQVip", 
        "排名", string.Empty, 
        "邮件", string.Empty, 
        "系统", "prefabs/SystemMenu/SystemMenu", 
        "招募", "prefabs/newPetRecruit/PetRecruitUI", 
        "聚魂", "prefabs/Evocation/EvocationUI", 
        "竞技", "true", 
        "兑换", "prefabs/Bank/BankUI", 
        "日常", "prefabs/DailyTask/DailyTask", 
        "声望", "prefabs/Reputation/Reputation", 
        "神迹", "prefabs/miracle/Miracle2", 
        "好友", "prefabs/FriendUI/FriendsUI", 
        "同盟", string.Empty, 
        "商城", "prefabs/MysticalShop/MysticalShop", 
        "领奖", "true", 
        "VIP", "prefabs/Vip/Vip", 
        "天赋", "prefabs/Talent/TalentUI", 
        "SevenDaysTask", "prefabs/SevenDaysTask/SevenDaysTask" ,
        "在线奖励", "prefabs/dialog/OnlineRewardDialog"
    });

    /// <summary>
    /// Maps a prefab's layer name to the name of the scene object it is parented under; every
    /// prefab opened from the menu must use one of these layers, because the Dictionary indexer
    /// throws on a missing key.
    /// </summary>
    public Dictionary<string, object> layerTable = Logic.GameUtil.NewMapping(new object[]{
        "Default", "Main Camera",
        "ngui", "界面",
        "mainmenu", "界面",
        "ngui2", "界面（上层）",
        "model", "Model",
        "newUI", "新界面"
    });

    void Awake() {
        Scheduler.Call(()=>{
            instance = this;
            // Before newbie step 380 the whole menu stays hidden, but instance is still set so the
            // static Reset can reach it.
            if(NewBie.Step < 380)
            {
                gameObject.SetActive(false);
            }
        });
    }
    void Start() {
        Scheduler.Call(()=>{
            if (!Player.expand) Reset(false);
            ArticulatedClickEvent();
            //监听数据更新来刷新菜单状态
            Logic.ME.user.dbase.RegisterTriggerField("MainMenu",new string[]{
                "level", "talent", "talent_fast_times"
            }, new Task(delegate(object para, object[] list){
                // Any change to level, talent or talent_fast_times re-checks whether the daily and
                // talent buttons have become unlocked.
                OnDataUpdated();
            }));
            
            //设置重排，不然物体层叠
            grid.Reposition();
            
            //重新连接
            Logic.MsgM.eventDisconnect += InitIsFade;
        });
    }
    /// <summary>
    /// Replaces MainMenuItem's static fade tables with empty ones after a disconnect, so fade state
    /// from the previous session does not carry into the next login.
    /// </summary>
    void InitIsFade()
    {
        MainMenuItem.IsFade = new Dictionary<string, bool>();
        MainMenuItem.fadePicture = new Dictionary<string, UISprite>();
    }
    void OnDestroy()
    {
        // The data trigger is removed only while in game; the disconnect handler is detached in
        // every case.
        if (Logic.ME.isInGame)
        {
            Logic.ME.user.dbase.RemoveTriggerField("MainMenu"); 
        }

        //重置解除绑定，以免多次登录多次绑定
        Logic.MsgM.eventDisconnect -= InitIsFade;

    }
    /// <summary>
    /// 绑定点击回调函数
    /// </summary>
    public void ArticulatedClickEvent() {
        // Called from Start and again at the end of each expand coroutine, after the newly shown
        // buttons exist.
        foreach (MainMenuItem item in U3DUtil.GetComponentsInChildren<MainMenuItem>(gameObject))
        if (item.menuBtn != null) item.menuBtn.ClickHandler += OnSeletedEventHandler;
    }
    /// <summary>
    /// Decides whether a gated button is unlocked. vip, sys and activity always are; the others
    /// depend on level 20, a finished chapter or moor, or newbie step thresholds. Any other name
    /// returns false.
    /// </summary>
    public static bool CheckActive(string btn) {
        if (btn == "vip" || btn == "sys" || btn == "activity") return true;
        if (btn == "daily") return Logic.ME.user.QueryAttrib("level") >= 20;
        if (btn == "friend") return Logic.InstanceM.CheckChapterFinished("AmazonCanyon");          
        if (btn == "talen") return Logic.InstanceM.isFinishMoor(L.MainMenu_1);
        if (btn == "reputaion") return NewBie.Step >= 1510;
        if (btn == "miracle") return NewBie.Step >= 1310;
        return false;
    }
    /// <summary>
    /// 功能菜单展开
    /// </summary>
    /// <param name="expand">是否展开</param>
    public static void Reset(bool expand) {
        if (instance == null) return;
        // Collapsing hides every button and the grid at once. Nothing here stops a running expand
        // coroutine, but each of its steps checks Player.expand before showing a button.
        if (!expand) {
            Player.HideRight();
            instance.activityBtn.SetActive(false);
            instance.qqVipBtn.SetActive(false);
            instance.dailyBtn.SetActive(false);
            instance.onlineRewardBtn.SetActive(false);
            instance.vipBtn.SetActive(false);
            instance.sysBtn.SetActive(false);
            instance.friendBtn.SetActive(false);
            instance.reputaionBtn.SetActive(false);
            instance.talenBtn.SetActive(false);
            instance.miracleBtn.SetActive(false);
            instance.grid.gameObject.SetActive(false);

            if (FunctionSelect.singleton != null)
            {
                FunctionSelect.singleton.gameObject.SetActive(false);
            }
        }
        else {
            Player.ShowRight();
            // Both columns are revealed in parallel, each staggered by t.
            Coroutine.DispatchService(_ExpandUpMenu(), instance.gameObject);
            Coroutine.DispatchService(_ExpandDownMenu(), instance.gameObject);

            if (FunctionSelect.singleton != null)
            {
                FunctionSelect.singleton.gameObject.SetActive(true);
            }
        }
    }
    static IEnumerator _ExpandUpMenu() {
        float t = instance.t;
        // The activity button shows immediately with no unlock or expand check, and each following
        // button waits t first. With t = 100 and daily and friend unlocked, the buttons appear at
        // 0, 100, 200, 300, 400 and 500; a locked daily or friend drops its wait, so later buttons
        // appear earlier.
        instance.activityBtn.GetComponent<MainMenuItem>().StartShow(false);

        if (CheckActive("daily")) {
            yield return new WaitForMSeconds(t);
            if (instance.dailyBtn != null && Player.expand) instance.dailyBtn.GetComponent<MainMenuItem>().StartShow(false);
        }

        yield return new WaitForMSeconds(t);
        if (instance.vipBtn != null && Player.expand) instance.vipBtn.GetComponent<MainMenuItem>().StartShow(false);
        yield return new WaitForMSeconds(t);
        if (instance.sysBtn != null && Player.expand) instance.sysBtn.GetComponent<MainMenuItem>().StartShow(false);

        if (CheckActive("friend")) {
            yield return new WaitForMSeconds(t);
            if (instance.friendBtn != null && Player.expand) instance.friendBtn.GetComponent<MainMenuItem>().StartShow(false);
        }

        yield return new WaitForMSeconds(t);
        if (instance.onlineRewardBtn != null && Player.expand) instance.onlineRewardBtn.GetComponent<MainMenuItem>().StartShow(false);
        // The grid turns on only after the whole upper column has been shown, unless the menu was
        // collapsed meanwhile.
        if (Player.expand) instance.grid.gameObject.SetActive(true);
        instance.ArticulatedClickEvent();
    }
    static IEnumerator _ExpandDownMenu() {
        float t = instance.t;

        // The lower column shows talent immediately, then waits t after each unlocked button, so
        // with all three unlocked miracle appears at 2t (200 with the default).
        if (CheckActive("talen")) {
            if (instance.talenBtn != null && Player.expand) instance.talenBtn.GetComponent<MainMenuItem>().StartShow(true);
            yield return new WaitForMSeconds(t);
        }

        if (CheckActive("reputaion")) {
            if (instance.reputaionBtn != null && Player.expand) instance.reputaionBtn.GetComponent<MainMenuItem>().StartShow(true);
            yield return new WaitForMSeconds(t);
        }

        if (CheckActive("miracle") && instance.miracleBtn != null && Player.expand) instance.miracleBtn.GetComponent<MainMenuItem>().StartShow(true);

        instance.ArticulatedClickEvent();
    }



    /// <summary>
    /// Click debounce: a click clears canBeClicked and CanBeClicked restores it after interval, so
    /// further clicks within that wait return immediately.
    /// </summary>
    const float interval = 500f;
    private bool canBeClicked = true;
    private IEnumerator CanBeClicked()
    {
        yield return new WaitForMSeconds(interval);
        canBeClicked = true;
    }

    /// <summary>
    /// Write-only switch that MainMenuAnim uses to block clicks; setting it true re-enables clicks
    /// before any pending debounce wait ends.
    /// </summary>
    public bool CanClicked
    {
        set
        {
            canBeClicked = value;
        }
    }

    private void OnSeletedEventHandler(GameObject sender) {
        if (!canBeClicked) {
            return;
        }
        canBeClicked = false;
        Coroutine.DispatchService(CanBeClicked(), gameObject);
   
        var itemName = sender.GetComponent<MainMenuItem>().itemName;
        // For quick items the fade flag is cleared only if the item already has an entry, and the
        // name is rewritten before the pathTable lookup.
        if (activityQuick.Contains(itemName))
        {
            if(MainMenuItem.IsFade.ContainsKey(itemName)) MainMenuItem.IsFade[itemName]=false;
            if(itemName!="SevenDaysTask"){
                ActivityUI.quickSelectMenu=itemName;
                itemName="活动";
            }
        }
        // Unknown names end here without recording the newbie operation.
        if (!pathTable.ContainsKey(itemName)) return;
        NewBie.RecordNewbieOp("ClickMainMenu", itemName);
        if (itemName == "QQVip") { QQVipUI.Show(); return; }
        if (itemName == "竞技") { Logic.Operation.CmdStartArena.Go(); return; }
        if (itemName == "领奖")
        {
            BonusReceiver receiver = new BonusReceiver();
            if(receiver.IsOk)
                receiver.ReceiveBonus();
            else
                App.alart.Show(L.MainMenu_2);
            return; 
        }

        string path = pathTable[itemName].ToString();
        if (string.IsNullOrEmpty(path)) {
            App.alart.Show(L.MainMenu_3);
            return;
        }
        // The system menu loads through ResourceCtr at high priority instead of FullScreenUICtr,
        // and is parented by its layer with no "newUI" special case.
        if (itemName == "系统") {
            ResourceCtr.DownLoad(path, delegate(UnityEngine.Object prefab) {
                GameObject floor = (prefab as GameObject);
                string floorName = LayerMask.LayerToName(floor.layer);
                GameObject parent = GameObject.Find(layerTable[floorName].ToString());
                if (parent != null) { GameObjectLoader.InstantiateLayer(prefab as GameObject, parent.transform); }
            }, ResourceCtr.PRIORITY.HIGHT, 0);
            return;
        }
        if (itemName == "在线奖励")
        {
            OnlineRewardDialog.ShowReward(sender.GetComponent<MainMenuItem>().onlineRewardInfo);
            return;
        }
        // No return here: the evocation info request is sent and the screen still opens below.
        if (itemName == "聚魂")
        {
            Logic.Operation.CmdRequestEvocationInfo.Go();
        }
        FullScreenUICtr.Open(path, delegate(GameObject prefab) {
            string floorName = LayerMask.LayerToName(prefab.layer);
            GameObject parent = GameObject.Find(layerTable[floorName].ToString());
            
            //When the item loaded is with layer named "newUI",
            //it will take as a child of the FullScreenHardPoint
            if (floorName == "newUI") {
                parent = FullScreenHardPoint.instance.gameObject;
            }

            // If no parent object is found for the layer, the loaded prefab is not instantiated.
            if (parent != null) {
                GameObjectLoader.InstantiateLayer(prefab, parent.transform);
            }
        });
    }

   

    void OnDataUpdated() {
        // Unlocks a button on level or talent changes only once: after activation the
        // activeInHierarchy check skips it. A collapsed menu shows it on its next expansion.
        if (Player.expand && !dailyBtn.gameObject.activeInHierarchy && CheckActive("daily")) {
            dailyBtn.gameObject.SetActive(true);
            //重置上下两个排列菜单的位置
            ResetTopMenu();
            dailyBtn.GetComponent<MainMenuItem>().StartShow(false);
        }
        // Talent belongs to the lower column, so StartShow gets true as in _ExpandDownMenu, while
        // daily uses false like the upper column.
        if (Player.expand && !talenBtn.gameObject.activeInHierarchy && CheckActive("talen")) {
            talenBtn.gameObject.SetActive(true);
            //重置上下两个排列菜单的位置
            ResetTopMenu();
            talenBtn.GetComponent<MainMenuItem>().StartShow(true);
        }
    }
    /// <summary>
    /// 重置上下两个排列菜单的位置
    /// </summary>
    private void ResetTopMenu() {
        // Only the daily, vip, sys and friend items are refreshed; the activity, online reward and
        // lower-column items are not.
        dailyBtn.GetComponent<MainMenuItem>().UpdateData(null, null);
        vipBtn.GetComponent<MainMenuItem>().UpdateData(null, null);
        sysBtn.GetComponent<MainMenuItem>().UpdateData(null, null);
        friendBtn.GetComponent<MainMenuItem>().UpdateData(null, null);
    }
}
