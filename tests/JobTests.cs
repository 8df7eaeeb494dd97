/*
 * xUnit tests build the menu or level scene through Scenes and the UnityEngine stubs, drive the
 * game's scripts with messages, keys, touches and GUI clicks, and assert the state the scripts
 * leave behind: the level, URL or quit that the stub Application recorded, saved prefs, time scale
 * and object state. Scene, Input, GUI, Time, PlayerPrefs and Application are static, so each test
 * class's constructor calls Scene.Clear before it builds its scene, and parallel runs are turned
 * off for the whole assembly. Keys, touches and clicks are read only by the next Scene.Step, while
 * SendMessage calls a handler at once.
 */
using UnityEngine;
using Xunit;
using Btn = ManuButtons.HomeUIBtn;
using static UnityEngine.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
	readonly ManuButtons[] buttons;
	readonly MusicControl music;
	public MenuTests () { Scene.Clear(); (buttons, music) = Scenes.Menu(); }
	ManuButtons Send (Btn kind, string message = "OnMouseUp") { buttons[(int)kind].gameObject.SendMessage(message); return buttons[(int)kind]; }
	/// <summary>
	/// Queues one touch at height 10, inside every button's 50-pixel-high inset, and steps one
	/// frame to deliver it.
	/// </summary>
	static void Touch (TouchPhase phase, float x) { Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, 10) }); Scene.Step(); }

	[Theory]
	[InlineData(Btn.Play, 0, "mainmenu", 0)]
	[InlineData(Btn.SelectLevel, 0, "level", 0)]
	[InlineData(Btn.BackHome, 0, "mainmenu1", 1)]
	[InlineData(Btn.GaregeBack, 0, "Garage", 1)]
	[InlineData(Btn.PlayGame, 0, "PoliceCar", 0)]
	[InlineData(Btn.PlayGame, 1, "RacerCar", 0)]
	[InlineData(Btn.Level1, 0, "PoliceCar", 0)]
	[InlineData(Btn.Level1, 1, "RacerCar", 0)]
	[InlineData(Btn.Level2, 0, "PoliceCity", 0)]
	[InlineData(Btn.Level2, 1, "SnowMountain", 0)]
	public void NavigationAsksTheLevel (Btn kind, int car, string level, float timeScale) {
		// Starting from timeScale 0 lets the last column show whether a button restores 1, as
		// BackHome and GaregeBack are expected to.
		PlayerPrefs.SetInt("car", car); Time.timeScale = 0;
		var b = Send(kind);
		Assert.Equal((level, timeScale, true, kind == Btn.Play), (levelAsked, Time.timeScale, b.buttonClick.isPlaying, b.loadingWindow.activeSelf));
	}

	[Fact]
	public void PauseResumeRestart () {
		var pause = Send(Btn.Pause).pauseWindow;
		Assert.Equal((true, 0f), (pause.activeSelf, Time.timeScale));
		Send(Btn.Resume);
		Assert.Equal((false, 1f), (pause.activeSelf, Time.timeScale));
		Send(Btn.Pause); PlayerPrefs.SetInt("car", 1); Send(Btn.Restart);
		Assert.Equal((false, 1f, "RacerCar"), (pause.activeSelf, Time.timeScale, levelAsked));
	}

	[Fact]
	public void StoreLinks () {
		Send(Btn.More);
		Assert.EndsWith("developer?id=SampleStudio", urlOpened);
		Send(Btn.Like);
		Assert.EndsWith("details?id=YOUR_APP_ID", urlOpened);
	}

	[Fact]
	public void ButtonFeedbackAndInput () {
		var b = Send(Btn.More, "OnMouseEnter");
		Assert.Equal(("selected", true), (b.guiTexture.texture.name, b.buttonClick.isPlaying));
		Touch(TouchPhase.Ended, -10);
		Assert.Null(urlOpened);
		Input.keys.Add(KeyCode.Escape);
		Touch(TouchPhase.Ended, 100 * (int)Btn.More + 10);
		Assert.Equal((true, true), (urlOpened != null, quitAsked));
	}

	[Fact]
	public void AndroidIgnoresTheMouseAndTakesTouches () {
		// On Android the mouse messages are expected to change nothing, while a Began touch over
		// the button gives the hover feedback.
		platform = RuntimePlatform.Android;
		var b = Send(Btn.More, "OnMouseEnter");
		Send(Btn.More);
		Assert.Equal((null, false, null), (b.guiTexture.texture, b.buttonClick.isPlaying, urlOpened));
		Touch(TouchPhase.Began, 100 * (int)Btn.More + 10);
		Assert.Equal(("selected", true, null), (b.guiTexture.texture.name, b.buttonClick.isPlaying, urlOpened));
	}

	[Fact]
	public void AddScoreSavesAndShowsTheNewScore () {
		// After Clear there is no saved score, so two calls should save 2 and show it in the
		// button's GUIText.
		buttons[0].addScore(); buttons[0].addScore();
		Assert.Equal((2, "2"), (PlayerPrefs.GetInt("socre", 0), buttons[0].text.text));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void MusicStartsAsSavedAndToggles (int saved) {
		// isPlaying starts opposite to the saved setting, so the first check shows Start applying
		// the pref.
		PlayerPrefs.SetInt("GMusic", saved); music.audio.isPlaying = saved == 0;
		Scene.Step();
		foreach (var on in new[] { saved, 1 - saved, saved }) {
			Assert.Equal((on == 1, on == 1 ? "normal" : "selected", on), (music.audio.isPlaying, music.guiTexture.texture.name, PlayerPrefs.GetInt("GMusic", 1)));
			music.gameObject.SendMessage("OnMouseUp");
		}
	}
}

