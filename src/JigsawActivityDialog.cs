using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dialog listing up to five puzzle sets for an event; confirming opens the jigsaw screen for the
/// chosen set.
/// </summary>
public class JigsawActivityDialog : MonoBehaviour
{
  public static bool isShowing = false;
  public CButton closeBtn;
  public CButton cancelBtn;
  public CButton confirmBtn;
  public UILabel tips;
  public UILabel desc;
  public UILabel selectName;
  public UITexture tipsIcon;
  public GameObject itemOb;
  public Transform panel;
  public static JigsawActivityDialog singleton;
  private int MAX_ITEM_NUM = 5;
  /// <summary>
  /// Left x of the first item for 1 to 5 items, indexed by count minus one.
  /// </summary>
  private int[] firstPos = new int[5]
  {
    0,
    -55,
    -110,
    -165,
    -220
  };
  private JigsawActivityType activityType;

  private void Awake()
  {
    Scheduler.Call((Scheduler.SafeCallFunc) (() =>
    {
      JigsawActivityDialog.singleton = this;
      this.closeBtn.ClickHandler += (CButton.Click) (sender => UnityEngine.Object.Destroy((UnityEngine.Object) this.gameObject));
      this.cancelBtn.ClickHandler += (CButton.Click) (sender => UnityEngine.Object.Destroy((UnityEngine.Object) this.gameObject));
      this.confirmBtn.ClickHandler += new CButton.Click(this.ConfirmClick);
      if ((UnityEngine.Object) this.tips != (UnityEngine.Object) null)
        this.tips.text = L.JigsawActivityDialog_2;
      if (!((UnityEngine.Object) this.desc != (UnityEngine.Object) null))
        return;
      this.desc.text = L.JigsawActivityDialog_3;
    }));
  }

  public static void Show(JigsawActivityType style)
  {
    JigsawActivityDialog.isShowing = true;
    ResourceCtr.DownLoad("prefabs/dialog/ui_JigsawActivityDialog", (ResourceCtr.DownLoadHook) (prefab =>
    {
      JigsawActivityDialog component = GameObjectLoader.InstantiateLayer(prefab as GameObject, GameObject.Find("Model").transform).GetComponent<JigsawActivityDialog>();
      component.ShowSelectItems(style);
    }), ResourceCtr.PRIORITY.HIGHT, 300);
  }

  /// <summary>
  /// Types other than the three handled leave str empty. The icon stays hidden until the texture
  /// loads, and the callback checks the label still exists since the dialog may be destroyed first.
  /// </summary>
  private void ShowTipsIcon(JigsawActivityType style)
  {
    string str = string.Empty;
    if (style == JigsawActivityType.GangMedal)
      str = "31011";
    else if (style == JigsawActivityType.Tournament)
      str = "31008";
    else if (style == JigsawActivityType.CrossWar)
      str = "31008";
    this.tipsIcon.alpha = 0.0f;
    ResourceCtr.DownLoad("Textures/monsterHalfIcon/monsterhalficon_" + str, (ResourceCtr.DownLoadHook) (ob =>
    {
      if (!((UnityEngine.Object) this.tipsIcon != (UnityEngine.Object) null))
        return;
      this.tipsIcon.mainTexture = ob as Texture;
      this.tipsIcon.alpha = 1f;
    }), ResourceCtr.PRIORITY.NORMAL, 0);
  }

