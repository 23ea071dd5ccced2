/*
 * Holds the level thresholds at which game content becomes available and answers unlock queries
 * against the player's highest unlocked level. Initialize fills a map per category from item to
 * unlock level, builds reverse maps from level back to item, and lays out gate levels every 20
 * levels. The IsUnlocked overloads compare a map entry with MaxLevelUnlocked, the ToUnlock methods
 * look a level up in the reverse maps, and the gate methods scan gateLevels in order. Initialize
 * must run first, since the reverse maps start null and the gate list starts empty.
 */
using System.Collections.Generic;
using Welrinor;
using UnityEngine;

public class UnlockManager : WelrinorSingleton<UnlockManager>
{
	/// <summary>
	/// Read from the downloaded config on every access, so it follows whatever config
	/// ConfigDownloader holds at that moment; the two properties below work the same way.
	/// </summary>
	public static int LIFE_REWARDED_VIDEO
	{
		get
		{
			return ConfigDownloader.Instance.config.setting.VideoLevelLife;
		}
	}

	public static int CONTINUE_REWARDED_VIDEO
	{
		get
		{
			return ConfigDownloader.Instance.config.setting.VideoLevelContinue;
		}
	}

	public static int PRE_BOOSTER_REWARDED_VIDEO
	{
		get
		{
			return ConfigDownloader.Instance.config.setting.VideoLevelPreBoost;
		}
	}

	/// <summary>
	/// The third entry is DRAGON_DOUBLE_BOSS_GAP, so the list reads 20, 60, 100, 200 and on.
	/// </summary>
	public static readonly List<int> IOS_NATIVE_RATE_LEVELS = new List<int>
	{
		20, 60, DRAGON_DOUBLE_BOSS_GAP, 200, 300, 400, 500, 600, 750, 900,
		1050, 1200, 1400, 1600, 1800, 2000
	};

	public static readonly Dictionary<int, int> LEVEL_TIPS = new Dictionary<int, int> { { 171, 0 } };

	/// <summary>
	/// Each public map gives the level at which an item unlocks and is filled by Initialize; until
	/// then it is null and the matching IsUnlocked returns false. A value of 0 means available from
	/// the start, because MaxLevelUnlocked is at least 1.
	/// </summary>
	public Dictionary<RescueBirdTheme, int> babyBirdThemeUnlockMap;

	/// <summary>
	/// Each private reverse map goes from unlock level back to item and holds only entries above 0;
	/// the ToUnlock methods read these maps with no null check, so Initialize must have run.
	/// </summary>
	private Dictionary<int, RescueBirdTheme> babyBirdThemeUnlockReverseMap;

	public Dictionary<CharacterTheme, int> characterThemeUnlockMap;

	private Dictionary<int, CharacterTheme> characterThemeUnlockReverseMap;

	public Dictionary<EnemyTheme, int> dragonThemeUnlockMap;

	private Dictionary<int, EnemyTheme> dragonThemeUnlockReverseMap;

	public Dictionary<Animals, int> animalUnlockMap;

	private Dictionary<int, Animals> animalUnlockReverseMap;

	public Dictionary<BoostType, int> boostUnlockMap;

	private Dictionary<int, BoostType> boostUnlockReverseMap;

	public const float AD_INITIAL_DELAY = 1f;

	public const int AD_LEVEL = 11;

	public const int SaleButtonUnlockLevel = 5;

	public const int ShowAdMapPopup = 8;

	public const int LocalGiftUnlockLevel = 9;

	public const int InAppProductUnlockLevel = 11;

	public const int CrossPromoteLevelMap = 16;

	public const int SpinWheelUnlockLevel = 15;

	public const int QuestUnlockLevel = 15;

	public const int TourneyUnlockLevel = 5;

	public const int CrossPromoteLevelGame = 21;

	public static readonly List<int> RATE_LEVELS = new List<int>
	{
		21, 61, 101, 201, 301, 501, 751, 1201, 1401, 1801,
		2000
	};

	public const int NO_ADS_OBJECT_LEVEL = 0;

	public const int MIN_COLOR_SHUFFLE_LEVEL = 11;

	public const int FB_INVITE_LEVEL = 23;

	public const int SOCIAL_REWARD_LEVEL = 50;

	public const int REWARDED_VIDEO_BUTTON_LEVEL = 21;

	public const int NEVERLAND_LEVEL = 25;

	public const int REPEAT_LEVEL_DATA = 4001;

	public static readonly List<int> WELCOME_PACK_LEVEL = new List<int> { 10, FB_INVITE_LEVEL };

