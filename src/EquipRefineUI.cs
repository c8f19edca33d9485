/*
 * Shows the refine panel for the equipment selected in BlackSmithUI: icon, grade badge, degree
 * label and five EquipRefineItem rows, one per refine level. Awake builds the rows through a
 * deferred call. Start and OnEnable load the equipment by rid through SetEquip. Start also
 * subscribes to blacksmith_degree changes, so the rows redraw and the effects play. OnDestroy uses
 * the rid stored by SetEquip to find the equipment and remove that subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;
using System;
using System.Security.Cryptography;

public class EquipRefineUI : MonoBehaviour
{
    public string rid;
    public UITexture icon;
    public UISprite color;
    public UIGrid grid;
    public UILabel degree;
    public GameObject itemPrefab;

    /// <summary>
    /// One row per refine level. UpdateEquip indexes items by refine_level, so this count also caps
    /// how many levels are shown.
    /// </summary>
    const int MAX_REFINE_NUM = 5;

    void Awake()
    {
        Scheduler.Call(() => 
        {
            InitEquip();
        });
    }

    void Start()
    {
        Scheduler.Call(() => 
        {
            SetEquip(BlackSmithUI.singleton.rid);
            // The key includes the instance id, so OnDestroy removes only this panel's trigger,
            // and only while the panel is active does a change redraw.
            BlackSmithUI.singleton.GetEquipProp().dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString() + "blacksmith_degree", new string[] { "blacksmith_degree" }, new Task(
                 (object cmd, object[] para) =>
                 {
                     if (gameObject.activeInHierarchy)
                     {
                         UpdateEquip();
                         Coroutine.DispatchService(BlackSmithUI.singleton.EffEquip(icon.transform.parent.gameObject), gameObject);
                         Coroutine.DispatchService(BlackSmithUI.singleton.EffDegree(degree), gameObject);
                     }
                 }));
        });
    }
    void OnEnable()
    {
        // 打开界面清理按钮
        BlackSmithUI.singleton.ClearButtons();

        degree.text = string.Format(L.BlackSmith_7, BlackSmithUI.singleton.GetEquipDegree());

        // OnEnable redraws from BlackSmithUI.singleton.rid each time the panel is shown, so a
        // different selected equipment is picked up.
        SetEquip(BlackSmithUI.singleton.rid);
    }

    void OnDestroy()
    {
        Scheduler.Call(() => 
        {
            Property p = Rid.FindObjectByRid(rid);
            if (p == null)
                return;
            p.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString() + "blacksmith_degree");
        });
    }

    List<EquipRefineItem> items = new List<EquipRefineItem>();
    void InitEquip()
    {
        for (int i = 0; i < MAX_REFINE_NUM; ++i)
        {
            GameObject row = GameObjectLoader.InstantiateLayer(itemPrefab, grid.transform);
            row.SetActive(true);
            EquipRefineItem item = row.AddComponent<EquipRefineItem>();
            items.Add(item);
        }
    }

    public void SetEquip(string rid)
    {
        this.rid = rid;
        Property p = Rid.FindObjectByRid(rid);
        if (p == null)
            return;
        // The icon arrives later, so the null check skips it if the panel was destroyed in the
        // meantime.
        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(p.GetClassID()), (UnityEngine.Object ob) =>
        {
            if (icon == null)
                return;
            icon.mainTexture = ob as Texture;//从服务器下载，替换资源
        });
        switch (p.Query<int>("color"))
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

    /// <summary>
    /// Worked example: refine_level 2 marks items[0] and items[1] (levels 1 and 2) as finished. It
    /// gives items[2] (level 3) the cost, and leaves items[3] and items[4] grayed with no cost.
    /// </summary>
    void UpdateEquip()
    {
        Property p = Rid.FindObjectByRid(rid);
        int refine_level = p.QueryAttrib("refine_level");

        // 已完成的强化
        for (int i = 0; i < refine_level; ++i)
        {
            EquipRefineItem item = items[i];
            item.SetData(rid, i + 1, true, false);
        }
        // 最大1级中，留一个显示费用的
        for (int i = refine_level; i < MAX_REFINE_NUM; ++i)
        {
            EquipRefineItem item = items[i];
            // 只显示可强化等级的一条
            if (i == refine_level)
                item.SetData(rid, i + 1, false, true);
            else
                item.SetData(rid, i + 1, false, false);
        }

        //更新装备属性描述
        BlackSmithUI.singleton.infoPanel.UpdateText(PropertyDescM.GetDesc(BlackSmithUI.singleton.GetEquipProp(), ME.user.GetRid()));
    }
}
