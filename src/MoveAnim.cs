/*
 * Tweens its object with iTween from wherever it sits at start to destPos, in world space when
 * isWorld is set and in local space otherwise. Start records the origin in a scheduled call and
 * begins the move, and iTween then feeds each interpolated position to OnMoveUpdate.
 */
using UnityEngine;

public class MoveAnim : MonoBehaviour
{
  public float factor = 0.5f;
  public float delay;
  public bool isWorld;
  public Vector3 orginPos;
  /// <summary>
  /// Read in the same space that isWorld selects.
  /// </summary>
  public Vector3 destPos;
  public iTween.EaseType type = iTween.EaseType.easeOutBack;
  public float time = 0.5f;

  private void Start()
  {
    Scheduler.Call(() =>
    {
      Vector3 position;
      if (this.isWorld)
        position = this.transform.position;
      else
        position = this.transform.localPosition;
      this.orginPos = new Vector3(position.x, position.y, position.z);
      this.StartMove();
    });
  }

  public void StartMove()
  {
    iTween.ValueTo(this.gameObject, iTween.Hash("from", this.orginPos, "to", this.destPos, "easetype", this.type, "delay", this.delay, "time", this.time, "onstart", "OnStart", "onupdate", "OnMoveUpdate"));
  }

  private void OnStart()
  {
  }

  /// <summary>
  /// iTween passes the interpolated position here each frame.
  /// </summary>
  private void OnMoveUpdate(Vector3 position)
  {
    if (this.isWorld)
      this.gameObject.transform.position = position;
    else
      this.gameObject.transform.localPosition = position;
  }
}
