/*
 * Fills one reward slot: SetItem turns on the item or pet frame for the bonus type and downloads
 * the matching icon texture. The texture is assigned in a callback only if the icon still exists.
 * Item-like types resolve a class id first, while skill books and ex skills take their icon from
 * the skill. The generic branch also shows a Color sprite chosen from the entry's color. Values
 * that are not mappings, or are empty, leave the slot untouched.
 */
using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;

public class RewardItem : MonoBehaviour
{
	public UITexture icon;

	public GameObject itemFrame;

	public GameObject petFrame;

	public UILabel info;

	private static Dictionary<string, int> blu;

	public void SetItem(LPCValue bonus)
	{
		if (!bonus.IsMapping || bonus.AsMapping.Count == 0)
		{
			return;
		}
		string asString = bonus.AsMapping["bonus_type"].AsString;
		// These five types share class-id resolution: darkgolden and suit derive it from id (suit
		// also needs step), and the rest read class_id. A suit without step also reads class_id.
		if (asString == "item" || asString == "darkgolden" || asString == "suit" || asString == "pet_equip" || asString == "normal")
		{
			this.itemFrame.SetActive(true);
			int classId = 0;
			if (asString == "darkgolden")
			{
				classId = ActivityM.GetDarkEquipClassID(bonus.AsMapping["id"].AsInt);
			}
			else if (asString == "suit" && bonus.AsMapping["step"] != null)
			{
				classId = ActivityM.GetSuitEquipClassID(bonus.AsMapping["id"].AsInt, bonus.AsMapping["step"].AsInt);
			}
			else
			{
				classId = bonus.AsMapping["class_id"].AsInt;
			}
			// Class 54507 takes its icon from skill_id and 54508 from ex_skill_id; without that
			// field no download starts and the icon is left unchanged.
			if (classId == 54507)
			{
				int skillID = -1;
				string iconName = string.Empty;
				if (bonus.AsMapping["skill_id"] != null)
				{
					skillID = bonus.AsMapping["skill_id"].AsInt;
				}
				if (skillID != -1)
				{
					iconName = SkillM.GetSkillBookIcon(skillID);
					ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(iconName), delegate(UnityEngine.Object texture)
					{
						// The null check covers the slot being destroyed before the download
						// completes.
						if (this.icon != null)
						{
							this.icon.mainTexture = (texture as Texture);
						}
					}, ResourceCtr.PRIORITY.NORMAL, 0);
				}
			}
			else if (classId == 54508)
			{
				int skillID = -1;
				string iconName = string.Empty;
				if (bonus.AsMapping["ex_skill_id"] != null)
				{
					skillID = bonus.AsMapping["ex_skill_id"].AsInt;
				}
				if (skillID != -1)
				{
					iconName = SkillM.GetExSkillIcon(skillID).ToString();
					ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(iconName), delegate(UnityEngine.Object texture)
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
				// Other item-like types load the icon by their numeric class id.
				ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(classId), delegate(UnityEngine.Object texture)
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
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("national_chip"), delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
		}
		else if (asString == "pet")
		{
			// Pets and gods use the pet frame; every other type uses the item frame.
			this.petFrame.SetActive(true);
			int petClassId = bonus.AsMapping["class_id"].AsInt;
			ResourceCtr.DownLoad(TextureLoader.GetMonsterIconbyClassId(petClassId), delegate(UnityEngine.Object texture)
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
			int godRank = bonus.AsMapping["rank"].AsInt;
			// God icons use a direct monster-icon path built from the rank's icon value.
			ResourceCtr.DownLoad("Textures/monsterIcon/monstericon_" + MiracleM.GetGodIcon(godRank), delegate(UnityEngine.Object texture)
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
			string pos = bonus.AsMapping["pos"].AsString;
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("totem" + pos), delegate(UnityEngine.Object texture)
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
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("upgrade"), delegate(UnityEngine.Object texture)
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
			// Enchase icons are looked up by a key such as enchase_12 for id 12.
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(Logic.RewardM.GetIconName(asString + "_" + bonus.AsMapping["id"].AsInt)), delegate(UnityEngine.Object texture)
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
			ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(Logic.RewardM.GetIconName(asString)), delegate(UnityEngine.Object texture)
			{
				if (this.icon != null)
				{
					this.icon.mainTexture = (texture as Texture);
				}
			}, ResourceCtr.PRIORITY.NORMAL, 0);
			// Only this generic branch shows the Color sprite; its name depends on the entry's
			// color tag, with the default tag when color is absent.
			UISprite component = U3DUtil.FindChildDeep(this.itemFrame, "Color").GetComponent<UISprite>();
			LPCValue colorValue = bonus.AsMapping["color"];
			string color = "[d9d9d9]";
			if (colorValue != null)
			{
				color = ColorLPC.GetNGUIColor(colorValue.AsInt);
			}
			// Four NGUI color tags each select a sprite and return; any other tag, including the
			// default [d9d9d9] or null, hides the sprite.
			if (color != null)
			{
				if (color == "[46bfb8]")
				{
					component.gameObject.SetActive(true);
					component.spriteName = "图标（蓝）";
					return;
				}
				if (color == "[e4751b]")
				{
					component.gameObject.SetActive(true);
					component.spriteName = "图标（暗金）";
					return;
				}
				if (color == "[ffc75a]")
				{
					component.gameObject.SetActive(true);
					component.spriteName = "图标（黄）";
					return;
				}
				if (color == "[b6ff83]")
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
