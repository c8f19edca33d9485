/*
 * Plays a scale pop with iTween. StartPopup derives start and end scales from the current scale
 * and factor, and each tween update writes the scale. With isAuto set it starts itself from a
 * scheduled Start; otherwise a caller such as LoopCirle invokes StartPopup.
 */
using UnityEngine;

public class PopupAnim : MonoBehaviour
{
  public float factor = 0.5f;
  public float delay;
  public bool isRevert;
  private Vector3 orginScale;
  private Vector3 destScale;
  public iTween.EaseType type = iTween.EaseType.easeOutBack;
  public float time = 0.5f;
  public bool isAuto = true;

  private void Awake()
  {
    this.gameObject.SetActive(false);
    this.gameObject.SetActive(true);
  }

  private void Start()
  {
    Scheduler.Call(() =>
    {
      if (!this.isAuto)
        return;
      this.StartPopup();
    });
  }

  private void Init()
  {
    // The current scale is the reference for both branches. With scale 1 and factor 0.5, a normal
    // pop grows from 0.5 to 1 and a reverted one shrinks from 1 to 0.5. Calling again mid-tween
    // uses the partial scale as that reference.
    if (this.isRevert)
    {
      this.orginScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
      this.destScale = this.orginScale * this.factor;
    }
    else
    {
      this.destScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
      this.orginScale = this.destScale * this.factor;
    }
    this.transform.localScale = this.orginScale;
  }

  public void StartPopup()
  {
    this.Init();
    iTween.ValueTo(this.gameObject, iTween.Hash("from", this.orginScale, "to", this.destScale, "easetype", this.type, "delay", this.delay, "time", this.time, "onupdate", "OnPopupUpdate"));
  }

  private void OnPopupUpdate(Vector3 size)
  {
    this.gameObject.transform.localScale = size;
  }
}