	public const int MIN_FB_INVITE_POPUP_LEVEL = 10;

	public const int MIN_FB_CONNECT_POPUP_LEVEL = 399;

	public const int DIRECT_APP_STORE_LEVEL = 41;

	public const int GOOGLE_EXTERNAL_PERMISSION_LEVEL = 31;

	/// <summary>
	/// Gate spacing: Initialize places a gate at WORLD_SIZE * i + 1, giving levels 21, 41, 61 and
	/// on.
	/// </summary>
	public const int WORLD_SIZE = 20;

	public const int UNIQUE_WORLDS = 10;

	public const float WORLD_SPRITE_SIZE = 10f;

	public const int DRAGON_GAP = 20;

	public const int DRAGON_MINI_BOSS_GAP = 50;

	public const int DRAGON_DOUBLE_BOSS_GAP = 100;

	public const int CHERRY_MONSTER_LEVELS = 9999;

	/// <summary>
	/// Ascending gate levels, index 0 being level 21 and index 250 being 5021; every gate method
	/// scans from the start and relies on this order.
	/// </summary>
	private List<int> gateLevels = new List<int>();

	public const int MAX_LEVEL_CAP_FREE_LEVELUP = 160;

	public List<NewBall> newBalls = new List<NewBall>();

	public static int MIN_LEVEL_FOR_AD
	{
		get
		{
			// Players with any in-app spend or an ad tier of at least 5 get
			// DRAGON_DOUBLE_BOSS_GAP, 100, as the first ad level instead of AD_LEVEL, 11.
			if (LocalAnalytics.Instance.GetDollarsInAppPurchase() > 0 || AdvManager.Instance.GlobalTierValue >= 5f)
			{
				return DRAGON_DOUBLE_BOSS_GAP;
			}
			return AD_LEVEL;
		}
	}

	public int MaxLevelUnlocked
	{
		get
		{
			// Clamped so callers see a value from 1 to GameConfig.MAX_LEVEL even when the stored
			// value is 0 or above the cap.
			return Mathf.Clamp(LevelPlayerPrefs.GetMaxUnlockedLevel(), 1, GameConfig.MAX_LEVEL);
		}
	}

	public bool GetLevelUpStatus()
	{
		// Stored under the key IsFirstLevelUp and read as false when it has never been set.
		return WelrinorPlayerPrefs.GetBool("IsFirstLevelUp", false);
	}

	public void SetLevelUpStatus(bool Status)
	{
		WelrinorPlayerPrefs.SetBool("IsFirstLevelUp", Status);
	}

