/*
 * Shows a one-shot animated marker above a monster's head bone. Start hides it; Show moves and
 * activates it, then starts PlayAnimation, which hides it again and sets isFinished once the
 * Animation stops.
 */
using System.Collections;
using Logic;
using UnityEngine;

public class InstanceExclamation : MonoBehaviour
{
	public static InstanceExclamation singleton;

	public float offset = 0.2f;

	public bool isFinished = true;

	private void Start()
	{
		InstanceExclamation.singleton = this;
		base.gameObject.SetActive(false);
	}

	public void Show(GameObject monsterOb)
	{
		if (base.gameObject == null)
		{
			return;
		}
		// When already parented to the monster it keeps its position; a monster without the head
		// bone aborts Show entirely.
		if (monsterOb != null && base.gameObject.transform.parent != monsterOb.transform)
		{
			GameObject headBone = U3DUtil.FindChildDeep(monsterOb, "Bone_effect_head");
			if (headBone == null)
			{
				return;
			}
			base.transform.position = headBone.transform.position + new Vector3(0f, this.offset, 0f);
		}
		if (!base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(true);
		}
		Coroutine.DispatchService(this.PlayAnimation(), base.gameObject, null, string.Empty);
	}

	private IEnumerator PlayAnimation()
	{
		this.isFinished = false;
		Animation animation = base.GetComponent<Animation>();
		animation.Play();
		while (animation.isPlaying)
		{
			yield return null;
		}
		base.gameObject.SetActive(false);
		this.isFinished = true;
		yield break;
	}
}
