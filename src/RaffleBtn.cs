using UnityEngine;

public class RaffleBtn : MonoBehaviour
{
  public UIEventListener listener;

  /// <summary>
  /// Registers the click listener but the handler has no body, so clicks change nothing.
  /// </summary>
  private void Start()
  {
    Scheduler.Call((Scheduler.SafeCallFunc) (() =>
    {
      this.listener = UIEventListener.Get(this.gameObject);
      this.listener.onClick += new UIEventListener.VoidDelegate(this.OnClickEventHandler);
    }));
  }

  private void OnClickEventHandler(GameObject go)
  {
  }
}
