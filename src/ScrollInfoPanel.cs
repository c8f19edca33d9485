/*
 * Drives a panel with three parts: a scrolling text list, up to three attribute readouts, and a
 * row of up to six pooled buttons. Awake, deferred through Scheduler, caches the text height and
 * collider as base values; Update then stretches both on screens narrower than 1.5:1. Text updates
 * wait in a coroutine until the label's font exists. Attribute slots follow the attribs list and
 * refresh from trigger fields registered under this instance's ID. Buttons are addressed by index,
 * and buttonCount marks how many pooled buttons are live, which every index check relies on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ScrollInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Receives the index the button had when AddButton created it.
    /// </summary>
    public delegate void ButtonClickCallBack(int index);

    /// <summary>
    /// Base values cached once in Awake; Update always derives the current size from these, so the
    /// stretching never compounds.
    /// </summary>
    private float textHeight;
    private Vector3 boxCenter;
    private Vector3 boxSize;
    public UIScrollTextList scrollText;

    /// <summary>
    /// Maps an icon texture's name to a suffix; a click plays "ef_btn_" + suffix, e.g.
    /// "icon_Return" plays "ef_btn_003". Icons with no entry play no sound.
    /// </summary>
    Dictionary<string, string> soundName = new Dictionary<string, string>()
    { {"返回","003"},
        {"icon_Return","003"},
        {"刷新","005"},
        {"公告","011"},
       {"炼化","011"},
        {"参战","011"},
         {"输入","011"},
          {"扫荡","011"},
           {"聊天","011"},
        {"休息","011"},
         {"删除","011"},
          {"馈赠","011"},
           {"通过","011"},
        {"降级","011"},
         {"抽取0","011"},
          {"抽取1","011"},
           {"添加","011"},
            {"学习","011"},
             {"拒绝0","011"},
              {"拒绝1","011"},
        {"接受","011"},
         {"遗忘","011"},
          {"神器","011"},
           {"献祭0","011"},
            {"献祭1","011"},
             {"分解","011"},
              {"保存","011"},
               {"宝藏","011"},
                {"驱逐","011"},
                 {"审核","011"},
                  {"合成","011"},
                   {"使用","011"},
                    {"降阶","011"},
                     {"挑战","011"},
                      {"createIcon","011"},
                       {"前往","011"},
                         {"领奖x1","011"},
                          {"领奖x2","011"},
                           {"领奖x3","011"},
                            {"招募","013"},
                             {"装备","014"},
                              {"卸下","015"},
                               {"升级0","016"},
         {"拼图","011"},
                               {"升级1","011"},
                                {"升級2","016"},
                                 {"提升0","017"},
{"提升1","017"},

{"强化0","017"},
{"强化1","017"},
{"出售","019"},
{"成长","021"},
{"充值","023"},
{"icon_exchange","024"},
{"兑换","024"},
{"速成","025"},
{"收获","025"},
{"领取","027"},
{"领奖","027"},
{"改造","011"},
   
    };

    //爵位属性相关因素
    private List<string> attribs = new List<string>();
    /// <summary>
    /// Slot i shows attribs[i]; slots past the attribute count are hidden.
    /// </summary>
    public GameObject[] attribObs;

    //底下按钮相关因素
    public GameObject buttonPrefab;
    /// <summary>
    /// Pool of created buttons; only the first buttonCount are live, and the rest are kept for
    /// reuse by AddButton.
    /// </summary>
    private List<GameObject> buttons = new List<GameObject>();
    private int buttonCount = 0;

    /// <summary>
    /// Deferred setup: falls back to this object's UIScrollTextList, captures the base height and
    /// collider, and hides unused attribute slots through RefreshAttrib.
    /// </summary>
    void Awake()
    {
        Scheduler.Call(() =>
        {
            if (scrollText == null)
            {
                scrollText = GetComponent<UIScrollTextList>();
            }
            textHeight = scrollText.maxHeight;
            boxCenter = GetComponent<BoxCollider>().center;
            boxSize = GetComponent<BoxCollider>().size;
            RefreshAttrib();
            // Decrements maxLines on this object's own UIScrollTextList, which may differ from an
            // assigned scrollText.
            GetComponent<UIScrollTextList>().maxLines -= 1;
        });
    }
    /// <summary>
    /// Recomputes the text area and collider every frame from the cached base values and the
    /// current aspect ratio.
    /// </summary>
    void Update()
    {
        Scheduler.Call(() =>
        {
            float rate = (float)Screen.width / Screen.height;
            if (rate >= 1.5f)
            {
                scrollText.maxHeight = textHeight;
            }
            else
            {
                // Example for 1024x768: rate 1.333, 960 / 1.333 = 720, so 80 is added to the
                // height; at exactly 1.5 the formula gives 0, so the two branches meet.
                int height = (int)Mathf.Max(0, 960f / rate - 640);
                scrollText.maxHeight = textHeight + height;
            }

            // A non-positive height means no line limit, shown here as 100000.
            scrollText.maxLines = scrollText.maxHeight > 0 ? Mathf.FloorToInt(scrollText.maxHeight / scrollText.lineHeight) : 100000;
            scrollText.UpdateText();
            BoxCollider box = GetComponent<BoxCollider>();
            if (rate >= 1.5f)
            {
                box.center = boxCenter;
                // Wide screens keep the height and widen the collider: at 1920x1080 (rate 1.778),
                // width grows by a factor of about 1.185.
                box.size = new Vector3(boxSize.x * rate / 1.5f, boxSize.y, boxSize.z);
            }
            else
            {
                // The collider grows by the same extra height as the text and its centre moves up
                // by half of it, e.g. +80 in size and +40 in y at 4:3.
                float dis = Mathf.Max(0, 960f / rate - 640) / 2;
                box.center = new Vector3(boxCenter.x, boxCenter.y + dis, boxCenter.z);
                box.size = new Vector3(boxSize.x, boxSize.y + dis * 2, boxSize.z);
            }
        });
    }

    /// <summary>
    /// Unregisters the trigger fields keyed by this instance's ID, so later attribute changes no
    /// longer call RefreshAttrib.
    /// </summary>
    public void ClearAttrib()
    {
        Logic.ME.user.dbase.RemoveTriggerField(GetInstanceID().ToString());
        attribs.Clear();
        foreach (GameObject ob in attribObs)
        {
            ob.SetActive(false);
        }
    }
    public void UpdateText(string text)
    {
        // Unity's overloaded equality makes this true for a destroyed component.
        if (this == null)
        {
            return;
        }

        // Without a label font the text cannot be laid out yet, so the update is handed to a
        // coroutine tied to this gameObject.
        if (scrollText.textLabel == null || scrollText.textLabel.font == null)
        {
            Coroutine.DispatchService(_UpdateText(text), gameObject);
        }
        else
        {
            scrollText.UpdateText(text);
        }
    }
    public void UpdateText(List<string> texts)
    {

        if (this == null)
        {
            return;
        }


        if (scrollText.textLabel == null || scrollText.textLabel.font == null)
        {
            Coroutine.DispatchService(_UpdateText(texts), gameObject);
        }
        else
        {
            scrollText.UpdateText(texts);
        }
    }

    /// <summary>
    /// Polls once per frame until the label and its font exist, then applies the text.
    /// </summary>
    IEnumerator _UpdateText(List<string> texts)
    {
        while (scrollText.textLabel == null || scrollText.textLabel.font == null)
        {
            yield return null;
        }
        scrollText.UpdateText(texts);
    }
    IEnumerator _UpdateText(string text)
    {
        while (scrollText.textLabel == null || scrollText.textLabel.font == null)
        {
            yield return null;
        }
        scrollText.UpdateText(text);
    }
    public void Clear()
    {
        scrollText.Clear();
    }


    /// <summary>
    /// Throws once three attributes are present. Each new attribute takes the next slot and
    /// registers a trigger so the value redraws when the user data changes.
    /// </summary>
    public void AddAttribInfo(string attrib, Texture icon)
    {
        if (attribs.Count >= 3)
        {
            throw new Exception("显示的属性不能超过3个");
        }

        attribs.Add(attrib);
        
        var triggerFields = new List<string>();
        triggerFields.Add(attrib);
        // "gem" also watches "bind_gem", so a change to either refreshes the readout.
        if (attrib == "gem")
        {
            triggerFields.Add("bind_gem");
        }
        Logic.ME.user.dbase.RegisterTriggerField(GetInstanceID().ToString(), triggerFields.ToArray(), new Task((para, list) =>
        {
            RefreshAttrib();
        }));

        GameObject attribOb = attribObs[attribs.Count - 1];
        attribOb.SetActive(true);
        U3DUtil.FindChild(attribOb, "icon").GetComponent<UITexture>().mainTexture = icon;
        U3DUtil.FindChild(attribOb, "icon").GetComponent<UITexture>().MakePixelPerfect();

        RefreshAttrib();
    }

    /// <summary>
    /// Writes each attribute's current value into its slot and hides the rest; it also runs from
    /// data triggers, hence the destroyed-object check.
    /// </summary>
    private void RefreshAttrib()
    {
        if (this == null)
        {
            return;
        }

        for (int i = 0; i < attribs.Count; i++)
        {
            GameObject attribOb = attribObs[i];
            attribOb.SetActive(true);
            // The bracketed hex prefix is colour markup for the label.
            U3DUtil.FindChild(attribOb, "num").GetComponent<UILabel>().text = string.Format("[ffc75a]{0}", Logic.ME.user.QueryAttrib(attribs[i]));
        }

        for (int i = attribs.Count; i < attribObs.Length; i++)
        {
            GameObject attribOb = attribObs[i];
            attribOb.SetActive(false);
        }
    }




    public void AddString(List<string> content)
    {
        foreach (string s in content)
        {
            scrollText.Add(s);
        }
        // Moves the scroll bar to value 1, the end of its range.
        scrollText.scrollBar.scrollValue = 1;
    }
    public void AddString(string content)
    {
        scrollText.Add(content);
        scrollText.scrollBar.scrollValue = 1;
    }

    /// <summary>
    /// Hides every pooled button, detaches hint effects and removes gray, then resets buttonCount
    /// so that AddButton reuses the pool from index 0.
    /// </summary>
    public void ClearButton() //清空所有按钮显示
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i] != null)
            {
                buttons[i].SetActive(false);
            }
            if (buttons[i].GetComponent<EffectHintTool>() != null)
            {
                EffectHintTool.Get(buttons[i]).DetachEffect();
            }
            if (GrayCtr.IsGray(buttons[i]))
            {
                GrayCtr.StopGray(buttons[i]);
            }
        }
        buttonCount = 0;
    }

    /// <summary>
    /// Hides the given button but only shrinks the live count, without reordering. E.g. with 3
    /// buttons, clearing index 0 leaves index 2 visible yet outside buttonCount, and the next
    /// AddButton reuses index 2.
    /// </summary>
    public void ClearButton(int index)
    {
        if (index >= buttonCount)
        {
            Debug.LogError("按钮不存在");
            return;
        }
        GameObject bt = buttons[index];
        bt.SetActive(false);
        buttonCount--;
    }

    /// <summary>
    /// Checks only the upper bound against buttonCount.
    /// </summary>
    public bool isExsitButton(int index)
    {
        if (index >= buttonCount)
        {
            return false;
        }
        else
        { return true; }
       
    }

    /// <summary>
    /// Changes visibility only; buttonCount and the click handler stay as they are.
    /// </summary>
    public void ShowButton(int index, bool isActive) //隐藏某个按钮
    {
        if (index >= buttonCount)
        {
            Debug.LogError("按钮不存在");
            return;
        }
        buttons[index].SetActive(isActive);
    }

    /// <summary>
    /// Throws at six buttons. Reuses the pooled button at buttonCount when one exists, otherwise
    /// creates one under the prefab's parent and appends it to the pool.
    /// </summary>
    public GameObject AddButton(Texture icon, ButtonClickCallBack f)
    {
        if (buttonCount >= 6)
        {
            throw new Exception("按钮数量不能超过6个");
        }

        GameObject bt = null;
        if (buttonCount < buttons.Count && buttons[buttonCount] != null)
        {
            bt = buttons[buttonCount];
        }
        else
        {
            bt = GameObjectLoader.InstantiateLayer(buttonPrefab, buttonPrefab.transform.parent);

            buttons.Add(bt);

            if (bt == null)
            {
                Debug.LogError("创建按钮失败：" + buttonPrefab);
                return null;
            }
        }

        bt.name = buttonCount.ToString();
        bt.SetActive(true);
        // Buttons run leftward in 86-unit steps from the prefab: index 2 sits at prefab x - 172.
        bt.transform.localPosition = new Vector3(buttonPrefab.transform.localPosition.x - buttonCount * 86, buttonPrefab.transform.localPosition.y, buttonPrefab.transform.localPosition.z);
        U3DUtil.FindChild(bt,"icon").GetComponent<UITexture>().mainTexture = icon;
        U3DUtil.FindChild(bt,"icon").GetComponent<UITexture>().MakePixelPerfect();
        U3DUtil.FindChild(bt,"cost").SetActive(false);
        U3DUtil.FindChild(bt, "mask").SetActive(false);

        // The handler captures this index value, not the live buttonCount.
        int index = buttonCount;

        // Replacing the CButton drops every click handler from earlier use of this pooled
        // button, also when the new use has no callback.
        if (bt.GetComponentInChildren<CButton>() != null)
        {
            var _bt = bt.GetComponentInChildren<CButton>().gameObject;
            DestroyImmediate(bt.GetComponentInChildren<CButton>());
            _bt.AddComponent<CButton>();
        }

        if (f != null)
        {
            if (bt != null && bt.GetComponentInChildren<CButton>() != null)
            {

                bt.GetComponentInChildren<CButton>().ClickHandler += (sender) =>
                {
                    // The gray state is checked at click time, so EnableButton(index, false)
                    // blocks the callback without removing the handler.
                    if (!GrayCtr.IsGray(buttons[index]))
                    {
                        f(index);
                        // The sound plays only after the callback has run, and only when the
                        // icon's name is listed in soundName.
                        if (icon != null && !string.IsNullOrEmpty(icon.name) && soundName.ContainsKey(icon.name))
                        {
							SoundPlay.Play( "ef_btn_" + soundName[icon.name],false,false);
                        }
                    }
                };
            }
        }
        buttonCount++;
        return bt;
    }

    /// <summary>
    /// Toggles gray, which the click handler treats as disabled; it also sets the button active
    /// unless isHide is true, so a button hidden by ShowButton shows again.
    /// </summary>
    public void EnableButton(int index, bool enable, bool isHide = false)
    {
        if (index >= buttonCount)
        {
            Debug.LogError("按钮不存在");
            return;
        }
        GameObject ob = buttons[index];
        if (enable)
        {
            GrayCtr.StopGray(ob);
        }
        else
        {
            GrayCtr.StartGray(ob);
        }

        ob.gameObject.SetActive(!isHide);


    }

    /// <summary>
    /// Shows the cost panel with icon and number, then shifts the panel right as the digit count
    /// grows.
    /// </summary>
    public void SetButtonCost(int index, int cost, Texture icon)
    {
        if (index >= buttonCount || buttons[index] == null)
        {
            Debug.LogError("按钮不存在");
            return;
        }
        GameObject bt = buttons[index];
        U3DUtil.FindChild(bt, "cost").SetActive(true);
        U3DUtil.FindChild(bt, "cost/icon").GetComponent<UITexture>().mainTexture = icon;
		U3DUtil.FindChild(bt, "cost/icon").GetComponent<UITexture>().gameObject.SetActive(true);
        U3DUtil.FindChild(bt, "cost/icon").GetComponent<UITexture>().MakePixelPerfect();
        U3DUtil.FindChild(bt, "cost/num").GetComponent<UILabel>().text = cost.ToString();

        Transform panel = U3DUtil.FindChild(bt,"cost").transform;

        // 8 units per digit beyond the first, capped at 32: cost 7 gives 0, 250 gives 16, 12345
        // gives 32; negative costs give 0.
        int dis = 0;
        if (cost < 10)
        {
            dis = 0;
        }
        else if (cost < 100)
        {
            dis = 8;
        }
        else if (cost < 1000)
        {
            dis = 16;
        }
        else if (cost < 10000)
        {
            dis = 24;
        }
        else
        {
            dis = 32;
        }
        panel.localPosition = new Vector3(dis, panel.localPosition.y, panel.localPosition.z);
    }
    /// <summary>
    /// Shows the cost panel with a text label in place of the icon and number, at a fixed offset of
    /// 25.
    /// </summary>
    public void SetButtonShowFree(int index)
    {
        if (index >= buttonCount || buttons[index] == null)
        {
            Debug.LogError("按钮不存在");
            return;
        }

        GameObject bt = buttons[index];
        U3DUtil.FindChild(bt, "cost").SetActive(true);
       U3DUtil.FindChild(bt, "cost/icon").GetComponent<UITexture>().gameObject.SetActive(false);
        U3DUtil.FindChild(bt, "cost/num").GetComponent<UILabel>().text = L.ScrollInfoPanel_1;

        Transform panel = U3DUtil.FindChild(bt, "cost").transform;

        int dis = 25;

        panel.localPosition = new Vector3(dis, panel.localPosition.y, panel.localPosition.z);
    }
    /// <summary>
    /// Hides the cost panel and blanks its icon and text; the panel's position is left for the next
    /// SetButtonCost to set.
    /// </summary>
    public void ClearButtonCost(int index)
    {
        if (index >= buttonCount || buttons[index] == null)
        {
            Debug.LogError("按钮不存在");
            return;
        }


        GameObject bt = buttons[index];
        U3DUtil.FindChild(bt, "cost").SetActive(false);
        U3DUtil.FindChild(bt, "cost/icon").GetComponent<UITexture>().mainTexture = null;
        U3DUtil.FindChild(bt, "cost/num").GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// Returns the pooled button object, or null with an error log when the index is not below
    /// buttonCount.
    /// </summary>
    public GameObject GetButton(int index)
    {
        if (index >= buttonCount)
        {
            Debug.LogError("按钮不存在");
            return null;
        }

        return buttons[index];


    }
}
