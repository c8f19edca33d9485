/*
 * Drives one identify row. SetData reads the equipment's prop_ex/identified array and the
 * blacksmith_identify config. From these it decides whether the row is locked, maxed or
 * identifiable, writes its text and cost, and stores the state the button handler reads. Init
 * attaches the handler once. The handler checks canIdentify, checks money and gems against the
 * stored costs, applies a five-second throttle, and then sends an identify action for this row.
 * Init is deferred through Scheduler.Call, so SetData must not run before the widgets are cached.
 */
using UnityEngine;

using Logic;
using System;
using System.Security.Cryptography;

public class EquipIdentifyItem : MonoBehaviour
{
    UILabel desc;

    GameObject btn;
    UILabel btnLabel;
    UILabel costLabel;
    UILabel freeLabel;
    UITexture unit;

    string rid;
    int index;

    int gemCost;
    int moneyCost;

    /// <summary>
    /// The identified value for this row, or null when not yet identified; it feeds the max-value
    /// formula.
    /// </summary>
    LPC.LPCValue data;
    /// <summary>
    /// SetData resets this to 0, so a redrawn row isn't held back by the throttle of an earlier
    /// click.
    /// </summary>
    int lastClickTick = 0;
    bool canIdentify = false;

    void Awake()
    {
        Scheduler.Call(() => 
        {
            Init();
        });
    }

    void Init()
    {
        desc = U3DUtil.FindChild(gameObject, "Desc").GetComponent<UILabel>();
        btn = U3DUtil.FindChild(gameObject, "Button");
        btnLabel = U3DUtil.FindChild(btn, "Label").GetComponent<UILabel>();
        costLabel = U3DUtil.FindChildDeep(gameObject, "Cost").GetComponentInChildren<UILabel>();
        freeLabel = U3DUtil.FindChildDeep(gameObject, "Free").GetComponent<UILabel>();
        unit = U3DUtil.FindChildDeep(gameObject, "Unit").GetComponent<UITexture>();

        btn.GetComponent<CButton>().ClickHandler += (GameObject sender) =>
        {
            if (canIdentify == false)
                return;
            //如果本次识别需要消耗游戏币
            if (ME.user.QueryAttrib("money") < moneyCost)
            {
                App.alart.Show(L.BaggageTotemContainer_2);
                return;
            }

            //如果本次鉴别需要消耗神石，并且神石不足，提示玩家
            if (ME.user.QueryAttrib("gem") < gemCost)
            {
                MenuFactory.ShowRechargeDialog();
                return;
            }

            if (GameUtil.Tick - lastClickTick < 5000)   //5秒内无法再次点
                return;
            lastClickTick = GameUtil.Tick;

            LPC.LPCValue mapping = LPC.LPCValueFactory.CreateMapping();
            mapping.AsMapping.Add("equipment_rid", LPC.LPCValueFactory.Create(rid));
            // times is 1-based, so row index 0 sends 1.
            mapping.AsMapping.Add("times", LPC.LPCValueFactory.Create(index + 1));
            Operation.CmdBlackSmithAction.Go("identify", mapping);
        };
    }

