/*
 * Shows one carried-pet slot of the pet store and lets the player select it or drag pets and
 * fighters onto it. SetPet reads the pet at a baggage position and fills in its name, icon, fight
 * marker and star tier. ClearPet resets the cell before that, and both rely on initOnAwake having
 * already stored the empty icon and the drag component. A drop becomes an embattle,
 * formation-exchange or position-switch command, and the changed baggage comes back through
 * CarryChanged, which calls SetPet again. Selection is shared through the static selectedItem and
 * PetStore.singleton.selectedRid, and Update keeps the highlight in line with the latter.
 */
using System;
using System.Collections.Generic;
using Logic;
using static Logic.Operation;
using UnityEngine;


//
//商店宠物item
//
public class PetStoreItem : MonoBehaviour
{

    public UITexture icon;
    public GameObject fight;
    public UILabel petName;
    public GameObject selectOb;
    public UISprite starIcon;
    public UILabel starLv;
    public UILabel costLab;
    public List<GameObject> tags;//只在转职界面显示

    /// <summary>
    /// Taken from the icon's starting texture in initOnAwake and shown for an open position that
    /// holds no pet; lockIcon is shown instead when pos is empty.
    /// </summary>
    protected UnityEngine.Texture emptyIcon = null;
    public UnityEngine.Texture lockIcon = null;
    /// <summary>
    /// An empty string marks a locked cell: drops, presses and carry refreshes are all ignored for
    /// it.
    /// </summary>
    public string pos;
    public string rid;
    public int petID = 0;                       //转职材料图标专用
    /// <summary>
    /// Set by SetPet from the baggage and cleared by ClearPet; OnPress attaches a level listener to
    /// it and clearOnDestroy removes that listener.
    /// </summary>
    private Property pet;                       //储存改宠物对象

    protected UIDragItem dragItem;


    /// <summary>
    /// Shared by all cells so that OnPress can turn off the previous cell's highlight and
    /// UpdateStarLv knows which cell to redraw.
    /// </summary>
    public static PetStoreItem selectedItem;

    //
    //事件回调
    //
    void Awake()
    {
        Scheduler.Call(
            delegate()
            {
                initOnAwake();
            }
        );
    }

    void OnDestroy()
    {
        Scheduler.Call(
            delegate()
            {
                clearOnDestroy();
            }
        );

    }

    void Update()
    {
        Scheduler.Call(
            delegate()
            {
                execOnUpate();
            }
        );
    }


