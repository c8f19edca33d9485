/*
 * Fills one reward slot from a bonus mapping. Awake finds the Icon, Color and Name children by
 * name. SetItem downloads the icon asynchronously, shows a frame sprite for four colour tags,
 * writes the coloured name with the amount, and attaches or detaches the glow effect. The
 * ten-reward dialog adds this component to an already active slot, so Awake runs during
 * AddComponent and the child references are ready before SetItem.
 */
using UnityEngine;
using Logic.LPC;
using System.Collections.Generic;

public class AnimRewardItem:MonoBehaviour
{
    UITexture icon;
    UISprite colorSpr;
    UILabel nameLab;

    void Awake()
    {
        icon = U3DUtil.FindChildDeep(this.gameObject, "Icon").GetComponent<UITexture>();
        colorSpr = U3DUtil.FindChildDeep(this.gameObject, "Color").GetComponent<UISprite>();
        nameLab = U3DUtil.FindChildDeep(this.gameObject, "Name").GetComponent<UILabel>();
    }
    static Dictionary<string, int> avg = new Dictionary<string, int>() {
        {"b6ff83",1},
        {"46bfb8",2},
        {"ffc75a",3},
        {"e7554a",4},
        {"2e54c7",5},
        {"ababab",6},
        {"d9d9d9",7},
        {"aaaaaa",8},
        {"fffee2",9},
        {"bb6bff",10}
    };
    /// <summary>
    /// Missing color falls back to [d9d9d9], which matches no case and hides the frame. An amount
    /// of 1 shows only the coloured name, while other amounts use the localized format with colour,
    /// name and amount.
    /// </summary>
    public void SetItem(LPCValue bonus)
    {
        string bonusType=bonus.AsMapping["bonus_type"].AsString;

        string iconPath = Logic.RewardM.GetIconName(bonusType);

        ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(iconPath), delegate(Object texture)
        {
            // The slot may be destroyed before the texture finishes downloading.
            if (icon != null)
            {
                icon.mainTexture = texture as Texture;
            }
        }, ResourceCtr.PRIORITY.NORMAL);

        
        LPCValue color = bonus.AsMapping["color"];
		
		string nameColor = "";
		if(color != null)
		{
			nameColor = ColorLPC.GetNGUIColor(color.AsInt);
		}
		else
		{
			nameColor = "[d9d9d9]";
		}

		// Only these four tags have a frame sprite; every other tag hides the sprite.
		switch(nameColor)
		{
		case "[46bfb8]":
			colorSpr.gameObject.SetActive(true);
			colorSpr.spriteName = "图标（蓝）";
			break;
		case "[e4751b]":
			colorSpr.gameObject.SetActive(true);
			colorSpr.spriteName = "图标（暗金）";
			break;
		case "[ffc75a]":
			colorSpr.gameObject.SetActive(true);
			colorSpr.spriteName = "图标（黄）";
			break;
		case "[b6ff83]":
			colorSpr.gameObject.SetActive(true);
			colorSpr.spriteName = "图标（绿）";
			break;
		default:
			colorSpr.gameObject.SetActive(false);
			break;
		}


        string target = Logic.RewardM.GetTargetName(bonusType);
        
		if (bonus.AsMapping["amount"].AsInt == 1)
		{
			nameLab.text = string.Format("{0}{1}",nameColor, target);
		}
		else
		{
			nameLab.text = string.Format(L.EnchantMatUI_22, nameColor, target, bonus.AsMapping["amount"].AsInt);
		}

        // Single items and yellow or dark-gold items get the glow. It is attached only while none
        // is shown and detached when a reused slot no longer qualifies.
        if (bonus.AsMapping["amount"].AsInt == 1 || nameColor == "[ffc75a]" || nameColor == "[e4751b]")
        {
            // The test is on the tool's effect object, so a slot whose tool component already
            // exists can still receive the glow.
            if (EffectHintTool.Get(this.gameObject).effectOb == null)
            {
                EffectHintTool.Get(this.gameObject).AttachEffect("EffectPrefabs/ef_ui_040a", this.gameObject.transform, new Vector3(0, 6, -50), new Vector3(110, 110, 1));
            }
        }
        else
        {
            if (this.gameObject.gameObject.GetComponent<EffectHintTool>() != null)
            {
                this.gameObject.GetComponent<EffectHintTool>().DetachEffect();
            }
        }
    }
}
