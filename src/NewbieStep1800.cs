/*
 * Guides the player through a stretch of the newbie tutorial, from step 1800 up to 2000, as a
 * chain of coroutines. Each coroutine waits for the shared NewBie.Step to reach its value, finds
 * UI objects by scene path, puts arrows on them, and advances the step through
 * CmdNewbieChangeState.Go when the player clicks. Start picks the coroutine to resume from the
 * saved step; each later coroutine dispatches the next one itself after setting the step, so the
 * order runs 1800, 1810, 1900, 1910, 1915. The steps after 1915 (1920 to 1960) are not separate
 * coroutines; _Step1915 waits for NewBie.Step to pass each threshold in turn. The styleWeapon
 * table maps the user's style to the class ID that _Step1910 and _Step1915 look for.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Logic;
using Logic.LPC;
using static Logic.Operation;

/// <summary>
/// A MonoBehaviour, so that the coroutines and the NewbieStart_Menu components it adds can live on
/// its gameObject; Start removes the component again when the saved step or the checkpoint doesn't
/// fit.
/// </summary>
public class NewbieStep1800 : MonoBehaviour
{
    /// <summary>
    /// Holds the last value read from NewBie.Step; each wait loop reassigns it before comparing, so
    /// decisions are made on NewBie.Step rather than on an older copy.
    /// </summary>
    private int step = 0;

    // 职业使用的武器
    private Dictionary< int, int > styleWeapon;

    /// <summary>
    /// Fills styleWeapon. Keys are compared with ME.user.QueryAttrib("style") and values with item
    /// class IDs. A style that is not one of the five keys makes the dictionary indexer throw
    /// KeyNotFoundException in _Step1910 and _Step1915.
    /// </summary>
    public NewbieStep1800()
    {
        styleWeapon = new Dictionary<int, int>
        {
            { 1, 44064 },
            { 3, 44065 },
            { 2, 44066 },
            { 5, 44067 },
            { 4, 44068 },
        };
    }

    void Start()
    {
        Scheduler.Call(delegate()
        {
            //认清哪一间房间，如果不是，则结束
            step = NewBie.Step;
            // Only steps 1000 to 1999 are handled here; for example, a saved 950 or 2100 destroys
            // this component and no coroutine is dispatched.
            if (step < 1000 || step >= 2000)
            {
                DestroyObject(this);
                return;
            }
            // The checkpoint keyed L.NewbieStep1800_1 must exist in InstanceM.CheckPoints with the
            // value 1; a missing key or any other value ends the component the same way.
            if (!(InstanceM.CheckPoints.ContainsKey(L.NewbieStep1800_1) && InstanceM.CheckPoints[L.NewbieStep1800_1] == 1))
            {
                DestroyObject(this);
                return;
            }

            // Resumes at the coroutine matching the saved step; the checks are in order, so a
            // step below 1800 waits in _Play for 1800, 1911–1939 all fall into _Step1915, and
            // 1940–1999 jump straight to 2000.
            if (step <= 1800)
            {
                Coroutine.DispatchService(_Play(), gameObject);
            }
            else if (step == 1810)
            {
                Coroutine.DispatchService(_Step1810(), gameObject);
            }
            else if (step == 1900)
            {
                Coroutine.DispatchService(_Step1900(), gameObject);
            }
            else if (step == 1910)
            {
                Coroutine.DispatchService(_Step1910(), gameObject);
            }
            else if (step < 1940)
            {
                // _Step1915 goes on from 1915 or any later step of the bag part, such as a
                // saved 1920 or 1930.
                Coroutine.DispatchService(_Step1915(), gameObject);
            }
            else
            {
                // No coroutine is dispatched in this branch; the state change alone moves the
                // tutorial on.
                CmdNewbieChangeState.Go(2000);
            }
        });
    }

    /// <summary>
    /// Runs the city dialogue, then arrows the world map button, the canyon entry, instance 6 and
    /// its info button, in that order. It then either guides a quick clear, whose click sets 1810,
    /// or sets 1810 straight away; both paths start _Step1810.
    /// </summary>
    IEnumerator _Play()
    {
        Debug.Log("step == 1800 - 0");

        //wait for 1800
        while ((step = NewBie.Step) != 1800) yield return null;

        //wait for loading
        while (SceneM.CurrScene != "Pathing") yield return null;

        NewBieCache.Next();

        //主角说
        NewbieStart_Menu menu = gameObject.AddComponent<NewbieStart_Menu>();
        // Plays a scripted dialogue that alternates a speaker with ID 31004 and the user's own
        // lines, which use ID 0 and ME.user.GetName(). The format arguments supply the style call
        // name and bracketed tag strings.
        menu.Play(new LPCValue[]{
            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_2, PlayerStyle.DescCallName(ME.user.Query< int >("style")), "[e4751b]", "[8e8e8e]"),
                string.Empty,
                31004,
                L.NewbieStep1800_3),

            NewbieStart_Menu.CreateMenu(NewBie.CityTalk10(), string.Empty, 0, ME.user.GetName()),

            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_4, "[e4751b]", "[8e8e8e]"),
                string.Empty,
                31004,
                L.NewbieStep1800_5),

            NewbieStart_Menu.CreateMenu(NewBie.CityTalk11(), string.Empty, 0, ME.user.GetName()),

            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_6, "[e4751b]"),
                string.Empty,
                31004,
                L.NewbieStep1800_7),

            NewbieStart_Menu.CreateMenu(NewBie.CityTalk12(), string.Empty, 0, ME.user.GetName()),

            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_8, PlayerStyle.DescCallName(ME.user.Query< int >("style")), "[e4751b]"),
                string.Empty,
                31004,
                L.NewbieStep1800_9),
        });
        while (menu.IsPlaying) yield return null;

        //wait for 世界地图
        Debug.Log("step == 1800 - 1");
        // GameObject.Find returns null for inactive objects, and the loop also rechecks
        // activeInHierarchy, so it polls once per frame until the world-map button is both present
        // and shown.
        GameObject go = GameObject.Find("/新界面/主界面/Panel/WorldMap/世界地图");
        while (go == null || !go.activeInHierarchy)
        {
            go = GameObject.Find("/新界面/主界面/Panel/WorldMap/世界地图");
            yield return null;
        }
        NewbieArrow.SetNewArrow(go, new Vector3(45.0f, -30.0f, -100.0f), false);

        //wait for full panel
        Debug.Log("step == 1800 - 2");
        // Assigned before the wait below, so the value is already in place when
        // WorldMapControl.singleton appears.
        WorldMapControl.lastIndex = 1;
        while (WorldMapControl.singleton == null) yield return null;

        //提示模型
        NewbieModelPanel.ShowModel(true);
        // The model panel is shown only for this wait and then hidden; the same show, wait, hide
        // pattern comes back between the guided clicks.
        yield return new WaitForMSeconds(300);
        NewbieModelPanel.ShowModel(false);

        //wait for 亚马逊峡谷
        go = GameObject.Find("亚马逊峡谷");
        while (go == null || !go.activeInHierarchy)
        {
            go = GameObject.Find("亚马逊峡谷");
            yield return null;
        }
        NewbieArrow.SetNewArrow(go, new Vector3(400.0f, -33.0f, -100.0f), true);

        //wait for full panel
        Debug.Log("step == 1800 - 3");
        // The value 6 matches the instances/6 child path searched for below.
        InstancePanel2.lastIndex = 6;
        while (InstancePanel2.instance == null) yield return null;

        //提示模型
        NewbieModelPanel.ShowModel(true);
        yield return new WaitForMSeconds(300);
        NewbieModelPanel.ShowModel(false);

        //wait for 亚马逊方塔
        GameObject instance = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/Content/Panel/instances/6");
        while (instance == null || !instance.activeInHierarchy)
        {
            instance = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/Content/Panel/instances/6");
            yield return null;
        }

        //oppence the consequent panel
        Debug.Log("step == 1800 - 4");
        NewbieModel.ShowModel(instance);
        go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/3");
        // While info button 3 can be found, an arrow is added only if the object has none, so
        // arrows don't stack across the WaitForMSeconds(500) pauses. The loop ends once Find
        // returns null, which happens when that button is gone or inactive.
        while (go != null)
        {
            if (go.GetComponent<NewbieArrow>() == null)
            {
                NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false);
            }
            yield return new WaitForMSeconds(500);
            go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/3");
        }
        NewbieModel.HideModel(instance);

        //提示模型
        NewbieModelPanel.ShowModel(true);
        yield return new WaitForMSeconds(300);
        NewbieModelPanel.ShowModel(false);

        // 如果珍宝副本没有通关, 那么点击快速通关
        if (!InstancePanel2.instance.data.HasRevAllBonus(L.InstancePass_1))
        {
            bool selected = false;

            //点击快速通关
            instance = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/Top/Panel/N");
            while (instance == null)
            {
                instance = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/Top/Panel/N");
                yield return null;
            }

            if (instance.GetComponent<NewbieArrow>() == null)
            {
                // The callback only flips the local selected flag, which the loop below polls each
                // frame.
                NewbieArrow.SetNewArrow(instance, new Vector3(-150.0f, -200.0f, -100.0f), GuideUI.DIRS.RightUp, delegate(GameObject sender)
                {
                    selected = true;
                });
            }
            while (!selected) yield return null;

            go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
            while (go == null || !go.activeInHierarchy)
            {
                go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
                yield return null;
            }

            // The coroutine ends right after adding this arrow. Only the click callback sets 1810
            // and starts _Step1810, so progress depends on that click.
            NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false, delegate(GameObject sender)
            {
                CmdNewbieChangeState.Go(1810);
                Coroutine.DispatchService(_Step1810(), gameObject);
            });
        }
        else
        {
            Debug.Log("step == 1800 - 5");
            CmdNewbieChangeState.Go(1810);
            Coroutine.DispatchService(_Step1810(), gameObject);
        }
    }

    /// <summary>
    /// Waits until either the instance panel exists or the user is in the treasure room, then for
    /// step 1810. From the treasure room it goes straight to 1900. Otherwise it arrows the Opition2
    /// entry and then info button 1, whose click sets 1900 and starts _Step1900.
    /// </summary>
    IEnumerator _Step1810()
    {
        // In the treasure room its door is open already, with or without the panel.
        while (!InstancePanel2.instance && !TaskInstanceM.IsTreasureInstanceRoom()) yield return null;

        //如果珍宝副本没有通关, 重新载入副本
        if (InstancePanel2.instance && !InstancePanel2.instance.GetAllTreature())
        {
            // The alert appears at most once per run, when the panel is open and GetAllTreature is
            // false.
            App.alart.Show(L.NewbieStep1800_10);
        }

        //门已经开了
        // A closed panel is waited on until it opens again.
        while ((step = NewBie.Step) != 1810 || !TaskInstanceM.IsTreasureInstanceRoom() && (!InstancePanel2.instance || !InstancePanel2.instance.GetAllTreature())) yield return null;

        //如果珍宝副本已经开门, 则继续步骤，否则显示副本面板
        if (TaskInstanceM.IsTreasureInstanceRoom())
        {
            CmdNewbieChangeState.Go(1900);
            Coroutine.DispatchService(_Step1900(), gameObject);
            yield break;
        }
        // With the panel closed, it is reopened on AmazonCanyon as a NORMAL instance; with the
        // panel open, the model panel is shown briefly instead.
        if (InstancePanel2.instance == null)
        {
            InstancePanel2.Show("AmazonCanyon", InstanceM.InstanceType.NORMAL);
        }
        else
        {
            NewbieModelPanel.ShowModel(true);
            yield return new WaitForMSeconds(1000);
            NewbieModelPanel.ShowModel(false);
        }

        //oppence the consequent panel
        Debug.Log("step == 1800 - 7");
        GameObject go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/Content/Panel/Opition2");
        bool selected = false;
        while (go == null || !go.activeInHierarchy)
        {
            go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/Content/Panel/Opition2");
            yield return null;
        }
        Debug.Log("step == 1800 - 8");
        NewbieArrow.SetNewArrow(go, new Vector3(-40.0f, -286.0f, -100.0f), false, delegate(GameObject sender)
        {
            selected = true;
        });
        Debug.Log("step == 1800 - 9");
        while (!selected) yield return null;
        yield return null;

        //打开珍宝副本
        GameObject instance = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/Content/Panel/Opition2");
        // The model highlight is optional; the click callback below also checks instance for null
        // before hiding it.
        if (instance != null)
        {
            NewbieModel.ShowModel(instance);
        }

        //点击查看
        go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
        while (go == null || !go.activeInHierarchy)
        {
            go = GameObject.Find("/新界面/全屏界面挂载点/ui_InstancePanel2(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
            yield return null;
        }
        Debug.Log("step == 1800 - 10");
        NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false, delegate(GameObject sender)
        {
            if (instance != null)
            {
                NewbieModel.HideModel(instance);
            }

            CmdNewbieChangeState.Go(1900);
            Coroutine.DispatchService(_Step1900(), gameObject);
        });
    }

    /// <summary>
    /// Outside the treasure room, step 1900 jumps to 2000, which skips the rest of this script.
    /// Inside it, the coroutine waits for chapter_cp to equal L.NewbieStep1800_23, walks the user
    /// to the world map and back, plays a dialogue, then sets 1910 and starts _Step1910.
    /// </summary>
    IEnumerator _Step1900()
    {
        Debug.Log("step == 1800 - 11");

        //wait for 1900
        while ((step = NewBie.Step) != 1900) yield return null;

        //攻打副本
        if (!TaskInstanceM.IsTreasureInstanceRoom()) { CmdNewbieChangeState.Go(2000); yield break; }

        //第一次穿装备
        Debug.Log("step == 1800 - 12");
        // A null query result keeps the loop waiting instead of reading AsString on null.
        while (ME.user.Query("chapter_cp") == null || ME.user.Query("chapter_cp").AsString != L.NewbieStep1800_23)
            yield return null;

        //wait for 世界地图
        WorldMapControl.lastIndex = 1;
        // Cleared together with lastIndex before the map is opened.
        WorldMapControl.lastInstance = string.Empty;
        GameObject go = GameObject.Find("/新界面/主界面/Panel/WorldMap/世界地图");
        Debug.Log("step == 1800 - 13");
        while (go == null || !go.activeInHierarchy)
        {
            go = GameObject.Find("/新界面/主界面/Panel/WorldMap/世界地图");
            yield return null;
        }
        NewbieArrow.SetNewArrow(go, new Vector3(45.0f, -30.0f, -100.0f), false);

        //wait for full panel
        while (WorldMapControl.singleton == null) yield return null;

        //提示模型
        Debug.Log("step == 1800 - 14");
        NewbieModelPanel.ShowModel(true);
        yield return new WaitForMSeconds(2000);
        NewbieModelPanel.ShowModel(false);

        //wait for 返回
        go = GameObject.Find("/新界面/全屏界面挂载点/ui_WorldMapUI(Clone)/WorldMapPanel/4BottomRight/返回按钮");
        // The search also stops if the map closes first. The arrow is then skipped because
        // singleton is null, so a go that is still null is never passed on.
        while (go == null && WorldMapControl.singleton != null)
        {
            go = GameObject.Find("/新界面/全屏界面挂载点/ui_WorldMapUI(Clone)/WorldMapPanel/4BottomRight/返回按钮");
            yield return null;
        }

        Debug.Log("step == 1800 - 15");
        if (WorldMapControl.singleton != null)
        {
            NewbieArrow.SetNewArrow(go, new Vector3(-30.0f, 0.0f, -100.0f), false);
        }

        //wait for back
        while (WorldMapControl.singleton != null) yield return null;

        //提示模型
        NewbieModelPanel.ShowModel(true);
        yield return new WaitForMSeconds(1000);
        NewbieModelPanel.ShowModel(false);

        //波洛过来对你说话
        Debug.Log("step == 1800 - 16");
        yield return null;
        NewbieStart_Menu menu = gameObject.AddComponent<NewbieStart_Menu>();
        menu.Play(new LPCValue[]{
            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_28, PlayerStyle.DescCallName(ME.user.Query< int >("style")), "[e4751b]"),
                string.Empty, 31004, L.NewbieStep1800_29),

            NewbieStart_Menu.CreateMenu(NewBie.CityTalk13(), string.Empty, 0, ME.user.GetName()),

            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_30, "[e4751b]"),
                string.Empty,
                31004,
                L.NewbieStep1800_31),

            NewbieStart_Menu.CreateMenu(L.NewbieStep1800_32, string.Empty, 31004, L.NewbieStep1800_33),

            NewbieStart_Menu.CreateMenu(NewBie.CityTalk14(), string.Empty, 0, ME.user.GetName()),
        });
        while (menu.IsPlaying) yield return null;
        NewBieCache.Next();

        //装备
        CmdNewbieChangeState.Go(1910);
        Coroutine.DispatchService(_Step1910(), gameObject);
    }

    /// <summary>
    /// Waits for 1910, then ends without setting a new step if the user is outside the treasure
    /// room. Inside it, the coroutine waits until chapter_cp matches and JigsawM finds owned
    /// equipment of the class that styleWeapon gives for the user's style; for example, style 3
    /// waits for class 44065. It then sets 1915.
    /// </summary>
    IEnumerator _Step1910()
    {
        while ((step = NewBie.Step) != 1910) yield return null;

        //攻打副本
        if (!TaskInstanceM.IsTreasureInstanceRoom()) yield break;

        while (ME.user.Query("chapter_cp") == null ||
            ME.user.Query("chapter_cp").AsString != L.NewbieStep1800_23 ||
            JigsawM.GetMyEquipByClassID(styleWeapon[ME.user.QueryAttrib("style")]) == null)
            yield return null;

        CmdNewbieChangeState.Go(1915);
        Coroutine.DispatchService(_Step1915(), gameObject);
    }

    /// <summary>
    /// The check uses less-than rather than equality, so a saved 1920 or 1930 also passes; the
    /// later threshold waits in this method likewise pass at once when the step is already beyond
    /// them.
    /// </summary>
    IEnumerator _Step1915()
    {
        while ((step = NewBie.Step) < 1915) yield return null;

        // One menu component is added here and reused for both dialogues in this method.
        NewbieStart_Menu menu = gameObject.AddComponent<NewbieStart_Menu>();

        // 提示模型
        NewbieModelPanel.ShowModel(true);
        yield return new WaitForMSeconds(1000);
        NewbieModelPanel.ShowModel(false);

        //波洛过来对你说话
        menu.Play(new LPCValue[]{
            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_34 + "\n" + L.NewbieStep1800_36, "[e4751b]"),
                string.Empty,
                31004,
                L.NewbieStep1800_35),

            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_38, "[e4751b]"),
                string.Empty,
                31004,
                L.NewbieStep1800_39),
        });
        while (menu.IsPlaying) yield return null;

        //wait for 按钮
        GameObject go = GameObject.Find("/新界面/RightMenu/Panel/物品");
        while (go == null || !go.activeInHierarchy)
        {
            go = GameObject.Find("/新界面/RightMenu/Panel/物品");
            yield return null;
        }
        NewbieArrow.SetNewArrow(go, new Vector3(66.0f, -50.0f, -100.0f), false);

        //wait for BaggageUI
        while (BaggageUI.instance == null || BaggageUI.instance.bc == null) yield return null;

        //提示模型
        NewbieModelPanel.ShowModel(true);
        yield return new WaitForMSeconds(1000);
        NewbieModelPanel.ShowModel(false);

        // 检查当前等级，如果大于 10 级则不用强化图腾
        int totemLv = BaggageTotemContainer.GetLevByEquipPos("0-0-0");
        if (totemLv < 10 && BaggageUI.instance != null && BaggageUI.instance.bc != null)
        {
            BaggageEquipContainer equipContainer = BaggageUI.instance.bec;
            if (equipContainer != null)
            {
                go = U3DUtil.FindChild(equipContainer.gameObject, "Panel");
                if (go != null)
                {
                    // Clicking the arrowed Panel sets 1920, which releases the wait that follows.
                    NewbieArrow.SetNewArrow(go, new Vector3(691.0f, -203.0f, -100.0f), GuideUI.DIRS.LeftUP, delegate(GameObject sender)
                    {
                        CmdNewbieChangeState.Go(1920);
                    });
                }
            }

            // 等待
            while ((step = NewBie.Step) < 1920)
            {
                yield return null;
            }

            // 检查图腾
            BaggageTotemContainer totemContainer = equipContainer.TotemContainer.GetComponent< BaggageTotemContainer >();
            if (totemContainer != null)
            {
                // 获取武器位置
                GameObject weapon = U3DUtil.FindChild(totemContainer.gameObject, "weapon");
                if (weapon != null)
                {
                    NewbieArrow.SetNewArrow(weapon, new Vector3(370.0f, -160.0f, -100.0f), GuideUI.DIRS.LeftUP);
                }

                if (totemContainer.selected != weapon)
                {
                    yield return null;
                }
            }

            // 强化图腾
            bool update = false;
            // Each pass arrows upgrade button 1, waits for a click, then re-reads the level and
            // adds one. For example, a read of 9 gives 10 and ends the loop. The model flash
            // before the arrow is skipped only while totemLv is 0, which is a first pass that
            // started at level 0.
            while (totemLv < 10)
            {
                update = false;

                go = GameObject.Find("/新界面/全屏界面挂载点/ui_Baggage(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
                while (go == null || !go.activeInHierarchy)
                {
                    go = GameObject.Find("/新界面/全屏界面挂载点/ui_Baggage(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
                    yield return null;
                }

                if (totemLv != 0)
                {
                    NewbieModelPanel.ShowModel(true);
                    yield return new WaitForMSeconds(800);
                    NewbieModelPanel.ShowModel(false);
                }

                NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false, delegate(GameObject sender)
                {
                    update = true;
                });

                while (!update)
                {
                    yield return null;
                }

                totemLv = BaggageTotemContainer.GetLevByEquipPos("0-0-0") + 1;

                NewbieModelPanel.ShowModel(true);
                yield return new WaitForMSeconds(500);
                NewbieModelPanel.ShowModel(false);
            }
        }

        // 找到进阶武器并强化
        BaggageItem equip = null;
        // Searches the bag page by page for the item whose class ID matches styleWeapon for the
        // user's style. It arrows that item and waits until it is selected. If no page has a
        // match, the step goes to 2000 and the coroutine ends.
        if (BaggageUI.instance != null && BaggageUI.instance.bc != null)
        {
            BaggageContainerUI container = BaggageUI.instance.bc;
            // Clearing the selection means the wait further down passes only after the user picks
            // the found item.
            container.selected = null;

            int i = 0;
            // After a page without a match, the page number is advanced and the container redrawn,
            // so items holds the next page. The search stops after MAX_PAGE pages.
            while (i < container.pageSwitch.MAX_PAGE)
            {
                bool hasFind = false;
                foreach (BaggageItem item in container.items)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    string rid = item.rid;
                    if (string.IsNullOrEmpty(rid))
                    {
                        continue;
                    }

                    // Items with an empty rid, or whose rid resolves to no object, are skipped.
                    Property pro = Rid.FindObjectByRid(rid);
                    if (pro == null)
                    {
                        continue;
                    }

                    if (pro.GetClassID() == styleWeapon[ME.user.QueryAttrib("style")])
                    {
                        hasFind = true;
                        equip = item;
                        NewbieArrow.SetNewArrow(item.gameObject, new Vector3(40.0f, -25.0f, -100.0f), GuideUI.DIRS.RightDown);
                        break;
                    }
                }

                if (hasFind)
                {
                    break;
                }
                else
                {
                    container.pageSwitch.page++;
                    container.Redraw();
                }

                i++;
            }

            if (equip == null)
            {
                CmdNewbieChangeState.Go(2000);
                yield break;
            }

            while (container.selected != equip)
            {
                yield return null;
            }
        }

        if (equip != null)
        {
            NewbieArrow.HideNewArrow(equip.gameObject);
        }
        //装备不存在，跳过
        if (equip == null)
        {
            CmdNewbieChangeState.Go(2000);
            yield break;
        }

        //wait for BaggageEquipPanel
        go = GameObject.Find("/新界面/全屏界面挂载点/ui_Baggage(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/3");
        while (go == null || !go.activeInHierarchy)
        {
            go = GameObject.Find("/新界面/全屏界面挂载点/ui_Baggage(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/3");
            yield return null;
        }
        // Clicking button 3 in the bag's info panel sets 1930; the code then waits for the
        // BlackSmithUI singleton.
        NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false, delegate(GameObject sender)
        {
            CmdNewbieChangeState.Go(1930);
        });

        //wait for anvil ui
        while ((step = NewBie.Step) < 1930) yield return null;
        while (BlackSmithUI.singleton == null) yield return null;
        // The EnchantUI on panels[0] is read again every frame until it exists and is active.
        EnchantUI enchantUI = BlackSmithUI.singleton.panels[0].GetComponent<EnchantUI>();
        while (enchantUI == null || !enchantUI.gameObject.activeInHierarchy)
        {
            enchantUI = BlackSmithUI.singleton.panels[0].GetComponent<EnchantUI>();
            yield return null;
        }

        //点击装备升级
        int index = 0;
        bool selected;
        // Walks all enchant items. For each one whose property name equals the fixed name, it
        // arrows the item, waits for a click, then arrows blacksmith button 1, whose click sets
        // 1940. The loop continues after a match, so every matching item gets the same guidance.
        while (index < enchantUI.items.Count)
        {
            EnchantItem item = enchantUI.items[index].GetComponent<EnchantItem>();
            if (item != null && BlackSmithUIM.GetPropertyName(item.propId) == "白狼利牙")
            {
                selected = false;
                NewbieArrow.SetNewArrow(item.gameObject, new Vector3(40.0f, -25.0f, -100.0f), GuideUI.DIRS.RightDown, delegate(GameObject sender)
                {
                    selected = true;
                });
                while (!selected) yield return null;
                go = GameObject.Find("/新界面/ui_BlackSmith(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
                while (go == null || !go.activeInHierarchy)
                {
                    go = GameObject.Find("/新界面/ui_BlackSmith(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/1");
                    yield return null;
                }
                NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false, delegate(GameObject sender)
                {
                    CmdNewbieChangeState.Go(1940);
                });
            }
            index++;
        }

        //wait for next page
        while ((step = NewBie.Step) < 1940) yield return null;
        go = GameObject.Find("/新界面/ui_BlackSmith(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/0");
        // Gives up searching if the bag closes; with no button to arrow, the step moves on.
        while ((go == null || !go.activeInHierarchy) && BaggageUI.instance != null)
        {
            go = GameObject.Find("/新界面/ui_BlackSmith(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/0");
            yield return null;
        }
        // If the search ended with go null, 1950 is set at once. An object that was found but is
        // inactive, left over when the bag closed, still gets the arrow.
        if (go == null) CmdNewbieChangeState.Go(1950);
        else NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false, delegate(GameObject sender)
        {
            CmdNewbieChangeState.Go(1950);
        });

        //wait for 炼金 panel
        while ((step = NewBie.Step) < 1950) yield return null;
        go = GameObject.Find("/新界面/全屏界面挂载点/ui_Baggage(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/0");
        // Same pattern as the blacksmith button above, here for bag info button 0, which leads to
        // 1960.
        while ((go == null || !go.activeInHierarchy) && BaggageUI.instance != null)
        {
            go = GameObject.Find("/新界面/全屏界面挂载点/ui_Baggage(Clone)/InfoPanel(Clone)/Panel/按钮(右->左)/0");
            yield return null;
        }
        if (go == null) CmdNewbieChangeState.Go(1960);
        else NewbieArrow.SetNewArrow(go, new Vector3(-105.0f, 0.0f, -100.0f), false, delegate(GameObject sender)
        {
            CmdNewbieChangeState.Go(1960);
        });

        // 波洛过来对你说话
        while ((step = NewBie.Step) < 1960) yield return null;
        // Reuses the menu added at the start of this method for the closing dialogue, and sets
        // 2000 once it has finished playing.
        menu.Play(new LPCValue[]{
            NewbieStart_Menu.CreateMenu(
                string.Format(L.NewbieStep1800_40, "[e4751b]"),
                string.Empty, 31004, L.NewbieStep1800_41),

            NewbieStart_Menu.CreateMenu(NewBie.RefitTalk(), string.Empty, 0, ME.user.GetName()),
        });
        while (menu.IsPlaying) yield return null;

        // 要进入下一阶段
        CmdNewbieChangeState.Go(2000);
    }
}
