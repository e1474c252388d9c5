/*
 * Holds game-wide constants: spin timing, the free-spin count, PlayerPrefs keys, the symbol kinds,
 * and bet and price tables that other classes index into.
 */
using UnityEngine;

public class CONSTANT {

    public const float SPIN_SLOT_TIME = 0.5f;
    public const int TOTAL_FREE_SPIN = 5;
    /// <summary>
    /// These are PlayerPrefs keys.
    /// </summary>
    public const string GAME_MONEY_STRING = "GameMoneyForSlot";
    public const string GAME_LEVEL_STRING = "GameLevelForSlot";
    public const string UNLOCKE_THEME_STRING = "UnlockedThemesForSlot";
    public const string IS_SOUND_FOR_SLOT_STRING = "IsSoundOnForSlot";
    /// <summary>
    /// Seven plain symbols come first, so the special kinds have the values SCATTER 7, BONUS 8 and
    /// WILD 9.
    /// </summary>
    public enum OBJECT_TYPE
    {
        OBJECT1,
        OBJECT2,
        OBJECT3,
        OBJECT4,
        OBJECT5,
        OBJECT6,
        OBJECT7,
        SCATTER,
        BONUS,
        WILD
    };

    /// <summary>
    /// Fifteen rows, labelled 00 to 14, each with three ascending bet amounts. This is the same
    /// count as the entries in THEME_PRICES.
    /// </summary>
    public static int[][] betList = new int[][] { 
		new int[]{150, 250, 500}, // No 00
		new int[]{ 250, 500, 800} , // No 01
		new int[] { 500, 800, 1000 }, // No 02
		new int[]{ 800, 1000, 1500} ,// No 03
		new int[]{ 1000, 1200, 1500}, //No 04
		new int[]{ 1200, 1500, 2000},//No 05
		new int[]{1500, 1700, 2000},//No 06
		new int[]{ 1700, 2000, 2500},//No 07
		new int[]{2000, 2500, 3000}, //No 08
		new int[]{2500, 3000, 4000},//No 09
		new int[]{3000, 4000, 5000},//No 10
		new int[]{4000, 5000, 6000},//No 11
		new int[]{5000, 6000, 7000},//No 12
		new int[]{6000, 7000, 8000},//No 13
		new int[]{7000, 7500, 8000}//No 14
	};

    /// <summary>
    /// Four rows of three ascending prices, matching the four keys in CURRENT_DIAMOND_STRING.
    /// </summary>
    public static int[][] DIAMOND_PRICES = new int[][]{
        new int[] { 10000, 20000, 50000 },
        new int[] { 20000, 50000, 75000 },
        new int[] { 50000, 75000, 100000 },
        new int[] { 75000, 100000, 150000 }
    };

    public static int[] PROGRESS_PRICES = new int[] { 10000, 20000, 40000 };
    /// <summary>
    /// Fifteen ascending prices, starting at 0.
    /// </summary>
    public static int[] THEME_PRICES = new int[] { 0, 2, 3, 5, 10, 15, 20, 25, 30, 35, 40, 50, 60, 70, 80 };

    public static string[] CURRENT_DIAMOND_STRING = new string[]
    { 
        "CurrentDiamondForTheme1",
        "CurrentDiamondForTheme2",
        "CurrentDiamondForTheme3",
        "CurrentDiamondForTheme4"
    };
  
    public static string CURRENT_DIAMOND_SCALE_STRING = "CurrentDiamondScale";

}
