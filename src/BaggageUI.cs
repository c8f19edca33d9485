/*
 * The baggage screen's controller, reached through instance. Clicks on an item or a totem come in
 * through Select or SelectTotem. Each choice clears the other side's selection, writes its text to
 * the info panel and rebuilds the buttons, with return always first. For equipment, refit
 * downloads the black smith screen, places it under 新界面 and hands it the item's rid.
 */
using UnityEngine;
using Logic;

/// <summary>
/// 包裹：包裹中的物品（bc，分页）和身上的装备与图腾（bec）。选中物品在信息栏显示其说明，
/// 选中装备时按钮为 返回、装备、出售、改造，改造在 新界面 下打开这件装备的铁匠铺；选中图腾时为 返回、升级。
/// 打开方式：FullScreenUICtr.Open("prefabs/Baggage/Baggage", ...) 挂到全屏界面挂载点。
/// </summary>
public class BaggageUI : MonoBehaviour
{
    public static BaggageUI instance;

    public BaggageContainerUI bc;
    public BaggageEquipContainer bec;

    public Texture returnTex;
    public Texture equipTex;
    public Texture sellTex;
    public Texture refitTex;
    public Texture useTex;
    public Texture upgradeTex;
    public Texture moneyTex;
    public Texture gemTex;

    ScrollInfoPanel infoPanel;

    void Awake()
    {
        Scheduler.Call(() =>
        {
            GameObject infoPanelPrefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            infoPanel = GameObjectLoader.InstantiateLayer(infoPanelPrefab, transform).GetComponent<ScrollInfoPanel>();
            infoPanel.AddAttribInfo("money", moneyTex);
            infoPanel.AddAttribInfo("gem", gemTex);
            ClearButtons();
            // instance is set last, after infoPanel exists, since Select and SelectTotem write to
            // infoPanel.
            instance = this;
        });
    }

    void ClearButtons()
    {
        infoPanel.ClearButton();
        // Return is always the first button and closes the full-screen screen.
        infoPanel.AddButton(returnTex, (int index) =>
        {
            FullScreenUICtr.Close();
        });
    }

    public void Select(BaggageItem item)
    {
        bc.selected = item;
        bec.TotemContainer.GetComponent<BaggageTotemContainer>().selected = null;
        Property p = Rid.FindObjectByRid(item.rid);
        infoPanel.UpdateText(PropertyDescM.GetDesc(p, ME.user.GetRid()));
        ClearButtons();
        // 带神技的物品（神技卷轴）：出战灵宠学习神技
        if (p.Query("ex_skill_id") != null)
        {
            infoPanel.AddButton(useTex, (int index) =>
            {
                PetExSkillUI.Show(Rid.FindObjectByRid(ME.user.Query("formation").AsArray[0].AsString), p);
            });
        }
        // Items that are not equipment stop here, with return and perhaps use.
        if (p.Query("equip_type") == null)
            return;

        // 装备、出售不在这里做，置灰
        infoPanel.AddButton(equipTex, null);
        infoPanel.EnableButton(1, false);
        infoPanel.AddButton(sellTex, null);
        infoPanel.EnableButton(2, false);
        // Copied now so refit opens the item that was selected at this moment, even if the cell is
        // later given another rid by a page turn.
        string rid = item.rid;
        infoPanel.AddButton(refitTex, (int index) =>
        {
            ResourceCtr.DownLoad("prefabs/BlackSmith/BlackSmith", (Object prefab) =>
            {
                GameObjectLoader.InstantiateLayer(prefab as GameObject, GameObject.Find("新界面").transform);
                // The rid is set right after the screen is made, before its Start opens the first
                // tab.
                BlackSmithUI.singleton.rid = rid;
            }, ResourceCtr.PRIORITY.HIGHT, 0);
        });
    }

    public void SelectTotem(string name, string pos)
    {
        bc.selected = null;
        // The message is formatted with the totem's name and its current level.
        infoPanel.UpdateText(string.Format(L.BaggageTotemContainer_1, name, BaggageTotemContainer.GetLevByEquipPos(pos)));
        ClearButtons();
        infoPanel.AddButton(upgradeTex, (int index) =>
        {
            Operation.CmdUpgradeTotem.Go(pos);
        });
    }
}
