/*
 * Builds the map's themes feature under the HUD canvas that MapScene passes through Scenes.Each.
 * It adds a button that opens ThemeUI.Instance, the theme screen with its tabs, character displays
 * and selection controls, the level unlock card, and a ChristmasSpecial object. Most of the
 * screen's parts hang from a ThemePlane tweener and the card's from an UnlockCard tweener. Private
 * fields of ThemeUI and UnlockUI are filled by name through Dialogs.Set.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>What the scenes and prefabs hold for issue 11's part of the game.</summary>
public static class Themes
{
    /// <summary>The themes button with the chosen character's icon, the theme screen, the unlock card and the Christmas figure.</summary>
    public static void AddToMap(Transform canvas)
    {
        // ThemeUI.Instance is read at tap time, not at build time, so the screen built just below
        // exists when it is used.
        Button themes = Make.Button("ThemesButton", canvas, "Themes", () => ThemeUI.Instance.Show());
        Make.Add<CharacterThemeIcon>("CharacterIcon", themes.transform);
        ThemeScreen(canvas);
        UnlockCard(canvas);
        Make.Add<ChristmasSpecial>("ChristmasSpecial", canvas);
    }

    private static WelrinorText Label(string name, Transform parent, string text = "")
    {
        return Make.Text(name, parent, text).gameObject.AddComponent<WelrinorText>();
    }

    private static void ThemeScreen(Transform canvas)
    {
        ThemeUI ui = Make.Add<ThemeUI>("ThemeUI", canvas);
        Dialogs.Set(ui, "welrinorPivot", WelrinorPivot.Center);
        // A straight line from (0,0) to (1,1), so the output equals the input; for example, 0.25
        // maps to 0.25.
        Dialogs.Set(ui, "unlockFillCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        Transform plane = Make.Add<PlaneTweener>("ThemePlane", ui.transform).transform;
        // Make.Add already made the PlaneTweener; this fetches the same component back from its
        // transform.
        ui.themePlane = plane.GetComponent<PlaneTweener>();
        ui.titleTxt = Label("Title", plane);
        // One tab per listed type, named by the enum value plus "Tab" (for example "DRAGONTab")
        // and labelled with the bare value; each tab keeps its type in me and has a Selected
        // marker child.
        foreach (ThemeUI.TabType tab in new[] { ThemeUI.TabType.CHARACTER, ThemeUI.TabType.BABY_BIRD, ThemeUI.TabType.DRAGON, ThemeUI.TabType.ANIMALS })
        {
            TabButton button = Make.Button(tab + "Tab", plane, tab.ToString()).gameObject.AddComponent<TabButton>();
            button.me = tab;
            button.selectedObj = Make.Object("Selected", button.transform);
        }

        Transform figure = Make.Add<TweenMe>("CharacterFigure", plane).transform;
        Dialogs.Set(ui, "skeletonGraphicsAnim", Make.Add<SkeletonGraphic>("Skeleton", figure));
        var random = Make.Add<RandomCharacterThemeDisplay>("RandomCharacter", plane);
        // Each of the four player themes gets an inactive display item under RandomCharacter,
        // named after the theme.
        foreach (CharacterTheme theme in new[] { CharacterTheme.PlrCharacter_1, CharacterTheme.PlrCharacter_2, CharacterTheme.PlrCharacter_3, CharacterTheme.PlrCharacter_4 })
        {
            Make.Object(theme.ToString(), random.transform, false).AddComponent<CharacterThemeDisplayItem>().me = theme;
        }
        Dialogs.Set(ui, "randomChar", random);
        Characters(plane);
        Dialogs.Set(ui, "shadow", Make.Object("Shadow", plane));
        ui.nameText = Label("Name", plane);
        ui.lockedImg = Make.Add<Image>("LockedImage", plane);
        ui.lockObj = Make.Object("Lock", plane);
        ui.lockDesc = Label("LockLevel", ui.lockObj.transform);
        ui.unlockImg = Make.Add<Image>("UnlockFill", ui.lockObj.transform);
        ui.selectObj = Make.Button("SelectButton", plane, "Select", ui.SelectClicked).gameObject;
        ui.selectedObj = Make.Text("Selected", plane, "Selected").gameObject;
        Make.Button("PrevButton", plane, "Prev", ui.Prev);
        Make.Button("NextButton", plane, "Next", ui.Next);
        Make.Button("CloseThemeButton", plane, "Close", ui.Close).gameObject.AddComponent<WelrinorEscapeButton>();
    }

    /// <summary>The figures of the birds, dragons and animals.</summary>
    private static void Characters(Transform parent)
    {
        CharactersUI characters = Make.Add<CharactersUI>("Characters", parent);
        // The filter t >= 0 skips negative enum values; every other value gets one display item
        // named after it.
        foreach (RescueBirdTheme theme in Enum.GetValues(typeof(RescueBirdTheme)).Cast<RescueBirdTheme>().Where(t => t >= 0))
        {
            Make.Add<BabyBirdThemeDisplayItem>(theme.ToString(), characters.transform).me = theme;
        }
        // Each dragon item carries two components, both set to the same theme.
        foreach (EnemyTheme theme in new[] { EnemyTheme.Random, EnemyTheme.Minion_First, EnemyTheme.Minion_Second, EnemyTheme.Boss })
        {
            GameObject item = Make.Object(theme.ToString(), characters.transform);
            item.AddComponent<DragonThemeDisplayItem>().me = theme;
            item.AddComponent<DragonImageBlinker>().me = theme;
        }
        // As with the birds, negative Animals values are skipped.
        foreach (Animals animal in Enum.GetValues(typeof(Animals)).Cast<Animals>().Where(a => a >= 0))
        {
            Make.Add<AnimalItem>(animal.ToString(), characters.transform).me = animal;
        }
    }

    /// <summary>The card that tells what a level unlocks; hidden until shown.</summary>
    private static void UnlockCard(Transform canvas)
    {
        UnlockUI ui = Make.Add<UnlockUI>("UnlockUI", canvas);
        ui.myTweener = Make.Add<PlaneTweener>("UnlockCard", ui.transform);
        Transform card = ui.myTweener.transform;
        ui.titleText = Make.Text("Title", card).gameObject.AddComponent<G2UText>();
        // The title's text comes from the localization table's ID_UNLOCKED row rather than a fixed
        // string.
        ui.titleText.textId = rowIds.ID_UNLOCKED;
        ui.descriptionText = Label("Description", card);
        ui.boostItem = Make.Add<Image>("Boost", card).gameObject.AddComponent<BoostItem>();
        ui.boostItem.setMyIcon = true;
        Dialogs.Set(ui, "welrinorAudioSource", Make.Add<WelrinorAudioSource>("UnlockSound", card));
        GameObject figure = Make.Object("Figure", card);
        // The figure object is both the stored Spine parent and the parent of the skeleton and the
        // shadow, so hiding it hides both.
        Dialogs.Set(ui, "spineParentObject", figure);
        Dialogs.Set(ui, "graphicsSpineAnim", Make.Add<SkeletonGraphic>("Skeleton", figure.transform));
        Dialogs.Set(ui, "shadowObj", Make.Object("Shadow", figure.transform));
        Make.Button("CloseUnlockButton", card, "Close", ui.Close);
    }
}
