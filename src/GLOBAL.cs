using UnityEngine;

/// <summary>
/// The game's state shared between the scenes; the level is kept in PlayerPrefs.
/// </summary>
public class GLOBAL {

	public static int totalCredit;
	public static int selectedbet;
	public static int selectedbetIndex;
	public static int selectedLine;
	public static int selectedTheme = 1;
	public static int autoSpin;
	public static string stringToShare;

	// Levels start at 1.
	public static int getLevelNumber() {
		return PlayerPrefs.GetInt(CONSTANT.GAME_LEVEL_STRING, 1);
	}

	public static void setLevelNumber(int levelNumber) {
		PlayerPrefs.SetInt(CONSTANT.GAME_LEVEL_STRING, levelNumber);
	}
}
