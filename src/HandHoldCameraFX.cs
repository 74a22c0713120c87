/*
 * Gives the camera a continuous hand-held wobble by easing its world rotation and local position
 * toward random targets placed around a stored rest pose. Start stores the rest pose, registers
 * this transform as Globals.mainCamera and picks the first targets. LateUpdate eases toward the
 * targets each frame and picks a new one once each is nearly reached.
 */
using UnityEngine;
/*
Keeps constant postion and rotation shake effect on the camera
*/
public class HandHoldCameraFX : MonoBehaviour {
	
	/// <summary>
	/// Largest random rotation offset in degrees for each local axis; for example x = 4 with
	/// Random.value 0.75 gives 4 * 0.5 = 2 degrees.
	/// </summary>
	public Vector3 drunkRotation;
	public Vector3 drunkPosition;
	/// <summary>
	/// Velocities that SmoothDamp carries from one frame to the next, one for each component.
	/// </summary>
	private float xDrunkVel, yDrunkVel, zDrunkVel, wDrunkVel;
	private float xPosVel, yPosVel, zPosVel;
	protected Quaternion originalRot;
	protected Quaternion desiredDrunkRot;
	
	protected Vector3 originalPos;
	protected Vector3 desiredPos;
	
	public bool isEnabled = true;
	
	public float angSmooth = 1;
	public float posSmooth = 1;
	
	// Use this for initialization
	void Start ()
	{
		Globals.mainCamera = this.transform;
		originalRot = this.transform.rotation;
		originalPos = this.transform.localPosition;
		nextDir();
		nextPos();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if(isEnabled){
			Quaternion curFrame = this.transform.rotation;
			// Each quaternion component is damped on its own and rebuilt below.
			float xA = Mathf.SmoothDampAngle(curFrame.x,desiredDrunkRot.x,ref xDrunkVel,angSmooth);
			float yA = Mathf.SmoothDampAngle(curFrame.y,desiredDrunkRot.y,ref yDrunkVel,angSmooth);
			float zA = Mathf.SmoothDampAngle(curFrame.z,desiredDrunkRot.z,ref zDrunkVel,angSmooth);
			float wA = Mathf.SmoothDampAngle(curFrame.w,desiredDrunkRot.w,ref wDrunkVel,angSmooth);
			this.transform.rotation = new Quaternion(xA,yA,zA,wA);
			
			float angDist = Quaternion.Angle(this.transform.rotation,desiredDrunkRot);
			// Within 0.1 degrees the target counts as reached and a new one is drawn, so the
			// motion never settles.
			if(angDist<0.1f){
				nextDir();
			}
			
			float xp = Mathf.SmoothDamp(this.transform.localPosition.x,desiredPos.x,ref xPosVel,posSmooth);
			float yp = Mathf.SmoothDamp(this.transform.localPosition.y,desiredPos.y,ref yPosVel,posSmooth);
			float zp = Mathf.SmoothDamp(this.transform.localPosition.z,desiredPos.z,ref zPosVel,posSmooth);
			this.transform.localPosition = new Vector3(xp,yp,zp);
			
			if(Vector3.Distance(this.transform.localPosition,desiredPos)<0.01f){
				nextPos();
			}
		}
	}
	
	void nextDir(){
		Quaternion old = this.transform.rotation;
		// The offset is applied to the rest rotation rather than the current one, so drift cannot
		// build up. The old rotation is restored so the frame shows no jump.
		this.transform.rotation = originalRot;
		this.transform.Rotate(drunkRotation.x*(Random.value*2-1),
							  drunkRotation.y*(Random.value*2-1),
							  drunkRotation.z*(Random.value*2-1));
		desiredDrunkRot = this.transform.rotation;
		this.transform.rotation = old;
	}
	
	void nextPos(){
		Vector3 oldPos = this.transform.localPosition;
		this.transform.localPosition = originalPos;
		// Translate moves along the transform's own axes; for example drunkPosition.y = 0.2 with
		// Random.value 0.25 gives -0.1.
		this.transform.Translate(drunkPosition.x*(Random.value*2-1),
							  drunkPosition.y*(Random.value*2-1),
							  drunkPosition.z*(Random.value*2-1));
		desiredPos = this.transform.localPosition;
		this.transform.localPosition = oldPos;
	}
	
	/// <summary>
	/// Only targets drawn after this call use the new rest pose.
	/// </summary>
	public void setOriginalRotation(Quaternion r){
		originalRot = r;
	}
	
	public void setOriginalPosition(Vector3 p){
		originalPos = p;
	}
	
}
