/*
 * Holds two pieces of UI. GodSetSkillItem is a node in the god skill window whose index sets its
 * tier: below 20 is the first, 20 to 29 the second, and 30 to 39 the third. One static selection
 * is kept per tier, and changing a lower tier clears the higher ones. PetExSkillUI is a screen for
 * adding an extra skill to a pet from an item. Its Show reuses the singleton or downloads the
 * prefab, and SetProperty fills slot 0 with the item's skill and later slots with the pet's extra
 * skills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Logic;
using Logic.LPC;

public class GodSetSkillItem : MonoBehaviour
{
    public int index;
    public GameObject selectedOb;
    /// <summary>
    /// The current selection for each tier. They are static, so they outlast one window.
    /// </summary>
    public static GodSetSkillItem selecteType1;
    public static GodSetSkillItem selecteType2;
    public static GodSetSkillItem selecteType3;

    void OnClick()
    {
        if (!CanClick())
        {
            return;
        }
        Seleted(true);
    }

    bool CanClick()
    {
        List<GameObject> items = GodKingdomSetSkill.singleton.items;

        if (items != null && items.Count > 0)
        {
            // The third tier is locked while items[2] is gray, and the second and third tiers are
            // locked while items[1] is gray.
            if ((GrayCtr.IsGray(items[2]) && index >= 30) || (GrayCtr.IsGray(items[1]) && index >= 20))
            {
                return false;
            }
        }

        return true;
    }

    public void Seleted(bool isSelect)
    {
        if (isSelect)
        {
            if (index < 20)
            {
                // Moving to a different first-tier node clears both higher tiers, since they
                // depend on it. Re-clicking the same node keeps them.
                if (selecteType1 != null && selecteType1 != this)
                {
                    selecteType1.Seleted(false);
                    if (selecteType2 != null)
                    {
                        selecteType2.Seleted(false);
                        selecteType2 = null;
                    }
                    if (selecteType3 != null)
                    {
                        selecteType3.Seleted(false);
                        selecteType3 = null;
                    }
                }
                GodKingdomSetSkill.singleton.SwitchIcon(index);
                selecteType1 = this;
                // Choosing a first-tier node unlocks the second tier by un-graying items[1]. A
                // second-tier choice likewise unlocks items[2].
                GrayCtr.StopGray(GodKingdomSetSkill.singleton.items[1]);
            }
            else if (index < 30)
            {
                if (selecteType2 != null && selecteType2 != this)
                {
                    selecteType2.Seleted(false);
                    if (selecteType3 != null)
                    {
                        selecteType3.Seleted(false);
                        selecteType3 = null;
                    }
                }
                selecteType2 = this;
                GrayCtr.StopGray(GodKingdomSetSkill.singleton.items[2]);
            }
            else if (index < 40)
            {
                if (selecteType3 != null && selecteType3 != this)
                {
                    selecteType3.Seleted(false);
                }
                selecteType3 = this;
            }

            // An empty tier is passed as 0. For example, with only node 12 chosen, ShowDesc
            // receives (12, 0, 0).
            int first = selecteType1 == null ? 0 : selecteType1.index;
            int second = selecteType2 == null ? 0 : selecteType2.index;
            int third = selecteType3 == null ? 0 : selecteType3.index;
            GodKingdomSetSkill.singleton.ShowDesc(first, second, third);
        }
        selectedOb.SetActive(isSelect);
    }
}


public class PetExSkillUI : MonoBehaviour
{
    public Texture returnTex;
    public Texture titleTex;
    public List<GameObject> skill;
    public List<CButton> buttons;
    ScrollInfoPanel infoPanel;
    CommonTitle title;
    Property pet;
    Property item;
    int classID;
    int itemSkillID;

    public static PetExSkillUI singleton;
    public static PetExSkillItem selectedItem;


    void Awake()
    {
        Scheduler.Call(() =>
        {
            singleton = this;
            GameObject infoPanelOb = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/InfoPanel");
            GameObject infoPanelCopy = GameObjectLoader.InstantiateLayer(infoPanelOb, transform);
            infoPanel = infoPanelCopy.GetComponent<ScrollInfoPanel>();
            infoPanel.AddButton(returnTex, (int index) =>
            {
                Destroy(gameObject);
            });

            GameObject back = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Background");
            GameObjectLoader.InstantiateLayer(back, transform);

            GameObject prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Title");
            GameObject titleOb = GameObjectLoader.InstantiateLayer(prefab, transform);
            title = titleOb.GetComponent<CommonTitle>();

            // Each button offers an extra skill for the pet and sends CmdAddPetExSkill with the
            // pet, the item and the chosen skill after confirmation.
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].ClickHandler += (GameObject sender) =>
                {
                    string color = ColorLPC.GetNGUIColor(pet.Query<int>("color"));
                    string name = pet.Query("name").AsString;
                    // Button i targets skill slot i + 1, because slot 0 holds the item's own
                    // skill.
                    int index = buttons.IndexOf(sender.GetComponent<CButton>()) + 1;
                    int skillID = skill[index].GetComponent<PetExSkillItem>().skillID;

                    MenuFactory.ShowBoolDialog(string.Format("{0}{1}", "[b6ff83]", L.BaggageContainerUI_36),
                        string.Format(L.BaggageContainerUI_34, "[d9d9d9]", color, SkillM.GetExSkillColor(itemSkillID), name, SkillM.GetExSkillName(itemSkillID), SkillM.GetExSkillUpgradeCost(itemSkillID)),
                        (GameObject dialog) =>
                        {
                            Logic.Operation.CmdAddPetExSkill.Go(pet.GetRid(), item.Query<string>("rid"), skillID);
                            Destroy(gameObject);
                        });
                };
            }

            title.icon.mainTexture = titleTex;
            title.title.text = L.PetExSkillUI_1;
            title.clue.text = string.Empty;
        });
    }

    void SetProperty(Property pet, Property item)
    {
        this.pet = pet;
        this.item = item;
        classID = item.GetClassID();
        // The item's skill id is 0 when the item has no "ex_skill_id". The title clue uses the
        // title created in Awake's scheduled work.
        itemSkillID = item.dbase.Query("ex_skill_id") == null ? 0 : item.dbase.Query("ex_skill_id").AsInt;

        title.clue.text = pet.Query("name").AsString;

        InitItem();
    }

    void InitItem()
    {
        // Every slot gets a fresh PetExSkillItem before data is set, and slot 0 receives the
        // item's skill with level 0.
        foreach (var slot in skill)
        {
            slot.AddComponent<PetExSkillItem>();
        }

        //Item skill
        skill[0].GetComponent<PetExSkillItem>().SetData(itemSkillID, 0);

        LPCValue val = pet.Query("ex_skills");
        // Levels come from the pet's "ex_skills" mapping. A missing mapping is replaced with an
        // empty one, so every level reads as 0.
        if (val == null || !val.IsMapping)
        {
            val = LPCValueFactory.CreateMapping();
        }

        List<int> exSkill = SkillM.GetPetExSkillID(pet);
        for (int i = 0,j=0; i < exSkill.Count; i++)
        {
            if (exSkill[i] == 1 || exSkill[i] == 20)
            {
                continue;
            }

            // j is raised before use and capped at 2, so kept skills fill slot 1 and then slot 2.
            j = Mathf.Min(j + 1, 2);
            skill[j].GetComponent<PetExSkillItem>().SetData(exSkill[i], val.AsMapping.ContainsKey(exSkill[i]) ? val.AsMapping[exSkill[i]].AsInt : 0);
        }
    }

    public void ShowInfo(int skillID)
    {
        // The description depends on both the item's class id and the skill id.
        List<string> info = PropertyDescM.GetPetExSkillDesc(classID, skillID, true);
        infoPanel.scrollText.UpdateText(info);
    }

    public static void Show(Property pet, Property item)
    {
        // With no open screen, the prefab is downloaded and instantiated under the named parent,
        // and SetProperty is then called through the singleton. Otherwise the open screen is
        // reused.
        if (singleton == null)
        {
            ResourceCtr.DownLoad("prefabs/PetExSkill/PetExSkill", (UnityEngine.Object prefab) =>
            {
                GameObject parent = GameObject.Find("新界面");
                GameObjectLoader.InstantiateLayer(prefab as GameObject, parent.transform);
                singleton.SetProperty(pet, item);
            }, ResourceCtr.PRIORITY.HIGHT);
        }
        else
        {
            singleton.SetProperty(pet, item);
        }
    }

}
