/*
 * Drives one menu or in-game button per instance, with the inspector-set btns value choosing what
 * ActionUp does. Touches are hit-tested in Update against the attached GUI texture: a touch start
 * shows the selected texture and clicks, and a release fires ActionUp. Off Android, the mouse
 * callbacks do the same. Actions load scenes, open store pages, or toggle the pause window
 * together with Time.timeScale. The driving scenes are chosen from the saved "car" preference.
 */
using UnityEngine;
 

public class ManuButtons : MonoBehaviour {
	public enum HomeUIBtn
	
	
	{
		/// <summary>
		/// Play is 0, so a newly added component defaults to the Play action.
		/// </summary>
		Play =0,
		More,
		Like,
		Sound,
		
		BackHome,
		
		SelectLevel,
		Resume,
		Pause,
		PlayGame,
		GaregeBack,
		Level1,
		Level2,
		SnowMountain,
		Restart
	}
	
	public Texture2D normal_texture;
	public Texture2D selectr_texture;
	public GameObject loadingWindow;
	public AudioSource buttonClick;
	public GUIText text;
	public GameObject pauseWindow;
	public HomeUIBtn btns;
	bool is_sound_enabled;

	bool isActive ;
	// Use this for initialization
	public void Start () {
	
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
				// Began and Ended are tested separately, so the action fires only when the finger
				// lifts while still over the button.
				if(tp.phase == TouchPhase.Began && guiTexture.HitTest(tp.position))
				{
					guiTexture.texture = selectr_texture;
					playSound();
				}			
				if (tp.phase == TouchPhase.Ended && guiTexture.HitTest(tp.position))
				{
					ActionUp();	
				}
			}
		}
		  // Every instance checks Escape each frame, so the back key quits from any screen that
		  // holds one of these buttons.
		  if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.Quit ();
				}
	}
	
	void OnMouseEnter()
	{
		// IsMobile only recognizes Android, so mouse events drive the button on every other
		// platform.
		if(!IsMobile()){
		guiTexture.texture = selectr_texture;
		playSound();
		}
	}
	
	void OnMouseExit()
	{
		if(!IsMobile()){
			if(!is_sound_enabled){
				guiTexture.texture = selectr_texture;
			}else{
				guiTexture.texture = normal_texture;
			}
		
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
		switch(btns)
		{
			case HomeUIBtn.Play:
			{
				// The loading window is shown before LoadLevel so it is visible while the main
				// menu scene loads.
				loadingWindow.SetActive(true);
				Application.LoadLevel("mainmenu");
				playSound();
				
				break;
			}
		
			case HomeUIBtn.More:
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
				break;
			}
		
			case HomeUIBtn.Like:
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
				break;
			}
		
			case HomeUIBtn.Sound:
			{
				break;
			}
			
	
	
			case HomeUIBtn.GaregeBack:
			{
				// Time.timeScale is reset to 1 before leaving because Pause sets it to 0 and the
				// value carries into the next scene.
				Time.timeScale=1;
				Application.LoadLevel("Garage");
				playSound();
				break;
			}
				
		
			case HomeUIBtn.BackHome:
			{
				Time.timeScale=1;
				Application.LoadLevel("mainmenu1");
				playSound();
				break;
			}

			case HomeUIBtn.PlayGame:
			{
				// The saved "car" value (default 0) picks the scene: 0 loads PoliceCar, 1 loads
				// RacerCar, and any other value loads nothing.
				int car = PlayerPrefs.GetInt("car",0);
				if (car == 0) {
					Application.LoadLevel ("PoliceCar");
					  
						playSound ();
				} if (car == 1) {
					Application.LoadLevel ("RacerCar");
						playSound ();
				}
				
				break;
				
			}

			case HomeUIBtn.Level1:{
				int car =PlayerPrefs.GetInt("car",0);
				if (car == 0) {
					Application.LoadLevel ("PoliceCar");
						playSound ();
				} if (car == 1) {
					Application.LoadLevel ("RacerCar");
						playSound ();
				}
				break;
			}
			
			case HomeUIBtn.Level2:{
			
				int car =PlayerPrefs.GetInt("car",0);
				if (car == 0) {
					Application.LoadLevel ("PoliceCity");
						playSound ();
				} if (car == 1) {
					Application.LoadLevel ("SnowMountain");
						playSound ();
				}
				break;
			}
			
			case HomeUIBtn.SelectLevel:{
				Application.LoadLevel ("level");
					playSound ();
				break;
			}
			
			
			case HomeUIBtn.Pause:{
				pauseWindow.SetActive(true);
				// A time scale of 0 freezes time-based updates until Resume or a scene-leaving
				// button sets it back to 1.
				Time.timeScale = 0;
					playSound ();
				break;
			}
			
			case HomeUIBtn.Resume:{
				pauseWindow.SetActive(false);
				Time.timeScale = 1;
					playSound ();
				break;
			}
			
			case HomeUIBtn.Restart:{
				pauseWindow.SetActive(false);
				Time.timeScale = 1;
					playSound ();
				int car =PlayerPrefs.GetInt("car",0);
				if (car == 0) {
						Application.LoadLevel ("PoliceCar");
				} if (car == 1) {
						Application.LoadLevel ("RacerCar");
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Increments the saved "socre" counter and shows the result, e.g. a stored 4 is saved as 5 and
	/// the text reads 5.
	/// </summary>
	public void addScore(){
			int score = PlayerPrefs.GetInt ("socre", 0);
			PlayerPrefs.SetInt ("socre", score + 1);
			text.text = (score + 1) + string.Empty;
	}


}
