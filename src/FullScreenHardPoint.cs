/*
 * Hosts full-screen UI under one registered transform: Attach instantiates prefabs as its
 * children, Close schedules every child except the mask for delayed destruction, and ShowBlack
 * toggles that mask. The mask is a static, black-textured UITexture built on the first Awake,
 * while instance points at the latest Awake.
 */
using UnityEngine;

public class FullScreenHardPoint : MonoBehaviour
{
	public static FullScreenHardPoint instance;

	private static GameObject mask;

	private void Awake()
	{
		FullScreenHardPoint.instance = this;
		// A later hard point reuses the existing static mask rather than building another, and the
		// mask stays under the transform it was first parented to.
		if (FullScreenHardPoint.mask != null)
		{
			return;
		}
		FullScreenHardPoint.mask = new GameObject();
		FullScreenHardPoint.mask.name = "Mask";
		FullScreenHardPoint.mask.transform.parent = base.transform;
		FullScreenHardPoint.mask.layer = LayerMask.NameToLayer("newUI");
		FullScreenHardPoint.mask.transform.localPosition = new Vector3(0f, 0f, 500f);
		FullScreenHardPoint.mask.transform.localScale = new Vector3(2000f, 2000f, 1f);
		Texture2D black = new Texture2D(1, 1);
		black.SetPixel(0, 0, new Color(0f, 0f, 0f, 1f));
		black.Apply();
		FullScreenHardPoint.mask.AddComponent<UITexture>().mainTexture = black;
		FullScreenHardPoint.mask.SetActive(false);
	}

	public static GameObject Attach(GameObject prefab)
	{
		if (FullScreenHardPoint.instance == null)
		{
			// With no hard point registered, no object is created and callers get null.
			return null;
		}
		return GameObjectLoader.Instantiate(prefab, FullScreenHardPoint.instance.transform);
	}

	public static void Close()
	{
		if (FullScreenHardPoint.instance == null)
		{
			return;
		}
		foreach (Transform child in FullScreenHardPoint.instance.transform)
		{
			if (child.gameObject != FullScreenHardPoint.mask)
			{
				U3DUtil.DelayDestroy(child.gameObject);
			}
		}
	}

	public static void ShowBlack(bool show)
	{
		if (FullScreenHardPoint.mask != null)
		{
			FullScreenHardPoint.mask.SetActive(show);
		}
	}
}
