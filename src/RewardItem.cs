using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;

/// <summary>
/// One reward icon; chooses item or pet frame and loads the icon texture from the bonus type.
/// </summary>
public class RewardItem : MonoBehaviour
{
	public UITexture icon;

	public GameObject itemFrame;

	public GameObject petFrame;

	public UILabel info;

	private static Dictionary<string, int> blu;

	public void SetItem(LPCValue bonus)
	{
		// A non-mapping or empty bonus leaves both frames inactive.
		if (!bonus.IsMapping || bonus.AsMapping.Count == 0)
		{
			return;
		}
		string asString = bonus.AsMapping["bonus_type"].AsString;
		if (asString == "item" || asString == "darkgolden" || asString == "suit" || asString == "pet_equip" || asString == "normal")
		{
			this.itemFrame.SetActive(true);
			int num = 0;
			if (asString == "darkgolden")
			{
				num = ActivityM.GetDarkEquipClassID(bonus.AsMapping["id"].AsInt);
			}
			else if (asString == "suit" && bonus.AsMapping["step"] != null)
			{
				num = ActivityM.GetSuitEquipClassID(bonus.AsMapping["id"].AsInt, bonus.AsMapping["step"].AsInt);
			}
			else
			{
				num = bonus.AsMapping["class_id"].AsInt;
			}
			if (num == 54507)
			{
				int skillID = -1;
				string text = string.Empty;
				if (bonus.AsMapping["skill_id"] != null)
				{
					skillID = bonus.AsMapping["skill_id"].AsInt;
				}
				if (skillID != -1)
				{
					text = SkillM.GetSkillBookIcon(skillID);
					ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(text), delegate(UnityEngine.Object texture)
					{
						// Textures load asynchronously; the null check covers an icon destroyed
						// before the load completes.
						if (this.icon != null)
						{
							this.icon.mainTexture = (texture as Texture);
						}
					}, ResourceCtr.PRIORITY.NORMAL, 0);
				}
			}
			else if (num == 54508)
			{
				int skillID = -1;
				string text = string.Empty;
				if (bonus.AsMapping["ex_skill_id"] != null)
				{
					skillID = bonus.AsMapping["ex_skill_id"].AsInt;
				}
				if (skillID != -1)
				{
					text = SkillM.GetExSkillIcon(skillID).ToString();
					ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(text), delegate(UnityEngine.Object texture)
					{
						if (this.icon != null)
						{
							this.icon.mainTexture = (texture as Texture);
						}
					}, ResourceCtr.PRIORITY.NORMAL, 0);
				}
			}
			else
			{
				ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(num), delegate(UnityEngine.Object texture)
				{
					if (this.icon != null)
					{
						this.icon.mainTexture = (texture as Texture);
					}
				}, ResourceCtr.PRIORITY.NORMAL, 0);
			}
		}
		else if (asString == "ac_ins_chip")
		{
			this.itemFrame.SetActive(true);
			string text2 = "national_chip";
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(text2), delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
		}
		else if (asString == "pet")
		{
			this.petFrame.SetActive(true);
			int asInt = bonus.AsMapping["class_id"].AsInt;
			ResourceCtr.DownLoad(TextureLoader.GetMonsterIconbyClassId(asInt), delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
		}
		else if (asString == "god")
		{
			this.petFrame.SetActive(true);
			int asInt2 = bonus.AsMapping["rank"].AsInt;
			string text3 = "Textures/monsterIcon/monstericon_" + MiracleM.GetGodIcon(asInt2);
			ResourceCtr.DownLoad(text3, delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
		}
		else if (asString == "totem")
		{
			this.itemFrame.SetActive(true);
			string asString2 = bonus.AsMapping["pos"].AsString;
			string text4 = "totem" + asString2;
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(text4), delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
		}
		else if (asString == "upgrade")
		{
			this.itemFrame.SetActive(true);
			string name = "upgrade";
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(name), delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
		}
		else if (asString == "enchase")
		{
			this.itemFrame.SetActive(true);
			string name2 = TextureLoader.GetItemIconTexture(Logic.RewardM.GetIconName(asString + "_" + bonus.AsMapping["id"].AsInt));
			ResourceCtr.DownLoad(name2, delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
		}
		else
		{
			this.itemFrame.SetActive(true);
			string name3 = Logic.RewardM.GetIconName(asString);
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(name3), delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
			// Generic rewards also get a rarity frame sprite chosen by their NGUI colour tag; any
			// other colour hides the sprite.
			UISprite component = U3DUtil.FindChildDeep(this.itemFrame, "Color").GetComponent<UISprite>();
			LPCValue lPCValue = bonus.AsMapping["color"];
			string text5 = "[d9d9d9]";
			if (lPCValue != null)
			{
				text5 = ColorLPC.GetNGUIColor(lPCValue.AsInt);
			}
			string text6 = text5;
			if (text6 != null)
			{
				if (text6 == "[46bfb8]")
				{
					component.gameObject.SetActive(true);
					component.spriteName = "图标（蓝）";
					return;
				}
				if (text6 == "[e4751b]")
				{
					component.gameObject.SetActive(true);
					component.spriteName = "图标（暗金）";
					return;
				}
				if (text6 == "[ffc75a]")
				{
					component.gameObject.SetActive(true);
					component.spriteName = "图标（黄）";
					return;
				}
				if (text6 == "[b6ff83]")
				{
					component.gameObject.SetActive(true);
					component.spriteName = "图标（绿）";
					return;
				}
			}
			component.gameObject.SetActive(false);
		}
	}
}
