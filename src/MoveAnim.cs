using UnityEngine;

/// <summary>
/// Tweens position from where the object starts to destPos, in world or local space per isWorld.
/// </summary>
public class MoveAnim : MonoBehaviour
{
  public float factor = 0.5f;
  public float delay;
  public bool isWorld;
  public Vector3 orginPos;
  public Vector3 destPos;
  public iTween.EaseType type = iTween.EaseType.easeOutBack;
  public float time = 0.5f;

  private void Start()
  {
    // The start position is read inside the scheduled call, so it is taken as the object stands at
    // that point, not when Start runs.
    Scheduler.Call((Scheduler.SafeCallFunc) (() =>
    {
      Vector3 localPosition;
      if (this.isWorld)
        localPosition = this.transform.position;
      else
        localPosition = this.transform.localPosition;
      this.orginPos = new Vector3(localPosition.x, localPosition.y, localPosition.z);
      this.StartMove();
    }));
  }

  public void StartMove()
  {
    iTween.ValueTo(this.gameObject, iTween.Hash((object) "from", (object) this.orginPos, (object) "to", (object) this.destPos, (object) "easetype", (object) this.type, (object) "delay", (object) this.delay, (object) "time", (object) this.time, (object) "onstart", (object) "OnStart", (object) "onupdate", (object) "OnMoveUpdate"));
  }

  private void OnStart()
  {
  }

  /// <summary>
  /// iTween passes the interpolated Vector3 here each frame. The parameter is a position despite
  /// its name.
  /// </summary>
  private void OnMoveUpdate(Vector3 size)
  {
    if (this.isWorld)
      this.gameObject.transform.position = size;
    else
      this.gameObject.transform.localPosition = size;
  }
}
