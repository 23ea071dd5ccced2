/*
 * Holds static level data for the whole process: the downloaded per-level configuration, the
 * high-score reward table and the current level number. LoadLevelData fills the configuration once
 * unless a refresh is forced. SetCurrentLevel sets the level that the parameterless queries fall
 * back to. The remaining methods classify levels by arithmetic (dragon battles on multiples of 20,
 * 50 and 100, Neverland at 100000 and above, the cherry monster at 9999) or by feature flags and
 * rigged-level config. They also map the current level to a reporting number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welrinor;
using Welrinor.ABTest;
using ApplicationConfig.Ingame;
using WelrinorFire;
using UnityEngine;

public class GlobalData
{
   /// <summary>
   /// This is above the 100000 threshold in IsNeverlandLevel, so it counts as a Neverland level
   /// while the feature is on.
   /// </summary>
   public const int NEVERLAND_LEVEL_NUMBER = 1000001;
   public static Dictionary<int, LevelConfigData> LevelConfigDataMap = new Dictionary<int, LevelConfigData>();
   /// <summary>
   /// A zeroed 15 by 4 table until LoadLevelData assigns the parsed result.
   /// </summary>
   public static int[,] PointReward = new int[15, 4];

   public static bool DataLoaded = false;

   /// <summary>
   /// Defaults to 1. The methods that take a level use this value when passed 0, or -1 for the
   /// Neverland and rigging checks.
   /// </summary>
   private static int Level = 1;

   public class LevelConfigData
   {
      public LevelConfigData(int level, int squirrelBirds, int balls, int starOne, int starTwo, int starThree)
      {
         this.Level           = level;
         this.SquirrelBirds   = squirrelBirds;
         this.Balls           = balls;
         this.StarOneScore    = starOne;
         this.StarTwoScore    = starTwo;
         this.StarThreeScore  = starThree;
      }
      
      /// <summary>
      /// Only this constructor sets AverageBalls; the other one leaves it at 0. ToString lists
      /// every value except AverageBalls.
      /// </summary>
      public LevelConfigData(int level, int squirrelBirds, int balls, int averageBalls, int starOne, int starTwo, int starThree)
      {
         this.Level           = level;
         this.SquirrelBirds   = squirrelBirds;
         this.Balls           = balls;
         this.AverageBalls    = averageBalls;
         this.StarOneScore    = starOne;
         this.StarTwoScore    = starTwo;
         this.StarThreeScore  = starThree;
      }

      public int Level { get; private set; }
      public int SquirrelBirds { get; private set; }
      public int Balls { get; private set; }
      public int AverageBalls { get; private set; }
      public int StarOneScore { get; private set; }
      public int StarTwoScore { get; private set; }
      public int StarThreeScore { get; private set; }
   
      public override string ToString()
      {
         return string.Format("[LevelConfigData: Level={0}, SquirrelBirds={1}, Balls={2}, StarOneScore={3}, StarTwoScore={4}, StarThreeScore={5}]", Level, SquirrelBirds, Balls, StarOneScore, StarTwoScore, StarThreeScore);
      }
   }
      
   #region interface

   public static int GetCurrentLevel()
   {
      return Level;
   }

   public static int GetReportingLevel(bool isSecondWitchAttack = false)
   {
      // For example, level 40 reports as 40, or as 10040 for the second witch attack.
      return Level + (isSecondWitchAttack ? 10000 : 0);
   }

   public static int GetCurrentLevelMapped(bool isSecondWitchAttack)
   {
      // From 4001 on, the reporting level is looked up in LevelConfigDataMap and its StarOneScore
      // is returned; the indexer throws KeyNotFoundException if that key is absent. Below 4001 the
      // reporting level itself is returned.
      if (Level >= 4001)
      {
         return LevelConfigDataMap[GetReportingLevel(isSecondWitchAttack)].StarOneScore;
      }
      else
         return GetReportingLevel(isSecondWitchAttack);
   }

   public static bool IsValidLevel()
   {
      return (GetCurrentLevel() > 0 && GetCurrentLevel() <= GameConfig.MAX_LEVEL) || IsNeverlandLevel();
   }

   public static bool IsDragonLevel(int level = 0)
   { 
      if (level == 0) {
         level = Level;
      }
      // For example, 40 qualifies as a multiple of 20, 150 only through the mini boss rule (150 %
      // 20 is 10), and 100 through the double boss rule.
      return IsDragonDoubleBossLevel(level) || IsDragonMiniBossLevel(level) || (level % 20 == 0);
   }
   
   public static bool IsDragonMiniBossLevel(int level = 0)
   {
   if (level == 0)
   {
      level = Level;
   }

   // Multiples of 100 are excluded, so 150 is a mini boss level and 200 is not.
   if (!IsDragonDoubleBossLevel(level) && (level % 50 == 0)){
      return true;
   }

   return false;
   }

   public static bool IsDragonDoubleBossLevel(int level = 0)
   {
      if (level == 0 )
      {
         level = Level;
      }
      if (level % 100  == 0)
      {
         return true;
      }
      return false;
   }

   public static void SetCurrentLevel(int lvl)
   {
      Level = lvl;
   }

   public static void LoadLevelData(bool forceRefresh = false)
   {
      if (DataLoaded && !forceRefresh)
      {
         return;
      }

      // Clear empties the old dictionary before the field is pointed at the new one, so any other
      // holder of the old reference sees it empty.
      LevelConfigDataMap.Clear();
      LevelConfigDataMap = WelrinorSingleton<LevelsConfigDownloader>.Instance.GetRawData();
      // Having fewer entries than MAX_LEVEL is only logged; loading continues and DataLoaded is
      // still set.
      if (LevelConfigDataMap.Count < GameConfig.MAX_LEVEL)
      {
         WelrinorLog.Error("Invalid data. Max level = " + GameConfig.MAX_LEVEL + " but configured data for " + LevelConfigDataMap.Count);
      }
      
      PointReward = MyUtilities.ParseFile("MapData/config_high_score_rules", 4);
      // Level 1 is unlocked on every load, whether forced or not.
      LevelPlayerPrefs.SetUnlock(1);
      DataLoaded = true;
   }

   public static int GetNextDragonLevel(int level, EnemyTheme enemyTheme = EnemyTheme.Boss)
   {
      return GetDragonLevel(level, 1, enemyTheme);
   }

   public static int GetPrevDragonLevel(int level, EnemyTheme enemyTheme = EnemyTheme.Boss)
   {
      return GetDragonLevel(level, 0, enemyTheme);
   }

   /// <summary>
   /// Integer division floors to the gap. For Boss at 235, levelsAhead 1 gives 300 and levelsAhead 0 gives 200.
   /// At exactly 300, previous is 300 itself.
   /// </summary>
   public static int GetDragonLevel(int level, int levelsAhead, EnemyTheme enemyTheme = EnemyTheme.Boss)
   {
      // Non-Boss themes use a gap of 50: for 235 that gives 250 going ahead and 200 going back.
      int battleLevelGap = enemyTheme == EnemyTheme.Boss ? 100 : 50;
      return level / battleLevelGap * battleLevelGap + levelsAhead * battleLevelGap;
   }

   public static bool IsNeverlandActive {
      get => WelrinorFireConfig.ENABLE_NEVERLAND;
   }

   public static bool IsNeverlandLevel(int level = -1)
   {
      if (!IsNeverlandActive) {
         return false;
      }
      // -1 means the current level. Whatever the number, the result is false while the feature
      // flag is off.
      int currentLevel = level == -1 ? GetCurrentLevel() : level;
      return currentLevel >= 100000;
   }

   public static bool IsRiggedLevel(int level = -1)
   {
      // Both the global flag and the per-level state must hold; && skips the config lookup when
      // the flag is off.
      return WelrinorFireConfig.ENABLE_RIGGING &&
             IsStillRigged(level == -1 ? GetCurrentLevel() : level);
   }

   public static bool IsCherryMonsterLevel(int level = 0)
   {
      if (level == 0) {
         level = Level;
      }
      return level == 9999;
   }

   private static bool IsStillRigged(int level)
   {
      // The first entry whose Level matches decides the result; a level with no entry is not
      // rigged.
      foreach (var riggedLevel in AppConfig.RiggedLevelData)
      {
         if (level == riggedLevel.Level)
         {
            bool isRiggedInConfig = IsRiggedInConfig(level);
            // For example, with MaxTrial 3 the level stays rigged for play counts 0 to 2 and stops
            // at 3; a MaxTrial of 0 or less never rigs.
            bool isStillBeingRigged = riggedLevel.MaxTrial > 0 && WelrinorSingleton<LevelUpMonitor>.Instance.GetPlayCount(level) < riggedLevel.MaxTrial;
            return isRiggedInConfig && isStillBeingRigged;
         }
      }

      return false;
   }

   private static bool IsRiggedInConfig(int level)
   {
      if (level == 22)
      {
         return WelrinorFireConfig.ENABLE_RIGGED_22;
      }
      else if (level == 99)
      {
         return WelrinorFireConfig.ENABLE_RIGGED_99;
      }
      // Rigged levels other than 22 and 99 have no flag of their own and count as enabled, with a
      // warning logged.
      WelrinorLog.Warn(level + " ]: Default assumption rigged is true");
      return true;
   }

   #endregion
}
