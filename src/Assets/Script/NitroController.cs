/*
 * Applies a timed nitro boost to the CarControllerV2 on this object, started by a turnOnNitro
 * message. It shows both flame objects, plays the sound and starts camera blur. disableNitro
 * restores everything 7 seconds later. iTween values from 0 to 0.2 are forwarded to the main
 * camera through increaseValue and decreaseValue.
 */
using UnityEngine;

public class NitroController : MonoBehaviour {
	public GameObject nitroA;
	public GameObject nitroB;
	private float speed;
	private float torque;
	private CarControllerV2 carControllerA;
	private GameObject mainCamera;
	private MotionBlur mb;
	public AudioSource nitroSound;
	
	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		mb = mainCamera.GetComponent<MotionBlur>();
	}
	
	public void turnOnNitro(){
		bool boosted = nitroA.activeSelf;
		nitroA.SetActive(true);
		nitroB.SetActive(true);
		Invoke("disableNitro",7);
		carControllerA = gameObject.GetComponent<CarControllerV2>();
		// Base values are saved only when not already boosted, so a second pickup does not stack:
		// maxSpeed 100 goes to 150 and stays 150.
		if (!boosted) {
			speed = carControllerA.maxSpeed;
			torque = carControllerA.EngineTorque;
		}
		carControllerA.maxSpeed = speed + 50;
		carControllerA.EngineTorque = torque + 500;
		nitroSound.audio.Play();
		mb.enabled = true;
		mb.startAnimation();
		mainCamera.SendMessage("enableMe");
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.2,
                                               "easeType", "linear", "onupdate", "increaseValue", "time", 5));
	}
	
	public void increaseValue(float newValue)
    {
       mainCamera.SendMessage("increaseValue",newValue);
    }
	
	public void decreaseValue(float newValue)
    {
       mainCamera.SendMessage("decreaseValue",newValue);
    }
	
	public void disableNitro(){
		nitroA.SetActive(false);
		nitroB.SetActive(false);
		carControllerA.maxSpeed = speed ;
		carControllerA.EngineTorque = torque;
		nitroSound.audio.Stop();
		mb.stopAnimation();
		mainCamera.SendMessage("disableMe");
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.2,
                                               "easeType", "linear", "onupdate", "decreaseValue", "time", 2));
	}
}
