using UnityEngine;
using Logic;

/// <summary>
/// 附魔页的一项：一个属性（propId）的图标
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
            if (icon != null)
                icon.mainTexture = texture as Texture;
        }, ResourceCtr.PRIORITY.NORMAL);
    }
}
