/*
 * Drives one slot in the enchase panel. Awake caches the child widgets. SetData either fills the
 * slot from a property value or shows it empty, as open or locked. OnClick reports the slot to
 * EquipEnchaseUI.singleton. The enabled flag of the ButtonClickEffect component doubles as the
 * slot's clickable state: SetData turns it off for empty slots and on for filled ones, and OnClick
 * ignores clicks while it is off.
 */
using System;
using System.Security.Cryptography;
using Logic;
using UnityEngine;

public class EquipEnchaseItem : MonoBehaviour
{
    //这个可以当作组件记住，不用每次Find
    UISprite bg;
    UITexture icon;
    UISprite color;
    GameObject label;

    GameObject type;
    //PropId
    public int propId = 0;

    //当前选中item
    public static EquipEnchaseItem selectedItem;

    void Awake()
    {
        // SetData and OnClick work only through these cached widgets, so Awake must have run
        // before the first SetData.
        bg = U3DUtil.FindChildDeep(gameObject, "BG").GetComponent<UISprite>();
        icon = U3DUtil.FindChildDeep(gameObject, "Icon").GetComponent<UITexture>();
        color = U3DUtil.FindChildDeep(gameObject, "Color").GetComponent<UISprite>();
        label = U3DUtil.FindChildDeep(gameObject, "Name");
        type = U3DUtil.FindChildDeep(gameObject, "Type");
    }

    public void SetData(LPC.LPCValue v,bool enable)
    {
        if (v == null)    //传null，表示empty上阵符印
        {
            // Clearing propId stops the slot from still reporting the property it showed before.
            propId = 0;

            if (enable)
            {
                //此时我们需求让空背景显示可上阵。（按需求需要修改，并且保证和宠物界面一样）
                bg.spriteName = "方形框70";

                label.SetActive(false);
                type.SetActive(true);
            }
            else
            {
                //此时我们需求让空背景显示未解锁。（按需求需要修改，并且保证和宠物界面一样）
                bg.spriteName = "方形锁70";

                label.SetActive(true);
                type.SetActive(false);
                // The locked text uses the totem2pos entry at this slot's position in
                // EquipEnchaseUI.singleton.propItems, so the slot object has to be in that list.
                label.GetComponent<UILabel>().text = string.Format(L.BlackSmith_30, Logic.BlackSmithUIM.totem2pos[(EquipEnchaseUI.singleton.propItems.IndexOf(gameObject))]);
            }

            // With the effect off, OnClick returns early, so an empty slot can't become
            // selectedItem.
            gameObject.GetComponent<ButtonClickEffect>().enabled = false;

            icon.mainTexture = EquipEnchaseUI.emptyTex;
            color.gameObject.SetActive(false);
        }
        else
        {
            // Only the first array element is read; it is the property id that the icon and color
            // lookups below also use.
            propId = v.AsArray[0].AsInt;

            //此时我们需求显示背景为有图标背景。（按需求需要修改，并且保证和宠物界面一样）
            bg.spriteName = "方形框70";

            label.SetActive(false);
            type.SetActive(false);
            gameObject.GetComponent<ButtonClickEffect>().enabled = true;

            ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(BlackSmithUIM.GetPropertyIcon(v.AsArray[0].AsInt)), (UnityEngine.Object texture) =>
            {
                // The texture arrives later, so the null check skips it if the slot was destroyed
                // in the meantime.
                if (icon != null)
                    icon.mainTexture = texture as Texture;//从服务器下载，替换资源
            }, ResourceCtr.PRIORITY.NORMAL);

            //显示或隐藏右上角品阶图标
            string colorHex = BlackSmithUIM.GetPropertyColor(v.AsArray[0].AsInt);
            // The color string returned for the property picks the corner badge sprite; any other
            // string hides the badge.
            switch (colorHex)
            {
                case "[46bfb8]":
                    color.gameObject.SetActive(true);
                    color.spriteName = "图标（蓝）";
                    break;
                case "[ffc75a]":
                    color.gameObject.SetActive(true);
                    color.spriteName = "图标（黄）";
                    break;
                case "[e4751b]":
                    color.gameObject.SetActive(true);
                    color.spriteName = "图标（暗金）";
                    break;
                default:
                    color.gameObject.SetActive(false);
                    break;
            }
        }
    }

    //当用户选择某个item
    void OnClick()
    {
        if (!gameObject.GetComponent<ButtonClickEffect>().enabled)
            return;

        // The static field is set before the panel is notified, so OnItemClick sees this slot as
        // selectedItem; it stays set until another slot is clicked.
        selectedItem = this;

        EquipEnchaseUI.singleton.OnItemClick(gameObject);
    }

}
