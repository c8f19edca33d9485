/*
 * Shows one enchant property's icon, downloaded asynchronously at normal priority. A click
 * replaces the blacksmith info panel buttons with the enclosing EnchantUI's upgrade button, which
 * sends the enchant command for the current equipment rid and this propId.
 */
using UnityEngine;
using Logic;

/// <summary>
/// 附魔页的一项：一个属性（propId）的图标；点它，信息栏加上附魔升级按钮
/// </summary>
public class EnchantItem : MonoBehaviour
{
    public int propId;

    public void SetData(int id)
    {
        propId = id;
        UITexture icon = U3DUtil.FindChild(gameObject, "Icon").GetComponent<UITexture>();
        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(BlackSmithUIM.GetPropertyIcon(id)), (Object texture) =>
        {
            // The download can finish after this item is destroyed; a destroyed UITexture compares
            // equal to null and is skipped.
            if (icon != null)
                icon.mainTexture = texture as Texture;
        }, ResourceCtr.PRIORITY.NORMAL);
    }

    void OnClick()
    {
        BlackSmithUI.singleton.ClearButtons();
        BlackSmithUI.singleton.infoPanel.AddButton(NGUITools.FindInParents<EnchantUI>(gameObject).upgradeTex, (int index) =>
        {
            Operation.CmdBlackSmithAction.Go("enchant", Operation.PackArgs("equipment_rid", BlackSmithUI.singleton.rid, "id", propId));
        });
    }
}
