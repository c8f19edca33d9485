/*
 * Shows the online reward dialog and lets the player claim it once a countdown ends. ShowReward
 * loads the prefab under the "Model" object and SetReward lays out one row per reward entry. Awake
 * wires the buttons and the disconnect event, and Start keeps the content hidden while the Combat
 * scene is current. Update compares MainMenuItem.onlineRewardTime with the server time every
 * frame. It grays and disables confirm until the time passes, then enables it. Confirm sends
 * CmdGetOnlineBonus and closes. The static isShowing is set by ShowReward and cleared in
 * OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using static Logic.Operation;
using UnityEngine;

public class OnlineRewardDialog : MonoBehaviour
{
    public CButton btnClose;
    public CButton btnConfirm;
    public UILabel lbConfirm;
    public UILabel lbTitle;
    public UILabel lbInfo;
    public UILabel lbRemainTime;
    public Transform panel;
    public GameObject item;
    public UILabel lbDetail;

    private LPCArray arrReward;

    /// <summary>
    /// X of the first slot, indexed by reward count minus one; covers one to three rewards, slots
    /// 140 apart.
    /// </summary>
    private int[] firstPos = new int[] { 0, -70, -140 };

    public static bool isShowing = false;

    public static void ShowReward(LPCValue result)
    {
        // Set before the prefab is instantiated, so it is already true while Awake runs.
        isShowing = true;
        var prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/dialog/OnlineRewardDialog");
        var go = GameObjectLoader.InstantiateLayer(prefab, GameObject.Find("Model").transform);
        var rewardDialog = go.GetComponent<OnlineRewardDialog>();
        if (rewardDialog != null) rewardDialog.SetReward(result);
    }

    void Awake()
    {
        Scheduler.Call(new Scheduler.SafeCallFunc(delegate ()
        {
            lbTitle.text = L.OnlineRewardDIALOG_1;
            lbInfo.text = "[b6ff83]" + L.OnlineRewardDIALOG_2;
            btnConfirm.ClickHandler += onConfirm;
            btnClose.ClickHandler += onClose;
            // Removed again in OnDestroy; while subscribed, a disconnect destroys the dialog.
            MsgM.eventDisconnect += DestroyDialog;
        }));
    }

    IEnumerator Start()
    {
        var child = transform.GetChild(0);
        child.gameObject.SetActive(false);
        // Waits frame by frame until the scene is no longer Combat, then reveals the first child.
        while (SceneM.CurrScene == "Combat")
            yield return null;
        child.gameObject.SetActive(true);
    }

    void Update()
    {
        Scheduler.Call(new Scheduler.SafeCallFunc(delegate ()
        {
            // Once there is no reward time and the label already shows the claim text, the
            // per-frame refresh is skipped.
            if (MainMenuItem.onlineRewardTime == 0 &&lbConfirm.text==L.OnlineRewardDIALOG_4)return;
            // Seconds left; 3725 is shown as 01：02：05, with 3725/3600 = 1, 125/60 = 2 and 3725%60
            // = 5.
            var remainTime = MainMenuItem.onlineRewardTime - Communicate.ServerTime;
            // Zero still counts as waiting; the button unlocks only once the remaining time is
            // negative.
            if (remainTime >= 0)
            {
                btnConfirm.GetComponent<BoxCollider>().enabled = false;
                lbConfirm.text = L.OnlineRewardDIALOG_3;
                GrayCtr.StartGray(btnConfirm.gameObject);
                lbRemainTime.text =string.Format( "{0}：{1}：{2}",
                    (remainTime / 3600).ToString("D2"),
                    (remainTime % 3600 / 60).ToString("D2"),
                    (remainTime % 60).ToString("D2"));
            }
            else
            {
                btnConfirm.GetComponent<BoxCollider>().enabled = true;
                lbConfirm.text = L.OnlineRewardDIALOG_4;
                GrayCtr.StopGray(btnConfirm.gameObject);
                lbRemainTime.text = L.OnlineRewardDIALOG_5;
            }
        }));
    }

    void OnDestroy()
    {
        isShowing = false;
        MsgM.eventDisconnect -= DestroyDialog;
    }

    void DestroyDialog()
    {
        Destroy(gameObject);
    }

    void onConfirm(GameObject sender)
    {
        // Requests the bonus with argument 0, then closes through onClose, which also plays the
        // button sound.
        CmdGetOnlineBonus.Go(0);
        onClose(null);
    }

    void onClose(GameObject sender)
    {
        SoundPlay.Play("ef_btn_001");
        Destroy(gameObject);
    }

    /// <summary>
    /// Each entry is a mapping whose key names the bonus type; money, lineage_point, faith, talent
    /// and bsp are tried in that order, and the first present wins.
    /// </summary>
    public void SetReward(LPCValue reward)
    {
        arrReward = reward.AsArray;

        var p = item.transform.localPosition;
        int count = arrReward.Count;
        for (int i = 0; i < count; i++)
        {
            var bonus = LPCValueFactory.CreateMapping();

            string bonusType = null;
            if (arrReward[i].AsMapping["money"] != null)
                bonusType = "money";
            else if (arrReward[i].AsMapping["lineage_point"] != null)
                bonusType = "lineage_point";
            else if (arrReward[i].AsMapping["faith"] != null)
                bonusType = "faith";
            else if (arrReward[i].AsMapping["talent"] != null)
                bonusType = "talent";
            else if (arrReward[i].AsMapping["bsp"] != null)
                bonusType = "bsp";

            bonus.AsMapping.Add("bonus_type", LPCValueFactory.Create(bonusType));
            bonus.AsMapping.Add("amount", LPCValueFactory.Create(arrReward[i].AsMapping[bonusType].AsInt));

            var cloneItem = GameObjectLoader.InstantiateLayer(item, panel);
            cloneItem.SetActive(true);
            // Centers the row: 3 rewards sit at -140, 0 and 140; 2 rewards at -70 and 70.
            cloneItem.transform.localPosition = new Vector3(firstPos[count - 1] + 140 * i, p.y, p.z);
            cloneItem.GetComponent<RewardItem>().SetItem(bonus);

            string name = RewardM.GetTargetName(bonusType);
            // Only non-negative amounts get a caption, e.g. "name +50".
            if (!string.IsNullOrEmpty(name) && bonus.AsMapping.ContainsKey("amount") && bonus.AsMapping["amount"].AsInt >= 0)
            {
                int amount = bonus.AsMapping["amount"].AsInt;
                string sign = amount >= 0 ? "+" : "-";
                if (cloneItem.GetComponent<RewardItem>().info != null)
                    cloneItem.GetComponent<RewardItem>().info.text = "[ffc75a]" + string.Format("{0} {1}{2}", name, sign, Mathf.Abs(amount));
            }
        }
    }
}
