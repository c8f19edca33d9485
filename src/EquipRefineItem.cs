/*
 * Drives one refine row. For a finished level, SetData shows its added attribute and a gray
 * button. For an open level, it shows the degree requirement. EquipRefineUI marks one row with
 * bShowCost, and that row also gets a money or gem cost and an enabled button. Init attaches the
 * click handler once. The handler checks the stored costs and a five-second throttle, then
 * recomputes the degree needed for the next level from the live equipment before sending a refine
 * action.
 */
using UnityEngine;

using Logic;
using System.Security.Cryptography;

public class EquipRefineItem : MonoBehaviour
{

    UILabel desc;

    GameObject btn;
    UILabel costLabel;
    UILabel btnLabel;
    UITexture unit;

    int gemCost;
    int moneyCost;

    string rid;
    /// <summary>
    /// True only on an unfinished row shown with a cost; otherwise the click handler ignores
    /// clicks.
    /// </summary>
    bool bCanRefine;

    int lastClickTick = 0;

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
        unit = U3DUtil.FindChildDeep(gameObject, "Unit").GetComponent<UITexture>();

        btn.GetComponent<CButton>().ClickHandler += (GameObject sender) =>
        {
            if (bCanRefine == false)
                return;
            //如果本次强化需要消耗游戏币
            if (ME.user.QueryAttrib("money") < moneyCost)
            {
                App.alart.Show(L.BaggageTotemContainer_2);
                return;
            }

            //如果本次强化需要消耗神石，并且神石不足，提示玩家
            if (ME.user.QueryAttrib("gem") < gemCost)
            {
                MenuFactory.ShowRechargeDialog();
                return;
            }

            if (GameUtil.Tick - lastClickTick < 5000)   //5秒内无法再次点
                return;
            lastClickTick = GameUtil.Tick;

            // This check uses refine_level + 1 from the equipment at click time, not the row's
            // index, so the request always targets the next level. For example, refine_level 2
            // checks and sends level 3.
            Property p = Rid.FindObjectByRid(rid);
            int refine_level = p.QueryAttrib("refine_level");
            int refineDegree = ScriptM.Formula<int>("CALC_REFINE_BLACKSMITH_DEGREE", refine_level + 1);
            int degree = p.QueryAttrib("blacksmith_degree");
            // A degree that is too low only shows the alert. The button stays enabled, because
            // SetData enables it without checking degree.
            if (degree < refineDegree)
            {
                App.alart.Show(string.Format(L.EquipRefineUI_1,refineDegree));
            }
            else
            {
                LPC.LPCValue mapping = LPC.LPCValueFactory.CreateMapping();
                mapping.AsMapping.Add("equipment_rid", LPC.LPCValueFactory.Create(rid));
                mapping.AsMapping.Add("times", LPC.LPCValueFactory.Create(refine_level + 1));
                Operation.CmdBlackSmithAction.Go("refine", mapping);
            }
        };
    }

    /// <summary>
    /// index is the 1-based refine level this row stands for. bRefine marks the level as finished,
    /// and bShowCost marks the row that can be refined now.
    /// </summary>
    public void SetData(string rid,int index,bool bRefine,bool bShowCost)
    {
        // Resetting lastClickTick clears the 5-second lock whenever the row is redrawn.
        lastClickTick = 0;
        this.rid = rid;
        Property p = Rid.FindObjectByRid(rid);
        // If the equipment is not found, the row keeps its previous content, apart from rid and
        // the reset throttle.
        if (p == null)
            return;
        if (bRefine)
        {
            int add = ScriptM.Formula<int>("CALC_REFINE_EQUIP_ADD_ATT", index);
            desc.text = "[ffc75a]" + string.Format( L.EquipRefineUI_3, add);
            costLabel.transform.parent.gameObject.SetActive(false);
            GrayCtr.StartGray(btn);
            bCanRefine = false;
            btnLabel.text = L.BlackSmith_3;
            return;
        }
        else
        {
            // 费用显示取决于，当前等级的费用是否免费；免费的不显示；显示的为[232323FF]费用
            costLabel.transform.parent.gameObject.SetActive(bShowCost);
            int degree = ScriptM.Formula<int>("CALC_REFINE_BLACKSMITH_DEGREE", index);
            int equipDegree = p.QueryAttrib("blacksmith_degree");
            // When blacksmith_degree is below the level's requirement, the description is grayed
            // with that requirement. The cost and the button below still follow bShowCost alone.
            if (equipDegree < degree)
            {
                desc.text = "[8e8e8e]" + string.Format(L.EquipRefineUI_4, degree);
            }
            else
            {
                int add = ScriptM.Formula<int>("CALC_REFINE_EQUIP_ADD_ATT", index);
                desc.text = string.Format(L.EquipRefineUI_2, add);
            }
            if (bShowCost)
            {
                int cost = ScriptM.Formula<int>("CALC_REFINE_GEM_COST", p, index);
                moneyCost = 0;
                gemCost = cost;
                costLabel.text = cost.ToString();

                //默认图片位置和Gem位置一致
                if (index == 1 || index == 2)
                {
                    moneyCost = cost;
                    gemCost = 0;
                    unit.mainTexture = BlackSmithUI.singleton.moneyTex;
                    costLabel.transform.parent.localPosition = new Vector3(26f, costLabel.transform.parent.localPosition.y, costLabel.transform.parent.localPosition.z);
                }
                else
                {
                    moneyCost = 0;
                    gemCost = cost;
                    unit.mainTexture = BlackSmithUI.singleton.gemTex;
                    costLabel.transform.parent.localPosition = new Vector3(0, costLabel.transform.parent.localPosition.y, costLabel.transform.parent.localPosition.z);
                }
                
                GrayCtr.StopGray(btn);
                bCanRefine = true;
                btnLabel.text = "[b6ff83]"+L.BlackSmith_3;
            }
            else
            {
                // With zero costs and bCanRefine false, the handler sends nothing for rows after
                // the current level.
                moneyCost = 0;
                gemCost = 0;
                bCanRefine = false;
                GrayCtr.StartGray(btn);
                btnLabel.text = L.BlackSmith_3;
            }
        }
    }
}
