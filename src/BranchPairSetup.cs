/*
 * Places level buttons and achievement boxes on the level map and finds the MapWorld that holds a
 * level. Level buttons are pooled by theme in spawnedButtons: GetLevelButton reuses an inactive
 * button with the level's theme before it instantiates a new one. Achievement boxes come from a
 * coroutine that waits until a button with the level's ID exists, then records one box per level
 * in spawnedBoxes. The static Instance points at the component that woke most recently.
 */
using System.Collections.Generic;
using Welrinor;
using Welrinor.PickArrow;
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class BranchPairSetup : MonoBehaviour
{
	public GameObject MapAchievementBoxPrefab;

	public const int MAXLEVEL = GameConfig.MAX_LEVEL;
	public const int MAXLEVEL_LOCAL = 5000;

	public MapWorld [] worlds;

	private Dictionary<int, MapAchievementBox> spawnedBoxes = new Dictionary<int, MapAchievementBox>();
	
	public List<SelectLevel> spawnedButtons = new List<SelectLevel>();

	public static BranchPairSetup Instance;
	
	/// <summary>
	/// Runs in edit mode too. Deactivating the template makes every clone start inactive, which is
	/// why SpawnGiftBox activates its copy after placing it.
	/// </summary>
	void Awake ()
	{
		Instance = this;
		MapAchievementBoxPrefab.SetActive(false);
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Matches on theme only. The button's ID is left as it was.
	/// </summary>
	public SelectLevel GetLevelButton (int id = 1)
	{
		LevelButtonTheme t = WelrinorSingletonSafe<SpriteLoader>.Instance.GetLevel(id).theme;
		

			foreach (var button in spawnedButtons)
			{
					if(!button.IsActive
					&& button.theme == t){
						button.IsActive = true;
						return button;
					}
			}
		
		//no buttons reusable
		return SpawnLevelButton(id);
	}
	
	public SelectLevel SpawnLevelButton(int id = 1)
	{
		LevelButtonTheme t = WelrinorSingletonSafe<SpriteLoader>.Instance.GetLevel(id).theme;
		GameObject o  = Instantiate(WelrinorSingletonSafe<SpriteLoader>.Instance.GetLevel(id).buttonPrefab);
		SelectLevel s = o.GetComponentInChildren<SelectLevel>();
		s.theme  = t;
		s.IsActive = true;
		spawnedButtons.Add(s);
		
		return s;
	}

	/// <summary>
	/// Compares IDs without looking at IsActive and returns the first match.
	/// </summary>
	private SelectLevel FindSpawnedLevelButton(int levelId)
	{
		foreach (var button in spawnedButtons)
		{
			if (button.ID == levelId)
			{
				return button;
			}
		}

		return null;
	}
	
	public void SpawnAchievmentBox(int level)
	{
		// A box that is still waiting is not in the dictionary yet, so two calls can both start
		// coroutines; the check after the wait handles that.
		if (!spawnedBoxes.ContainsKey(level)){
			StartCoroutine(SpawnGiftBox(level));
		}
	}
	
	IEnumerator SpawnGiftBox(int level)
	{
		// Checked once per frame. If no button ever gets this ID, the coroutine keeps waiting
		// until OnDisable stops it.
		yield return new WaitUntil(() => FindSpawnedLevelButton(level) != null);
		// A second call for the same level may have waited too; only the first places a box.
		if (spawnedBoxes.ContainsKey(level))
			yield break;
		
		// wait until there are is a button on the level
		
		GameObject myBox = Instantiate(MapAchievementBoxPrefab);
		// SetParent keeps the world position, and the next line then moves the box onto the
		// button's world position.
		myBox.transform.SetParent(transform, true);
		
		myBox.transform.position = (FindSpawnedLevelButton(level).transform.position + new Vector3(0f, 0f, 0f));
		myBox.SetActive(true);
		
		MapAchievementBox box = myBox.GetComponentInChildren<MapAchievementBox>();
		box.Initialize(level);
		spawnedBoxes.Add(level, box);	
	}

	public MapWorld GetWorld(int number)
	{
		// For example, 0 becomes 1 and anything above MAX_LEVEL becomes MAX_LEVEL; the first world
		// whose Contains accepts that number is returned.
		number = Mathf.Clamp(number,1, GameConfig.MAX_LEVEL);

		foreach(var w in worlds)
		{
			if(w.Contains(number)){
				return w;
			}
		}

		WelrinorLog.Error("Cannot find MapWorld for level: "+number);
		return null;
	}
	
	public SelectLevel GetLevel(int number)
	{
		return GetWorld(number).GetLevel(number);
	}




	public static void ResetAllValue()
	{
		LevelSelectController.FinishedSetup = false;
		LevelSelectController.UsingLevelUp = false;
		LevelSelectController.IsSecondWitchAttack = false;
	}
}
