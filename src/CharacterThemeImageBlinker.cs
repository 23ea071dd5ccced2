/*
 * Points the base blinker at this character's folder, GameCharacters/<theme>/Images/Normal/,
 * before the base OnEnable runs.
 */
using UnityEngine;

public class CharacterThemeImageBlinker : ResourceImageBlinker
{
    public CharacterTheme me;

    private void OnEnable()
    {
        folderPath = GetPath();
        base.OnEnable();
    }

    private string GetPath()
    {
        return "GameCharacters/" + me.ToString() + "/Images/Normal/";
    }
}
