/*
 * Plays a shrink-in effect on this object. Inside Scheduler.Call it stores the current scale as
 * the target and enlarges the object by multiScale. It then tweens the object back to that scale
 * over 0.15 seconds, starting after delay, and sets its UISprite to full opacity when the tween
 * starts.
 */
using UnityEngine;

public class CrossAnimEffect : MonoBehaviour {
    private Vector3 orginScale;
    private Vector3 destScale;
    public UITexture headIcon;
    public float multiScale = 2f;
    public iTween.EaseType type = iTween.EaseType.easeOutBack;
    public float delay = 0.4f;

    void Start() {
        Scheduler.Call (delegate {
            // The real scale has to be read before the next lines overwrite it. For example, a
            // scale of (1,1,1) with multiScale 2 starts at (2,2,2) and ends at (1,1,1).
            destScale = gameObject.transform.localScale;
            orginScale = new Vector3(destScale.x * multiScale, destScale.y * multiScale, destScale.z * multiScale);
            gameObject.transform.localScale = orginScale;

            iTween.ValueTo(gameObject, iTween.Hash(
                "delay", delay,
                "from", orginScale,
                "to", destScale,
                "easetype", type,
                "onstart", "onStart",
                "oncomplete", "onComplete",
                "onupdate", "ScaleSprite",
                "time", 0.15f));
        });
    }

    private void onStart() {
        gameObject.GetComponent<UISprite>().alpha = 1;
    }

    private void onComplete() {

    }

    private void ScaleSprite(Vector3 size) {
        gameObject.transform.localScale = size;
    }
}
