/*
 * Awake defers setup through Scheduler.Call. The setup builds the info panel: a return button,
 * then one buy button and cost per type 1-4, plus money and gem readouts. It also registers the
 * server-result hook under the key "EnchantMatUI", which OnDestroy removes. Buy buttons and reward
 * dialogs both go through DoBuyEnchant, which checks the balance locally before sending
 * buy_enchant.
 */
using UnityEngine;
using Logic;
using Logic.LPC;

/// <summary>
/// 附魔材料商店：用金币或钻石买 1 次、10 次附魔材料（type 1-4）。服务器的结果 MSG_ENCHANT_MAT_BONUS
/// 打开一个（Anim1RewardDialog）或十个（Anim10RewardDialog）结果的对话框，对话框中可再买一次。
/// </summary>
public class EnchantMatUI : MonoBehaviour
{
    public static EnchantMatUI singleton;

    public Texture returnTex;
    public Texture buyTex;
    public Texture buy10Tex;
    public Texture moneyTex;
    public Texture gemTex;

    // 各 type 的价格：1、2 为金币买 1 次、10 次，3、4 为钻石买 1 次、10 次
    static int[] prices = { 0, 100000, 900000, 220, 1980 };

    ScrollInfoPanel infoPanel;

    void Awake()
    {
        Scheduler.Call(() =>
        {
            singleton = this;
            GameObject infoPanelPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            infoPanel = GameObjectLoader.InstantiateLayer(infoPanelPrefab, transform).GetComponent<ScrollInfoPanel>();
            infoPanel.AddButton(returnTex, (int index) =>
            {
                FullScreenUICtr.Close();
            });
            for (int type = 1; type <= 4; type++)
            {
                // The for variable is shared by all closures and ends at 5, so each button needs
                // its own copy; without it every click would read prices[5] and go out of range.
                int buyType = type;
                // Odd types buy once and even types buy ten, so they get different textures.
                infoPanel.AddButton(type % 2 == 1 ? buyTex : buy10Tex, (int index) =>
                {
                    DoBuyEnchant(buyType, null);
                });
                // Types 1 and 2 are priced in money, types 3 and 4 in gems.
                infoPanel.SetButtonCost(type, prices[type], type <= 2 ? moneyTex : gemTex);
            }
            infoPanel.AddAttribInfo("money", moneyTex);
            infoPanel.AddAttribInfo("gem", gemTex);
            infoPanel.UpdateText(L.EnchantMatUI_1);

            MsgM.RegisterDoneHook("MSG_ENCHANT_MAT_BONUS", "EnchantMatUI", (string cmd, LPCValue para) =>
            {
                int type = para.AsMapping["type"].AsInt;
                // Types 1 and 3 are single purchases, so they get the single-reward dialog; 2 and
                // 4 get the ten-reward one.
                if (type == 1 || type == 3)
                    Anim1RewardDialog.ShowReward(para.AsMapping["bonus"], type);
                else
                    Anim10RewardDialog.ShowReward(para.AsMapping["bonus"], type);
            });
        });
    }

    void OnDestroy()
    {
        // Removes the hook by the same key used at registration.
        MsgM.RemoveDoneHook("MSG_ENCHANT_MAT_BONUS", "EnchantMatUI");
    }

    /// <summary>
    /// 买附魔材料。钱不够时关掉发起再买的对话框（dialog，可为 null），金币不足提示，钻石不足去充值。
    /// </summary>
    public void DoBuyEnchant(int type, GameObject dialog)
    {
        // Example: type 2 with 500000 money is below 900000, so the dialog is destroyed, an alert
        // shows, and no command is sent.
        int have = type <= 2 ? ME.user.QueryAttrib("money") : ME.user.QueryGem();
        if (have < prices[type])
        {
            if (dialog != null)
                Destroy(dialog);
            if (type <= 2)
                App.alart.Show(L.BaggageTotemContainer_2);
            else
                MenuFactory.ShowRechargeDialog();
            return;
        }
        Operation.CmdBlackSmithAction.Go("buy_enchant", Operation.PackArgs("type", type));
    }
}