  public void ShowSelectItems(JigsawActivityType style)
  {
    this.ShowTipsIcon(style);
    this.activityType = style;
    List<IRow> jigsawData = Logic.JigsawM.GetActivityJigsawData(style);
    jigsawData.Sort((Comparison<IRow>) ((x, y) =>
    {
      if (x.Query<int>("sort") > y.Query<int>("sort"))
        return 1;
      if (x.Query<int>("sort") == y.Query<int>("sort") && x.Query<int>("suit") > y.Query<int>("suit"))
        return 1;
      return x.Query<int>("sort") == y.Query<int>("sort") && x.Query<int>("suit") == y.Query<int>("suit") ? 0 : -1;
    }));
    // Zero items, or more than MAX_ITEM_NUM, shows nothing, since firstPos covers only 1 to 5.
    if (jigsawData == null || jigsawData.Count == 0 || jigsawData.Count > this.MAX_ITEM_NUM)
      return;
    Vector3 localPosition = this.itemOb.transform.localPosition;
    for (int index = 0; index < jigsawData.Count; ++index)
    {
      GameObject gameObject1 = GameObjectLoader.InstantiateLayer(this.itemOb, this.panel);
      IRow row = jigsawData[index];
      if ((UnityEngine.Object) gameObject1 != (UnityEngine.Object) null)
      {
        gameObject1.SetActive(true);
        // Spacing widens by 10 for every item below five. With 3 items, num is 10 and the step is
        // 130, so x is -110 - 10 = -120, then 10 and 140. With 5 items, num is 0 and the step is
        // 110.
        int num = (jigsawData.Count - this.MAX_ITEM_NUM) * -5;
        gameObject1.transform.localPosition = new Vector3((float) (this.firstPos[jigsawData.Count - 1] - num + (110 + 2 * num) * index), localPosition.y, localPosition.z);
        if (row != null)
          gameObject1.AddComponent<JigsawSelectItem>().SetData(row);
      }
    }
  }

  private void ConfirmClick(GameObject sender)
  {
    if ((UnityEngine.Object) JigsawSelectItem.selectedItem == (UnityEngine.Object) null)
    {
      MessageM.ShowMessage(L.JigsawActivityDialog_4);
    }
    else
    {
      // Uses the full-screen host when present, otherwise the named scene root. Either way the
      // dialog is destroyed at once and the callbacks read the static selectedItem.
      if ((UnityEngine.Object) FullScreenHardPoint.instance != (UnityEngine.Object) null)
      {
        FullScreenUICtr.Open("prefabs/Jigsaw/Jigsaw", (FullScreenUICtr.OpenFunc) (prefab =>
        {
          GameObject gameObject = ((Component) FullScreenHardPoint.instance).gameObject;
          if ((UnityEngine.Object) gameObject == (UnityEngine.Object) null)
            return;
          GameObject go = GameObjectLoader.Instantiate(prefab, gameObject.transform);
          if (!((UnityEngine.Object) go != (UnityEngine.Object) null) || !((UnityEngine.Object) go.GetComponent<JigsawUI>() != (UnityEngine.Object) null))
            return;
          go.GetComponent<JigsawUI>().ShowActivityJigsaw(this.activityType, JigsawSelectItem.selectedItem.suitId);
        }));
      }
      else
      {
        ResourceCtr.DownLoad("prefabs/Jigsaw/Jigsaw", (ResourceCtr.DownLoadHook) (prefab =>
        {
          GameObject parent = GameObject.Find("新界面");
          if ((UnityEngine.Object) parent == (UnityEngine.Object) null)
            return;
          GameObject go = GameObjectLoader.InstantiateLayer(prefab as GameObject, parent.transform);
          if (!((UnityEngine.Object) go != (UnityEngine.Object) null) || !((UnityEngine.Object) go.GetComponent<JigsawUI>() != (UnityEngine.Object) null))
            return;
          go.GetComponent<JigsawUI>().ShowActivityJigsaw(this.activityType, JigsawSelectItem.selectedItem.suitId);
        }), ResourceCtr.PRIORITY.HIGHT, 0);
      }
      UnityEngine.Object.Destroy((UnityEngine.Object) this.gameObject);
    }
  }

  private void OnDestroy()
  {
    // Deferred through Scheduler, so isShowing stays true until that call runs.
    Scheduler.Call((Scheduler.SafeCallFunc) (() => JigsawActivityDialog.isShowing = false));
  }
}
