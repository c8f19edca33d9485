/*
 * Fills one skill slot from a skill id and level. SetData writes the colored name, the level and
 * an asynchronously loaded icon into the child objects, and a click asks PetExSkillUI.singleton to
 * show the stored skillID.
 */
using UnityEngine;
using Logic;

/// <summary>
/// 神技格子（PetExSkillUI 加到 skill 的各格上）：子对象 Icon 为图标，Name 为名称，Level 为等级；
/// 点一格在信息栏显示这一神技的说明
/// </summary>
public class PetExSkillItem : MonoBehaviour
{
    public int skillID;

    public void SetData(int id, int lv)
    {
        skillID = id;
        U3DUtil.FindChild(gameObject, "Name").GetComponent<UILabel>().text = SkillM.GetExSkillColor(id) + SkillM.GetExSkillName(id);
        // A level of 0 or below leaves the level label empty.
        U3DUtil.FindChild(gameObject, "Level").GetComponent<UILabel>().text = lv > 0 ? string.Format(L.PetExSkillItem_1, lv) : string.Empty;
        UITexture icon = U3DUtil.FindChild(gameObject, "Icon").GetComponent<UITexture>();
        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(SkillM.GetExSkillIcon(id).ToString()), (Object texture) =>
        {
            if (icon != null)
                icon.mainTexture = texture as Texture;
        }, ResourceCtr.PRIORITY.NORMAL);
    }

    void OnClick()
    {
        PetExSkillUI.singleton.ShowInfo(skillID);
    }
}
