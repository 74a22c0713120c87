// Plays Unity's part: it builds the objects that the scripts look up, runs frames and
// prints what the scripts did. Usage: LEVEL (a number), or front.
using System;
using UnityEngine;

public static class Example {
	
	public const float frame = 1 / 60f;
	
	public static void Main(string[] args){
		bool front = args[0] == "front";
		UILabel label = BuildLoadingScene(front ? 0 : int.Parse(args[0]), front);
		Engine.Frame(frame);
		Console.WriteLine("race info:\n" + label.text + "\npanel x: " + label.transform.localPosition.x);
		while(Application.loadedLevelName == null) Engine.Frame(frame);
		Console.WriteLine("loaded scene: " + Application.loadedLevelName);
		if(!int.TryParse(Application.loadedLevelName, out _)) return;
		
		Transform cam = BuildCamera().transform;
		LensFlareLight lamp = BuildLight(true);
		Transform flare = lamp.transform.FindChild("flareObj");
		for(int i = 1; i <= 120; i++){
			Engine.Frame(frame);
			// The car's own code keeps the light on for the first second.
			if(i <= 60) lamp.ForceLightOn();
			if(i % 15 == 0){
				Quaternion r = cam.rotation;
				Vector3 p = cam.localPosition;
				Console.WriteLine($"{i * frame:F2}s camera rotation ({r.x:F4}, {r.y:F4}, {r.z:F4}, {r.w:F4}) position ({p.x:F4}, {p.y:F4}, {p.z:F4})"
					+ $"  flare {flare.localScale.x:F3} alpha {flare.renderer.material.GetColor("_TintColor").a:F3} light {lamp.GetComponent<Light>().intensity:F3}");
			}
		}
	}
	
	// The loading scene: UICam/Camera/Anchor/PredRace with RaceInfo's label, info and infoBG.
	public static UILabel BuildLoadingScene(int level, bool frontScreen){
		Globals.level = level;
		Globals.loadingFrontScreen = frontScreen;
		Transform panel = child(child(child(child(null, "UICam"), "Camera"), "Anchor"), "PredRace");
		child(panel, "info");
		child(panel, "infoBG");
		new GameObject("LoadingScreen").AddComponent<LoadigScreenScript>();
		return child(panel, "RaceInfo").gameObject.AddComponent<UILabel>();
	}
	
	// A race level's camera at the origin, with a small sway.
	public static HandHoldCameraFX BuildCamera(){
		HandHoldCameraFX cam = new GameObject("Main Camera").AddComponent<HandHoldCameraFX>();
		cam.drunkRotation = new Vector3(1, 1, 1);
		cam.drunkPosition = new Vector3(0.05f, 0.05f, 0.05f);
		return cam;
	}
	
	// A light 5 units ahead of the camera, facing it, with its flare and Sphere.
	public static LensFlareLight BuildLight(bool withLight){
		GameObject lamp = new GameObject("Lamp");
		lamp.transform.localPosition = new Vector3(0, 0, 5);
		lamp.transform.rotation = Quaternion.Euler(0, 180, 0);
		if(withLight) lamp.AddComponent<Light>().intensity = 2;
		child(lamp.transform, "flareObj").gameObject.AddComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 1));
		child(lamp.transform, "Sphere");
		LensFlareLight flare = lamp.AddComponent<LensFlareLight>();
		flare.autoOff = true;
		return flare;
	}
	
	static Transform child(Transform parent, string name){
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}
	
}
