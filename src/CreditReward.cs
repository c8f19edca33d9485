/*
 * Runs the credit ranking reward panel, where the user picks one of several reward packets and
 * claims it. Init sets the hint and requests shop point info; Start builds labels and items, and a
 * dbase trigger on user_shop_point_bonus rebuilds the items and hint. Selection is kept as
 * selectPacket, a 1-based packet number taken from the selected item's flag, and selectEnable,
 * which gates the reward button.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

public class CreditReward : ActivityPanel
{
    public UILabel labelTitle;
    public UILabel labelRank;
    public UILabel label1;
    public UILabel label2;
    /// <summary>
    /// 0 means no packet picked yet; otherwise 1 to 6 as set in ItemSelected.
    /// </summary>
    public int selectPacket = 0;
    public bool selectEnable = false;

    public override void Init()
    {
        // Shown while the activity is enabled or rewards remain to claim.
        if (ActivityM.IsCreditActivityEnable() || ActivityM.GetCreditRewardCount() > 0)
        {
            menuHint.gameObject.SetActive(true);
        }
        else
        {
            menuHint.gameObject.SetActive(false);
        }
        Logic.Operation.CmdGetShopPointInfo.Go();
    }

    void Start()
    {
        Scheduler.Call(delegate
        {
            InitImage();
            InitLabel();
            UpdateHint();
            UpdateRewards();

            ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new string[] { "user_shop_point_bonus" }, new Task(delegate(object para, object[] list)
            {
                UpdateHint();
                UpdateRewards();
            }));
        });
    }

    void InitLabel()
    {
        labelTitle.text = string.Format(L.ACTIVITYUI_PANEL_20_1, "[e4751b]");
        label1.text = string.Format(L.CreditReward_1, "[ffc75a]");
        label2.text = string.Format(L.CreditReward_2, "[ffc75a]");

        // Ranks 1 to 3 pick one of three localized reward names for the label.
        if (ActivityM.IsTop3())
        {
            int rank = ActivityM.GetRank();
            string rankReward = string.Empty;
            if (rank == 1) rankReward = L.CALC_CREDIT_REWARD_ONE;
            if (rank == 2) rankReward = L.CALC_CREDIT_REWARD_TWO;
            if (rank == 3) rankReward = L.CALC_CREDIT_REWARD_THREE;
            labelRank.text = string.Format(L.CreditReward_3, "[df624d]", ActivityM.GetCredit(), rankReward);
        }
        else
        {
            labelRank.text = string.Format(L.CreditReward_4, "[df624d]", ActivityM.GetCredit());
        }
    }

    public override void UpdateHint()
    {
        int count = ActivityM.GetCreditRewardCount();
        if (count > 0)
        {
            UpdateMenuHint(count);
        }
        else
        {
            UpdateMenuHint(0);
        }
    }

    /// <summary>
    /// Rebuilds the items, then restores a selection: the remembered packet if its cnt is still
    /// positive (selectPacket 5 checks items[4]), otherwise the first item with positive cnt,
    /// otherwise the first item.
    /// </summary>
    void UpdateRewards()
    {
        InitReward();
        UpdateItems();

        if (selectPacket > 0 && items[selectPacket - 1].data.AsMapping["cnt"].AsInt > 0)
        {
            ItemSelected(items[selectPacket - 1]);
        }
        else
        {
            bool found = false;
            foreach (ActivityItem item in items)
            {
                if (item.data.AsMapping["cnt"].AsInt > 0)
                {
                    ItemSelected(item);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                ItemSelected(items[0]);
            }
        }
    }

    protected override LPCValue GetRewardData()
    {
        return ScriptM.Formula<LPCValue>("CALC_CREDIT_REWARD");
    }

    /// <summary>
    /// Reuses existing item objects and adds new ones only when the reward list grows. Each item
    /// holds itemSelected once.
    /// </summary>
    protected override void InitReward()
    {
        reward = GetRewardData();
        // A null or non-array result leaves the items as they were.
        if (reward == null || !reward.IsArray) return;
        for (int i = 0; i < reward.AsArray.Count; i++)
        {
            ActivityItem item = null;
            if (i > (items.Count - 1))
            {
                GameObject itemOb = GameObjectLoader.InstantiateLayer(itemPrefab, grid.transform);
                itemOb.SetActive(true);

                item = itemOb.GetComponent<ActivityItem>();
                items.Add(item);
            }
            else
            {
                item = items[i];
            }
            LPCValue val = reward.AsArray[i];
            item.SetItem(val);
            item.itemSelected -= this.ItemSelected;
            item.itemSelected += this.ItemSelected;
        }
        grid.Reposition();
    }

    /// <summary>
    /// Items whose packet ActivityM.CheckPacketReward accepts get a half-scale effect, and the
    /// others lose it; the selected item's description is refreshed if it is still active.
    /// </summary>
    private void UpdateItems()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (ActivityM.CheckPacketReward(items[i].data))
            {
                EffectHintTool.Get(items[i].gameObject)
                    .AttachEffectAsScale("EffectPrefabs/ef_ui_008_2", items[i].transform, new Vector3(0.5f, 0.5f, 0.5f));
            }
            else
            {
                EffectHintTool.Get(items[i].gameObject).DetachEffect();
            }
        }

        if (selectedItem != null && selectedItem.gameObject.activeInHierarchy)
        {
            ShowDesc(selectedItem.data);
        }
    }

    /// <summary>
    /// Flags rank1 to rank3 give packets 1 to 3, and c1000, c500 and c100 give 4, 5 and 6; any
    /// other flag keeps the previous number. The button is enabled only when the item's cnt is
    /// positive.
    /// </summary>
    protected override void ItemSelected(ActivityItem item)
    {
        base.ItemSelected(item);

        if (item.data.AsMapping["flag"].AsString == "rank1")
        {
            selectPacket = 1;
        }
        if (item.data.AsMapping["flag"].AsString == "rank2")
        {
            selectPacket = 2;
        }
        if (item.data.AsMapping["flag"].AsString == "rank3")
        {
            selectPacket = 3;
        }
        // "c" + 1000 is the string "c1000".
        if (item.data.AsMapping["flag"].AsString == "c" + 1000)
        {
            selectPacket = 4;
        }
        if (item.data.AsMapping["flag"].AsString == "c" + 500)
        {
            selectPacket = 5;
        }
        if (item.data.AsMapping["flag"].AsString == "c" + 100)
        {
            selectPacket = 6;
        }

        selectEnable = false;
        if (item.data.AsMapping["cnt"].AsInt > 0)
        {
            selectEnable = true;
        }
        UpdateRewardBtn();
    }

    protected override void UpdateRewardBtn()
    {
        EnableRewardBtn(selectEnable);
    }

    protected override void GetReward()
    {
        // A pack opens RankRewardDialog with the whole reward list, the selected item and its
        // packet number; a bonus sends the claim directly; any other type does nothing.
        if(selectedItem.data.AsMapping["type"] != null && selectedItem.data.AsMapping["type"].AsString == "pack")
        {
            RankRewardDialog.Show(reward, selectedItem.data, selectPacket);
        }
        if (selectedItem.data.AsMapping["type"] != null && selectedItem.data.AsMapping["type"].AsString == "bonus")
        {
            Logic.Operation.CmdGetShopPointBonus.Go(selectPacket, -1);
        }
    }

    void OnDestroy()
    {
        if (ME.isInGame)
        {
            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        }
    }
}
