/*
 * Maps a symbol type and a count of matching symbols to a payout, using a fixed table with one row
 * per symbol type and one column per count from one to five.
 */
using UnityEngine;

public class PointManager : MonoBehaviour {
	
	public static int[][] objectPoints = new int[][] {
            new int[] { 0, 0,5,15,30 },			//Fruit1
            new int[] { 0, 0, 15, 30, 70 },		//Fruit2
            new int[] { 0, 0, 50, 100, 200 },		//Fruit3
            new int[] { 0, 0, 50, 100, 200 },		//bar
            new int[] { 0, 0, 15, 30, 70 },		//7
			
            new int[] { 0, 0, 15, 30, 70 },		//8
            new int[] { 0, 0, 15, 30, 70 },		//9
            new int[] { 0, 0, 50, 100, 200 },		//10
            new int[] { 0, 0, 50, 100, 200 },		//11
            new int[] { 0, 0, 50, 100, 200 },		//12
			
            new int[] { 0, 0, 500, 2500, 6000 },		//Wild
            new int[] { 0, 0, 10, 10, 10 },		//Power1
            new int[] { 0, 0, 10, 10, 10 }		//Power2, this will not use in pay table because its free spins
			
        };

	/// <summary>
	/// Counts start at one, so a count of 3 reads column 2, which is 500 in the row labelled Wild.
	/// Counts of 1 or 2 pay 0, and a count outside 1 to 5 throws.
	/// </summary>
	public static int getPointsForObjets(int totalObjects ,CONSTANT.OBJECT_TYPE objectType) {
		return objectPoints[(int)objectType][totalObjects - 1];
	}
}
