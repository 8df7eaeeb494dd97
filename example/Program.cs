// The host's part: builds a scene's objects from the game's scripts, gives input, steps frames.
using System;
using System.Linq;
using UnityEngine;
using Btn = ManuButtons.HomeUIBtn;

// Menu gives each HomeUIBtn value a ManuButtons with a 100 by 50 GUITexture at x = 100 × its
// number, all sharing one click sound, loading window and pause window; the first Step runs each
// enabled behaviour's Start, then its Update.
var (buttons, music) = Scenes.Menu();
Scene.Step();
Console.WriteLine($"music at start: playing {music.audio.isPlaying}");
// SendMessage calls OnMouseUp by reflection on every MonoBehaviour of the object, standing in for
// a click; GetInt falls back to 1 when "GMusic" was never saved.
music.gameObject.SendMessage("OnMouseUp");
Console.WriteLine($"music clicked: playing {music.audio.isPlaying}, GMusic {PlayerPrefs.GetInt("GMusic", 1)}");
var play = buttons[(int)Btn.Play];
// The tests expect hovering to swap in the "selected" texture and play the click, which the next
// line prints.
play.gameObject.SendMessage("OnMouseEnter");
play.gameObject.SendMessage("OnMouseUp");
Console.WriteLine($"Play: {play.guiTexture.texture.name}, click {play.buttonClick.isPlaying}, loading {play.loadingWindow.activeSelf}, level {Application.levelAsked}");
// x = 100 × Level2 + 10 and y = 10 fall inside Level2's inset and no other; the touch list is
// cleared at the end of the next Step, so the touch lasts that one frame.
Input.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(100 * (int)Btn.Level2 + 10, 10) });
Scene.Step();
Console.WriteLine($"touch ends on Level2: level {Application.levelAsked}");
foreach (var kind in new[] { Btn.Pause, Btn.Resume, Btn.More }) {
	buttons[(int)kind].gameObject.SendMessage("OnMouseUp");
	Console.WriteLine($"{kind}: pause {play.pauseWindow.activeSelf}, timeScale {Time.timeScale}, {Application.urlOpened}");
}
Input.keys.Add(KeyCode.Escape); Scene.Step();
Console.WriteLine($"Escape: quit asked {Application.quitAsked}");

// Clear drops every menu object, pending Invoke, saved pref and recorded level, URL and quit
// request, and resets time, so the level starts from a blank state.
Scene.Clear();
var (car, cam, wall, pickup) = Scenes.Level();
var engine = car.GetComponent<CarControllerV2>();
var lights = car.GetComponent<PoliceLights>();
var blur = cam.GetComponent<MotionBlur>();
// This first Step runs each Start; the tests expect OffestCubeMap to hide every listed part at
// that point, so the count printed is 0.
Scene.Step();
Console.WriteLine($"parts shown: {car.GetComponent<OffestCubeMap>().x.Count(p => p.activeSelf)}");
var drive = car.GetComponent<VehicleControl>();
drive.speed = 250; drive.curTorque = 400;
Scenes.Steps(100);
Console.WriteLine($"speed 250: camera {cam.transform.position}, field of view {blur.camera.fieldOfView}, blur {blur.blurAmount:F2}");
// The wall is 1 deep and centred at z = -3, so its near face is at -2.5, which is where the tests,
// at speed 100, expect the camera to be pulled in once the wall blocks the line of sight.
wall.SetActive(true); Scene.Step();
Console.WriteLine($"wall behind: camera {cam.transform.position}");
// H is pressed before the first frame and again at i = 23, so the second press is read on the 25th
// frame, which the tests expect to switch the lights and siren off.
Console.Write("H, frames, H: "); Input.keys.Add(KeyCode.H);
for (int i = 0; i < 25; i++) {
	Scene.Step();
	Console.Write(lights.RedLights[0].enabled ? "R" : lights.BlueLights[0].enabled ? "B" : lights.audio.enabled ? "-" : " siren off\n");
	if (i == 23) Input.keys.Add(KeyCode.H);
}
pickup.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
var nitro = car.GetComponent<NitroController>();
// 351 steps are 7.02 s, so the second line reports after the seven-second boost that the tests
// expect has ended.
for (int i = 0; i < 2; i++) {
	Console.WriteLine($"nitro: pickup {Scene.objects.Contains(pickup)}, maxSpeed {engine.maxSpeed}, torque {engine.EngineTorque}, flames {nitro.nitroA.activeSelf}, sound {nitro.nitroSound.isPlaying}, blur {blur.animating}");
	Scenes.Steps(351);
}
for (int i = 0; i < 2; i++) {
	Input.keys.Add(KeyCode.C); Scene.Step();
	Console.WriteLine($"C: camera {cam.transform.position}");
}
// GUI.drawn is cleared at the start of each Step, so this lists only what the last Step's OnGUI
// drew.
Console.WriteLine($"help: {string.Join(" | ", GUI.drawn.Select(d => d.text))}");
GUI.click = new Vector2(130, 360); Scene.Step();
Console.WriteLine($"Old Car clicked: level {Application.levelAsked}");
car.SendMessage("setColor");
Console.WriteLine($"setColor: body3 {car.renderer.materials[1].color}, glass {car.renderer.materials[0].color}");