	public void Initialize()
	{
		// Runs for i from 1 to 251 inclusive, adding 251 gates; gateLevels is appended to and not
		// cleared, so this expects a single call.
		for (int i = 1; 251 >= i; i++)
		{
			ValidateEditor(WORLD_SIZE * i + 1);
			gateLevels.Add(WORLD_SIZE * i + 1);
		}
		characterThemeUnlockMap = new Dictionary<CharacterTheme, int>
		{
			{
				CharacterTheme.Random,
				0
			},
			{
				CharacterTheme.PlrCharacter_1,
				0
			},
			{
				CharacterTheme.PlrCharacter_2,
				45
			},
			{
				CharacterTheme.PlrCharacter_3,
				200
			},
			{
				CharacterTheme.PlrCharacter_4,
				300
			}
		};
		dragonThemeUnlockMap = new Dictionary<EnemyTheme, int>
		{
			{
				EnemyTheme.Random,
				0
			},
			{
				EnemyTheme.Minion_First,
				20
			},
			{
				EnemyTheme.Minion_Second,
				50
			},
			{
				EnemyTheme.Boss,
				DRAGON_DOUBLE_BOSS_GAP
			}
		};
		// Boosts at 0 count as unlocked from the start and are left out of the reverse map, so
		// ToUnlockBoost never reports them.
		boostUnlockMap = new Dictionary<BoostType, int>
		{
			{
				BoostType.Bomb,
				7
			},
			{
				BoostType.Magic,
				8
			},
			{
				BoostType.Arrow,
				30
			},
			{
				BoostType.Splash,
				56
			},
			{
				BoostType.Fireball,
				76
			},
			{
				BoostType.PlusBalls,
				249
			},
			{
				BoostType.Snake,
				349
			},
			{
				BoostType.ThreeBubbles,
				9995
			},
			{
				BoostType.PeekUp,
				CHERRY_MONSTER_LEVELS
			},
			{
				BoostType.Freeze,
				0
			},
			{
				BoostType.DoubleCollectiable,
				0
			},
			{
				BoostType.Parachute,
				0
			},
			{
				BoostType.SuperBomb,
				0
			},
			{
				BoostType.Sheild,
				0
			}
		};
		babyBirdThemeUnlockMap = new Dictionary<RescueBirdTheme, int>
		{
			{
				RescueBirdTheme.Attacking_Bird_First,
				0
			},
			{
				RescueBirdTheme.FlyAway_Bird_Pink,
				0
			},
			{
				RescueBirdTheme.FlyAway_Bird_Green,
				0
			},
			{
				RescueBirdTheme.FlyAway_Bird_Yellow,
				0
			},
			{
				RescueBirdTheme.FlyAway_Bird_Purple,
				0
			},
			{
				RescueBirdTheme.FlyAway_Bird_Blue,
				0
			},
			{
				RescueBirdTheme.FlyAway_Bird_Red,
				0
			},
			{
				RescueBirdTheme.Attacking_Bird_Second,
				9998
			},
			{
				RescueBirdTheme.Bird_DarkGreen_Obsolete,
				9997
			},
			{
				RescueBirdTheme.Bird_LightGreen_Obsolete,
				9996
			}
		};
		animalUnlockMap = new Dictionary<Animals, int>
		{
			{
				Animals.AniObsolete1,
				0
			},
			{
				Animals.AniObsolete2,
				0
			},
			{
				Animals.AniObsolete3,
				0
			},
			{
				Animals.AniObsolete4,
				0
			},
			{
				Animals.Bg_Creature_1,
				0
			},
			{
				Animals.Bg_Creature_2,
				3
			},
			{
				Animals.Bg_Creature_3,
				22
			},
			{
				Animals.Bg_Creature_4,
				78
			}
		};
		newBalls = new List<NewBall>
		{
			new NewBall(12, BubbleType.BLACK_STONE),
			new NewBall(14, BubbleType.THUNDERBALL),
			new NewBall(21, BubbleType.STAR_BUBBLE),
			new NewBall(24, BubbleType.FROST_BUBBLE),
			new NewBall(44, BubbleType.STONE_BUBBLE),
			new NewBall(DIRECT_APP_STORE_LEVEL, BubbleType.SKELETON_BUBBLE),
			new NewBall(47, BubbleType.MUSHROOM),
			new NewBall(63, BubbleType.HORIZONTAL_SCROLLER),
			new NewBall(69, BubbleType.STAR_BUBBLE),
			new NewBall(75, BubbleType.MUSHROOM),
			new NewBall(90, BubbleType.SKELETON_BUBBLE),
			new NewBall(97, BubbleType.SPIDER_BUBBLE),
			new NewBall(111, BubbleType.PIRATE_SHIPWHEEL),
			new NewBall(119, BubbleType.SMILEY_BUBBLE),
			new NewBall(125, BubbleType.SMILEY_BUBBLE)
		};
		// In test builds the dragon map is replaced with levels 1, 2 and 5 and has no Random
		// entry, so IsUnlocked(EnemyTheme.Random) returns false there.
		if (AppConfig.TEST)
		{
			dragonThemeUnlockMap = new Dictionary<EnemyTheme, int>
			{
				{
					EnemyTheme.Minion_First,
					1
				},
				{
					EnemyTheme.Minion_Second,
					2
				},
				{
					EnemyTheme.Boss,
					5
				}
			};
		}
		// Dictionary.Add throws on a repeated key, so within each map every positive unlock level
		// must be unique; levels of 0 are skipped and may repeat.
		babyBirdThemeUnlockReverseMap = new Dictionary<int, RescueBirdTheme>();
		foreach (KeyValuePair<RescueBirdTheme, int> item in babyBirdThemeUnlockMap)
		{
			ValidateEditor(item.Value);
			if (item.Value > 0)
			{
				babyBirdThemeUnlockReverseMap.Add(item.Value, item.Key);
			}
		}
		characterThemeUnlockReverseMap = new Dictionary<int, CharacterTheme>();
		foreach (KeyValuePair<CharacterTheme, int> item in characterThemeUnlockMap)
		{
			ValidateEditor(item.Value);
			if (item.Value > 0)
			{
				characterThemeUnlockReverseMap.Add(item.Value, item.Key);
			}
		}
		dragonThemeUnlockReverseMap = new Dictionary<int, EnemyTheme>();
		foreach (KeyValuePair<EnemyTheme, int> item in dragonThemeUnlockMap)
		{
			ValidateEditor(item.Value);
			if (item.Value > 0)
			{
				dragonThemeUnlockReverseMap.Add(item.Value, item.Key);
			}
		}
		animalUnlockReverseMap = new Dictionary<int, Animals>();
		foreach (KeyValuePair<Animals, int> item in animalUnlockMap)
		{
			if (item.Key == Animals.AniObsolete3 || item.Key == Animals.AniObsolete2 || item.Key == Animals.AniObsolete1 || item.Key == Animals.AniObsolete4)
			{
				ValidateEditor(item.Value);
			}
			if (item.Value > 0)
			{
				animalUnlockReverseMap.Add(item.Value, item.Key);
			}
		}
		boostUnlockReverseMap = new Dictionary<int, BoostType>();
		foreach (KeyValuePair<BoostType, int> item in boostUnlockMap)
		{
			ValidateEditor(item.Value);
			if (item.Value > 0)
			{
				boostUnlockReverseMap.Add(item.Value, item.Key);
			}
		}
	}

