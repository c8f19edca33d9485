/*
 * Survives scene loads and, one second after Start, queues each non-empty entry of resources with
 * ResourceCtr at low priority.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logic;

public class ResourcePreload : MonoBehaviour {
	public string[] resources;
	void Awake()
	{
		DontDestroyOnLoad (gameObject);
	}
	IEnumerator Start () {
		yield return new WaitForSeconds (1f);
		foreach (string res in resources) {
			if(string.IsNullOrEmpty(res))
			{
				continue;
			}
			ResourceCtr.DownLoad (res, null, ResourceCtr.PRIORITY.LOW, 300);
		}
	}
}
