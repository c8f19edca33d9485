/*
 * Fetches this object's UIEventListener in a scheduled call, keeps it in listener and subscribes
 * OnClickEventHandler to clicks.
 */
using UnityEngine;

public class RaffleBtn : MonoBehaviour
{
  public UIEventListener listener;

  private void Start()
  {
    Scheduler.Call(() =>
    {
      this.listener = UIEventListener.Get(this.gameObject);
      this.listener.onClick += this.OnClickEventHandler;
    });
  }

  private void OnClickEventHandler(GameObject go)
  {
  }
}
