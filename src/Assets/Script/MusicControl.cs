/*
 * Toggles background music from a GUI-texture button and keeps the choice in the "GMusic"
 * preference (1 on, 0 off, default 1). Start applies the saved state to the attached AudioSource
 * and picks the texture: normal means on and selected means off. Touches in Update and mouse
 * callbacks off Android both end in ActionUp, which flips the preference only for the Mucic type.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {
	
	public enum MusicBtn
	{
		Mucic,
		SFX,
		Sound
	}
	public Texture2D normal_texture;
	public Texture2D select_texture;
	public AudioSource buttonClick;
	public MusicBtn musicType;
	bool isActive;
	
	// Use this for initialization
	void Start () {
		
		int GMusic =PlayerPrefs.GetInt("GMusic",1);
		if(GMusic == 1){
			audio.enabled = true;
			audio.Play();
			// The null check lets Start run on an object that has no GUI texture.
			if(guiTexture!=null){
				guiTexture.texture = normal_texture;
			}
		}
				if(GMusic == 0){
			audio.Stop();
			if(guiTexture!=null){
				guiTexture.texture = select_texture;
			}
		}
		
	}
	
	void playSound()
	{
		buttonClick.Play();
	}
	void Update()
	{
		
		if(Input.touchCount > 0){
			for (int i = 0; i < Input.touchCount; i++){
				
				Touch tp =  Input.GetTouch(i);
				if(tp.phase == TouchPhase.Began && guiTexture.HitTest(tp.position))
				{
					guiTexture.texture = select_texture;
					playSound();
				}			
				if (tp.phase == TouchPhase.Ended && guiTexture.HitTest(tp.position))
				{
					ActionUp();	
				}
			}
		}
	}
	
	void OnMouseEnter()
	{
		if(!IsMobile()){
			guiTexture.texture = select_texture;
			playSound();
		}
	} 
	
	void OnMouseExit()
	{
		if(!IsMobile()){
			
				guiTexture.texture = normal_texture;
			
		}
		// With music off, the selected texture is put back after the hover reset, so the button
		// keeps showing the off state.
		int GMusic =PlayerPrefs.GetInt("GMusic",1);
		if(GMusic == 0){
			guiTexture.texture = select_texture;
		
		}
	}
	
	void OnMouseUp()
	{
		if(!IsMobile()){
			ActionUp();
		}
	}
	
	private bool IsMobile(){
		return Application.platform == RuntimePlatform.Android;
	}
	
	private void ActionUp(){
		switch(musicType)
		{
		case MusicBtn.Mucic:
		{
			
			
			int GMusic =PlayerPrefs.GetInt("GMusic",1);
			// GMusic is read once into a local, so switching it to 0 here does not make the next
			// branch run too; a stored 1 becomes 0 and stops, a stored 0 becomes 1 and plays.
			if(GMusic == 1){//music open
				  
				audio.Stop();
				audio.enabled =false;
				PlayerPrefs.SetInt("GMusic",0);
				guiTexture.texture = select_texture;
			}
			if(GMusic == 0){//music close

				audio.Play();
				audio.enabled =true;
				PlayerPrefs.SetInt("GMusic",1);
				guiTexture.texture = normal_texture;
			}
			
			
			break;
		}
			
		case MusicBtn.SFX:
		{
			int GSFX = PlayerPrefs.GetInt("GSFX",1);
			
			
			break;
		}
			
		case MusicBtn.Sound:
		{
			
			int GSound = PlayerPrefs.GetInt("GSound",1);
			
			
			break;
		}
			
		
		}
	}

}
