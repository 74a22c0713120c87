using UnityEngine;
/*
Values that the game's scripts share across scenes
*/
public static class Globals {
	
	public static Transform mainCamera;
	public static int level;
	public static bool loadingFrontScreen;
	public static string raceInfo = "";
	
	// Forgets what belongs to the scene being left; level and loadingFrontScreen stay with the
	// code that sets and clears them.
	public static void resetValues(){
		mainCamera = null;
		raceInfo = "";
	}
	
}
