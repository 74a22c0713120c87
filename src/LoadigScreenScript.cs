/*
 * Shows a loading screen, then switches scene after a short delay, chosen by Globals state. When
 * Globals.loadingFrontScreen is set, the race panel is hidden and the front screen loads.
 * Otherwise Globals.level selects a race description for the panel and, in StartLoadingLevel, the
 * scene to load. Globals.resetValues is called after each scene switch is requested.
 */
using UnityEngine;
using System.Collections;

public class LoadigScreenScript : MonoBehaviour {
	
	void Start () {
		if(Globals.loadingFrontScreen) {
			HideRaceInfo();
			if(Globals.loadingFrontScreen)
			StartCoroutine("StartLoadingFrontScreen"); 
		} else {
			switch (Globals.level){
					
					case (1):
					// The bracket codes are NGUI label colour markup: [FFFFFF] turns the text
					// white and [-] returns to the previous colour.
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (2):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (3):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (4):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (5):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (6):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (7):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (8):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (9):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					case (10):
					Globals.raceInfo = "[FFFFFF]TYPE:[-] Race\n[FFFFFF]OPPONENTS:[-] 4\n[FFFFFF]LAPS:[-] 3\n[FFFFFF]LAP LENGTH:[-] 2682m\n[FFFFFF]WEATHER:[-] Clear";
					break;
					
					default:
					// For levels outside 1–10 the panel is moved away, but Globals.raceInfo keeps
					// its previous value and is still written to the hidden label below.
					HideRaceInfo();
					break;
			}
			// The full hierarchy path must match the scene's UI objects exactly.
			GameObject.Find("UICam/Camera/Anchor/PredRace/RaceInfo").transform.GetComponent<UILabel>().text = Globals.raceInfo;
			StartCoroutine("StartLoadingLevel"); 
		}
	}
	
	private void HideRaceInfo(){
		// Moving the three objects to x = -1000 takes them off the visible area without
		// deactivating them.
		GameObject.Find("UICam/Camera/Anchor/PredRace/RaceInfo").transform.localPosition = new Vector3(-1000, 0, 0);
		GameObject.Find("UICam/Camera/Anchor/PredRace/info").transform.localPosition = new Vector3(-1000, 0, 0);
		GameObject.Find("UICam/Camera/Anchor/PredRace/infoBG").transform.localPosition = new Vector3(-1000, 0, 0);
	}
	

	IEnumerator StartLoadingLevel(){
			
			// The 0.2-second wait lets the loading screen be drawn before the level is loaded.
			yield return new WaitForSeconds(0.2f);
			
			switch (Globals.level){
					
					
					case (1):
					// Scene names are the level numbers as strings.
					Application.LoadLevel("1");
					// Application.LoadLevel completes on a later frame, so resetValues runs before
					// the new scene starts.
					Globals.resetValues();
					break;
					
					case (2):
					Application.LoadLevel("2");
					Globals.resetValues();
					break;
					
					case (3):
					Application.LoadLevel("3");
					Globals.resetValues();
					break;
					
					case (4):
					Application.LoadLevel("4");
					Globals.resetValues();
					break;
					
					case (5):
					Application.LoadLevel("5");
					Globals.resetValues();
					break;
					
					case (6):
					Application.LoadLevel("6");
					Globals.resetValues();
					break;
					
					case (7):
					Application.LoadLevel("7");
					Globals.resetValues();
					break;
					
					case (8):
					Application.LoadLevel("8");
					Globals.resetValues();
					break;
					
					case (9):
					Application.LoadLevel("9");
					Globals.resetValues();
					break;
					
					case (10):
					Application.LoadLevel("10");
					Globals.resetValues();
					break;
					
					// Level 11 goes to the win screen, and any other value goes to the front
					// screen.
					case (11):
					Application.LoadLevel("WinscreenSR2");
					Globals.resetValues();
					break;
					
					default:
					Application.LoadLevel("FrontScreen3D2");
					Globals.resetValues();
					break;
					
			}
	}

	IEnumerator StartLoadingFrontScreen(){
			
			yield return new WaitForSeconds(0.2f);    
      		// The flag is cleared first, so the next loading screen takes the level path.
      		Globals.loadingFrontScreen = false;
			
      		Application.LoadLevel("FrontScreen3D");
			Globals.resetValues();

	}


}
