/*
 * Animates the rating emblem on the instance report and lights its three grade icons. Start,
 * deferred through Scheduler.Call, takes the current scale as the target and rescales the object
 * by magicFactor. It tweens the object back over magicTime after magicDelay and then calls
 * OnMsgComming. OnMsgComming compares the old and new score mappings for each grade. A grade
 * already held shows its lit sprite at once, while a grade just earned (old 0, new 1) is lit later
 * by _LightIcon.
 */
using System.Collections;
using Logic;
using Logic.LPC;

using UnityEngine;

public class MagicAnim : MonoBehaviour {

    public static MagicAnim instance;
    public float magicDelay = 0.1f;
    public float magicTime = 0.2f;
    public iTween.EaseType magicAnimType = iTween.EaseType.easeOutBack;
    public GameObject perfectIcon;
    public GameObject advIcon;
    public GameObject normalIcon;
    /// <summary>
    /// Starting scale multiplier for the emblem. For example, 3 starts at three times the final
    /// size.
    /// </summary>
    public float magicFactor;
    private Vector3 orginMagicScale;
    private Vector3 destMagicScale;


    public void OnMsgComming() {
        LPCValue score = InstanceM.GetInstanceScore();
        // Without a score, all three icons stay in their unlit state.
        if (score == null) return;

        LPCMapping old = score.AsMapping["old_value"].AsMapping;
        LPCMapping data = score.AsMapping["new_value"].AsMapping;

        // The grade keys are localized strings from L. A nonzero old value means the grade was
        // already earned, so it needs no animation.
        if (old[L.InstanceReport_5].AsInt != 0) {
            normalIcon.GetComponent<UISprite>().spriteName = "蓝";
        }
        else {
            // A grade is lit only when the new value is exactly 1. Any other value leaves the icon
            // unlit.
            if (data[L.InstanceReport_5].AsInt == 1)
                Coroutine.DispatchService(_LightIcon(normalIcon), this.gameObject, null);
        }

        if (old[L.InstanceReport_6].AsInt != 0) {
            advIcon.GetComponent<UISprite>().spriteName = "白";
        }
        else {
            if (data[L.InstanceReport_6].AsInt == 1)
                Coroutine.DispatchService(_LightIcon(advIcon), this.gameObject, null);
        }

        if (old[L.InstanceReport_7].AsInt != 0) {
            perfectIcon.GetComponent<UISprite>().spriteName = "金";
        }
        else {
            if (data[L.InstanceReport_7].AsInt == 1)
                Coroutine.DispatchService(_LightIcon(perfectIcon), this.gameObject, null);
        }

    }

    void Start() {

        Scheduler.Call(delegate {
            destMagicScale = new Vector3(gameObject.transform.localScale.x,
                    gameObject.transform.localScale.y, gameObject.transform.localScale.z);

            // Multiplying a copy of the current scale keeps the target intact for the tween.
            orginMagicScale = destMagicScale * magicFactor;

            gameObject.transform.localScale = orginMagicScale;

            iTween.ValueTo(this.gameObject, iTween.Hash(
                   "delay", magicDelay,
                   "from", orginMagicScale,
                   "to", destMagicScale,
                   "easetype", magicAnimType,
                   "onupdate", "OnMagicEventHandler",
                   "time", magicTime));

            // Called after the tween has been queued so the delays of _LightIcon line up with it.
            OnMsgComming();
        });
    }

    private void OnMagicEventHandler(Vector3 size) {
        gameObject.transform.localScale = size;
    }

    private IEnumerator _LightIcon(GameObject ob) {

        // The wait ends half a second after the emblem tween finishes. With the defaults 0.1 and
        // 0.2 it is 1000*(0.1+0.2+0.5) = 800 ms.
        yield return new WaitForMSeconds(1000 * (magicDelay + magicTime + 0.5f));
        // The icon is matched by reference to pick its sprite name. Any other object changes
        // nothing.
        if (ob == normalIcon) {
            normalIcon.GetComponent<UISprite>().spriteName = "蓝";
        }
        else if (ob == advIcon) {
            advIcon.GetComponent<UISprite>().spriteName = "白";
        }
        else if (ob == perfectIcon) {
            perfectIcon.GetComponent<UISprite>().spriteName = "金";
        }
    }
}