public static class Scenes {
	public static void Steps (int n) { for (int i = 0; i < n; i++) Scene.Step(); }

	public static (ManuButtons[], MusicControl) Menu () {
		var click = new GameObject("click").AddComponent<AudioSource>();
		var loading = new GameObject("loading");
		var pause = new GameObject("pause");
		loading.SetActive(false); pause.SetActive(false);
		var buttons = Enum.GetValues<Btn>().Select(kind => {
			var b = new GameObject(kind.ToString()).AddComponent<ManuButtons>();
			b.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(100 * (int)kind, 0, 100, 50);
			b.btns = kind; b.buttonClick = click; b.loadingWindow = loading; b.pauseWindow = pause;
			b.text = b.gameObject.AddComponent<GUIText>();
			b.normal_texture = new Texture2D { name = "normal" }; b.selectr_texture = new Texture2D { name = "selected" };
			return b;
		}).ToArray();
		var music = new GameObject("music").AddComponent<MusicControl>();
		music.gameObject.AddComponent<AudioSource>();
		music.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 100, 100, 50);
		music.buttonClick = click; music.normal_texture = buttons[0].normal_texture; music.select_texture = buttons[0].selectr_texture;
		return (buttons, music);
	}

	public static (GameObject, GameObject, GameObject, GameObject) Level () {
		var cam = new GameObject("camera") { tag = "MainCamera" };
		// MotionBlur starts disabled; the tests expect a nitro pickup to enable it.
		cam.AddComponent<Camera>(); cam.AddComponent<MotionBlur>().enabled = false;
		var car = new GameObject("car") { tag = "Player" };
		car.AddComponent<Collider>();
		var follow = cam.AddComponent<VehicleCamera>();
		// Bit 8 of the mask matches the wall's layer 8, and no other object here is on that layer,
		// so the wall alone can block the camera's line of sight.
		follow.target = car.transform; follow.lineOfSightMask = 1 << 8;
		follow.cameraSwitchView = new[] { new GameObject("view").transform };
		follow.cameraSwitchView[0].position = new Vector3(0, 10, 0);
		var engine = car.AddComponent<CarControllerV2>();
		engine.maxSpeed = 120; engine.EngineTorque = 800;
		car.AddComponent<VehicleControl>().carSetting.shiftPower = 400;
		var nitro = car.AddComponent<NitroController>();
		nitro.nitroA = new GameObject("flameA"); nitro.nitroB = new GameObject("flameB");
		nitro.nitroA.SetActive(false); nitro.nitroB.SetActive(false);
		nitro.nitroSound = new GameObject("nitroSound").AddComponent<AudioSource>();
		car.AddComponent<AudioSource>();
		var lights = car.AddComponent<PoliceLights>();
		lights.RedLights = new[] { new GameObject("red").AddComponent<Light>() };
		lights.BlueLights = new[] { new GameObject("blue").AddComponent<Light>() };
		car.AddComponent<Renderer>().materials = new[] { new Material { name = "glass" }, new Material { name = "body3 (Instance)" } };
		car.AddComponent<OffestCubeMap>().x = new[] { new GameObject("spoiler"), new GameObject("bumper") };
		var wall = new GameObject("wall") { layer = 8 };
		wall.AddComponent<Collider>().size = new Vector3(10, 10, 1);
		wall.transform.position = new Vector3(0, 0, -3);
		wall.SetActive(false);
		var pickup = new GameObject("pickup");
		pickup.AddComponent<Nitro>();
		return (car, cam, wall, pickup);
	}
}