	private void ValidateEditor(int level)
	{
	}

	/// <summary>
	/// A key missing from the map reads as locked; Bg_Creature_3 unlocks at 22, so it returns true
	/// once MaxLevelUnlocked is 22 or more.
	/// </summary>
	public bool IsUnlocked(Animals anim)
	{
		if (animalUnlockMap != null)
		{
			return animalUnlockMap.ContainsKey(anim) && animalUnlockMap[anim] <= MaxLevelUnlocked;
		}
		return false;
	}

	public bool IsUnlocked(RescueBirdTheme babyBirdTheme)
	{
		if (babyBirdThemeUnlockMap != null)
		{
			return babyBirdThemeUnlockMap.ContainsKey(babyBirdTheme) && babyBirdThemeUnlockMap[babyBirdTheme] <= MaxLevelUnlocked;
		}
		return false;
	}

	public bool IsUnlocked(CharacterTheme characterTheme)
	{
		if (characterThemeUnlockMap != null)
		{
			return characterThemeUnlockMap.ContainsKey(characterTheme) && characterThemeUnlockMap[characterTheme] <= MaxLevelUnlocked;
		}
		return false;
	}

	public bool IsUnlocked(EnemyTheme dragon)
	{
		if (dragonThemeUnlockMap != null)
		{
			return dragonThemeUnlockMap.ContainsKey(dragon) && dragonThemeUnlockMap[dragon] <= MaxLevelUnlocked;
		}
		return false;
	}

	public bool IsUnlocked(BoostType boost)
	{
		if (boostUnlockMap != null)
		{
			return boostUnlockMap.ContainsKey(boost) && boostUnlockMap[boost] <= MaxLevelUnlocked;
		}
		return false;
	}

	/// <summary>
	/// With unlockOneTimeOnly set, a match counts only when level is the current MaxLevelUnlocked,
	/// so ToUnlockAnimal(22, true) gives Bg_Creature_3 only while the highest level is exactly 22;
	/// levels with no entry, 0 included, give Animals.None.
	/// </summary>
	public Animals ToUnlockAnimal(int level, bool unlockOneTimeOnly = false)
	{
		if (animalUnlockReverseMap.ContainsKey(level) && (!unlockOneTimeOnly || level == MaxLevelUnlocked))
		{
			return animalUnlockReverseMap[level];
		}
		return Animals.None;
	}

	public RescueBirdTheme ToUnlockBabyBirdTheme(int level, bool unlockOneTimeOnly = false)
	{
		if (babyBirdThemeUnlockReverseMap.ContainsKey(level) && (!unlockOneTimeOnly || level == MaxLevelUnlocked))
		{
			return babyBirdThemeUnlockReverseMap[level];
		}
		return RescueBirdTheme.None;
	}

	public CharacterTheme ToUnlockCharacterTheme(int level, bool unlockOneTimeOnly = false)
	{
		if (characterThemeUnlockReverseMap.ContainsKey(level) && (!unlockOneTimeOnly || level == MaxLevelUnlocked))
		{
			return characterThemeUnlockReverseMap[level];
		}
		return CharacterTheme.None;
	}

	public EnemyTheme ToUnlockDragonTheme(int level, bool unlockOneTimeOnly = false)
	{
		if (dragonThemeUnlockReverseMap.ContainsKey(level) && (!unlockOneTimeOnly || level == MaxLevelUnlocked))
		{
			return dragonThemeUnlockReverseMap[level];
		}
		return EnemyTheme.None;
	}

	public BoostType ToUnlockBoost(int level, bool unlockOneTimeOnly = false)
	{
		if (boostUnlockReverseMap.ContainsKey(level) && (!unlockOneTimeOnly || level == MaxLevelUnlocked))
		{
			return boostUnlockReverseMap[level];
		}
		return BoostType.None;
	}