    public void SetData(string rid, int i, LPC.LPCValue v)
    {
        lastClickTick = 0;
        this.rid = rid;
        index = i;
        data = v;
        Property p = Rid.FindObjectByRid(rid);

        int equipType = p.Query<int>("equip_type");
        string[] posNode = EquipM.GetBindInfo(equipType);
        // Only the first binding name of the equipment type is used as the config key.
        string pos = posNode[0];

        LPC.LPCValue identified = p.Query("prop_ex/identified");
        if (v == null)
        {
            IRow identifyRow = GameConfig_blacksmith_identify.instance.FindByKey("pos", pos);
            // The config column is chosen by row index; for example, row 2 reads prop2. Its string
            // is restored into an LPC value for the formula.
            LPC.LPCValue generateProp = LPC.LPCRestoreString.RestoreFromString(identifyRow.Query<string>(string.Format("prop{0}", index)));
            string addDesc = ScriptM.Formula<string>("GENERATE_IDENTIFY_EQUIP_PROPS", p, generateProp);
            desc.text = string.Format(L.BlackSmith_15, addDesc);
        }
        else
        {
            desc.text = "[ffc75a]" + string.Format(L.BlackSmith_16, PropM.GetPropDesc(v));
        }

        // 右下角消耗，指明，当前显示的分类的鉴定费用；
        // 如果本分类的属性全部已经鉴定，那么不显示费用。
        if (identified == null && index > 0 || (identified != null && identified.IsArray && identified.AsArray.Count < index))
        {
            canIdentify = false;
            freeLabel.gameObject.SetActive(false);
            costLabel.transform.parent.gameObject.SetActive(false);
            btnLabel.text = L.BlackSmith_17;
            GrayCtr.StartGray(btn);
            desc.color = ColorHex.GetColor(0x8e8e8e);
            return;
        }
        else
        {
            IRow identifyRow = GameConfig_blacksmith_identify.instance.FindByKey("pos", pos);
            LPC.LPCValue minProp = LPC.LPCRestoreString.RestoreFromString(identifyRow.Query<string>(string.Format("prop{0}", index)));
            // When this formula returns true, the row counts as already at its maximum and is
            // shown disabled with no cost.
            bool noIdentify = ScriptM.Formula<bool>("CALC_IDENTIFY_MAX_VALUE", p, minProp, data);
            if (noIdentify == true)
            {
                canIdentify = false;
                btnLabel.text = L.BlackSmith_19;
                GrayCtr.StartGray(btn);
                freeLabel.gameObject.SetActive(false);
                costLabel.transform.parent.gameObject.SetActive(false);
                return;
            }
            else
            {
                // EquipIdentify.UpdateEquip fills the rows in index order, so the first
                // identifiable row drawn claims the scroll target.
                if (EquipIdentify.scrollBarValue < 0)
                    EquipIdentify.scrollBarValue = index;
                canIdentify = true;
                GrayCtr.StopGray(btn);
                desc.color = ColorHex.GetColor(0xd9d9d9);
                if (v == null)
                    btnLabel.text = "[b6ff83]" + L.BlackSmith_17;
                else
                    btnLabel.text = "[b6ff83]"+L.BlackSmith_18;
            }
        }

        int cost = ScriptM.Formula<int>("CALC_IDENTIFY_EQUIP_COST", p, index, v);
        // Cost selection: the first identify (row 0 with nothing identified) is free; unidentified
        // rows 1 and 2 charge money; every other case charges gems. The formula result is unused
        // in the free case.
        if ((identified == null || identified.IsArray == false || identified.AsArray.Count == 0)
            && index == 0)
        {
            moneyCost = 0;
            gemCost = 0;
            freeLabel.text = L.BlackSmith_20;
            freeLabel.gameObject.SetActive(true);
            costLabel.transform.parent.gameObject.SetActive(false);
        }
        else if (data == null && (index == 1 || index == 2))
        {
            // 免费鉴定一条
            gemCost = 0;
            moneyCost = cost;
            costLabel.text = cost.ToString();

            costLabel.transform.parent.gameObject.SetActive(true);
            unit.mainTexture = BlackSmithUI.singleton.moneyTex;
            // The same widgets serve both units, so the cost group sits at x 26 with the money
            // icon and at x 0 with the gem icon.
            costLabel.transform.parent.localPosition = new Vector3(26f, costLabel.transform.parent.localPosition.y, costLabel.transform.parent.localPosition.z);
            freeLabel.gameObject.SetActive(false);
        }
        else
        {
            moneyCost = 0;
            gemCost = cost;
            costLabel.text = cost.ToString();

            costLabel.transform.parent.gameObject.SetActive(true);
            unit.mainTexture = BlackSmithUI.singleton.gemTex;
            costLabel.transform.parent.localPosition = new Vector3(0, costLabel.transform.parent.localPosition.y, costLabel.transform.parent.localPosition.z);
            freeLabel.gameObject.SetActive(false);
        }

    }
}
