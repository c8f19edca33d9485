/*
 * Drives one entry in the HumanInvade step list. Init reads the step row from GroupM and fills in
 * the level, the name and a downloaded monster icon. It grays the entry out when the step is more
 * than one past HumanInvade.myMaxStep. A click on the background selects the entry unless it is
 * gray. Selection is tracked through the static selectedItem, so selecting one entry unhighlights
 * the previous one, puts an attack button on the shared info panel and writes the boss
 * description.
 */
using UnityEngine;

public class HumanInvadeItem : MonoBehaviour
{
    public UISprite gridLeft;
    public UISprite gridRight;
    public UISprite selectedIcon;
    public UITexture icon;
    public UILabel level;
    public UILabel instanceName;
    public UISprite background;

    public InstanceMapRound data;
    public GameObject forkIcon;

    private GameObject bonusBtn;

    /// <summary>
    /// Shared by every item: the item selected last, so SetSelected(true) can clear the previous
    /// highlight.
    /// </summary>
    public static HumanInvadeItem selectedItem;

    public int stepId;
    public bool isDoing;
    /// <summary>
    /// A step is locked once it is more than one past the player's max step; with myMaxStep 3, step
    /// 4 is playable and step 5 is gray.
    /// </summary>
    private bool isGray
    {
        get
        {
            return stepId > HumanInvade.myMaxStep + 1;
        }
    }

    private void Awake()
    {
        Scheduler.Call(delegate()
        {
            // The background object must carry a CButton, or GetComponent returns null and the
            // subscription throws.
            background.GetComponent<CButton>().ClickHandler += OnClick;
        });
    }

    private void OnClick(GameObject sender)
    {
        // Gray steps swallow clicks, so a locked step can never be selected or add an attack
        // button.
        if (isGray)
            return;
        SetSelected(true);
    }

    private void OnDestroy()
    {
        Scheduler.Call(delegate()
        {
        });
    }


    public void Init(int stepId)
    {
        // stepId is stored before the lookup so that isGray and later selection use it even when
        // no row exists and the method returns early.
        this.stepId = stepId;
        IRow stepData = GroupM.GetStepData(stepId);
        if (stepData == null)
            return;

        int iconId = stepData.Query<int>("icon");

        level.text = string.Format("LV.{0}", stepData.Query<int>("level"));
        // The texture arrives later through a callback, so it checks that icon still exists before
        // assigning it.
        ResourceCtr.DownLoad("Textures/monsterIcon/monstericon_" + TextureLoader.GetGappIcon(iconId), (ob) => { if (icon != null) icon.mainTexture = ob as Texture; }, ResourceCtr.PRIORITY.NORMAL);

        selectedIcon.gameObject.SetActive(false);

        GameObject go = U3DUtil.FindChild(gameObject, "Icon");
        forkIcon.SetActive(false);
        // Graying, the name colour and the grid sprites are set only when a child named "Icon"
        // exists; otherwise they keep their previous state.
        if (go != null)
        {
            if (isGray)
            {
                GrayCtr.StartGray(go);
                instanceName.text = string.Format("[a87c44]{0}", stepData.Query<string>("name"));
                gridLeft.spriteName = "副本格子（置灰）";
                gridRight.spriteName = "副本格子（置灰）";
            }
            else
            {
                GrayCtr.StopGray(go);
                instanceName.text = string.Format("[ffc75a]{0}", stepData.Query<string>("name"));
                // When ActivityM.IsTodayBeSkill is true for this step, the fork marker shows and
                // the icon is dimmed to 0.4 of each colour channel.
                if (Logic.ActivityM.IsTodayBeSkill(stepId))
                {
                    forkIcon.SetActive(true);
                    if (icon != null)
                        icon.color = new Color(0.4f, 0.4f, 0.4f);
                }
                else
                    icon.color = new Color(1f, 1f, 1f);
                gridLeft.spriteName = "副本格子（颜色）";
                gridRight.spriteName = "副本格子（颜色）";
            }
        }
        // Every freshly initialised entry starts unselected.
        Select = false;
    }

    public bool _select;
    /// <summary>
    /// Only toggles the highlight sprite; unlike SetSelected it neither updates selectedItem nor
    /// touches the info panel.
    /// </summary>
    public bool Select
    {
        get
        {
            return _select;
        }
        set
        {
            _select = value;
            if (value == false)
            {
                selectedIcon.gameObject.SetActive(false);
                return;
            }
            selectedIcon.gameObject.SetActive(true);
        }
    }



    // 回调
    private void OnFight()
    {
        // 挑战
        Logic.Operation.CmdUpgradeCampSkill.Go(stepId);
    }

    private void OnBonus()
    {
        // 奖励
    }

    // boss信息
    private void SetInfo()
    {
        string bossDes = string.Empty;

        int monsterLevel = GroupM.GetMonsterLevel(stepId);
        // One award value is derived from the monster level by formula and fed into both the third
        // and fourth text lines.
        int commonAward = ScriptM.Formula<int>("CALC_ALLIANCE_AWARD", monsterLevel);

        bossDes += string.Format("[ffc75a]{0}", GroupM.GetStepDesc(stepId));
        bossDes += L.HumanInvadeItem_1;
        bossDes += L.HumanInvadeItem_2;
        bossDes += string.Format(L.HumanInvadeItem_3, commonAward);
        bossDes += string.Format(L.HumanInvadeItem_4, commonAward);
        HumanInvade.singleton.infoPanel.UpdateText(bossDes);
    }

    /// <summary>
    /// With true it first calls the previous selection with false, which only hides that item's
    /// highlight. It then becomes selectedItem, clears panel button 2 if it exists, adds the attack
    /// button and refreshes the description. With false it only hides the highlight.
    /// </summary>
    public void SetSelected(bool selected)
    {
        if (selected == true)
        {
            if (selectedItem != null)
                selectedItem.SetSelected(false);
            selectedItem = this;
            if (HumanInvade.singleton.infoPanel.isExsitButton(2))
            {
                HumanInvade.singleton.infoPanel.ClearButton(2);
            }
            HumanInvade.singleton.infoPanel.AddButton(HumanInvade.singleton.attackIcon, delegate(int index)
            {
                HumanInvade.singleton.StartAttack();
            });

            SetInfo();
        }
        selectedIcon.gameObject.SetActive(selected);
    }
}
