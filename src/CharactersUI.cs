/*
 * Scene singleton that gathers every display item of four kinds among its children, inactive ones
 * included, and shows one at a time. Each Show overload first hides everything, then activates the
 * first item whose me matches, or logs an error when none does. Character items are shown through
 * their own Show, and the Random theme goes to randomChar instead.
 */
using Welrinor;
using UnityEngine;

public class CharactersUI : WelrinorSingletonSafe<CharactersUI> {
    public BabyBirdThemeDisplayItem[] myBabyBirds;
    public CharacterThemeDisplayItem[] mycharacters;
    public DragonThemeDisplayItem[] myDragons;
    public AnimalItem[] myAnimals;
    public RandomCharacterThemeDisplay randomChar;

    void Awake() {
        base.Awake();
        // Passing true finds inactive children too, which matters since CloseAll leaves them all
        // inactive.
        myBabyBirds = GetComponentsInChildren<BabyBirdThemeDisplayItem>(true);
        mycharacters = GetComponentsInChildren<CharacterThemeDisplayItem>(true);
        myDragons = GetComponentsInChildren<DragonThemeDisplayItem>(true);
        myAnimals = GetComponentsInChildren<AnimalItem>(true);
        // Starts with nothing shown.
        CloseAll();
    }

    public void CloseAll() {
        // randomChar is not found by the search and has to be assigned in the inspector.
        randomChar.gameObject.SetActive(false);
        foreach (BabyBirdThemeDisplayItem item in myBabyBirds) {
            item.gameObject.SetActive(false);
        }
        foreach (CharacterThemeDisplayItem charItem in mycharacters) {
            charItem.gameObject.SetActive(false);
        }
        foreach (DragonThemeDisplayItem charItem in myDragons) {
            charItem.gameObject.SetActive(false);
        }
        foreach (AnimalItem item in myAnimals) {
            item.gameObject.SetActive(false);
        }
    }

    public void Show(RescueBirdTheme me) {
        CloseAll();
        foreach (BabyBirdThemeDisplayItem item in myBabyBirds) {
            if (item != null && item.me == me) {
                item.gameObject.SetActive(true);
                return;
            }
        }
        WelrinorLog.Error("No char found: " + me.ToString());
    }

    public void Show(CharacterTheme me, bool isThemeUI = false) {
        CloseAll();
        // Random activates no single item; randomChar.Refresh receives the whole character list
        // instead.
        if (me == CharacterTheme.Random) {
            randomChar.Refresh(mycharacters);
        } else {
            foreach (CharacterThemeDisplayItem item in mycharacters) {
                if (item != null && item.me == me) {
                    // isThemeUI is handed on to the item's own Show.
                    item.Show(isThemeUI);
                    return;
                }
            }
            WelrinorLog.Error("No char found: " + me.ToString());
        }
    }

    public void Show(EnemyTheme me) {
        CloseAll();
        foreach (DragonThemeDisplayItem item in myDragons) {
            if (item != null && item.me == me) {
                item.gameObject.SetActive(true);
                return;
            }
        }
        WelrinorLog.Error("No char found: " + me.ToString());
    }

    public void Show(Animals me) {
        CloseAll();
        foreach (AnimalItem item in myAnimals) {
            if (item != null && item.me == me) {
                item.gameObject.SetActive(true);
                return;
            }
        }
        WelrinorLog.Error("No char found: " + me.ToString());
    }
}
