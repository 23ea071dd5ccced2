/*
 * The icon getters load a sprite on every call from Icons/<folder>/<enum name>. The nested
 * serializable groups, the star pop-up sprite and the level-button table are set on the object
 * instead. GetLevel uses that table to pick the button prefab and theme for a level.
 */
using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// Central place for shared sprites and prefabs. Theme, boost and gift icons load from Resources
/// by name (e.g. "Icons/Boost/Bomb"); the rest are set on the object.
/// </summary>
public class SpriteLoader : WelrinorSingletonSafe<SpriteLoader>
{
    [Serializable]
    public class Effects
    {
        public GameObject DragonDeathEffect;
    }

    [Serializable]
    public class InAppItems
    {
        public Sprite goldIcon;
    }

    [Serializable]
    public class Others
    {
        public Sprite comingSoon;
        public Sprite neverlandTornTicketIcon;
        public Sprite questStar;
    }

    [Serializable]
    public class QuestBoostIcon
    {
        public Sprite life;
        public Sprite gems;
        public Sprite jackpot;
    }

    /// <summary>
    /// The level button used from fromLevel on, until the next entry's fromLevel.
    /// </summary>
    [Serializable]
    public class LevelButton
    {
        public int fromLevel;
        public GameObject buttonPrefab;
        public LevelButtonTheme theme;
    }

    public Sprite iconStarPopUp;
    public Effects effects = new Effects();
    public InAppItems inAppItems = new InAppItems();
    public Others others = new Others();
    public QuestBoostIcon questBoostIcon = new QuestBoostIcon();
    public LevelButton[] levelButtons = new LevelButton[0];

    /// <summary>
    /// Taking object lets any enum be passed, and its name forms the path:
    /// RescueBirdTheme.Attacking_Bird_First gives Icons/BabyBird/Attacking_Bird_First.
    /// </summary>
    static Sprite Load(string folder, object name)
    {
        return Resources.Load<Sprite>("Icons/" + folder + "/" + name);
    }

    public Sprite GetBoostIconSprite(BoostType boost)
    {
        return Load("Boost", boost);
    }

    public Sprite GetBabyBirdIcon(RescueBirdTheme theme)
    {
        return Load("BabyBird", theme);
    }

    public Sprite GetCharacterIcon(CharacterTheme theme)
    {
        return Load("Character", theme);
    }

    public Sprite GetCharacterCryingIcon(CharacterTheme theme)
    {
        return Load("CharacterCrying", theme);
    }

    public Sprite GetDragonIcon(EnemyTheme theme)
    {
        return Load("Dragon", theme);
    }

    public Sprite GetQuestGiftIcon(GiftManager.GiftType type)
    {
        switch (type)
        {
            case GiftManager.GiftType.GEMS:
                return questBoostIcon.gems;
            case GiftManager.GiftType.LIFE:
                return questBoostIcon.life;
            case GiftManager.GiftType.JACKPOT:
                return questBoostIcon.jackpot;
        }
        // Any other gift type is turned into a boost through GiftManager.ToBoost and shows that
        // boost's icon.
        return GetBoostIconSprite(GiftManager.ToBoost(type));
    }

    public LevelButton GetLevel(int level)
    {
        // levelButtons needs at least one entry, since the first one is the starting pick. The
        // loop keeps the entry with the highest fromLevel not above level, and a later entry wins
        // a tie. With fromLevel 1, 21 and 41, level 30 gets 21 and level 41 gets 41.
        LevelButton found = levelButtons[0];
        foreach (LevelButton entry in levelButtons)
        {
            if (entry.fromLevel <= level && entry.fromLevel >= found.fromLevel)
            {
                found = entry;
            }
        }
        return found;
    }
}