    protected virtual void initOnAwake()
    {
        // Must run before any SetPet or ClearPet call, since both write emptyIcon into the icon
        // and set dragItem.canDrag.
        emptyIcon = icon.mainTexture;
        dragItem = this.gameObject.GetComponent<UIDragItem>();
        if (dragItem == null)
        {
            dragItem = this.gameObject.AddComponent<UIDragItem>();
        }
        dragItem.icon = icon;
        dragItem.dropItemEvent = DropItem;

        // Any change to carried items re-runs SetPet for this cell's position.
        ME.user.baggage.eventCarryChange += CarryChanged;

        //监听玩家是不是出战
        ME.user.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new []{ "formation" }, new Task(UpdateData));
    }

    protected virtual void initOnStart()
    {
        
    }

    protected virtual void execOnUpate()
    {
        //删除。同时更新选中状态
        if (string.IsNullOrEmpty(rid) || selectOb.activeSelf && rid != PetStore.singleton.selectedRid)
        {
            // Reached when rid is empty, or when the highlight is on but rid no longer equals
            // PetStore.singleton.selectedRid, because && binds tighter than ||.
            SetSelected(false);
            return;
        }

        //增加被选中
        if (!string.IsNullOrEmpty(rid) && selectOb.activeSelf == false && rid == PetStore.singleton.selectedRid)
        {
            // Turns the highlight on for a non-empty rid that matches the store's selection, so a
            // selection made elsewhere shows up here on the next frame.
            SetSelected(true);
            return;
        }
    }

    protected virtual void clearOnDestroy()
    {
        // The user listeners are removed only while in game; the pet's level listener below is
        // removed either way, under the same instance-id key that was used to register it.
        if (ME.isInGame)
        {
            ME.user.baggage.eventCarryChange -= CarryChanged;
            ME.user.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        }
        //清理宠物属性监听
         if (pet != null)
        {
            pet.dbase.RemoveTriggerField(gameObject.GetInstanceID().ToString());
        }
    }

    protected void CarryChanged(string[] pos)
    {
        // The changed positions passed in are ignored; every unlocked cell reloads its own
        // position.
        if (this.pos != "")
        {
            SetPet(this.pos);
        }
    }

    private void UpdateData(object para ,object[] list )
    {
        if(pos == "")
            return;

        // Runs on a change of the user's formation field and refreshes only the fight marker;
        // nothing happens for a locked cell or an empty slot.
        Property p = ME.user.baggage.GetCarryByPos(pos);
        if (p == null)
            return;
            
        fight.SetActive(PetM.IsFighter(p.GetRid()));
    }

    //
    // 交换该位置的灵宠
    //
    protected virtual void DropItem(GameObject go, GameObject sender)
    {
        //拖入玩家
        PlayerSelectorIcon playerItem = go.GetComponent<PlayerSelectorIcon>();
        // Three drag sources are tried in order: a player icon, a fighter cell, then another store
        // cell. A locked target cell accepts none of them.
        if (playerItem != null && this.pos != "")
        {
            SendCmd(playerItem.rid);
            SoundPlay.Play("ef_btn_015");
            return;
        }

        //拖入出战宠物
        PetStoreFighterItem fighterItem = go.GetComponent<PetStoreFighterItem>();
        if (fighterItem != null && this.pos != "")
        {
            SendCmd(fighterItem.rid);
            SoundPlay.Play("ef_btn_015");
            return;
        }

        //拖入背包pet
        PetStoreItem item = go.GetComponent<PetStoreItem>();
        // Dropping a cell on itself is ignored; otherwise the two baggage positions are swapped.
        if (item != null && item.pos != this.pos && this.pos != "")
        {
            CmdSwitchProperty.Go(item.pos, this.pos);
            SoundPlay.Play("ef_btn_015");
            return;
        }
    }

    //
    // Tip：没有用到
    // 把该位置的宠切到尾页
    //
    private void SwitchPropertyToLast(string pos)
    {
        int id, page, num;
        // Moves the pet one slot at a time toward the end of the page while the next slot is
        // occupied. With pets at numbers 1, 2 and 3 and pos at 1, it swaps 1 with 2, then 2 with
        // 3, and stops because 4 is empty, leaving that pet at 3.
        POS.Read(pos, out id, out page, out num);

        string nextPos = POS.Make(id, page, ++num);
        while (ME.user.baggage.GetCarryByPos(nextPos) != null)
        {
            CmdSwitchProperty.Go(pos, nextPos);
            pos = nextPos;
            nextPos = POS.Make(id, page, ++num);
        }
    }

    //
    // 根据好友出战情况发送不同的指令
    //
    private void SendCmd(string srcRid)
    {
        //玩家也需要判断
        if (srcRid == "" || srcRid == ME.GetRid())
            return;

        //发送和背包、fighter的交互
        Property oldPet = ME.user.baggage.GetCarryByPos(pos);
        // An empty slot, or one holding the same pet, leads to embattling the source; a slot held
        // by a different pet leads to a formation exchange between the two rids.
        if (oldPet == null || oldPet.GetRid() == srcRid)
        {
            CmdEmbattle.Go(srcRid, 0);

            if (oldPet == null)
            {
                // For an empty slot, the source pet is looked up on baggage page 2 by rid and, if
                // found, switched into this position; if it is not on that page, only the embattle
                // command is sent.
                Dictionary<string, Property> pageCarry = ME.user.baggage.GetPageCarry(2);
                string srcPos = "";
                foreach (string carryPos in pageCarry.Keys)
                {
                    if (pageCarry[carryPos].GetRid() == srcRid)
                    {
                        srcPos = carryPos;
                        break;
                    }
                }
                if (srcPos != "")
                    CmdSwitchProperty.Go(srcPos, pos);
            }

            NewBie.RecordNewbieOp("PetStore", "Embattle");
        }
        // 交换位置
        else
        {
            CmdFormationExchange.Go(srcRid, oldPet.GetRid());

            NewBie.RecordNewbieOp("PetStore", "FormationExchange");
        }
    }

    //
    // 被选中的限制：pos不为""     。 
    //被点击的对象孔必须是商店才会有下面显示
    //
    protected virtual void OnPress(bool pressed)
    {
        // Only the press-down edge is handled; the click sound plays before the checks, so it is
        // heard on locked or empty cells too.
        if (pressed == false)
            return;

        SoundPlay.Play("ef_btn_011");


        //对象为空 或者是 对象为alert或者 其他玩家 则不允许被选中
        if (pos == "" || ME.isInGame == false || ME.user.baggage.GetCarryByPos(pos) == null)            
            return;

        
        //老的取消
        if (selectedItem != null)
            selectedItem.SetSelected(false);
        // The previous cell is turned off first so that at most one cell selected through OnPress
        // is highlighted.
        selectedItem = this;

        //当前的标记
        SetSelected(true);

        //监听灵宠属性
        if (pet != null)
        {
            // After this, a change of the pet's evaluate_level redraws the stars of whichever cell
            // is selectedItem at that time.
            pet.dbase.RegisterTriggerField(gameObject.GetInstanceID().ToString(), new[] { "evaluate_level" },
                                           new Task(UpdateStarLv));

        }
        

        if (PetStore.singleton != null)
            PetStore.singleton.PlayerSelected(rid);     //只要该对象被选中了 都需要去更新
       
    }


    public void SetSelected(bool selected)
    {
        selectOb.SetActive(selected);
    }

    //
    // 背包置换
    //
    public virtual void SetPet(string pos)
    {
        // ClearPet runs first so that no name, icon, tag or cost text from the previous pet
        // remains.
        ClearPet();

        this.pos = pos;
        if (pos != "")
            pet = ME.user.baggage.GetCarryByPos(pos);       

        //拖入的对象为空
        if (pos == "" || pet == null)
        {
            rid = "";
            if (fight != null)
                fight.SetActive(false);
            petName.text = "";
            dragItem.canDrag = false;

            // A locked cell gets lockIcon and an open empty slot gets emptyIcon; SetStarLevel then
            // hides the stars because pet is null.
            if (pos == "")
            {
                icon.mainTexture = lockIcon;
            }
            else
            {
                icon.mainTexture = emptyIcon;
            }

            SetStarLevel();

            return;
        }

        //拖入的对象为宠
        rid = pet.GetRid();
        // The name is prefixed with the color code that ColorLPC builds from the pet's color
        // value.
        petName.text = ColorLPC.GetNGUIColor(pet.Query<int>("color")) + pet.GetName();
        if (fight != null)
            fight.SetActive(PetM.IsFighter(rid));

        dragItem.canDrag = true;

        // Load Texture
        string loadingRid = rid;
        // loadingRid captures the rid at request time, so a texture that arrives after the cell
        // was given another pet is dropped.
        ResourceCtr.DownLoad(TextureLoader.GetMonsterIconbyClassId(pet.GetClassID()),
                delegate(UnityEngine.Object ob)
                {
                    //非空性、以及防止该携带物被更改
                    if (icon != null && rid == loadingRid)
                        icon.mainTexture = ob as UnityEngine.Texture;
                },
                ResourceCtr.PRIORITY.NORMAL,
                0);

        SetStarLevel();
    }

    public virtual void SetPet(RecruitedPet rPet)
    {

    }

    //
    // 清理宠
    //
    public virtual void ClearPet()
    {
        // Also resets petID, the cost label and every tag, none of which SetPet sets itself.
        petID = 0;

        pet = null;
        rid = "";
        if (fight != null)
            fight.SetActive(false);
        petName.text = "";
        dragItem.canDrag = false;

        icon.mainTexture = emptyIcon;

        SetStarLevel();

        if (costLab != null)
            costLab.text = "";

        if (tags != null)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                tags[i].SetActive(false);
            }
        }
    }

    private string GetPetStyleName(int color, int style)
    {
        string s1 = "";
        string s2 = "";
        s1 = "白";

        // Styles 13, 12 and 11 each pick their own second label, and any other style falls to the
        // default; s1 is the same for every color.
        switch (style)
        {
            case 13: //火
                s2 = "火";
                break;
            case 12:
                s2 = "雷";   
                break;
            case 11:
                s2 = "冥";
                break;
            default:
                s2 = "冰";
                break;
        }
        return string.Format(L.PetStoreItem_1, s1, s2);
    }

    //
    // 根据pet属性显示星级
    //
    public void SetStarLevel()
    {
        if (starIcon == null || starLv == null)
            return;

        //设置星级
        bool show = false;
        // Stars are shown only for a pet in an unlocked cell. Levels 7 and up use the first
        // sprite, 4 to 6 the second and 1 to 3 the third; level 5, for example, gives the second
        // sprite with the label 5. A level of 0 or less leaves show false, which hides both
        // widgets.
        if (pet != null && string.IsNullOrEmpty(pos) == false)
        {
            int level = pet.QueryAttrib("evaluate_level");
            starLv.text = level.ToString();
            if (level >= 7)
            {
                starIcon.spriteName = "金";
                show = true;
            }
            else if (level >= 4)
            {
                starIcon.spriteName = "银";
                show = true;
            }
            else if (level >= 1)
            {
                starIcon.spriteName = "铜";
                show = true;
            }
        }

        starLv.gameObject.SetActive(show);
        starIcon.gameObject.SetActive(show);
    }

    //
    //被点击的item更新星级显示
    //
    public static void UpdateStarLv(object para, object[] list)
    {
        // Static so it can serve as a trigger task; it redraws selectedItem rather than looking up
        // the pet that changed.
        if (selectedItem != null)
            selectedItem.SetStarLevel();
    }

   
}
