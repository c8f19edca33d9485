/*
 * Shows a dialog for picking one item from a rank reward package. Show loads the prefab and stores
 * all packages, the starting package and the package id in statics. It then lays out the starting
 * package's items and sets the arrow sprites. Each item is cloned from itemOb and given a
 * RankSelectItem, which writes the selected name through the static singleton. The arrows page
 * through rank packages, with the page count taken from the starting package's flag. Confirm sends
 * the chosen item id with the package id, then closes.
 */
using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using static Logic.Operation;
using UnityEngine;

public class RankRewardDialog : MonoBehaviour
{
    public CButton closeBtn;
    public CButton cancelBtn;
    public CButton confirmBtn;

    public UILabel tips;
    public UILabel desc;
    public UILabel selectName;
    public UITexture tipsIcon;

    public GameObject itemOb;
    public Transform panel;
    public static RankRewardDialog singleton;
    public GameObject leftArrow;
    public GameObject rightArrow;
    private int MAX_ITEM_NUM = 5;
    /// <summary>
    /// X of the first slot, indexed by item count minus one; covers one to five items.
    /// </summary>
    private int[] firstPos = new int[] { 0, -55, -110, -165, -220 };
    /// <summary>
    /// Tracked so each ShowSelectItems call destroys the previous row before building a new one.
    /// </summary>
    public List<GameObject> oldItems = new List<GameObject>();
    /// <summary>
    /// These statics are shared across instances and are overwritten by each Show.
    /// </summary>
    public static LPCValue packages;
    public static LPCValue currentPackage;
    public static LPCValue startPackage;
    public static int selectPacket;
    public int page = 1;
    private static Scheduler.SafeCallFunc bli;
    public static bool isShowing = false;

    public static void Show(LPCValue all, LPCValue selected, int packageId)
    {
        isShowing = true;
        var prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/dialog/RankRewardDialog");
        var go = GameObjectLoader.InstantiateLayer(prefab, GameObject.Find("Model").transform);
        var dialog = go.GetComponent<RankRewardDialog>();
        packages = all;
        startPackage = selected;
        selectPacket = packageId;
        // Fills the first page; page is still its default 1 here, so the left arrow is grayed.
        dialog.ShowSelectItems(selected);
        dialog.SetArrowStatus(dialog.page);
    }

    private void Awake()
    {
        Scheduler.Call(new Scheduler.SafeCallFunc(delegate()
        {
            // Lets RankSelectItem write the chosen item's name into selectName.
            singleton = this;
            closeBtn.ClickHandler += delegate(GameObject sender)
            {
                Destroy(gameObject);
            };
            cancelBtn.ClickHandler += delegate(GameObject sender)
            {
                Destroy(gameObject);
            };
            confirmBtn.ClickHandler += ConfirmClick;
            leftArrow.GetComponentInChildren<CButton>().ClickHandler += delegate(GameObject sender)
            {
                // Arrows do nothing at the first or last page, so page stays within 1 and
                // CountMaxPage().
                if (page == 1) return;
                page--;
                SetArrowStatus(page);
                UpdateRewards();
            };
            rightArrow.GetComponentInChildren<CButton>().ClickHandler += delegate(GameObject sender)
            {
                if (page == CountMaxPage()) return;
                page++;
                SetArrowStatus(page);
                UpdateRewards();
            };

        }));
    }

    void ShowTipsIcon(LPCValue pack)
    {
        var bundle = string.Empty;

        // Hidden until the download callback sets the texture; the callback checks tipsIcon in
        // case the dialog is already gone.
        tipsIcon.alpha = 0f;
        ResourceCtr.DownLoad("Textures/monsterHalfIcon/monsterhalficon_" + bundle,
        delegate(UnityEngine.Object ob)
        {
            if (tipsIcon != null)
            {
                tipsIcon.mainTexture = ob as Texture;
                tipsIcon.alpha = 1f;
            }
        },
        ResourceCtr.PRIORITY.NORMAL, 0);
    }

