/*
 * Builds stacked reward popups from an LPC array of bonus mappings. ShowReward instantiates a
 * dialog under the Model object and numbers it with the static counter. It shifts each dialog in z
 * by that number and picks one of three layouts from the bonus types. Start keeps the content
 * hidden during combat or while isWait is set. A click or key then closes only the newest dialog,
 * firing confirmBtnClicked if anyone listens, and OnDestroy unwinds counter and isShowing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Logic;
using Logic.LPC;
using UnityEngine;

public class RewardDialog : MonoBehaviour
{
	/// <summary>
	/// Number of open dialogs; each dialog's index stores the value right after its own increment,
	/// so the newest one has index equal to counter.
	/// </summary>
	public static int counter;

	private int index;

	public static bool isShowing;

	public LPCValue bonusValue;

	public GameObject item;

	public CButton confirmBtn;

	public Transform panel;

	public UILabel title;

	/// <summary>
	/// Starting x positions for one to four icons, indexed by icon count minus one; icons then step
	/// 90 units per array index. With two icons, firstPos[1] + 90 * i gives -45 and 45.
	/// </summary>
	private int[] firstPos = new int[]
	{
		0,
		-45,
		-90,
		-135
	};

	public CButton checkBtn;

	public UILabel tip;

	public UILabel detail;

	public UILabel desc;

	public CButton closeBtn;

	public GameObject check;

	public bool selected;

	/// <summary>
	/// While set, dialogs keep their content hidden and ignore confirm input.
	/// </summary>
	public static bool isWait = false;

	/// <summary>
	/// When it has subscribers, they replace the EscHandle fallback on confirm.
	/// </summary>
	public static event RewardDialog.OnConfirmHandler confirmBtnClicked;

	public static void ShowReward(LPCValue result)
	{
		RewardDialog.isShowing = true;
		GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/dialog/rewardDialog");
		GameObject go = GameObjectLoader.InstantiateLayer(prefab, GameObject.Find("Model").transform);
		RewardDialog component = go.GetComponent<RewardDialog>();
		RewardDialog.counter++;
		if (RewardDialog.counter > 0)
		{
			Transform dialogPanel = go.transform.FindChild("rewardDialogPanel");
			Vector3 localPosition = dialogPanel.localPosition;
			// Example: the first dialog has counter 1 and moves -100 in local z, the second -200,
			// so stacked dialogs sit at distinct depths.
			dialogPanel.localPosition = new Vector3(localPosition.x, localPosition.y, localPosition.z - 100f * RewardDialog.counter);
			dialogPanel.FindChild("Texture").gameObject.SetActive(false);
		}
		if (component != null)
		{
			component.index = RewardDialog.counter;
			int layout = 0;
			// The first entry whose type is desc or enchase decides the layout; an array with
			// neither uses the plain SetReward layout.
			for (int i = 0; i < result.AsArray.Count; i++)
			{
				LPCValue lPCValue = result.AsArray[i];
				if (lPCValue.AsMapping["bonus_type"].AsString == "desc")
				{
					layout = 1;
					break;
				}
				if (lPCValue.AsMapping["bonus_type"].AsString == "enchase")
				{
					layout = 2;
					break;
				}
			}
			switch (layout)
			{
			case 0:
				component.tip.text = L.RewardDIALOG_1;
				component.SetReward(result);
				break;
			case 1:
				component.tip.text = L.RewardDIALOG_2;
				component.SetEvocationNewReward(result);
				break;
			case 2:
				component.tip.text = L.RewardDIALOG_3;
				component.SetEnchaseReward(result);
				break;
			}
		}
	}

	private void Awake()
	{
		Scheduler.Call(delegate
		{
			// The disconnect hook destroys the dialog, and OnDestroy removes the hook again.
			this.confirmBtn.ClickHandler += new CButton.Click(this.ButtonClicked);
			MsgM.eventDisconnect += new MsgM.DisconnectHook(this.DestroyDialog);
		});
	}

	private IEnumerator Start()
	{
		// Only the first child is hidden, so the dialog already counts toward counter while its
		// content waits out combat or isWait.
		Transform child = base.transform.GetChild(0);
		child.gameObject.SetActive(false);
		while (SceneM.CurrScene == "Combat" || RewardDialog.isWait)
		{
			yield return null;
		}
		child.gameObject.SetActive(true);
		yield break;
	}

	private void Update()
	{
		Scheduler.Call(delegate
		{
			// Any tap, Return or Escape closes only the topmost dialog, so one tap cannot dismiss
			// the whole stack, and only once it is shown.
			if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape))
			{
				if (this.index == RewardDialog.counter && base.transform.GetChild(0).gameObject.activeSelf)
				{
					this.ButtonClicked(base.gameObject);
				}
			}
		});
	}

	private void OnDestroy()
	{
		// isShowing stays set while older dialogs are still open.
		RewardDialog.isShowing = RewardDialog.counter > 1;
		RewardDialog.counter--;
		MsgM.eventDisconnect -= new MsgM.DisconnectHook(this.DestroyDialog);
	}

	private void DestroyDialog()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void ButtonClicked(GameObject sender)
	{
		if (RewardDialog.isWait)
		{
			return;
		}
		if (RewardDialog.confirmBtnClicked != null)
		{
			RewardDialog.confirmBtnClicked(base.gameObject);
		}
		else
		{
			EscHandle component = base.GetComponent<EscHandle>();
			component.enabled = true;
		}
		SoundPlay.Play("ef_btn_001", false, false);
		// Destroying runs OnDestroy, which decrements counter, so the next older dialog becomes
		// the one Update will close.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Layout for arrays that contain a desc entry. Title entries prepend to the title label and
	/// desc sets the desc label. Every other type gets an icon whose x comes from its array index
	/// i, so non-icon entries still use up slots.
	/// </summary>
	public void SetEvocationNewReward(LPCValue reward)
	{
		Vector3 localPosition = this.item.transform.localPosition;
		int iconCount = reward.AsArray.Count;
		this.bonusValue = reward;
		if (iconCount <= 0)
		{
			return;
		}
		// With three entries this leaves iconCount = 1, so icons start from firstPos[0].
		iconCount -= 2;
		for (int i = 0; i < reward.AsArray.Count; i++)
		{
			LPCValue lPCValue = reward.AsArray[i];
			string asString = lPCValue.AsMapping["bonus_type"].AsString;
			if (asString == "title")
			{
				if (lPCValue.AsMapping.ContainsKey("content"))
				{
					// Prepending keeps text already in the label, but a later pet entry overwrites
					// the whole title.
					this.title.text = lPCValue.AsMapping["content"].AsString + "\n" + this.title.text;
				}
			}
			else if (asString == "desc")
			{
				this.desc.text = lPCValue.AsMapping["content"].AsString;
			}
			else if (asString == "pet")
			{
				GameObject itemOb = GameObjectLoader.InstantiateLayer(this.item, this.panel);
				itemOb.SetActive(true);
				itemOb.transform.localPosition = new Vector3(this.firstPos[iconCount - 1] + 90 * i, localPosition.y, localPosition.z);
				itemOb.GetComponent<RewardItem>().SetItem(lPCValue);
				this.title.text = "[b6ff83]" + PetM.GetRecommendDesc(lPCValue.AsMapping["class_id"].AsInt);
			}
			else if (asString == "upgrade")
			{
				GameObject itemOb = GameObjectLoader.InstantiateLayer(this.item, this.panel);
				itemOb.SetActive(true);
				itemOb.transform.localPosition = new Vector3(this.firstPos[iconCount - 1] + 90 * i, localPosition.y, localPosition.z);
				itemOb.GetComponent<RewardItem>().SetItem(lPCValue);
			}
			else
			{
				GameObject itemOb = GameObjectLoader.InstantiateLayer(this.item, this.panel);
				itemOb.SetActive(true);
				itemOb.transform.localPosition = new Vector3(this.firstPos[iconCount - 1] + 90 * i, localPosition.y, localPosition.z);
				itemOb.GetComponent<RewardItem>().SetItem(lPCValue);
				// Only types with a target name add a detail line. A missing, negative or zero
				// amount shows the name alone, and a positive amount shows the name with a sign,
				// e.g. name +50.
				string targetName = Logic.RewardM.GetTargetName(asString);
				if (!string.IsNullOrEmpty(targetName))
				{
					if (lPCValue.AsMapping.ContainsKey("amount") && lPCValue.AsMapping["amount"].AsInt >= 0)
					{
						int amount = lPCValue.AsMapping["amount"].AsInt;
						if (amount == 0)
						{
							this.detail.text += string.Format("{0}{1}\n", "[ffc75a]", targetName);
						}
						else
						{
							string sign = (amount >= 0) ? "+" : "-";
							this.detail.text += string.Format("{0}{1} {2}{3}\n", "[ffc75a]", targetName, sign, Mathf.Abs(amount));
						}
					}
					else
					{
						this.detail.text += string.Format("{0}{1}\n", "[ffc75a]", targetName);
					}
				}
			}
		}
	}

	/// <summary>
	/// Layout for enchase rewards: a title entry replaces the title, and each enchase entry places
	/// an icon at x 0 and appends its color, position and property text to desc, looked up by id.
	/// </summary>
	public void SetEnchaseReward(LPCValue reward)
	{
		this.bonusValue = reward;
		int count = reward.AsArray.Count;
		if (count <= 0)
		{
			return;
		}
		for (int i = 0; i < reward.AsArray.Count; i++)
		{
			LPCValue lPCValue = reward.AsArray[i];
			string asString = lPCValue.AsMapping["bonus_type"].AsString;
			if (asString == "title")
			{
				this.title.text = lPCValue.AsMapping["content"].AsString;
			}
			else if (asString == "enchase")
			{
				GameObject itemOb = GameObjectLoader.InstantiateLayer(this.item, this.panel);
				itemOb.SetActive(true);
				Vector3 localPosition = this.item.transform.localPosition;
				itemOb.transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
				itemOb.GetComponent<RewardItem>().SetItem(lPCValue);
				int enchaseId = lPCValue.AsMapping["id"].AsInt;
				this.desc.text += BlackSmithUIM.GetEnchaseColor(enchaseId) + BlackSmithUIM.GetEnchasePosDasc(enchaseId, true) + "\n";
				this.desc.text += BlackSmithUIM.GetEnchasePropDasc(enchaseId, true);
			}
		}
	}

	/// <summary>
	/// Default layout: one icon per entry until the first title entry, which sets the title and
	/// ends the loop. A trailing title is left out of iconCount so the icons are centered: four
	/// entries ending with a title give iconCount 3, so x runs -90, 0, 90.
	/// </summary>
	public void SetReward(LPCValue reward)
	{
		Vector3 localPosition = this.item.transform.localPosition;
		this.bonusValue = reward;
		int iconCount = reward.AsArray.Count;
		if (iconCount <= 0)
		{
			return;
		}
		LPCValue lPCValue = reward.AsArray[iconCount - 1];
		if (lPCValue.AsMapping["bonus_type"].AsString == "title")
		{
			iconCount--;
		}
		for (int i = 0; i < reward.AsArray.Count; i++)
		{
			lPCValue = reward.AsArray[i];
			string asString = lPCValue.AsMapping["bonus_type"].AsString;
			if (asString == "title")
			{
				if (lPCValue.AsMapping.ContainsKey("content"))
				{
					this.title.text = lPCValue.AsMapping["content"].AsString;
					break;
				}
				break;
			}
			else
			{
				GameObject itemOb = GameObjectLoader.InstantiateLayer(this.item, this.panel);
				itemOb.SetActive(true);
				itemOb.transform.localPosition = new Vector3(this.firstPos[iconCount - 1] + 90 * i, localPosition.y, localPosition.z);
				itemOb.GetComponent<RewardItem>().SetItem(lPCValue);
				if (asString == "item")
				{
					int classId = lPCValue.AsMapping["class_id"].AsInt;
					LPCValue colorValue = lPCValue.AsMapping["color"];
					// The entry's color field overrides this default tag when present.
					string color = "[d9d9d9]";
					if (colorValue != null)
					{
						color = ColorLPC.GetNGUIColor(colorValue.AsInt);
					}
					// Class 52600 with a nonzero lineage_id uses the RewardDialog_1 format with
					// the lineage name; otherwise it shows the colored item name.
					if (classId == 52600)
					{
						int lineageId = lPCValue.AsMapping["lineage_id"].AsInt;
						if (lineageId != 0)
						{
							this.detail.text += string.Format(L.RewardDialog_1, LineageM.GetLineageName(lineageId), ItemM.GetItemName(classId), color);
						}
						else
						{
							this.detail.text += color + ItemM.GetItemName(classId) + "\n";
						}
					}
					else if (classId == 54507)
					{
						string skillDesc = string.Empty;
						Dictionary<string, string> descTable = ItemM.GetDescTable(classId);
						int skillLevel = -1;
						int skillId = -1;
						if (lPCValue != null)
						{
							if (lPCValue.AsMapping["skill_level"] != null)
							{
								skillLevel = lPCValue.AsMapping["skill_level"].AsInt;
							}
							if (lPCValue.AsMapping["skill_id"] != null)
							{
								skillId = lPCValue.AsMapping["skill_id"].AsInt;
							}
						}
						// This break leaves the whole loop, so later entries get no icon or line.
						if (skillId == -1 || skillLevel == -1)
						{
							break;
						}
						Dbase skillInfo = SkillM.GetSkillInfo(skillId);
						string name = skillInfo.Query("name", string.Empty);
						string levelDesc = SkillM.skillLevelDesc[skillLevel];
						string skillColor = SkillM.GetSkillColor(skillLevel);
						skillDesc = string.Format(L.RewardDialog_2, skillColor, descTable["name"], name, levelDesc);
						this.detail.text += string.Format("{0}\n", skillDesc);
					}
					else if (classId == 54508)
					{
						int exSkillId = -1;
						if (lPCValue != null && lPCValue.AsMapping["ex_skill_id"] != null)
						{
							exSkillId = lPCValue.AsMapping["ex_skill_id"].AsInt;
						}
						if (exSkillId == -1)
						{
							break;
						}
						// An ex skill missing from the config also ends the loop.
						IRow row = GameConfig_ios_ex_skills.instance.FindByKey("id", exSkillId);
						if (row == null)
						{
							break;
						}
						string nGUIColor = ColorLPC.GetNGUIColor(row.Query<int>("color"));
						string exSkillName = row.Query<string>("name");
						this.detail.text += string.Format("{0}{1}{2}\n", nGUIColor, exSkillName, ItemM.GetDescTable(classId)["name"]);
					}
					else if (lPCValue.AsMapping["amount"] != null && lPCValue.AsMapping["amount"].AsInt > 1)
					{
						this.detail.text += color + ItemM.GetItemName(classId) + L.RewardDialog_6 + lPCValue.AsMapping["amount"].AsInt.ToString() + "\n";
					}
					else
					{
						this.detail.text += color + ItemM.GetItemName(classId) + "\n";
					}
				}
				else if (asString == "pet")
				{
					LPCValue petColor = lPCValue.AsMapping["color"];
					string petTypeByColor = PetM.GetPetTypeByColor(petColor.AsInt);
					int petClassId = lPCValue.AsMapping["class_id"].AsInt;
					this.detail.text += string.Format(ColorLPC.GetNGUIColor(petColor.AsInt) + L.RewardDialog_3, petTypeByColor, PropertyM.QueryMonsterBase(petClassId).Query("name", string.Empty));
				}
				else if (asString == "god")
				{
					int godRank = lPCValue.AsMapping["rank"].AsInt;
					this.detail.text += string.Format(L.RewardDialog_4, "[ffc75a]", MiracleM.GetGodName(godRank));
				}
				else if (asString == "totem")
				{
					// pos is mapped through EquipM.pos2type to the text shown before
					// RewardDialog_5.
					string pos = lPCValue.AsMapping["pos"].AsString;
					string posType = EquipM.pos2type[pos].ToString();
					this.detail.text += "[ffc75a]" + posType + L.RewardDialog_5 + "\n";
				}
				else if (asString == "ac_ins_chip")
				{
					string externalName = ActivityM.GetActivityChipCn();
					// A positive amount gives an uncolored line with the count; zero adds nothing;
					// a missing or negative amount shows the colored name.
					if (lPCValue.AsMapping.ContainsKey("amount") && lPCValue.AsMapping["amount"].AsInt >= 0)
					{
						int amount = lPCValue.AsMapping["amount"].AsInt;
						if (amount > 0)
						{
							this.detail.text += string.Format("{0} +{1}\n", externalName, amount);
						}
					}
					else
					{
						this.detail.text += string.Format("{0}{1}\n", "[ffc75a]", externalName);
					}
				}
				else if (asString == "darkgolden" || asString == "suit" || asString == "pet_equip" || asString == "normal")
				{
					// The class id comes from class_id or is derived from id: darkgolden through
					// GetDarkEquipClassID, other types through GetSuitEquipClassID when step
					// exists, else 0. A line is added only when the desc table has a name.
					int classId = 0;
					if (lPCValue.AsMapping["class_id"] != null)
					{
						classId = lPCValue.AsMapping["class_id"].AsInt;
					}
					else
					{
						int equipId = lPCValue.AsMapping["id"].AsInt;
						if (asString == "darkgolden")
						{
							classId = ActivityM.GetDarkEquipClassID(equipId);
						}
						else if (lPCValue.AsMapping["step"] != null)
						{
							classId = ActivityM.GetSuitEquipClassID(equipId, lPCValue.AsMapping["step"].AsInt);
						}
					}
					Dictionary<string, string> descTable = ItemM.GetDescTable(classId);
					if (descTable.ContainsKey("name"))
					{
						string color = ColorLPC.GetNGUIColor(descTable["color"]);
						this.detail.text += color + descTable["name"] + "\n";
					}
				}
				else
				{
					// Same amount rules as the generic branch of SetEvocationNewReward, but
					// colored from the entry's color field when it has one.
					string targetName = Logic.RewardM.GetTargetName(lPCValue.AsMapping["bonus_type"].AsString);
					if (!string.IsNullOrEmpty(targetName))
					{
						string color = "[ffc75a]";
						if (lPCValue.AsMapping.ContainsKey("color"))
						{
							color = ColorLPC.GetNGUIColor(lPCValue.AsMapping["color"].AsInt);
						}
						if (lPCValue.AsMapping.ContainsKey("amount") && lPCValue.AsMapping["amount"].AsInt >= 0)
						{
							int amount = lPCValue.AsMapping["amount"].AsInt;
							if (amount == 0)
							{
								this.detail.text += string.Format("{0}{1}\n", color, targetName);
							}
							else
							{
								string sign = (amount >= 0) ? "+" : "-";
								this.detail.text += string.Format("{0}{1} {2}{3}\n", color, targetName, sign, Mathf.Abs(amount));
							}
						}
						else
						{
							this.detail.text += string.Format("{0}{1}\n", color, targetName);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Substring match on bonus_type, so ContainReward("chip") matches ac_ins_chip; entries without
	/// bonus_type are skipped. bonusValue is set by the Set methods.
	/// </summary>
	public bool ContainReward(string rewardName)
	{
		int count = this.bonusValue.AsArray.Count;
		LPCValue lPCValue = null;
		for (int i = 0; i < count; i++)
		{
			lPCValue = this.bonusValue.AsArray[i];
			if (lPCValue != null && lPCValue.AsMapping["bonus_type"] != null && lPCValue.AsMapping["bonus_type"].AsString.Contains(rewardName))
			{
				return true;
			}
		}
		return false;
	}

	public delegate void Confirm();

	public delegate void OnConfirmHandler(GameObject sender);
}