public class LevelTests {
	readonly GameObject car, cam, wall, pickup;
	/// <summary>
	/// One Step here runs each script's Start before every test.
	/// </summary>
	public LevelTests () { Scene.Clear(); (car, cam, wall, pickup) = Scenes.Level(); Scene.Step(); }

	[Fact]
	public void NitroBoostsForSevenSeconds () {
		var engine = car.GetComponent<CarControllerV2>();
		var nitro = car.GetComponent<NitroController>();
		var blur = cam.GetComponent<MotionBlur>();
		pickup.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		// 170 and 1300 are the setup's 120 and 800, raised by 50 and 500.
		Assert.Equal((false, 170f, 1300f, true, true, true, true), (Scene.objects.Contains(pickup), engine.maxSpeed, engine.EngineTorque, nitro.nitroA.activeSelf, nitro.nitroSound.isPlaying, blur.enabled, blur.animating));
		// 345 steps are 6.9 s; a second turnOnNitro at that point leaves maxSpeed at 170, and ten
		// steps later, at 7.1 s, the values are back at the setup's, so the second call neither
		// stacks nor extends the boost.
		Scenes.Steps(345); nitro.turnOnNitro();
		Assert.Equal(170f, engine.maxSpeed);
		Scenes.Steps(10);
		Assert.Equal((120f, 800f, false, false, false), (engine.maxSpeed, engine.EngineTorque, nitro.nitroA.activeSelf, nitro.nitroSound.isPlaying, blur.animating));
	}

	[Fact]
	public void NitroIgnoresWhatIsNotThePlayer () {
		pickup.SendMessage("OnTriggerEnter", new GameObject("rock").AddComponent<Collider>());
		Assert.Equal((true, 120f), (Scene.objects.Contains(pickup), car.GetComponent<CarControllerV2>().maxSpeed));
	}

	[Fact]
	public void PoliceLightsFlashAndSwitchOff () {
		var lights = car.GetComponent<PoliceLights>();
		var seen = "";
		Input.keys.Add(KeyCode.H);
		for (int i = 0; i < 25; i++) {
			// One mark per frame: R or B for the lit colour, - when both are dark but the car's
			// AudioSource is still enabled, and off when that is disabled too.
			Scene.Step(); seen += lights.RedLights[0].enabled ? "R" : lights.BlueLights[0].enabled ? "B" : lights.audio.enabled ? "-" : "off";
			if (i == 23) Input.keys.Add(KeyCode.H);
		}
		Assert.Equal("RRR---RRR---BBB---BBB---off", seen);
	}

	[Fact]
	public void CameraFollowsPullsInAndBlurs () {
		var drive = car.GetComponent<VehicleControl>();
		var blur = cam.GetComponent<MotionBlur>();
		drive.speed = 100; drive.curTorque = 400;
		Scenes.Steps(100);
		Assert.Equal(("(0.00, 2.71, -4.70)", 70f, "1.00"), (cam.transform.position.ToString(), blur.camera.fieldOfView, blur.blurAmount.ToString("F2")));
		// The wall is 1 deep at z = -3, so the expected z of -2.5 is its near face.
		wall.SetActive(true); Scene.Step();
		Assert.Equal("(0.00, 1.91, -2.50)", cam.transform.position.ToString());
		// A 90-degree turn at high speed: after one frame the camera is expected to be only part
		// of the way round, and after 300 more frames to be fully at 90 with the blur back to 0.
		drive.speed = 900; drive.curTorque = 0; car.transform.eulerAngles = new Vector3(0, 90, 0);
		Scene.Step();
		Assert.InRange(cam.transform.eulerAngles.y, 0.1f, 89);
		Scenes.Steps(300);
		Assert.Equal((90f, "90.0", "0.00"), (blur.camera.fieldOfView, cam.transform.eulerAngles.y.ToString("F1"), blur.blurAmount.ToString("F2")));
	}

	[Fact]
	public void CameraViewsCycleBackToFollowing () {
		var following = cam.transform.position.ToString();
		Input.keys.Add(KeyCode.C); Scene.Step();
		Assert.Equal("(0.00, 10.00, 0.00)", cam.transform.position.ToString());
		Input.keys.Add(KeyCode.C); Scene.Step();
		Assert.Equal(following, cam.transform.position.ToString());
	}

	[Fact]
	public void HelpOverlayCarChoiceAndReset () {
		Assert.Contains(GUI.drawn, d => d.text == "'H' key to trun on police lights");
		foreach (var (x, level) in new[] { (30, "0"), (130, "1") }) {
			// A click at x = 30 is expected to ask for level "0", and one at x = 130 for level
			// "1".
			GUI.click = new Vector2(x, 360); Scene.Step();
			Assert.Equal(level, levelAsked);
		}
		loadedLevel = 3; Input.keys.Add(KeyCode.R); Scene.Step();
		Assert.Equal("3", levelAsked);
	}

	[Fact]
	public void PartsHiddenAndBodyPainted () {
		Assert.All(car.GetComponent<OffestCubeMap>().x, part => Assert.False(part.activeSelf));
		car.SendMessage("setColor");
		var body = car.renderer.materials[1];
		// The body is expected to be red on a 0 to 255 scale, with its specular colour set to
		// match, and the glass's green channel is expected to stay at the default 1.
		Assert.Equal((255f, 0f, 0f, body.color, 1f), (body.color.r, body.color.g, body.color.b, body.GetColor("_SpecColor"), car.renderer.materials[0].color.g));
	}
}
