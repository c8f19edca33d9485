/*
 * Pops an icon in. After Scheduler.Call it stores the current scale, enlarges the object by
 * iconFactor, dims its UISprite to 0.1 alpha, and tweens back to the stored scale after iconDelay.
 */
using UnityEngine;

public class MagicItemAnim : MonoBehaviour {

    public float iconDelay = 0.1f;
    public float iconFactor = 2;
    public iTween.EaseType iconAnimType = iTween.EaseType.easeOutBack;

    private Vector3 orginIconScale;
    private Vector3 destIconScale;
    public float iconTime = 0.2f;	

    void Start() {
        Scheduler.Call(delegate {
            destIconScale = new Vector3(transform.localScale.x,
                                        transform.localScale.y, transform.localScale.z);

            // With the default factor of 2, a scale of (1,1,1) starts at (2,2,2).
            orginIconScale = destIconScale * iconFactor;

            gameObject.transform.localScale = orginIconScale;
            GetComponent<UISprite>().alpha = 0.1f;
            iTween.ValueTo(this.gameObject, iTween.Hash(
                   "delay", iconDelay,
                   "from", orginIconScale,
                   "to", destIconScale,
                   "easetype", iconAnimType,
                   "onstart", "init",
                   "onupdate", "OnSizeEventHandler",
                   "time", iconTime));
        });
    }

    void init() {

    }

    private void OnSizeEventHandler(Vector3 size) {
        // Every tween update restores full alpha, so the sprite is faint only until the tween
        // begins.
        GetComponent<UISprite>().alpha = 1f;
        gameObject.transform.localScale = size;
    }
}
