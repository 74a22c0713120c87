/*
 * Drives a halo sprite and an optional Light from one 0–1 intensity. The sprite faces the main
 * camera and is scaled and faded by that intensity times how directly the camera looks into the
 * light. It can fade out on its own while ForceLightOn pushes it back up.
 */
using UnityEngine;
/*
Manages the flare object used to simulate halo effect for light sources in game
*/
public class LensFlareLight : MonoBehaviour {
	
	private 	Transform 	_flare;

	private		Color		flareCol;

	private float maxLightInt;
	private Light _light;
	private float _intensity;
	private float _dirIntensity;
	public	bool 	autoOff;
	public float switchSpeed = 0.1f;
	private Transform sph;
	
	// Use this for initialization
	void Start ()
	{
		// Both child lookups are by exact name.
		_flare = this.transform.FindChild("flareObj");
		
		_light = this.GetComponent<Light>();
		sph = this.transform.FindChild("Sphere");
		
		sph.gameObject.SetActive(false);
		
		if(_light){
			// The inspector intensity becomes the full-brightness value that _intensity scales.
			maxLightInt = _light.intensity;
		}
		_intensity = 1;
		_dirIntensity = 1;
		
		setIntensity(_intensity);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if(_flare){
			_flare.transform.LookAt(Globals.mainCamera);
			// The dot product is 1 when the camera faces straight into the light, 0 when side-on
			// and negative when behind.
			_dirIntensity = Vector3.Dot(Globals.mainCamera.forward,-this.transform.forward);
			setIntensity(_intensity);
			
			// For example, intensity 0.5 and direction 0.8 give a scale and alpha of 0.4.
			float flareScale = _intensity * _dirIntensity;
			flareCol = _flare.renderer.material.GetColor("_TintColor");
			flareCol.a = flareScale;
			_flare.localScale = new Vector3(flareScale, flareScale, flareScale);
			_flare.renderer.material.SetColor("_TintColor", flareCol);
			
			if(_light){
				_light.intensity = _intensity * maxLightInt;
			}
			
			if(autoOff){
				if(_intensity > 0){
					// From 1, the value reaches 0 after switchSpeed seconds and is clamped there.
					_intensity -= Time.deltaTime / switchSpeed;
					if(_intensity < 0){
						_intensity = 0;
					}
				}
			}

		}
	}
	
	public void setIntensity(float i){
		_intensity = i;
	}
	
	public void ForceLightOn(){
		// This rises at twice the decay rate, so a call every frame wins over autoOff by one decay
		// step.
		_intensity += (Time.deltaTime / switchSpeed)*2;
		if(_intensity > 1){
			_intensity = 1;
		}
		
	}
	
}
