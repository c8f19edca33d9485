/*
 * Lists one instance's rounds as selectable grid items in a full-screen panel, with an info panel
 * for buttons. Show stores the instance name and type in static fields and then opens the prefab.
 * Awake runs its setup through Scheduler.Call, and that setup reads those fields, builds an
 * InstanceMap and creates one item per round, so Show has to run before the prefab is created.
 * Start picks the round to highlight, and the Selected setter passes that choice to every item in
 * the grid.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;

/// <summary>
/// 关卡面板：一个副本的各关格子；选中的关在信息栏显示说明和按钮
/// </summary>
public class InstancePanel2 : MonoBehaviour
{
    /// <summary>
    /// Assigned inside the scheduled setup, not directly in Awake.
    /// </summary>
    public static InstancePanel2 instance;
    // 打开面板时选中的关
    public static int lastIndex = -1;
    /// <summary>
    /// Hand the arguments of Show to the panel that the prefab loader creates later.
    /// </summary>
    static string showName;
    static InstanceM.InstanceType showType;

    public Grid grid;
    public GameObject itemPrefab;
    public InstanceTitle title;
    public List<Texture> tagList;
    public Texture btClose;
    public Texture btEnter;
    public Texture btContinue;
    public Texture btMopup;
    public List<Texture> btBonusList;
    public Texture iconMoney;
    public Texture iconGem;
    public GameObject forbidden_panel;

    public ScrollInfoPanel info;
    public InstanceMap data;
    public string instanceName;
    public InstanceM.InstanceType instanceType;

    public static void Show(string name, InstanceM.InstanceType type)
    {
        showName = name;
        showType = type;
        FullScreenUICtr.Open("prefabs/Instance/InstancePanel2", delegate(GameObject prefab)
        {
            FullScreenHardPoint.Attach(prefab);
        });
    }

    public static void Hide()
    {
        FullScreenUICtr.Close();
    }

    void Awake()
    {
        Scheduler.Call(delegate
        {
            GameObject infoPanelPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            info = GameObjectLoader.InstantiateLayer(infoPanelPrefab, transform).GetComponent<ScrollInfoPanel>();
            AddCloseButton();

            // Copied into instance fields so that a later Show call cannot change this panel's
            // data.
            instanceName = showName;
            instanceType = showType;
            data = new InstanceMap(instanceName, instanceType);
            instance = this;
            foreach (InstanceMapRound r in data.rounds)
            {
                // Each item gets the round index, which Selected later matches against
                // item.data.index.
                GameObject go = GameObjectLoader.InstantiateLayer(itemPrefab, grid.transform);
                go.SetActive(true);
                go.GetComponent<InstancePanel_Item>().Init(instanceName, r.index);
            }
            grid.Reposition();
        });
    }

    void Start()
    {
        // 选中上次的关，它没有或未开放时选中最后一个开放的关
        InstanceMapRound round = data.GetCurRound(lastIndex);
        // A null or unenterable round falls back to the last enterable one; if no round is
        // enterable, nothing is selected.
        if (round == null || !round.EnterEnable)
        {
            round = data.rounds.FindLast(delegate(InstanceMapRound r) { return r.EnterEnable; });
        }
        if (round != null)
        {
            Selected = round.index;
        }
    }

    public int Selected
    {
        set
        {
            foreach (Transform t in grid.children)
            {
                InstancePanel_Item item = t.GetComponent<InstancePanel_Item>();
                // Example: value 3 selects only the item whose round index is 3, and a value with
                // no matching item deselects every item.
                item.Select = item.data.index == value;
            }
        }
    }

    /// <summary>
    /// 清空信息栏的按钮，放上关闭按钮（0 号）
    /// </summary>
    public void AddCloseButton()
    {
        info.ClearButton();
        info.AddButton(btClose, delegate(int index)
        {
            // 返回后世界地图打开总览
            WorldMapControl.lastInstance = string.Empty;
            Hide();
        });
    }

    /// <summary>
    /// 各关的奖励都已领完
    /// </summary>
    public bool GetAllTreature()
    {
        // Returns true for an empty rounds list.
        return data.rounds.TrueForAll(delegate(InstanceMapRound r) { return r.HasRecvBonus(); });
    }
}