    public void ShowSelectItems(LPCValue reward)
    {
        foreach (var v in oldItems)
        {
            // Immediate destruction removes the old row before the new one is laid out in the same
            // frame.
            DestroyImmediate(v);
        }
        oldItems.Clear();
        var count = reward.AsMapping["items"].AsArray.Count;
        // Recorded before the empty check, so it tracks the latest package even when that package
        // has no items.
        currentPackage = reward;
        if (count <= 0)
            return;
        var p = itemOb.transform.localPosition;
        // Only ids 1 to 3 set the tip; any other id leaves the label's text unchanged.
        if (selectPacket == 1)
            tips.text = L.CALC_CREDIT_REWARD_RANK1;
        if (selectPacket == 2)
            tips.text = L.CALC_CREDIT_REWARD_RANK2;
        if (selectPacket == 3)
            tips.text = L.CALC_CREDIT_REWARD_RANK3;
        for (int i = 0; i < reward.AsMapping["items"].AsArray.Count; i++)
        {
            var item = reward.AsMapping["items"].AsArray[i];
            var cloneItem = GameObjectLoader.InstantiateLayer(itemOb, panel);
            cloneItem.SetActive(true);
            // Spacing shrinks as the row grows. Example: 5 items give spread 0, spacing 110 and x
            // from -220 to 220. 3 items give spread 10, spacing 130 and x from -120 to 140.
            int spread = (reward.AsMapping["items"].AsArray.Count - MAX_ITEM_NUM) * -5;
            cloneItem.transform.localPosition = new Vector3(
                firstPos[reward.AsMapping["items"].AsArray.Count - 1] - spread + (110 + 2 * spread) * i, p.y, p.z);
            // The selection behaviour is added at runtime, so the template itself carries none.
            cloneItem.AddComponent<RankSelectItem>().SetData(item);
            oldItems.Add(cloneItem);
        }
    }
    private void ConfirmClick(GameObject sender)
    {
        if (RankSelectItem.selectedItem == null)
        {
            MessageM.ShowMessage(L.RankRewardSelectWarn);
            return;
        }
        // The command is sent only while credit rewards remain, but the dialog closes either way.
        if (ActivityM.GetCreditRewardCount() > 0)
        {
            CmdGetShopPointBonus.Go(selectPacket, RankSelectItem.selectedItem.data.AsMapping["id"].AsInt);
        }
        Destroy(gameObject);
    }

    public void SetArrowStatus(int page)
    {
        var leftSprite = leftArrow.GetComponent<UISprite>();
        if (leftSprite != null)
            leftSprite.spriteName = page == 1 ? "箭头（置灰）" : "箭头";
        var rightSprite = rightArrow.GetComponent<UISprite>();
        if (rightSprite != null)
            rightSprite.spriteName = page == CountMaxPage() ? "箭头（置灰）" : "箭头";
    }

    //计算总页数
    public int CountMaxPage()
    {
        // The checks run in order, so a flag containing "rank1" gives 3 pages even if it also
        // contains another rank.
        if (CheckReward("rank1")) return 3;
        else if (CheckReward("rank2")) return 2;
        else if (CheckReward("rank3")) return 1;
        return 1;
    }
    //清空重新添加列表显示
    public void UpdateRewards()
    {
        // The page is offset by the starting rank: starting at rank2, page 2 loads rank3. Each
        // matching check overwrites package, so the last match wins.
        LPCValue package = null;
        if (CheckReward("rank1"))
            package = GetReward("rank" + page);
        if (CheckReward("rank2"))
            package = GetReward("rank" + (page + 1));
        if (CheckReward("rank3"))
            package = GetReward("rank" + (page + 2));
        ShowSelectItems(package);
    }


    //检查是否有该奖励
    public bool CheckReward(string flag)
    {
        // Matches by substring of the starting package's flag.
        if (startPackage != null
            && startPackage.IsMapping
            && startPackage.AsMapping["flag"].AsString.Contains(flag))
            return true;
        return false;
    }

    /// <summary>
    /// Returns the first package whose flag contains the text, or null when none does.
    /// </summary>
    public LPCValue GetReward(string flag)
    {
        var count = packages.AsArray.Count;
        LPCValue package = null;
        for (int i = 0; i < count; i++)
        {
            package = packages.AsArray[i];
            if (package != null)
            {
                if (package.AsMapping["flag"] != null && package.AsMapping["flag"].AsString.Contains(flag))
                    return package;
            }
        }
        return null;
    }

    private void OnDestroy()
    {
        // isShowing is cleared through the scheduler, like the other setup.
        Scheduler.Call(new Scheduler.SafeCallFunc(delegate()
        {
            isShowing = false;
        }));
    }
}
