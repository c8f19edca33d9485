/*
 * Base for one panel of the activity screen. A subclass supplies its reward entries through
 * GetRewardData and its button logic through the other virtual hooks, and InitReward builds one
 * ActivityItem cell per entry under grid. Show activates the panel, points the screen's shared
 * reward button at this panel's GetReward, and refreshes the countdown, the button and the info
 * text. The shared button and info panel belong to ActivityUI.singleton, which has to exist before
 * any of these calls. Only one cell is selected at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic.LPC;

/// <summary>
/// 活动界面（ActivityUI）里一个活动面板的基类：奖励列表、领奖按钮、菜单上的红点
/// </summary>
public class ActivityPanel : MonoBehaviour
{
    // 菜单按钮上的组件，由 ActivityUI 设置
    public ActivityMenuHint menuHint;

    /// <summary>
    /// Template for the reward cells; each copy is activated after it is made, so the template
    /// itself may stay inactive.
    /// </summary>
    public GameObject itemPrefab;
    public UIGrid grid;

    /// <summary>
    /// The entries from the last InitReward; null until then or when the subclass has none.
    /// </summary>
    protected LPCValue reward;
    protected List<ActivityItem> items = new List<ActivityItem>();
    /// <summary>
    /// Null until a cell is clicked, and Show then leaves the info text empty.
    /// </summary>
    protected ActivityItem selectedItem;

    /// <summary>
    /// 菜单建立时调用：决定这个活动的菜单按钮是否显示
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// 刷新菜单按钮上的红点
    /// </summary>
    public virtual void UpdateHint()
    {
    }

    /// <summary>
    /// 显示面板：界面的领奖按钮交给本面板，刷新倒计时、领奖按钮和信息栏（选中奖励的说明）
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        // Each panel's Show takes over the one shared button, so the panel shown last receives its
        // clicks.
        ActivityUI.singleton.getReward = GetReward;
        ShowCountDown();
        UpdateRewardBtn();
        ActivityUI.singleton.infoPanel.UpdateText(selectedItem == null ? string.Empty : selectedItem.data.AsMapping["desc"].AsString);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    protected virtual LPCValue GetRewardData()
    {
        return null;
    }

    protected virtual void UpdateRewardBtn()
    {
    }

    protected virtual void GetReward()
    {
    }

    /// <summary>
    /// 没有倒计时的活动清空倒计时
    /// </summary>
    protected virtual void ShowCountDown()
    {
        ActivityUI.singleton.ShowCountDown(0);
    }

    /// <summary>
    /// 按 GetRewardData 建立奖励列表（点击一项即选中它），再刷新领奖按钮
    /// </summary>
    protected virtual void InitReward()
    {
        reward = GetRewardData();
        // A null or non-array result builds no cells, and the reward button is then not refreshed
        // either.
        if (reward == null || !reward.IsArray) return;
        for (int i = 0; i < reward.AsArray.Count; i++)
        {
            GameObject itemOb = GameObjectLoader.InstantiateLayer(itemPrefab, grid.transform);
            itemOb.SetActive(true);
            ActivityItem item = itemOb.GetComponent<ActivityItem>();
            item.SetItem(reward.AsArray[i]);
            // Every cell reports its clicks to this panel's ItemSelected.
            item.itemSelected += this.ItemSelected;
            items.Add(item);
        }
        // The grid lays the new cells out only when asked, so this comes after all are added.
        grid.Reposition();
        UpdateRewardBtn();
    }

    protected virtual void ItemSelected(ActivityItem item)
    {
        // The old highlight is cleared first, so at most one cell shows as selected.
        if (selectedItem != null)
        {
            selectedItem.SetSelected(false);
        }
        selectedItem = item;
        // Passing null drops the selection and leaves the description as it was.
        if (item != null)
        {
            item.SetSelected(true);
            ShowDesc(item.data);
        }
    }

    /// <summary>
    /// 领奖按钮用领取的图标
    /// </summary>
    protected void InitImage()
    {
        U3DUtil.FindChild(ActivityUI.singleton.rewardBtnOb, "icon").GetComponent<UITexture>().mainTexture = ActivityUI.singleton.getRewardBtn;
    }

    /// <summary>
    /// 领奖按钮可用或变灰；只有显示中的面板改它
    /// </summary>
    protected void EnableRewardBtn(bool enable)
    {
        // Panels other than the one on display return here, so updates made in the background
        // never touch the shared button.
        if (ActivityUI.singleton.selectedPanel != this) return;
        if (enable)
        {
            GrayCtr.StopGray(ActivityUI.singleton.rewardBtnOb);
        }
        else
        {
            GrayCtr.StartGray(ActivityUI.singleton.rewardBtnOb);
        }
    }

    /// <summary>
    /// 菜单按钮上的红点，显示可领取的数目；0 时隐藏
    /// </summary>
    protected void UpdateMenuHint(int count)
    {
        // A count of 0 hides the dot; the label is still set, e.g. to "0".
        menuHint.hint.SetActive(count > 0);
        menuHint.num.text = count.ToString();
    }

    /// <summary>
    /// 菜单按钮上的提示特效
    /// </summary>
    protected void UpdateMenuEffect(bool show)
    {
        if (show)
        {
            EffectHintTool.Get(menuHint.gameObject).AttachEffectAsScale("EffectPrefabs/ef_ui_008_2", menuHint.transform, Vector3.one);
        }
        else
        {
            EffectHintTool.Get(menuHint.gameObject).DetachEffect();
        }
    }

    /// <summary>
    /// 奖励的说明显示在界面的信息栏
    /// </summary>
    protected void ShowDesc(LPCValue data)
    {
        ActivityUI.singleton.infoPanel.UpdateText(data.AsMapping["desc"].AsString);
    }
}
