/*
 * Drives one reward slot in a raffle panel. A status enum's property setter swaps the frame
 * sprite, and SetIcon reads a reward mapping to pick the icon, amount text, quality border and
 * glow effect. The reward is stored in v, which GetDesc later turns into description lines, so
 * descriptions reflect whatever SetIcon, ClearSlot or nothing last left there. Selection
 * highlighting is shared across every slot through the static lastSlot, so clicking one slot hides
 * the mask of the slot clicked before it. Icon textures are applied inside ResourceCtr.DownLoad
 * callbacks.
 */
using Logic;
using Logic.LPC;
using System;
using System.Collections.Generic;
using UnityEngine;

public class InstanceRaffleSlot : MonoBehaviour
{
	/// <summary>
	/// Only Empty, Lock, Unknow and Normal change anything in the TheSlotStatus setter; Full is
	/// stored without touching the frame.
	/// </summary>
	public enum SlotStatus
	{
		Normal = 0,
		Empty = 1,
		Lock = 2,
		Full = 3,
		Unknow = 4
	}

	public Texture emptyIcon;

	/// <summary>
	/// SetIcon writes this field directly to mark the slot Full, so the setter's frame and effect
	/// changes are skipped there.
	/// </summary>
	private SlotStatus theSlotStatus;

	public UITexture icon;

	public UILabel count;

	public UISprite framIcon;

	public UISprite mask;

	public PopupAnim anim;

	public UISprite color;

	/// <summary>
	/// Holds the reward mapping currently shown: SetIcon stores it, ClearSlot nulls it, and GetDesc
	/// returns null while it is null.
	/// </summary>
	public LPCValue v;

	/// <summary>
	/// Only checked for emptiness in the click handler, where a non-empty value shows the panel's
	/// sell button.
	/// </summary>
	public string rid;

	/// <summary>
	/// Static, so shared by every slot: it holds the last clicked slot, whose mask is hidden when a
	/// different slot is clicked.
	/// </summary>
	public static InstanceRaffleSlot lastSlot;

	/// <summary>
	/// Maps colour strings from ColorLPC.GetColorString to quality-border sprite names; SetIcon
	/// indexes it for any colour other than "#1", so the colour must be one of these four keys.
	/// </summary>
	private static Dictionary<string, object> table = GameUtil.NewMapping(new object[]
	{
		"#8",
		"图标（绿）",
		"#2",
		"图标（蓝）",
		"#3",
		"图标（黄）",
		"#7",
		"图标（暗金）"
	});

	public SlotStatus TheSlotStatus
	{
		get
		{
			return theSlotStatus;
		}
		// Assigning Unknow does not keep Unknow. ClearSlot sees Unknow, resets the icon and
		// reward, and reassigns Normal through this setter, so the slot ends Normal with the plain
		// frame.
		set
		{
			theSlotStatus = value;
			if (theSlotStatus == SlotStatus.Empty)
			{
				framIcon.spriteName = "空70";
				if (base.gameObject != null)
				{
					// Emptying also drops any glow effect attached by SetIcon.
					EffectHintTool.Get(base.gameObject).DetachEffect();
				}
			}
			else if (theSlotStatus == SlotStatus.Lock)
			{
				framIcon.spriteName = "方形锁70";
			}
			else if (theSlotStatus == SlotStatus.Unknow)
			{
				ClearSlot();
			}
			else if (theSlotStatus == SlotStatus.Normal)
			{
				framIcon.spriteName = "方形框70";
			}
		}
	}

	private void Awake()
	{
		// Setup is handed to Scheduler.Call rather than run directly in Awake; the colour border
		// starts hidden until a reward sets it.
		Scheduler.Call(delegate
		{
			if (color != null)
			{
				color.gameObject.SetActive(false);
			}
			UIEventListener listener = UIEventListener.Get(base.gameObject);
			// The handler reads the component from the clicked object and keeps a single visible
			// mask. Clicking slot A then B hides A's mask, while clicking A twice keeps it shown
			// because lastSlot already equals the slot.
			listener.onClick += delegate(GameObject go)
			{
				InstanceRaffleSlot slot = go.GetComponent<InstanceRaffleSlot>();
				bool active = !string.IsNullOrEmpty(slot.rid);
				if (InstanceRaffleUI.instance != null)
				{
					InstanceRaffleUI.instance.sellBtn.gameObject.SetActive(active);
				}
				slot.mask.gameObject.SetActive(true);
				if (lastSlot != null && lastSlot != slot)
				{
					lastSlot.mask.gameObject.SetActive(false);
				}
				lastSlot = slot;
			};
		});
	}

