using Spine.Unity;
using UnityEngine;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 15's part of the game.</summary>
public static class Figures
{
    private static readonly CharacterTheme[] Characters =
        { CharacterTheme.PlrCharacter_1, CharacterTheme.PlrCharacter_2, CharacterTheme.PlrCharacter_3, CharacterTheme.PlrCharacter_4 };
    private static readonly EnemyTheme[] Dragons = { EnemyTheme.Minion_First, EnemyTheme.Minion_Second, EnemyTheme.Boss };

    /// <summary>The figures the spawners load: Players/&lt;theme&gt; (and its Christmas variant) and Enemies/&lt;theme&gt;.</summary>
    public static void RegisterPrefabs()
    {
        foreach (CharacterTheme theme in Characters)
        {
            Host.RegisterPrefab("Players/" + theme, () => Character(theme));
            Host.RegisterPrefab("Players/" + theme + "_Xmas", () => Character(theme));
        }
        foreach (EnemyTheme theme in Dragons)
        {
            Host.RegisterPrefab("Enemies/" + theme, () => Dragon(theme));
        }
    }

    /// <summary>The reporter, the figure picker and a spawner for each character and dragon, the figures under the canvas so `show` lists them.</summary>
    public static void AddToGame(Transform canvas)
    {
        Make.Add<GameplayAnimReporter>("GameplayAnimReporter");
        Make.Add<LevelCharacterManager>("LevelCharacterManager");
        Transform figures = Make.Object("Figures", canvas).transform;
        foreach (CharacterTheme theme in Characters)
        {
            var spawner = Make.Add<CharacterItemSpawner>("CharacterSpawner" + theme, figures);
            spawner.me = theme;
            spawner.item = None<CharacterItem>();
        }
        foreach (EnemyTheme theme in Dragons)
        {
            var spawner = Make.Add<DragonItemSpawner>("DragonSpawner" + theme, figures);
            spawner.me = theme;
            spawner.item = None<DragonItem>();
        }
    }

    /// <summary>
    /// A reference the scene leaves unset, as the editor holds it: an object equal to null (a real null would get a
    /// placeholder), so the spawner loads its figure.
    /// </summary>
    private static T None<T>() where T : Component
    {
        T none = Make.Object("None", null, false).AddComponent<T>();
        Object.DestroyImmediate(none.gameObject);
        return none;
    }

    /// <summary>A character walking in from the left, with its shadow and the bone the boost bubble is handed over on.</summary>
    private static GameObject Character(CharacterTheme theme)
    {
        SkeletonAnimation skeleton = Skeleton(theme.ToString(), AnimName.PlayerAnimation.Idle[0]);
        var item = skeleton.gameObject.AddComponent<CharacterItem>();
        Dialogs.Set(item, "spineAnimation", skeleton);
        Dialogs.Set(item, "audioSource", skeleton.GetComponent<WelrinorAudioSource>());
        Dialogs.Set(item, "shadow", Make.Object("Shadow", skeleton.transform));
        var place = Make.Add<BoneFollower>("PowerupPlace", skeleton.transform);
        place.gameObject.AddComponent<_TweenPosition>();
        Make.Object("PowerupBubble", place.transform);
        Dialogs.Set(item, "powerupPlace", place);
        item.moveMe = true;
        item.startPosition = new Vector3(-6f, -3f, 0f);
        item.endPosition = new Vector3(-2f, -3f, 0f);
        return skeleton.gameObject;
    }

    /// <summary>A dragon flying in from the right; its kind (me) picks the boss's or the minions' animations and sounds.</summary>
    private static GameObject Dragon(EnemyTheme theme)
    {
        AnimName.EnemyAnimation names = theme == EnemyTheme.Boss ? new AnimName.BossAnimation() : new AnimName.MinionAnimation();
        SkeletonAnimation skeleton = Skeleton(theme.ToString(), names.Idle);
        // The entry lasts 2.9 s, so the dragon flies in over 1.9 s.
        skeleton.skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        skeleton.skeletonDataAsset.durations[names.Entry] = 2.9f;
        var item = skeleton.gameObject.AddComponent<DragonItem>();
        Dialogs.Set(item, "spineAnimation", skeleton);
        item.me = theme;
        item.startPosition = new Vector3(6f, 3f, 0f);
        item.endPosition = new Vector3(2f, 3f, 0f);
        item.idleTimeScale = item.hitTimeScale = item.sadTimeScale = item.happyTimeScale = 1f;
        return skeleton.gameObject;
    }

    private static SkeletonAnimation Skeleton(string name, string startingAnimation)
    {
        var skeleton = Make.Add<SkeletonAnimation>(name);
        Dialogs.Set(skeleton, "_animationName", startingAnimation);
        skeleton.loop = true;
        skeleton.gameObject.AddComponent<WelrinorAudioSource>();
        return skeleton;
    }
}
