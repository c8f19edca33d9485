/*
 * Shows a dialog that lists up to five jigsaw puzzle sets for one activity type, then opens the
 * jigsaw screen for the set the player picks. Show marks the dialog as showing and loads the
 * prefab asynchronously. It instantiates the prefab under the scene's Model object and calls
 * ShowSelectItems, which clones a row template for each data row and attaches a JigsawSelectItem
 * to it. Selection lives in the static JigsawSelectItem.selectedItem: the items write it and
 * ConfirmClick reads it. The items also write this dialog's selectName label through the singleton
 * set in Awake. Confirming loads the jigsaw prefab, passes it the stored activity type and the
 * selected suit, and destroys the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JigsawActivityDialog : MonoBehaviour
{
  /// <summary>
  /// Set in Show before the prefab has loaded, and cleared only by the call OnDestroy schedules, so
  /// it covers the whole loading time.
  /// </summary>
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
  /// <summary>
  /// Lists longer than this are not shown at all. It also equals firstPos's length, so every
  /// accepted count maps to an entry there.
  /// </summary>
  private int MAX_ITEM_NUM = 5;
  /// <summary>
  /// Left-most base x for each list length, indexed by item count minus one. ShowSelectItems shifts
  /// it by the spread, so two items land at -55 - 15 = -70 and then -70 + 140 = 70.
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
    // Setup runs through Scheduler.Call. It makes this instance the singleton that the select
    // items write to, and both close and cancel destroy the dialog without choosing a set.
    Scheduler.Call(() =>
    {
      JigsawActivityDialog.singleton = this;
      this.closeBtn.ClickHandler += sender => Destroy(this.gameObject);
      this.cancelBtn.ClickHandler += sender => Destroy(this.gameObject);
      this.confirmBtn.ClickHandler += this.ConfirmClick;
      if (this.tips != null)
        this.tips.text = L.JigsawActivityDialog_2;
      if (this.desc == null)
        return;
      this.desc.text = L.JigsawActivityDialog_3;
    });
  }

  public static void Show(JigsawActivityType style)
  {
    JigsawActivityDialog.isShowing = true;
    ResourceCtr.DownLoad("prefabs/dialog/ui_JigsawActivityDialog", prefab =>
    {
      GameObjectLoader.InstantiateLayer(prefab as GameObject, GameObject.Find("Model").transform).GetComponent<JigsawActivityDialog>().ShowSelectItems(style);
    }, ResourceCtr.PRIORITY.HIGHT, 300);
  }

  /// <summary>
  /// Types other than the three handled leave iconId empty. The icon stays hidden until the texture
  /// loads, and the callback checks the label still exists since the dialog may be destroyed first.
  /// </summary>
  private void ShowTipsIcon(JigsawActivityType style)
  {
    string iconId = string.Empty;
    if (style == JigsawActivityType.GangMedal)
      iconId = "31011";
    else if (style == JigsawActivityType.Tournament)
      iconId = "31008";
    else if (style == JigsawActivityType.CrossWar)
      iconId = "31008";
    this.tipsIcon.alpha = 0.0f;
    ResourceCtr.DownLoad("Textures/monsterHalfIcon/monsterhalficon_" + iconId, ob =>
    {
      if (this.tipsIcon == null)
        return;
      this.tipsIcon.mainTexture = ob as Texture;
      this.tipsIcon.alpha = 1f;
    }, ResourceCtr.PRIORITY.NORMAL, 0);
  }

  public void ShowSelectItems(JigsawActivityType style)
  {
    this.ShowTipsIcon(style);
    this.activityType = style;
    List<IRow> jigsawData = Logic.JigsawM.GetActivityJigsawData(style);
    // Sorts ascending by sort, then by suit, and returns 0 only when both are equal. So two rows
    // with sort 1 and suits 4 and 2 come out with suit 2 first.
    jigsawData.Sort((x, y) =>
    {
      if (x.Query<int>("sort") > y.Query<int>("sort"))
        return 1;
      if (x.Query<int>("sort") == y.Query<int>("sort") && x.Query<int>("suit") > y.Query<int>("suit"))
        return 1;
      return x.Query<int>("sort") == y.Query<int>("sort") && x.Query<int>("suit") == y.Query<int>("suit") ? 0 : -1;
    });
    // An empty list, or one with more than MAX_ITEM_NUM rows, leaves the panel without items,
    // although the tips icon has already been requested.
    if (jigsawData == null || jigsawData.Count == 0 || jigsawData.Count > this.MAX_ITEM_NUM)
      return;
    Vector3 localPosition = this.itemOb.transform.localPosition;
    for (int index = 0; index < jigsawData.Count; ++index)
    {
      // The template itemOb is cloned and then activated. Each clone keeps the template's y and z,
      // and only x is computed below.
      GameObject cloneItem = GameObjectLoader.InstantiateLayer(this.itemOb, this.panel);
      IRow row = jigsawData[index];
      if (cloneItem != null)
      {
        cloneItem.SetActive(true);
        // Spacing widens by 10 for every item below five. With 3 items, spread is 10 and the step
        // is 130, so x is -110 - 10 = -120, then 10 and 140. With 5 items, spread is 0 and the step
        // is 110.
        int spread = (jigsawData.Count - this.MAX_ITEM_NUM) * -5;
        cloneItem.transform.localPosition = new Vector3(this.firstPos[jigsawData.Count - 1] - spread + (110 + 2 * spread) * index, localPosition.y, localPosition.z);
        if (row != null)
          cloneItem.AddComponent<JigsawSelectItem>().SetData(row);
      }
    }
  }

  private void ConfirmClick(GameObject sender)
  {
    // With nothing chosen, only a message is shown and the dialog stays open.
    if (JigsawSelectItem.selectedItem == null)
    {
      MessageM.ShowMessage(L.JigsawActivityDialog_4);
    }
    else
    {
      // The jigsaw screen is hosted under the full-screen hard point when one exists, and
      // otherwise under the scene object found by name. Both callbacks read activityType and the
      // static selected item rather than any of the dialog's UI.
      if (FullScreenHardPoint.instance != null)
      {
        FullScreenUICtr.Open("prefabs/Jigsaw/Jigsaw", prefab =>
        {
          GameObject hardPoint = FullScreenHardPoint.instance.gameObject;
          if (hardPoint == null)
            return;
          GameObject go = GameObjectLoader.Instantiate(prefab, hardPoint.transform);
          if (go == null || go.GetComponent<JigsawUI>() == null)
            return;
          go.GetComponent<JigsawUI>().ShowActivityJigsaw(this.activityType, JigsawSelectItem.selectedItem.suitId);
        });
      }
      else
      {
        ResourceCtr.DownLoad("prefabs/Jigsaw/Jigsaw", prefab =>
        {
          GameObject parent = GameObject.Find("新界面");
          if (parent == null)
            return;
          GameObject go = GameObjectLoader.InstantiateLayer(prefab as GameObject, parent.transform);
          if (go == null || go.GetComponent<JigsawUI>() == null)
            return;
          go.GetComponent<JigsawUI>().ShowActivityJigsaw(this.activityType, JigsawSelectItem.selectedItem.suitId);
        }, ResourceCtr.PRIORITY.HIGHT, 0);
      }
      // The dialog closes as soon as the load has been started. The callbacks above depend only on
      // this component's fields, not on its UI.
      Destroy(this.gameObject);
    }
  }

  private void OnDestroy()
  {
    Scheduler.Call(() => JigsawActivityDialog.isShowing = false);
  }
}
