/*
 * Attaches a guide arrow to a target object. SetNewArrow adds this component if needed, replaces
 * any previous guide instance and places a new one at offset with the chosen direction. OnClick,
 * which NGUI sends to the target, removes the arrow and the component before calling back.
 */
using UnityEngine;

/// <summary>
/// 新手引导的箭头：挂在要点的对象上，引导预制件（GuideUI）放在对象旁 offset 处；
/// 点一下对象，箭头消失并回调
/// </summary>
public class NewbieArrow : MonoBehaviour
{
    public delegate void Callback(GameObject sender);

    GameObject guide;
    Callback callback;

    /// <summary>
    /// left 为箭头在左边（朝左下），否则在右边（朝右下）
    /// </summary>
    public static void SetNewArrow(GameObject go, Vector3 offset, bool left, Callback cb = null)
    {
        SetNewArrow(go, offset, left ? GuideUI.DIRS.LeftDown : GuideUI.DIRS.RightDown, cb);
    }

    public static void SetNewArrow(GameObject go, Vector3 offset, GuideUI.DIRS dir, Callback cb = null)
    {
        NewbieArrow arrow = go.GetComponent<NewbieArrow>();
        if (arrow == null)
        {
            arrow = go.AddComponent<NewbieArrow>();
        }
        else
        {
            // Re-arming an existing arrow destroys the old guide so only one shows, and the new
            // callback replaces the old one.
            Destroy(arrow.guide);
        }
        arrow.callback = cb;
        arrow.guide = GameObjectLoader.InstantiateLayer(ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/Newbie/Guide"), go.transform);
        arrow.guide.transform.localPosition = offset;
        arrow.guide.GetComponent<GuideUI>().Dir = dir;
    }

    public static void HideNewArrow(GameObject go)
    {
        NewbieArrow arrow = go.GetComponent<NewbieArrow>();
        if (arrow != null)
        {
            Destroy(arrow.guide);
            Destroy(arrow);
        }
    }

    void OnClick()
    {
        // callback is still readable after this call, because Unity defers destroying the
        // component to the end of the frame.
        HideNewArrow(gameObject);
        if (callback != null)
        {
            callback(gameObject);
        }
    }
}
