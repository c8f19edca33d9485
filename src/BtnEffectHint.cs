/*
 * Plays or stops a flash effect on a button through EffectHintTool. Get adds the component on
 * first use, and isPlaying is true while an effect object is attached.
 */
using UnityEngine;

/// <summary>
/// 按钮上的闪光提示
/// </summary>
public class BtnEffectHint : MonoBehaviour
{
    public static BtnEffectHint Get(GameObject go)
    {
        BtnEffectHint h = go.GetComponent<BtnEffectHint>();
        if (h == null)
        {
            h = go.AddComponent<BtnEffectHint>();
        }
        return h;
    }

    public bool isPlaying
    {
        get { return GetComponent<EffectHintTool>() != null && GetComponent<EffectHintTool>().effectOb != null; }
    }

    public void Play()
    {
        // Repeated calls go through the same EffectHintTool on this object.
        EffectHintTool.Get(gameObject).AttachEffect("EffectPrefabs/ef_ui_040a", transform, new Vector3(0f, 0f, -50f));
    }

    public void Stop()
    {
        EffectHintTool.Get(gameObject).DetachEffect();
    }
}
