/*
 * On click, loads the prefab at resourcePath, instantiates it under parent once and re-activates
 * that same instance on later clicks.
 */
using UnityEngine;
using Welrinor;

public class SpawnResourceUI : WelrinorButtonInteractable {

	public Transform parent;
	public string resourcePath;

	private GameObject spawnedObj; 

	protected override void OnClick () {
		base.OnClick();

		if(spawnedObj == null)
		{
			spawnedObj = Instantiate(Resources.Load(resourcePath)) as GameObject;
			// Passing false keeps the prefab's local layout instead of its world position.
			spawnedObj.transform.SetParent(parent,false);
		}
		spawnedObj.SetActive(true);
	}
	
	void OnDestroy () {
		Resources.UnloadUnusedAssets ();
	}
}
