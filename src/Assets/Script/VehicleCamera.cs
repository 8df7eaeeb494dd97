/*
 * Follows the target vehicle from behind, or from fixed views cycled with C. It adds a speed-based
 * field of view and motion blur while shifting. The chase view smooths only the yaw toward the
 * vehicle's heading and keeps the pitch at Angle. It pulls the camera in when a raycast on
 * lineOfSightMask hits something. OnGUI draws the control help and scene buttons, and R reloads
 * the scene.
 */
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{	
	public Transform target;
	public float smooth = 0.3f;
	public float distance = 5.0f;
	public float height = 1.0f;
	public float Angle = 20.0f;
	public Transform[] cameraSwitchView;
	public GUISkin GUISkin;
	public LayerMask lineOfSightMask = 0;
	private float yVelocity = 0.0f;
	private float xVelocity = 0.0f;
	private int Switch = 0;
	
	void Update()
	{
		VehicleControl vehicle = target.GetComponent<VehicleControl>();
		// Field of view rises 1 degree per 10 speed units above 60 and is capped at 90, e.g. speed
		// 150 gives 75.
		camera.fieldOfView = Mathf.Clamp((vehicle.speed / 10) + 60, 60, 90);
		// Blur eases toward 1 while torque equals the shift power, and fades toward 0 five times
		// more slowly otherwise.
		if(vehicle.curTorque == vehicle.carSetting.shiftPower){
			transform.GetComponent<MotionBlur>().blurAmount = Mathf.Lerp(transform.GetComponent<MotionBlur>().blurAmount, 1, Time.deltaTime * 5);
		} else {
			transform.GetComponent<MotionBlur>().blurAmount = Mathf.Lerp(transform.GetComponent<MotionBlur>().blurAmount, 0, Time.deltaTime);
		}
		
		if( Input.GetKeyDown( KeyCode.C ) ) {
			Switch ++;
			// Switch runs from 0 up to the number of views, so with 2 views it goes 0, 1, 2, 0.
			// View 0 is the chase camera and view n uses cameraSwitchView[n-1].
			if(Switch > cameraSwitchView.Length){ Switch=0;}
		}
		if(Switch == 0){
		float wantedRotationAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
		float xRotationAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
		
		Vector3 position = target.position;
		position += Quaternion.Euler( Angle, wantedRotationAngle, 0) * new Vector3(0,0,-distance);
		
		transform.eulerAngles = new Vector3(Angle,wantedRotationAngle,0);
		
		Vector3 reverseDistance = transform.rotation * -Vector3.forward;
		// The ray starts height units above the car and points backwards, so the returned distance
		// keeps the camera in front of anything blocking the view.
		float finalDistance = AdjustLineOfSight(target.position + new Vector3(0, height, 0), reverseDistance);
		
		transform.position = target.position + new Vector3(0, height, 0) + reverseDistance * finalDistance;
		
		} else {
			transform.position = cameraSwitchView[Switch-1].position;
			transform.rotation = Quaternion.Lerp(transform.rotation , cameraSwitchView[Switch-1].rotation , Time.deltaTime * 5);
		}
	}
	
	float AdjustLineOfSight(Vector3 target, Vector3 direction)
	{
		RaycastHit hit;
		
		// With the mask at its default 0 no layer is tested, so the full distance is returned.
		if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
		{
			return hit.distance;
		}
		else
		{
			return distance;
		}
	}
	
	
	public void OnGUI()	{
		GUI.skin = GUISkin;
		// LoadLevel with an index loads the scene at that position in the build settings.
		if (GUI.Button (new Rect (20, 356 , 100, 20), "Police Car")) {
			Application.LoadLevel (0);
		}
		if (GUI.Button (new Rect (120, 356 , 100, 20), "Old Car")) {
			Application.LoadLevel (1);
		}
		GUI.Box(new Rect(5,5, 300,350), string.Empty);
		GUI.Label(new Rect(10, 10, 200, 50), "RCK (keys to control the car)");
		GUI.Label(new Rect(10, 50, 200, 50), "'C' key to change view (camera)");
		GUI.Label(new Rect(10, 100, 200, 50), "'SPACE' key to handbrake");
		GUI.Label(new Rect(10, 150, 250, 50), "'ARROWS' keys or 'WASD' keys to drive the car");
		GUI.Label(new Rect(10, 200, 250, 50), "'H' key to trun on police lights");
		GUI.Label(new Rect(10, 250, 250, 50), "'Shift' key to shift car");
		GUI.Label(new Rect(10, 300, 200, 50), "'R' key to rest scene");
		if(Input.GetKeyDown(KeyCode.R)) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
