/*
 * Loads the prefab for its CharacterTheme under this object and caches its CharacterItem, so Spawn
 * returns that same item on every later call; Free destroys the spawned model.
 */
using UnityEngine;

public class CharacterItemSpawner : MonoBehaviour {
    public CharacterTheme me;
    public CharacterItem item;
    private GameObject spawned;
    public CharacterItem Spawn() {
        if (item != null) {
            return item;
        }
        GameObject charObj = Instantiate(Welrinor.WelrinorSingleton<ResourceLoader>.Instance.GetObj(GetPath(), true));
        charObj.transform.SetParent(transform, false);
        spawned = charObj;
        // The CharacterItem may sit on an inactive child; a model without one gets a new one on
        // its root.
        item = charObj.GetComponentInChildren<CharacterItem>(true);
        if (item == null) {
            item = charObj.AddComponent<CharacterItem>();
        }
        item.me = me;
        return item;
    }

    public void Free() {
        if (item != null) {
            // The spawned model goes whole, also when its CharacterItem sits on a child.
            Destroy(spawned != null ? spawned : item.gameObject);
        }
    }

    private string GetPath() {
        // The path is Players/ plus the theme name, with _Xmas added in the Christmas season:
        // PlrCharacter_1 then loads Players/PlrCharacter_1_Xmas.
        return "Players/" + me.ToString() + (Welrinor.WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas ? "_Xmas" : string.Empty);
    }
}
