using System;
using System.Collections.Generic;
using Logic;
using UnityEngine;

/// <summary>
/// 世界地图：点一个副本打开它的关卡面板
/// </summary>
public class WorldMapControl : MonoBehaviour
{
    public static WorldMapControl singleton;
    // 上次打开的副本（chapters 中的序号和它的名字）；名字不空时，打开地图就再打开这个副本
    public static int lastIndex = -1;
    public static string lastInstance = string.Empty;

    /// <summary>
    /// chapters, instances and types are parallel by index.
    /// </summary>
    public List<CButton> chapters;
    public List<string> instances;
    public InstanceM.InstanceType[] types;
    public CButton returnBtn;

    public static void Show()
    {
        FullScreenUICtr.Open("prefabs/WorldMap/WorldMapUI", delegate(GameObject prefab)
        {
            FullScreenHardPoint.Attach(prefab);
        });
    }

    /// <summary>
    /// 关掉世界地图，回到主城
    /// </summary>
    public static void Back2MainCity()
    {
        FullScreenUICtr.Close();
        // The map is closed before the main city scene loads.
        SceneM.LoadScene("Pathing");
    }

    /// <summary>
    /// 关掉地图和面板，再进入
    /// </summary>
    public static void LeaveThenEnter(Action enter)
    {
        FullScreenUICtr.Close();
        // Closes the map before entering, so enter runs with the full-screen UI already closed.
        enter();
    }

    void Awake()
    {
        // The singleton and button handlers are set through Scheduler.Call rather than directly.
        Scheduler.Call(delegate
        {
            singleton = this;
            for (int i = 0; i < chapters.Count; i++)
            {
                // Each closure needs its own copy. Capturing i would make every button open the
                // last index.
                int index = i;
                chapters[i].ClickHandler += delegate(GameObject sender)
                {
                    Open(index);
                };
            }
            returnBtn.ClickHandler += delegate(GameObject sender)
            {
                Back2MainCity();
            };
        });
    }

    void Start()
    {
        // Reopens the last instance. The default empty name matches nothing unless instances
        // contains an empty entry.
        if (instances.Contains(lastInstance))
        {
            Open(instances.IndexOf(lastInstance));
        }
    }

    void Open(int index)
    {
        lastIndex = index;
        lastInstance = instances[index];
        InstancePanel2.Show(instances[index], types[index]);
    }
}
