/*
 * Exposes each saved value as a static property that reads from and writes straight to
 * PlayerPrefs, under a key equal to the property's name; with the PlayerPrefs here, every set
 * rewrites the prefs file at once.
 */
using UnityEngine;

/// <summary>
/// The player's saved values, each kept in PlayerPrefs under its own name.
/// </summary>
public static class Preferences
{
	/// <summary>
	/// Starts at 1: theme 0 unlocks on level 0.
	/// </summary>
	public static int unlockedTheme
	{
		// The 1 applies only when the key is absent; a saved 0 reads as 0.
		get { return PlayerPrefs.GetInt("unlockedTheme", 1); }
		set { PlayerPrefs.SetInt("unlockedTheme", value); }
	}

	public static int spinWheel
	{
		// An absent key reads as 0, as with every int here except unlockedTheme.
		get { return PlayerPrefs.GetInt("spinWheel"); }
		set { PlayerPrefs.SetInt("spinWheel", value); }
	}

	public static int pushStatus
	{
		get { return PlayerPrefs.GetInt("pushStatus"); }
		set { PlayerPrefs.SetInt("pushStatus", value); }
	}

	public static int soundStatus
	{
		get { return PlayerPrefs.GetInt("soundStatus"); }
		set { PlayerPrefs.SetInt("soundStatus", value); }
	}

	public static int musicStatus
	{
		get { return PlayerPrefs.GetInt("musicStatus"); }
		set { PlayerPrefs.SetInt("musicStatus", value); }
	}

	public static int firstTimePromo
	{
		get { return PlayerPrefs.GetInt("firstTimePromo"); }
		set { PlayerPrefs.SetInt("firstTimePromo", value); }
	}

	public static int gameExitCounter
	{
		get { return PlayerPrefs.GetInt("gameExitCounter"); }
		set { PlayerPrefs.SetInt("gameExitCounter", value); }
	}

	public static int lastMysteryBoxOpened
	{
		get { return PlayerPrefs.GetInt("lastMysteryBoxOpened"); }
		set { PlayerPrefs.SetInt("lastMysteryBoxOpened", value); }
	}

	public static int playerxp
	{
		get { return PlayerPrefs.GetInt("playerxp"); }
		set { PlayerPrefs.SetInt("playerxp", value); }
	}

	public static int playerlevel
	{
		get { return PlayerPrefs.GetInt("playerlevel"); }
		set { PlayerPrefs.SetInt("playerlevel", value); }
	}

	public static long Credits
	{
		// Kept as text because the value is a long and the int calls only hold an int; stored text
		// that is not a number makes long.Parse throw.
		get { return long.Parse(PlayerPrefs.GetString("Credits", "0")); }
		set { PlayerPrefs.SetString("Credits", value.ToString()); }
	}
}
