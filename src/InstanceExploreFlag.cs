/*
 * Keeps a marker over the local player's model that bobs up and down while shown. The single
 * instance registers itself through a scheduled call in Awake and starts hidden. Show reparents it
 * under the model found by rid and activates it; Hide deactivates it.
 */
using Logic;
using UnityEngine;

public class InstanceExploreFlag : MonoBehaviour
{
	private static InstanceExploreFlag instance;

	private Vector3 start = new Vector3(0f, 2.3f, 0f);

	private Vector3 end = new Vector3(0f, 2.6f, 0f);

	private Quaternion defaultRotation;

	private Vector3 target;

	public static void Show()
	{
		GameObject model = CharModel.FindModel(ME.GetRid());
		if (model != null && InstanceExploreFlag.instance != null && InstanceExploreFlag.instance.gameObject.transform.parent != model.transform)
		{
			// Saving and restoring the local position keeps the same offset above the new parent.
			Vector3 localPosition = InstanceExploreFlag.instance.gameObject.transform.localPosition;
			InstanceExploreFlag.instance.gameObject.transform.parent = model.transform;
			InstanceExploreFlag.instance.gameObject.transform.localPosition = localPosition;
		}
		if (InstanceExploreFlag.instance != null && !InstanceExploreFlag.instance.gameObject.activeInHierarchy)
		{
			InstanceExploreFlag.instance.gameObject.SetActive(true);
		}
	}

	public static void Hide()
	{
		if (InstanceExploreFlag.instance != null && InstanceExploreFlag.instance.gameObject.activeInHierarchy)
		{
			InstanceExploreFlag.instance.gameObject.SetActive(false);
		}
	}

	private void Awake()
	{
		Scheduler.Call(delegate
		{
			InstanceExploreFlag.instance = this;
			this.defaultRotation = base.transform.rotation;
			InstanceExploreFlag.Hide();
		});
	}

	private void Update()
	{
		Scheduler.Call(delegate
		{
			base.transform.rotation = this.defaultRotation;
			float speed = 0.2f;
			// Reaching start or end flips the target, and MoveTowards lands exactly on it, so the
			// flag moves between local y 2.3 and 2.6 at 0.2 units per second.
			if (base.transform.localPosition == this.start)
			{
				this.target = this.end;
			}
			else if (base.transform.localPosition == this.end)
			{
				this.target = this.start;
			}
			base.transform.localPosition = Vector3.MoveTowards(base.transform.localPosition, this.target, speed * Time.deltaTime);
		});
	}

	private void OnClick()
	{
	}
}
