/*
 * Makes a sprite glow and spin. Each time the object is enabled, it looks up its UISprite after
 * Scheduler.Call and, if one exists, starts two per-frame coroutines. One pulses alpha between min
 * and max by internalValue per frame; the other rotates the object around z at rollSpeed degrees
 * per second.
 */
using System.Collections;

using UnityEngine;

public class MagicRoller : MonoBehaviour {

    private UISprite sprite;

    public float min = 0.5f;
    public float max = 1f;
    public float internalValue = 0.01f;
    public float rollSpeed = 0.01f;

    void OnEnable() {
        Scheduler.Call(delegate {
            // Re-enabling calls Play again and dispatches another pair of coroutines.
            sprite = gameObject.GetComponent<UISprite>();
            if (sprite)
                Play();
        });
    }

    public void Play() {
        Coroutine.DispatchService(_Play(), this.gameObject, null);
        Coroutine.DispatchService(_MagicRoll(), this.gameObject, null);
    }

    IEnumerator _Play() {
        float step = internalValue;
        while (true) {
            // The fade turns down only when alpha equals max exactly. With the default max of 1,
            // the clamp below makes alpha land on that value.
            if (sprite.alpha.Equals(max)) {
                step = -internalValue;
            }

            // Once alpha reaches min or falls below it, the step turns upward again. With the
            // defaults alpha swings between about 0.5 and 1.
            if (sprite.alpha <= min) {
                step = internalValue;
            }

            sprite.alpha = Mathf.Clamp(sprite.alpha + step, 0f, 1f);
            yield return null;
        }
    }

    IEnumerator _MagicRoll() {

        while (true) {
            gameObject.transform.Rotate(new Vector3(0, 0, 1), Time.deltaTime * rollSpeed);
            yield return null;
        }
    }
}
