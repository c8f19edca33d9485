/*
 * Drives one selectable jigsaw set entry. SetData fills its name, icon and suitId from a data row.
 * A click makes the entry the single static selectedItem, clears the previous entry's highlight
 * and writes this entry's name into the dialog's selectName label.
 */
using UnityEngine;

public class JigsawSelectItem : MonoBehaviour
{
  /// <summary>
  /// Shared by all entries; JigsawActivityDialog reads it on confirm to get suitId.
  /// </summary>
  public static JigsawSelectItem selectedItem = null;
  public int suitId;
  private UITexture icon;
  private UILabel jigsawName;
  private GameObject selectedOb;

  private void Awake()
  {
    Scheduler.Call(() =>
    {
      this.jigsawName = U3DUtil.FindChildDeep(this.gameObject, "Name").GetComponent<UILabel>();
      this.icon = U3DUtil.FindChildDeep(this.gameObject, "Icon").GetComponent<UITexture>();
      this.selectedOb = U3DUtil.FindChildDeep(this.gameObject, "selectOb");
    });
  }

  private void OnClick()
  {
    this.SetSelected(true);
  }

  public void SetSelected(bool selected)
  {
    if (selected)
    {
      // Deselecting the old entry also writes its name to the label, and this entry's name then
      // overwrites it.
      if (JigsawSelectItem.selectedItem != null)
        JigsawSelectItem.selectedItem.SetSelected(false);
      SoundPlay.Play("ef_btn_001", false, false);
      JigsawSelectItem.selectedItem = this;
    }
    this.selectedOb.SetActive(selected);
    if (this.jigsawName == null)
      return;
    JigsawActivityDialog.singleton.selectName.text = string.Format("[ffc75a]{0}", this.jigsawName.text);
  }

  public void SetData(IRow row)
  {
    if (row == null)
      return;
    this.suitId = row.Query<int>("suit");
    string iconName = row.Query<string>("tag_icon");
    // The name and icon fields are filled by Awake's scheduled callback, so both are checked
    // before use.
    if (this.jigsawName != null)
      this.jigsawName.text = row.Query<string>("name");
    ResourceCtr.DownLoad(TextureLoader.GetItemIconTexture(iconName), ob =>
    {
      if (this.icon == null)
        return;
      this.icon.GetComponent<UITexture>().mainTexture = ob as Texture;
    }, ResourceCtr.PRIORITY.NORMAL, 0);
  }
}
