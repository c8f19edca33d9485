/*
 * Opens and closes full-screen UI on the hard point. Open does nothing outside the game or in
 * combat. Otherwise it stops auto-combat, walking and touch movement, downloads the prefab and
 * runs _Open as a coroutine. _Open waits for the scene and hard point, raises the black mask,
 * clears old screens, lets func build the new one, then drops the mask. Close undoes the input
 * changes and, when PhoneCache.memSize is below 900, flushes caches.
 */
using System;
using System.Collections;
using Logic;
using UnityEngine;

public class FullScreenUICtr : MonoBehaviour
{
	public delegate void OpenFunc(GameObject prefab);

	public static void Open(string path, FullScreenUICtr.OpenFunc func)
	{
		if (!Logic.ME.isInGame || Logic.ME.user.status.CheckStatus("COMBAT"))
		{
			return;
		}
		if (SceneM.currScene == "Instance")
		{
			InstanceAutoCombat.auto = false;
			if (InstanceUserMoveController.instance != null)
			{
				InstanceUserMoveController.instance.CancelWalk();
			}
		}
		InstanceTouchMove.StopListen();
		// If the hard point is gone when the download finishes, the prefab is dropped and func
		// never runs.
		ResourceCtr.DownLoad(path, delegate(UnityEngine.Object ob)
		{
			if (FullScreenHardPoint.instance == null)
			{
				return;
			}
			Coroutine.DispatchService(FullScreenUICtr._Open(ob as GameObject, func), null, null, string.Empty);
		}, delegate(UnityEngine.Object ob)
		{
			UnityEngine.Debug.LogWarning(string.Format("界面{0}下载失败", path));
		}, ResourceCtr.PRIORITY.HIGHT, 0);
	}

	public static void Close()
	{
		FullScreenHardPoint.Close();
		if (SceneM.currScene == "Pathing" || SceneM.currScene == "Newbie" || SceneM.currScene == "Instance" || SceneM.currScene == "TaskInstance")
		{
			if (FunctionSelect.singleton != null)
			{
				FunctionSelect.singleton.gameObject.SetActive(true);
			}
		}
		if (SceneM.currScene == "Instance")
		{
			InstanceAutoCombat.CheckAutoCombat();
		}
		InstanceTouchMove.StartListen();
		if (PhoneCache.memSize < 900)
		{
			ResourceM.Clear();
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	private static IEnumerator _Open(GameObject prefab, FullScreenUICtr.OpenFunc func)
	{
		while (SceneM.IsLoading || FullScreenHardPoint.instance == null)
		{
			yield return null;
		}
		// Combat that began during the wait cancels the open before the mask appears.
		if (Logic.ME.user.status.CheckStatus("COMBAT"))
		{
			yield break;
		}
		if (SceneM.currScene != "WorldMap")
		{
			while (PlayerSelector.singleton == null)
			{
				yield return null;
			}
		}
		FullScreenHardPoint.ShowBlack(true);
		// The mask stays up across the swap, so old screens are destroyed and the new one is built
		// behind it.
		yield return new WaitForMSeconds(10f);
		FullScreenHardPoint.Close();
		func(prefab);
		yield return new WaitForMSeconds(10f);
		FullScreenHardPoint.ShowBlack(false);
		yield break;
	}
}
