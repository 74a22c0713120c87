// One test for each script's job, then the branches they rest on. Each test builds its scene
// with the example's own methods and runs frames on the stand-in engine, one test at a time.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks each script by building its scene with Example's builders, running frames through
/// Engine.Frame and asserting on transforms, lights, labels, loadedLevelName and Globals. The
/// constructor calls Engine.Reset and Globals.resetValues before every test, because the scene,
/// coroutines, clock, loadedLevelName, mainCamera and raceInfo are all static and would otherwise
/// leak from one test into the next. Globals.level and loadingFrontScreen are not cleared there;
/// each loading-scene test sets them through BuildLoadingScene.
/// </summary>
public class ScriptTests {
	
	public ScriptTests(){
		Engine.Reset();
		Globals.resetValues();
	}
	
	/// <summary>
	/// Each frame is 1/60 s, so run(60) is one second of game time.
	/// </summary>
	static void run(int frames){
		for(int i = 0; i < frames; i++) Engine.Frame(Example.frame);
	}
	
	[Fact]
	public void CameraSwaysWithinItsLimitsAndNeverSettles(){
		HandHoldCameraFX cam = Example.BuildCamera();
		// One frame runs Start, after which Globals.mainCamera is expected to hold the camera's
		// transform.
		run(1);
		Assert.Same(cam.transform, Globals.mainCamera);
		float moved = 0, turned = 0;
		// The 0.09 limit sits just above the length of drunkPosition, √3 × 0.05 ≈ 0.087. Clearing
		// the totals after second 9 makes the last check cover only seconds 10 to 19.
		for(int second = 0; second < 20; second++){
			Vector3 position = cam.transform.localPosition;
			Quaternion rotation = cam.transform.rotation;
			run(60);
			moved += Vector3.Distance(position, cam.transform.localPosition);
			turned += Quaternion.Angle(rotation, cam.transform.rotation);
			Assert.True(Vector3.Distance(new Vector3(0, 0, 0), cam.transform.localPosition) < 0.09f);
			Assert.True(Quaternion.Angle(Quaternion.identity, cam.transform.rotation) < 1.8f);
			if(second == 9){
				moved = turned = 0;
			}
		}
		// Still moving in the last ten seconds.
		Assert.True(moved > 0.01f && turned > 0.1f);
	}
	
	[Fact]
	public void DisabledCameraStaysWhereItIs(){
		HandHoldCameraFX cam = Example.BuildCamera();
		// Exact equality after a second, so even the smallest drift fails the test.
		cam.isEnabled = false;
		run(60);
		Assert.Equal(new Vector3(0, 0, 0), cam.transform.localPosition);
		Assert.Equal(Quaternion.identity, cam.transform.rotation);
	}
	
