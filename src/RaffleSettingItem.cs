/*
 * Shows one raffle setting option as a checkbox whose label is built from the count encoded in
 * itemId. Checked mutex items act as a radio group through the static lastItem, and a value saved
 * in PlayerPrefs under itemId restores the checkbox in Start.
 */
using UnityEngine;

public class RaffleSettingItem : MonoBehaviour
{
  private static RaffleSettingItem lastItem;
  public UILabel content;
  public CheckBox box;
  public string itemId;
  public bool selected;
  public bool isMutex;

  private void Start()
  {
    Scheduler.Call(() =>
    {
      this.box.OnBoxSelectedEvent += isSelected =>
      {
        this.selected = isSelected;
        // Unchecking, or any non-mutex item, leaves lastItem alone; checking a mutex item unchecks
        // the one checked before it.
        if (!this.selected || !this.isMutex)
          return;
        if (RaffleSettingItem.lastItem != null && RaffleSettingItem.lastItem != this)
          RaffleSettingItem.lastItem.box.IsSelected = false;
        RaffleSettingItem.lastItem = this;
      };
      this.SetContent();
      // A stored 1 means checked and any other stored number unchecks the box; a missing key
      // leaves it as it is.
      if (string.IsNullOrEmpty(this.itemId) || !PlayerPrefs.HasKey(this.itemId))
        return;
      this.box.IsSelected = PlayerPrefs.GetInt(this.itemId) == 1;
    });
  }

  public void SetContent()
  {
    if (string.IsNullOrEmpty(this.itemId))
      return;
    int gambelTimes = this.GetGambelTimes(this.itemId);
    if (gambelTimes == 0)
    {
      this.content.text = "[ffc75a]" + L.RaffleSettingItem_1;
    }
    else
    {
      if (gambelTimes == 1)
      {
        this.content.text = "[ffc75a]" + L.RaffleSettingItem_2;
        return;
      }
      int cost = 0;
      string tag = L.RaffleSettingItem_3;
      // Counts above 1 take their cost and tag from the formula. Without a result, the label shows
      // cost 0 and the default tag.
      Logic.LPC.LPCValue costInfo = ScriptM.Formula<Logic.LPC.LPCValue>("CALC_INSTANCE_GAMBEL_COST", gambelTimes);
      if (costInfo != null)
      {
        cost = costInfo.AsMapping["cost"].AsInt;
        tag = costInfo.AsMapping["tag"].AsString;
      }
      this.content.text = string.Format(L.RaffleSettingItem_4, gambelTimes, cost, tag);
    }
  }

  public void SetGo(bool isSelected)
  {
    this.box.go.gameObject.SetActive(isSelected);
  }

  /// <summary>
  /// key needs an underscore so that parts[1] exists. The text between the first and second
  /// underscore is parsed, so "x_10" gives 10 and "x_ab" gives 0.
  /// </summary>
  private int GetGambelTimes(string key)
  {
    int result = 0;
    string[] parts = key.Split('_');
    int.TryParse(parts[1], out result);
    return result;
  }
}
