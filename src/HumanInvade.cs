/*
 * Awake defers setup through Scheduler.Call. The setup builds the info panel with return and
 * refresh buttons, then creates one grid item per group_step row. Refresh reads the player's
 * reached step and re-initialises each item with its row's step. StartAttack sends the step of
 * whichever item HumanInvadeItem has selected, so a selection must exist first.
 */
using Logic;
using UnityEngine;

/// <summary>
/// 同盟入侵：各关的格子（配置表 group_step），选中的关在信息栏显示说明和攻击按钮
/// </summary>
public class HumanInvade : MonoBehaviour
{
    public static HumanInvade singleton;
    // 玩家打到的关（玩家数据 invade_step）
    public static int myMaxStep;

    public ScrollInfoPanel infoPanel;
    public Texture attackIcon;
    public Texture returnIcon;
    public Texture refreshIcon;
    public UIGrid grid;
    public GameObject itemPrefab;

    void Awake()
    {
        Scheduler.Call(delegate
        {
            singleton = this;
            GameObject infoPanelPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            infoPanel = GameObjectLoader.InstantiateLayer(infoPanelPrefab, transform).GetComponent<ScrollInfoPanel>();
            infoPanel.AddButton(returnIcon, delegate(int index)
            {
                FullScreenUICtr.Close();
            });
            // 刷新：按玩家打到的关重排各关
            infoPanel.AddButton(refreshIcon, delegate(int index)
            {
                Refresh();
            });
            // Items are only created here; Refresh fills in each item's step.
            foreach (IRow row in GameConfig_group_step.instance.Values)
            {
                GameObject go = GameObjectLoader.InstantiateLayer(itemPrefab, grid.transform);
                go.SetActive(true);
            }
            Refresh();
            grid.Reposition();
        });
    }

    void Refresh()
    {
        // Updated before the items are re-initialised in the loop below.
        myMaxStep = ME.user.QueryAttrib("invade_step");
        // GetComponentsInChildren skips inactive children by default, which is why each item is
        // activated when created.
        HumanInvadeItem[] items = grid.GetComponentsInChildren<HumanInvadeItem>();
        for (int i = 0; i < items.Length; i++)
        {
            // Items and rows are paired by position: the i-th found item gets the step of the i-th
            // table row.
            items[i].Init(GameConfig_group_step.instance.Values[i].Query<int>("step"));
        }
    }

    /// <summary>
    /// 挑战选中的关
    /// </summary>
    public void StartAttack()
    {
        Logic.Operation.CmdUpgradeCampSkill.Go(HumanInvadeItem.selectedItem.stepId);
    }
}