	[Fact]
	public void SwayMovesToTheNewRestPose(){
		HandHoldCameraFX cam = Example.BuildCamera();
		run(1);
		Quaternion pose = Quaternion.Euler(0, 30, 0);
		cam.setOriginalRotation(pose);
		cam.setOriginalPosition(new Vector3(1, 0, 0));
		// 900 frames are 15 s; the same limits as around the origin are then checked around the
		// new pose.
		run(900);
		Assert.True(Quaternion.Angle(pose, cam.transform.rotation) < 1.8f);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), cam.transform.localPosition) < 0.09f);
	}
	
	[Fact]
	public void FlareFollowsIntensityAndFacing(){
		Example.BuildCamera().isEnabled = false;
		LensFlareLight lamp = Example.BuildLight(true);
		lamp.autoOff = false;
		// Turned so that the camera sees it at a dot of 0.8.
		lamp.transform.rotation = Quaternion.Euler(0, 180 + 36.8699f, 0);
		run(1);
		// Expected after the next frame: flare scale and alpha 0.5 × 0.8 = 0.4, and the light 2 ×
		// 0.5 = 1.
		lamp.setIntensity(0.5f);
		run(1);
		Transform flare = lamp.transform.FindChild("flareObj");
		Assert.Equal(-1, flare.forward.z, 3);
		Assert.Equal(0.4f, flare.localScale.x, 3);
		Assert.Equal(0.4f, flare.localScale.z, 3);
		Assert.Equal(0.4f, flare.renderer.material.GetColor("_TintColor").a, 3);
		Assert.Equal(1, lamp.GetComponent<Light>().intensity, 3);
		// Find skips inactive objects, so null means the Sphere was switched off.
		Assert.Null(GameObject.Find("Lamp/Sphere"));
	}
	
	[Fact]
	public void FlareWithoutLightSeenFromBehindIsNegative(){
		Example.BuildCamera().isEnabled = false;
		LensFlareLight lamp = Example.BuildLight(false);
		// Facing straight away from the camera gives a dot of −1; with no Light the scale is
		// expected to follow it to −1.
		lamp.transform.rotation = Quaternion.identity;
		run(1);
		Assert.Equal(-1, lamp.transform.FindChild("flareObj").localScale.x, 3);
	}
	
	[Fact]
	public void AutoOffFadesInSwitchSpeedUnlessForcedOn(){
		Example.BuildCamera();
		LensFlareLight lamp = Example.BuildLight(true);
		Light light = lamp.GetComponent<Light>();
		for(int i = 0; i < 10; i++){
			Engine.Frame(0.04f);
			lamp.ForceLightOn();
			Assert.Equal(2, light.intensity);
		}
		// 0.04 s frames take 0.4 off each: the light shows 1, 0.6, 0.2, then stays out.
		Engine.Frame(0.04f);
		Engine.Frame(0.04f);
		Assert.Equal(1.2f, light.intensity, 3);
		Engine.Frame(0.04f);
		Engine.Frame(0.04f);
		Assert.Equal(0, light.intensity);
	}
	
	[Fact]
	public void LevelShowsItsRaceThenLoadsAfterTheWait(){
		UILabel label = Example.BuildLoadingScene(3, false);
		// Set so the test can see that the level load clears Globals.mainCamera.
		Globals.mainCamera = new GameObject("Old Camera").transform;
		Engine.Frame(0.1f);
		Assert.Contains("LAPS:[-] 3", label.text);
		Assert.Equal(Globals.raceInfo, label.text);
		Assert.Equal(0, label.transform.localPosition.x);
		// 0.25 s on the clock and no load yet; the next frame brings it to 0.35 s, past the wait.
		Engine.Frame(0.15f);
		Assert.Null(Application.loadedLevelName);
		Engine.Frame(0.1f);
		Assert.Equal("3", Application.loadedLevelName);
		Assert.Null(Globals.mainCamera);
		Assert.Equal("", Globals.raceInfo);
	}
	
	[Theory]
	[InlineData(11, "WinscreenSR2")]
	[InlineData(0, "FrontScreen3D2")]
	public void OtherLevelsHideThePanelAndKeepRaceInfo(int level, string scene){
		UILabel label = Example.BuildLoadingScene(level, false);
		// Set before the first frame so the test can show these levels leave it unchanged.
		Globals.raceInfo = "kept";
		Engine.Frame(0.1f);
		Assert.Equal("kept", label.text);
		foreach(string part in new[] { "RaceInfo", "info", "infoBG" })
			Assert.Equal(-1000, GameObject.Find("PredRace/" + part).transform.localPosition.x);
		Engine.Frame(0.25f);
		Assert.Equal(scene, Application.loadedLevelName);
	}
	
	[Fact]
	public void FrontScreenClearsItsFlagAndLoads(){
		UILabel label = Example.BuildLoadingScene(3, true);
		Globals.raceInfo = "old";
		Engine.Frame(0.1f);
		Assert.Equal(-1000, label.transform.localPosition.x);
		// The flag stays set until the load; level 3 is ignored once the front screen is asked
		// for.
		Assert.True(Globals.loadingFrontScreen);
		Engine.Frame(0.15f);
		Assert.Null(Application.loadedLevelName);
		Engine.Frame(0.1f);
		Assert.False(Globals.loadingFrontScreen);
		Assert.Equal("FrontScreen3D", Application.loadedLevelName);
		Assert.Equal("", Globals.raceInfo);
	}
	
}
