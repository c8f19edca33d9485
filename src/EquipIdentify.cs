/*
 * Shows the identify panel for the equipment selected in BlackSmithUI: five EquipIdentifyItem
 * rows, the item icon, a grade badge and the equipment degree. Awake defers its work through
 * Scheduler.Call. That work builds the rows, resets the static scrollBarValue and subscribes to
 * prop_ex and blacksmith_degree changes on the equipment's dbase. Start then fills the rows
 * through SetEquip and UpdateEquip. Each row's SetData may record the first identifiable row in
 * scrollBarValue, and Update scrolls there once.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;
using System;
using System.Security.Cryptography;

public class EquipIdentify : MonoBehaviour
{
    public UITexture icon;
    public UISprite color;
    public UIGrid grid;
    public UIScrollBar scrollBar;
    public UILabel degree;
    public GameObject itemPrefab;

    const int MAX_IDENTIFY_NUM = 5;

    bool scrollBarUpdate = true;
    /// <summary>
    /// Shared by every instance and by EquipIdentifyItem. A value of -1 means no target yet; a row
    /// writes its own index here, and UpdateEquip falls back to items.Count.
    /// </summary>
    public static int scrollBarValue = -1;

    void Awake()
    {
        Scheduler.Call(() => 
        {
            InitEquip();
            scrollBarValue = -1;
            // Each key joins the instance id with a suffix, so several panels can subscribe at
            // once and OnDestroy removes exactly these entries. A prop_ex change redraws the rows
            // and the info text, but only while the panel is active.
            BlackSmithUI.singleton.GetEquipProp().dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "EquipIdentify", new string[] { "prop_ex" }, new Task(
                 (object cmd, object[] para) =>
                 {
                     if (gameObject.activeInHierarchy)
                     {
                         UpdateEquip();
                         BlackSmithUI.singleton.infoPanel.UpdateText(PropertyDescM.GetDesc(BlackSmithUI.singleton.GetEquipProp(), ME.user.GetRid()));
                     }
                 }));
            BlackSmithUI.singleton.GetEquipProp().dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "blacksmith_degree", new string[] { "blacksmith_degree" }, new Task(
                 (object cmd, object[] para) =>
                 {
                     if (gameObject.activeInHierarchy)
                     {
                         // A degree change only plays the equipment and degree effects here; the
                         // degree label itself is written in OnEnable.
                         Coroutine.DispatchService(BlackSmithUI.singleton.EffEquip(icon.transform.parent.gameObject), gameObject);
                         Coroutine.DispatchService(BlackSmithUI.singleton.EffDegree(degree), gameObject);
                     }
                 }));

        });
    }

    void Start()
    {
        Scheduler.Call(() => 
        {
            SetEquip(BlackSmithUI.singleton.rid);
        });
    }

    void OnEnable()
    {
        // 打开界面清理按钮
        BlackSmithUI.singleton.ClearButtons();

        degree.text = string.Format(L.BlackSmith_7, BlackSmithUI.singleton.GetEquipDegree());

        BlackSmithUI.singleton.infoPanel.UpdateText(PropertyDescM.GetDesc(BlackSmithUI.singleton.GetEquipProp(), ME.user.GetRid()));
    }

    void OnDestroy()
    {
        Scheduler.Call(() => 
        {
            // The singleton or its equipment may already be gone when the deferred call runs; in
            // that case nothing is removed.
            if (BlackSmithUI.singleton == null || BlackSmithUI.singleton.GetEquipProp() == null)
                return;
            BlackSmithUI.singleton.GetEquipProp().dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "EquipIdentify");
            BlackSmithUI.singleton.GetEquipProp().dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "blacksmith_degree");
        });
    }

    List<EquipIdentifyItem> items = new List<EquipIdentifyItem>();
    void InitEquip()
    {
        for (int i = 0; i < MAX_IDENTIFY_NUM; ++i)
        {
            GameObject row = GameObjectLoader.InstantiateLayer(itemPrefab, grid.transform);
            row.SetActive(true);
            EquipIdentifyItem item = row.AddComponent<EquipIdentifyItem>();
            items.Add(item);
        }
        // Reposition lays the rows out once all five have been added to the grid.
        grid.Reposition();
    }

    /// <summary>
    /// Scrolls to the first row that can be identified: 0 at the first row, 1 at the last.
    /// </summary>
    void UpdateScrollBar()
    {
        // Worked example: with five rows the divisor is 4, so scrollBarValue 2 gives 0.5, and the
        // fallback value 5 gives 1.25.
        scrollBar.scrollValue = scrollBarValue / (items.Count - 1f);
    }

    public void SetEquip(string rid)
    {
        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(BlackSmithUI.singleton.GetEquipProp().GetClassID()), (UnityEngine.Object ob) =>
        {
            if (icon == null)
                return;
            icon.mainTexture = ob as Texture;//从服务器下载，替换资源
        });
        switch (BlackSmithUI.singleton.GetEquipProp().Query<int>("color"))
        {
            case 194:   //白色194      再有，根据品阶显示品阶图标。  
                              color.gameObject.SetActive(true);
                              color.spriteName = "图标（蓝）";
                              break;
                          case 197:   //暗金色197
                              color.gameObject.SetActive(true);
                              color.spriteName = "图标（暗金）";
                              break;
                          case 195:   //黄色195
                              color.gameObject.SetActive(true);
                              color.spriteName = "图标（黄）";
                              break;
                          case 196:   //绿色196
                              color.gameObject.SetActive(true);
                              color.spriteName = "图标（绿）";
                              break;
            default:
                color.gameObject.SetActive(false);
                break;
        }
        UpdateEquip();
    }

    void UpdateEquip()
    {
        LPC.LPCValue identified = BlackSmithUI.singleton.GetEquipProp().Query("prop_ex/identified");
        for (int i = 0; i < MAX_IDENTIFY_NUM; ++i)
        {
            EquipIdentifyItem item = items[i];
            LPC.LPCValue identify = null;
            // A row past the end of the identified array gets null and shows the
            // not-yet-identified text. Every row gets null when the array is missing or is not an
            // array.
            if (identified != null && identified.IsArray && identified.AsArray.Count > i)
                identify = identified.AsArray[i];
            item.SetData(BlackSmithUI.singleton.rid, i, identify);
        }

        // This runs after every row's SetData, so it applies only when no row claimed the scroll
        // target, for example when every row is locked or maxed.
        if (scrollBarValue < 0)
            scrollBarValue = items.Count;

    }

    void Update()
    {
        Scheduler.Call(() => 
        {
            // Because of scrollBarUpdate, this fires once per panel: on the first frame after a
            // target exists. Later changes of scrollBarValue don't move the bar.
            if (scrollBarUpdate == true && scrollBarValue >= 0)
            {
                scrollBarUpdate = false;
                UpdateScrollBar();
            }
        });
    }
}