	/// <summary>
	/// Index i stands for gate level WORLD_SIZE * (i + 1) + 1, so index 0 opens once
	/// MaxLevelUnlocked reaches 21; out-of-range indices log an error and count as locked.
	/// </summary>
	public bool IsGateUnlocked(int myIndex)
	{
		if (myIndex < 0 || myIndex >= gateLevels.Count)
		{
			WelrinorLog.Error("Invalid gate index: " + myIndex);
			return false;
		}
		return gateLevels[myIndex] <= MaxLevelUnlocked;
	}

	/// <summary>
	/// True only for the gate just reached: its level must equal
	/// LevelSelectController.NewUnlockedLevel, and that must also be MaxLevelUnlocked, so reaching
	/// 41 marks index 1 while both stay at 41.
	/// </summary>
	public bool AmUnlocking(int myIndex)
	{
		if (myIndex < 0 || myIndex >= gateLevels.Count)
		{
			WelrinorLog.Error("Invalid gate index: " + myIndex);
			return false;
		}
		return gateLevels[myIndex] == LevelSelectController.NewUnlockedLevel && LevelSelectController.NewUnlockedLevel == MaxLevelUnlocked;
	}

	public bool IsAnyAchievementBoxToReward()
	{
		for (int i = 0; i < gateLevels.Count; i++)
		{
			if (AmUnlocking(i))
			{
				return true;
			}
		}
		return false;
	}

	public bool IsAnyGateToUnlock()
	{
		for (int i = 0; i < gateLevels.Count; i++)
		{
			if (AmUnlocking(i))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// One-time mode makes this true only when level is an animal unlock level and also the current
	/// MaxLevelUnlocked.
	/// </summary>
	public bool IsAnyAnimalUnlocking(int level)
	{
		return ToUnlockAnimal(level, true) != Animals.None;
	}

	public bool IsAnyBoostUnlocking(int level)
	{
		return ToUnlockBoost(level, true) != BoostType.None;
	}

	/// <summary>
	/// Returns the index of the first gate above level: 20 gives 0, 21 gives 1 because 21 is not
	/// below gate 21. From 5021 up no gate is above, so a warning is logged and 250 is returned.
	/// </summary>
	public int GetMyRegion(int level)
	{
		for (int i = 0; i < gateLevels.Count; i++)
		{
			if (level < gateLevels[i])
			{
				return i;
			}
		}
		UnityEngine.Debug.LogWarning("GetMyRegion = " + level);
		return gateLevels.Count - 1;
	}

	/// <summary>
	/// -1 once all 251 gates are open or while the list is still empty.
	/// </summary>
	public int GetFirstLockedGateRegion()
	{
		for (int i = 0; i < gateLevels.Count; i++)
		{
			if (gateLevels[i] > MaxLevelUnlocked)
			{
				return i;
			}
		}
		return -1;
	}

	public int GetUnlockingGateRegion()
	{
		for (int i = 0; i < gateLevels.Count; i++)
		{
			if (AmUnlocking(i))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Last level before the first locked gate, capped at GameConfig.MAX_LEVEL: with
	/// MaxLevelUnlocked at 30 the first locked gate is 41, giving 40; with no locked gate it falls
	/// back to MAX_LEVEL.
	/// </summary>
	public int GetCamLockLevel()
	{
		for (int i = 0; i < gateLevels.Count; i++)
		{
			if (gateLevels[i] > MaxLevelUnlocked)
			{
				return Mathf.Min(GameConfig.MAX_LEVEL, gateLevels[i] - 1);
			}
		}
		return GameConfig.MAX_LEVEL;
	}

	/// <summary>
	/// PlrCharacter_1 is always a candidate and Random never is, so the list is never empty; the
	/// others join once their levels of 45, 200 or 300 are reached.
	/// </summary>
	public CharacterTheme GetRandomUnlockedCharacter()
	{
		List<CharacterTheme> list = new List<CharacterTheme>();
		list.Add(CharacterTheme.PlrCharacter_1);
		if (UnlockManager.Instance.IsUnlocked(CharacterTheme.PlrCharacter_3))
		{
			list.Add(CharacterTheme.PlrCharacter_3);
		}
		if (UnlockManager.Instance.IsUnlocked(CharacterTheme.PlrCharacter_4))
		{
			list.Add(CharacterTheme.PlrCharacter_4);
		}
		if (UnlockManager.Instance.IsUnlocked(CharacterTheme.PlrCharacter_2))
		{
			list.Add(CharacterTheme.PlrCharacter_2);
		}
		return WelrinorRandom.pickRandom(list);
	}
}
