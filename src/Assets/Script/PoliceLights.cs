/*
 * Flashes red and blue police lights in a 12-step pattern while H has them switched on. When they
 * are off, it turns off the lights and the siren audio every frame.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour {

	public Light[] RedLights;
	public Light[] BlueLights;
	
	float timer;
	int lightNum;
	
	public float time = 20;
	
	enum LightsMode{
		Active = 1,
		Inactive = 2,
	}
	LightsMode lightsMode = LightsMode.Inactive;
	// Update is called once per frame
	
	void Update () {
		// The else-if keeps one H press from switching on and straight back off in the same frame.
		if(Input.GetKeyDown(KeyCode.H) && lightsMode ==LightsMode.Inactive){
			lightsMode = LightsMode.Active;
		}else if (Input.GetKeyDown(KeyCode.H) && lightsMode == LightsMode.Active){
			lightsMode = LightsMode.Inactive;
		}
		
		if (lightsMode == LightsMode.Active)
		{
			// timer falls from 1 to 0 at `time` units per second, so with time 20 each step lasts
			// 0.05 s. Because timer starts at 0, the first active frame moves straight to step 1.
			timer = Mathf.MoveTowards(timer,0,Time.deltaTime * time);
			audio.enabled = true;
			if(timer==0){
				lightNum++;
				if(lightNum>12){
					lightNum = 1;
				}
				timer = 1;
			}
				
			if(lightNum == 1 || lightNum == 3){
				foreach(Light redLight in RedLights)
					redLight.enabled = true;
				foreach(Light blueLight in BlueLights)
				blueLight.enabled = false;
			}
			
			if(lightNum == 5 || lightNum == 7){
				foreach(Light blueLight in BlueLights)
					blueLight.enabled = true;
				foreach(Light redLight in RedLights)
					redLight.enabled = false;
			}
			
			// Steps 9 to 12 match no branch, so the lights stay off from step 8 until step 1 comes
			// round again.
			if(lightNum == 2 || lightNum == 4 || lightNum == 6 || lightNum == 8 ){
				
				foreach(Light blueLight in BlueLights)
					blueLight.enabled =false;	
				foreach(Light redLight in RedLights)
					redLight.enabled = false;	
			}
		}else{
			audio.enabled = false;
			foreach(Light blueLight in BlueLights)
				blueLight.enabled =false;	
			foreach(Light redLight in RedLights)
				redLight.enabled = false;	
		}
	}
}
