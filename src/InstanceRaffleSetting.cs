/*
 * Builds the raffle setting rows. When the return button is pressed, it writes each row's check
 * state to PlayerPrefs, hides itself and shows InstanceRaffleUI again. The static readers query
 * PlayerPrefs directly, so they see only saved states and work even when this panel does not
 * exist.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 副本抽奖的设置：第 0、1 项自动出售白色、蓝色装备，第 2-7 项自动抽奖的次数（只能选一项）。
/// 勾选记在 PlayerPrefs（键 InstanceRaffleSetting_项），返回时保存，之后的抽奖都按它进行
/// </summary>
public class InstanceRaffleSetting : MonoBehaviour
{
    public static InstanceRaffleSetting setting;

    const string prefix = "InstanceRaffleSetting_";
    // 公式 CALC_INSTANCE_GAMBEL_COST 算到 7 次
    const int maxTimes = 7;

    public RaffleSettingItem prefab;
    public float yDistance = 50f;
    public CButton returnBtn;

    List<RaffleSettingItem> items = new List<RaffleSettingItem>();

    void Awake()
    {
        setting = this;
        returnBtn.ClickHandler += delegate(GameObject sender)
        {
            foreach (RaffleSettingItem item in items)
            {
                // Keys come from CreateSettingContents; without that call items is empty and
                // nothing is saved.
                PlayerPrefs.SetInt(item.itemId, item.selected ? 1 : 0);
            }
            gameObject.SetActive(false);
            InstanceRaffleUI.instance.gameObject.SetActive(true);
        };
    }

    /// <summary>
    /// 每一项一行
    /// </summary>
    public void CreateSettingContents()
    {
        // The inclusive bound gives maxTimes + 1 = 8 rows, numbered 0 to 7.
        for (int i = 0; i <= maxTimes; i++)
        {
            GameObject go = GameObjectLoader.InstantiateLayer(prefab.gameObject, transform);
            go.name = i.ToString();
            go.SetActive(true);
            // Each row sits i * yDistance below the prefab's position; with the default of 50, row
            // 7 is 350 lower.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y - i * yDistance, go.transform.localPosition.z);
            RaffleSettingItem item = go.GetComponent<RaffleSettingItem>();
            item.itemId = prefix + i;
            item.isMutex = i > 1;
            items.Add(item);
        }
    }

    static bool IsSelected(int i)
    {
        // A missing key reads as 0, so rows that were never saved count as unchecked.
        return PlayerPrefs.GetInt(prefix + i) == 1;
    }

    /// <summary>
    /// 勾选的自动出售：0 白色、1 蓝色
    /// </summary>
    public static List<int> GetCurSellSetting()
    {
        List<int> list = new List<int>();
        for (int i = 0; i <= 1; i++)
        {
            if (IsSelected(i))
            {
                list.Add(i);
            }
        }
        return list;
    }

    /// <summary>
    /// 勾选的自动抽奖次数，没有时为 -1
    /// </summary>
    public static int GetCurGambleSetting()
    {
        // Scans upward from 2, so the smallest checked count wins: saved rows 3 and 5 return 3.
        for (int i = 2; i <= maxTimes; i++)
        {
            if (IsSelected(i))
            {
                return i;
            }
        }
        return -1;
    }
}
