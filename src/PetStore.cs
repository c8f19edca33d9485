/*
 * Base for pet screens: Unity's Awake, Start and OnDestroy forward to subclass hooks. Subclasses
 * call InitMaxPage, InitPets and ShowPets to spread bag page 2 across the item slots, one page at
 * a time. ShowPetInfo looks up a rid among the carried pets, and any carry change re-runs it for
 * selectedRid.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;

/// <summary>
/// 灵宠界面的基类：携带栏第 2 页（灵宠栏）按位置排进格子并分页，超出栏位大小的格子锁定；
/// 选中的灵宠在信息栏显示；界面的初始化、按钮和魂点标签由子类完成
/// </summary>
public abstract class PetStore : MonoBehaviour
{
    public static PetStore singleton;

    public List<PetStoreItem> items;
    public CButton pageUp;
    public CButton pageDown;
    public UILabel spLabel;
    public UILabel bspLabel;
    public UILabel gspLabel;
    public Texture refineBtn;

    public string selectedRid;
    protected ScrollInfoPanel infoPanel;
    protected int pageNum;
    protected int MAX_PAGE;

    void Awake()
    {
        InitOnAwake();
    }

    void Start()
    {
        InitOnStart();
    }

    void OnDestroy()
    {
        ClearOnDestroy();
    }

    protected abstract void InitOnAwake();
    protected abstract void InitOnStart();
    protected abstract void ClearOnDestroy();
    public abstract void PlayerSelected(string rid);
    protected abstract void ShowButtons();
    protected abstract void UpdateSp(System.Object para, System.Object[] list);

    protected void InitMaxPage()
    {
        // The float cast keeps the fraction so the ceiling rounds up: a capacity of 25 over 10
        // slots gives ceil(2.5) = 3 pages.
        MAX_PAGE = Mathf.CeilToInt((float)ME.user.baggage.GetPageSize(2) / items.Count);
    }

    protected void InitPets()
    {
        ME.user.baggage.eventCarryChange += CarryChanged;
    }

    protected void ShowPets(int page)
    {
        int size = ME.user.baggage.GetPageSize(2);
        for (int i = 0; i < items.Count; i++)
        {
            int num = page * items.Count + i;
            // Slot i on page p shows position p*count+i, so page 1 with 10 slots covers positions
            // 10 to 19; positions at or past the capacity get an empty string.
            items[i].SetPet(num < size ? POS.Make(0, 2, num) : "");
        }
    }

    protected void ShowPetInfo(string rid)
    {
        // If no carried pet has this rid, the info panel keeps its old text.
        foreach (Property pet in ME.user.baggage.GetPageCarry(2).Values)
        {
            if (pet.GetRid() == rid)
            {
                infoPanel.UpdateText(new List<string> {
                    ColorLPC.GetNGUIColor(pet.Query<int>("color")) + pet.GetName(),
                    "[d9d9d9]" + PetM.GetRecommendDesc(pet.GetClassID())
                });
            }
        }
    }

    protected void PetRefine()
    {
        Operation.CmdPetRefine.Go(selectedRid);
    }

    // 携带栏变化时，格子各自刷新，这里刷新选中灵宠的信息
    protected void CarryChanged(string[] pos)
    {
        ShowPetInfo(selectedRid);
    }
}
