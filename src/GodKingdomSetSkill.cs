/*
 * The nested god_skill table resolves its file from the nested class name, i.e.
 * etc/config/god_skill. Awake defers setup and hooks the close button through Scheduler.Call.
 * ShowDesc is the single place that stores the three layer choices, grays later layers whose
 * previous layer is empty, and builds the description. ShowGodSkillSet first resets all choices to
 * 0, then selects the matching items.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神技设置：items 为三层神技（GodSetSkillItem，编号第一层小于 20，第二层 20 多，第三层 30 多），
/// 前一层没有选时后一层置灰；icon 为第一层选中的神技，desc 为选中神技的说明
/// </summary>
public class GodKingdomSetSkill : MonoBehaviour
{
    // 神技表 etc/config/god_skill：id 为神技格子的编号，name、icon、desc
    class GameConfig_god_skill : ConfigTable<GameConfig_god_skill>
    {
    }

    public static GodKingdomSetSkill singleton;

    public List<GameObject> items;
    public UISprite icon;
    public UILabel desc;
    public CButton closeBtn;
    /// <summary>
    /// The chosen skill id per layer, 0 for none; UpDateDesc re-renders from it.
    /// </summary>
    int[] chosen = new int[3];

    void Awake()
    {
        Scheduler.Call(() =>
        {
            singleton = this;
            closeBtn.ClickHandler += (GameObject sender) =>
            {
                KillSelf();
            };
        });
    }

    public void KillSelf()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 神现有的神技（user_god_skill_info 的 skill_id，第一层的编号）选中
    /// </summary>
    public void ShowGodSkillSet(int skillID)
    {
        ShowDesc(0, 0, 0);
        foreach (GodSetSkillItem item in GetComponentsInChildren<GodSetSkillItem>())
        {
            // Every child item whose index equals skillID is selected, not only the first one.
            if (item.index == skillID)
            {
                item.Seleted(true);
            }
        }
    }

    public void UpDateDesc()
    {
        ShowDesc(chosen[0], chosen[1], chosen[2]);
    }

    public void SwitchIcon(int index)
    {
        icon.spriteName = GameConfig_god_skill.instance.FindByKey("id", index).Query<string>("icon");
    }

    /// <summary>
    /// 0 为这一层没有选
    /// </summary>
    public void ShowDesc(int first, int second, int third)
    {
        // Graying is only started here; layers that become available again are not restored in
        // this method.
        chosen = new int[] { first, second, third };
        if (first == 0)
        {
            GrayCtr.StartGray(items[1]);
        }
        if (second == 0)
        {
            GrayCtr.StartGray(items[2]);
        }
        List<string> lines = new List<string>();
        // Ids with no row in the table add no line; if none match, the default text shows instead.
        foreach (int id in chosen)
        {
            IRow row = GameConfig_god_skill.instance.FindByKey("id", id);
            if (row != null)
            {
                lines.Add(string.Format(L.GodKingdomSetSkill_2, row.Query<string>("name"), row.Query<string>("desc")));
            }
        }
        desc.text = lines.Count == 0 ? L.GodKingdomSetSkill_1 : string.Join("\n", lines.ToArray());
    }
}
