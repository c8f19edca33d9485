/*
 * The black smith screen for one piece of equipment, reached through singleton. The opener sets
 * rid right after creating it. The tab buttons switch which panel is active, starting with the
 * first. Each tab reads the item through GetEquipProp and GetEquipDegree and puts its own buttons
 * after the shared return button, which destroys the whole screen. EffEquip and EffDegree are
 * coroutines that tabs can start for short visual feedback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Logic;

/// <summary>
/// 铁匠铺：对一件装备（rid）附魔、强化、鉴定、镶嵌，每项一个页签（panels）。
/// 从包裹打开，放在 新界面 下，关闭后回到包裹。
/// </summary>
public class BlackSmithUI : MonoBehaviour
{
    public static BlackSmithUI singleton;

    public string rid;
    // 页签：附魔、强化、鉴定、镶嵌；tabs 为切换它们的按钮
    public List<GameObject> panels;
    public List<CButton> tabs;
    public ScrollInfoPanel infoPanel;

    public Texture returnTex;
    public Texture moneyTex;
    public Texture gemTex;

    void Awake()
    {
        // 各页签在预制件中未激活，Start 打开第一页时 rid 已由打开者设好
        Scheduler.Call(() =>
        {
            singleton = this;
            GameObject infoPanelPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            infoPanel = GameObjectLoader.InstantiateLayer(infoPanelPrefab, transform).GetComponent<ScrollInfoPanel>();
            infoPanel.AddAttribInfo("money", moneyTex);
            infoPanel.AddAttribInfo("gem", gemTex);
            for (int i = 0; i < tabs.Count; i++)
            {
                // A copy for each pass: a lambda that captured i itself would see its final value,
                // tabs.Count.
                int index = i;
                tabs[i].ClickHandler += (GameObject sender) =>
                {
                    Select(index);
                };
            }
        });
    }

    void Start()
    {
        Scheduler.Call(() =>
        {
            Select(0);
        });
    }

    void Select(int index)
    {
        // Only the panel at index stays active; an index out of range hides them all.
        for (int i = 0; i < panels.Count; i++)
        {
            panels[i].SetActive(i == index);
        }
    }

    public Property GetEquipProp()
    {
        return Rid.FindObjectByRid(rid);
    }

    /// <summary>
    /// 装备的锻造度
    /// </summary>
    public int GetEquipDegree()
    {
        return GetEquipProp().QueryAttrib("blacksmith_degree");
    }

    /// <summary>
    /// 信息栏只留返回按钮，各页签再加自己的
    /// </summary>
    public void ClearButtons()
    {
        infoPanel.ClearButton();
        infoPanel.AddButton(returnTex, (int index) =>
        {
            // Return destroys only this screen; the baggage screen it was opened from stays
            // underneath.
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// 装备图标上闪一次特效
    /// </summary>
    public IEnumerator EffEquip(GameObject equip)
    {
        // Shows the same effect BtnEffectHint plays, for one second, then removes it; it has to
        // run with StartCoroutine.
        EffectHintTool.Get(equip).AttachEffect("EffectPrefabs/ef_ui_040a", equip.transform, Vector3.zero);
        yield return new WaitForSeconds(1f);
        EffectHintTool.Get(equip).DetachEffect();
    }

    /// <summary>
    /// 锻造度标签换成新值，放大后还原
    /// </summary>
    public IEnumerator EffDegree(UILabel label)
    {
        label.text = string.Format(L.BlackSmith_7, GetEquipDegree());
        // The label is enlarged to 1.5 times for half a second to draw the eye to the new value.
        label.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        yield return new WaitForSeconds(0.5f);
        label.transform.localScale = Vector3.one;
    }
}