	private void Start()
	{
		// Masks start hidden and appear only on click, selection or OnSelectedSlot.
		if (mask != null)
		{
			mask.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Marks this slot as the picked one. It turns off the auto popup animation, shows the mask and
	/// switches to Empty, which sets the empty frame and removes effects. The icon texture and v
	/// are left unchanged, so GetDesc still describes the previous reward.
	/// </summary>
	public void OnSelectedSlot()
	{
		// anim is re-fetched from this object, replacing any value assigned in the inspector.
		anim = base.GetComponent<PopupAnim>();
		anim.isAuto = false;
		mask.gameObject.SetActive(true);
		SetSlotStatus(SlotStatus.Empty);
		color.gameObject.SetActive(false);
		count.text = string.Empty;
	}

	public void SetSlotStatus(SlotStatus status)
	{
		TheSlotStatus = status;
	}

	/// <summary>
	/// Acts only on Full or Unknow slots; Normal, Empty and Lock slots are left untouched, so
	/// calling it on an Empty slot keeps the icon and v.
	/// </summary>
	public void ClearSlot()
	{
		if (TheSlotStatus == SlotStatus.Full || TheSlotStatus == SlotStatus.Unknow)
		{
			TheSlotStatus = SlotStatus.Normal;
			icon.mainTexture = emptyIcon;
			color.gameObject.SetActive(false);
			v = null;
			if (base.gameObject != null)
			{
				EffectHintTool.Get(base.gameObject).DetachEffect();
			}
		}
	}

	/// <summary>
	/// Fills the slot from a reward mapping and does nothing at all if color or count is missing. A
	/// mapping with class_id is shown as an item whatever its attrib; otherwise attrib picks the
	/// icon. A null bonus still clears the count, hides the border and sets v to null, but leaves
	/// the status and icon texture unchanged.
	/// </summary>
	public void SetIcon(LPCValue bonus)
	{
		if (color != null && count != null)
		{
			if (base.gameObject != null)
			{
				EffectHintTool.Get(base.gameObject).DetachEffect();
			}
			if (bonus != null)
			{
				theSlotStatus = SlotStatus.Full;
			}
			count.text = string.Empty;
			v = bonus;
			color.gameObject.SetActive(false);
			if (bonus != null && bonus.IsMapping && bonus.AsMapping.Count != 0)
			{
				if (bonus.AsMapping["class_id"] != null)
				{
					int classid = bonus.AsMapping["class_id"].AsInt;
					ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(classid), delegate(UnityEngine.Object texture)
					{
						// The download is asynchronous; the callback checks that the slot still
						// holds this reward so a texture arriving after the slot was given a
						// different item does not overwrite the newer icon.
						if (v == bonus && icon != null)
						{
							icon.mainTexture = (texture as Texture);
						}
					});
					// A count of one is not printed: amount 1 leaves the label empty, while amount
					// 5 shows "5".
					if (bonus.AsMapping["amount"] != null && bonus.AsMapping["amount"].AsInt > 1)
					{
						count.text = bonus.AsMapping["amount"].AsInt.ToString();
					}
					if (bonus.AsMapping["color"] != null)
					{
						int i = bonus.AsMapping["color"].AsInt;
						string colorString = ColorLPC.GetColorString(i);
						// "#1" gets no border; "#3" additionally gets the glow effect, offset by
						// -50 on z.
						if (!colorString.Equals("#1"))
						{
							color.gameObject.SetActive(true);
							color.spriteName = table[colorString].ToString();
							if (base.gameObject != null && colorString.Equals("#3"))
							{
								EffectHintTool.Get(base.gameObject).AttachEffect("EffectPrefabs/ef_ui_040a", base.gameObject.transform, new Vector3(0f, 0f, -50f));
							}
						}
					}
					else if (color != null)
					{
						color.gameObject.SetActive(false);
					}
				}
				else if (bonus.AsMapping["attrib"] != null)
				{
					string type = bonus.AsMapping["attrib"].AsString;
					if (type.Contains("miracle_chip"))
					{
						// The attrib is expected to look like "miracle_chip/<id>", and the text
						// after the first slash is parsed as the god id, so "miracle_chip/12"
						// gives 12. A missing or non-numeric part throws.
						string[] parts = type.Split('/');
						int godid = int.Parse(parts[1]);
						ResourceCtr.DownLoad(TextureLoader.GetMiracleChipTexture(godid.ToString()), delegate(UnityEngine.Object texture)
						{
							if (icon != null)
							{
								icon.mainTexture = (texture as Texture);
							}
						});
					}
					else
					{
						// Resource rewards always print their amount, even 1, unlike class_id
						// items.
						switch (type)
						{
						case "money":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("money"), delegate(UnityEngine.Object texture)
							{
								if (v == bonus && icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "exp":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("exp"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "sp":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("sp"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "bsp":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("bsp"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "rep":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("rep"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "skill_point":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("skill_point"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "embattle_num":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("embattle_num"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.renderer.material.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "faith":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("faith"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						// gem and bind_gem share the gem icon, and both get the same glow effect
						// as a "#3" item.
						case "gem":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("gem"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							if (base.gameObject != null)
							{
								EffectHintTool.Get(base.gameObject).AttachEffect("EffectPrefabs/ef_ui_040a", base.gameObject.transform, new Vector3(0f, 0f, -50f));
							}
							break;
						case "bind_gem":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("gem"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							if (base.gameObject != null)
							{
								EffectHintTool.Get(base.gameObject).AttachEffect("EffectPrefabs/ef_ui_040a", base.gameObject.transform, new Vector3(0f, 0f, -50f));
							}
							break;
						case "lineage_point":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("lineage_point"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "totem_chip":
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture("totem_chip"), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							count.text = bonus.AsMapping["amount"].AsInt.ToString();
							break;
						case "item":
						{
							int item_id = bonus.AsMapping["class_id"].AsInt;
							string colorString = "#1";
							LPCValue colorValue = bonus.AsMapping["color"];
							if (colorValue != null)
							{
								colorString = ColorLPC.GetNGUIColor(colorString);
							}
							ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(item_id), delegate(UnityEngine.Object texture)
							{
								if (icon != null)
								{
									icon.mainTexture = (texture as Texture);
								}
							});
							if (bonus.AsMapping.ContainsKey("amount") && bonus.AsMapping["amount"].AsInt > 1)
							{
								count.text = bonus.AsMapping["amount"].AsInt.ToString();
							}
							break;
						}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds tooltip lines for the stored reward, checking class_id first and attrib second, the
	/// same order SetIcon uses. It returns null, not an empty list, when v is null or has neither
	/// class_id nor attrib.
	/// </summary>
	public List<string> GetDesc()
	{
		List<string> list = new List<string>();
		if (v == null)
		{
			return null;
		}
		if (v.AsMapping["class_id"] != null)
		{
			// The item description comes from a Property converted from the mapping and is
			// described for the current player's rid.
			Property prop = new Item(PropertyM.ConvertDbase(v.AsMapping));
			list.AddRange(PropertyDescM.GetDesc(prop, ME.GetRid()));
		}
		else
		{
			if (v.AsMapping["attrib"] == null)
			{
				return null;
			}
			string attrib = v.AsMapping["attrib"].AsString;
			if (attrib.Contains("miracle_chip"))
			{
				string[] parts = attrib.Split('/');
				int godId = int.Parse(parts[1]);
				IRow oneGodData = MiracleM.GetOneGodData(godId);
				string godName = oneGodData.Query<string>("name");
				// owned stays 0 unless the player's miracle_chip mapping has an entry keyed by the
				// god id as a string.
				int owned = 0;
				LPCValue chips = ME.user.Query("miracle_chip", true);
				if (chips != null && chips.IsMapping && chips.AsMapping.Count > 0 && chips.AsMapping.ContainsKey(godId.ToString()))
				{
					owned = chips.AsMapping[godId.ToString()].AsInt;
				}
				// For example, 3 chips owned with active_request 10 gives "3/10", which goes into
				// the localized second line along with the highlight colour code.
				string progress = $"{owned}/{oneGodData.Query<int>("active_request")}";
				list.Add("[ffc75a]" + godName + L.InstanceRaffleSlot_1);
				list.Add(string.Format(L.InstanceRaffleSlot_2, "[ffc75a]", progress));
			}
			else if (attrib.Equals("item"))
			{
				int itemId = v.AsMapping["class_id"].AsInt;
				list.AddRange(PropertyDescM.GetItemDesc(itemId));
			}
			else
			{
				list.AddRange(MysticalShopM.GetPropDesc(attrib));
			}
		}
		return list;
	}

	/// <summary>
	/// NGUI selection callback: it shows the mask while the slot is selected, hides it when
	/// deselected, and plays the button sound both ways.
	/// </summary>
	private void OnSelect(bool bSelected)
	{
		mask.gameObject.SetActive(bSelected);
		SoundPlay.Play("ef_btn_001");
	}
}
