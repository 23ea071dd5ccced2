/*
 * Holds the chosen character theme and enemy theme and stores each in ObscuredPrefs as an int.
 * Every SetTheme call replaces Unknown values through CheckTheme, saves the result and raises
 * ThemeChanged. Initialize restores both choices at startup, raising ThemeChanged once per theme.
 */
using Welrinor;
using System;
using UnityEngine;

public class BubbleThemeManager : WelrinorSingleton<BubbleThemeManager>
{
	private const string PP_KEY_CHARACTER_THEME = "CharacterTheme";
	public CharacterTheme charTheme;
	private const string PP_KEY_DRAGON_THEME = "DragonTheme";
	public EnemyTheme dragTheme;

	public static Action ThemeChanged = delegate
	{
	};

	public void Initialize()
	{
		// Both themes are read back; an unsaved one falls back through CheckTheme.
		SetTheme((CharacterTheme)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(PP_KEY_CHARACTER_THEME, 0));
		SetTheme((EnemyTheme)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(PP_KEY_DRAGON_THEME, 0));
	}

	public void SetTheme(CharacterTheme charTheme)
	{
		this.charTheme = charTheme;
		CheckTheme();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(PP_KEY_CHARACTER_THEME, (int)this.charTheme);
		ThemeChanged();
	}

	public void SetTheme(EnemyTheme dragTheme)
	{
		this.dragTheme = dragTheme;
		CheckTheme();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(PP_KEY_DRAGON_THEME, (int)this.dragTheme);
		ThemeChanged();
	}

	/// <summary>
	/// Checks both themes on every call. Unknown character becomes BabyBird_1 if PlrCharacter_2 is
	/// unlocked, else LaserExplosion; Unknown enemy becomes Random.
	/// </summary>
	private void CheckTheme()
	{
		if (charTheme == CharacterTheme.Unknown)
		{
			charTheme = (WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(CharacterTheme.PlrCharacter_2) ? CharacterTheme.BabyBird_1 : CharacterTheme.LaserExplosion);
		}

		if (dragTheme == EnemyTheme.Unknown)
		{
			dragTheme = EnemyTheme.Random;
		}
	}
}
