// Stands in for the Unity engine: the members the scripts call, and a scene with a frame step for the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public static class Scene {
		public static readonly List<GameObject> objects = new();
		static readonly List<(MonoBehaviour target, string name, float due)> invokes = new();
		public static void Clear () {
			objects.Clear(); invokes.Clear(); PlayerPrefs.DeleteAll();
			Time.timeScale = 1; Time.time = 0;
			Application.platform = RuntimePlatform.WindowsPlayer; Application.levelAsked = Application.urlOpened = null; Application.quitAsked = false;
		}
		public static void Step (float seconds = 0.02f) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			var running = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in running.Where(b => b.enabled)) {
				if (!b.started) { b.started = true; Call(b, "Start", null); }
				Call(b, "Update", null);
			}
			foreach (var b in running.Where(b => b.enabled)) Call(b, "OnGUI", null);
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList()) { invokes.Remove(i); Call(i.target, i.name, null); }
			Input.keys.Clear(); Input.touches.Clear(); GUI.click = null;
		}
		internal static void Invoke (MonoBehaviour target, string name, float seconds) { invokes.Add((target, name, Time.time + seconds)); }
		internal static void Call (MonoBehaviour target, string name, object value) {
			var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Object {
		public string name;
		/// <summary>
		/// This removes a GameObject from the scene at once and does nothing for a component; Unity
		/// destroys at the end of the frame and also removes components.
		/// </summary>
		public static void Destroy (Object obj) { Scene.objects.Remove(obj as GameObject); }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new();
		public string tag;
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); Scene.objects.Add(this); }
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public Renderer renderer => GetComponent<Renderer>();
		/// <summary>
		/// A method that no component has is skipped silently here, whereas Unity logs an error
		/// when a message finds no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Scene.Call(b, methodName, value);
		}
		/// <summary>
		/// This stub matches inactive objects too and gives null for an unknown tag; Unity's search
		/// returns only active objects and throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Scene.objects.FirstOrDefault(o => o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public bool CompareTag (string tag) => gameObject.tag == tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Camera camera => GetComponent<Camera>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void Invoke (string methodName, float time) { Scene.Invoke(this, methodName, time); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
	}

	public class Collider : Component { public Vector3 size; }
	public class Renderer : Component { public Material[] materials; }
	public class Camera : Behaviour { public float fieldOfView = 60; }
	public class Light : Behaviour { }
	public class GUIText : Behaviour { public string text; }
	public class Texture2D : Object { }
	public class GUISkin : Object { }

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class GUITexture : Behaviour {
		public Texture2D texture;
		public Rect pixelInset;
		/// <summary>
		/// The point is tested against pixelInset alone; Unity also offsets the texture by its
		/// transform's viewport position.
		/// </summary>
		public bool HitTest (Vector2 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new();
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor (string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor (string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : new Color(1, 1, 1);
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		N.Quaternion q;
		Quaternion (N.Quaternion q) { this.q = q; }
		const float Rad = MathF.PI / 180;
		public static Quaternion Euler (float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
		public static Vector3 operator * (Quaternion r, Vector3 v) {
			var p = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
			return new Vector3(p.X, p.Y, p.Z);
		}
		public Vector3 eulerAngles { get {
			var m = N.Matrix4x4.CreateFromQuaternion(q);
			return new Vector3(Angle(MathF.Asin(-Mathf.Clamp(m.M32, -1, 1))), Angle(MathF.Atan2(m.M31, m.M33)), Angle(MathF.Atan2(m.M12, m.M22)));
		} }
		static float Angle (float radians) => (radians / Rad % 360 + 360) % 360;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public struct RaycastHit { public float distance; }

	public static class Physics {
		/// <summary>
		/// Each collider is treated as an axis-aligned box of its size at its object's position, a
		/// hit counts at distance 0 when the origin is inside it, and distance is measured in
		/// multiples of the direction's length; Unity uses real collider shapes, misses colliders
		/// that the ray starts in and normalises the direction.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var o in Scene.objects.Where(o => o.activeSelf && (1 << o.layer & layerMask) != 0)) {
				var box = o.GetComponent<Collider>();
				if (box == null) continue;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float min = o.transform.position[i] - box.size[i] / 2 - origin[i], max = min + box.size[i];
					if (direction[i] == 0) { if (min > 0 || max < 0) far = -1; continue; }
					float t1 = min / direction[i], t2 = max / direction[i];
					near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance) hitInfo.distance = near;
			}
			return hitInfo.distance != float.MaxValue;
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float MoveTowards (float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		public static float SmoothDampAngle (float current, float target, ref float currentVelocity, float smoothTime) {
			float offset = ((current - target) % 360 + 540) % 360 - 180, omega = 2 / smoothTime, dt = Time.deltaTime;
			float decay = MathF.Exp(-omega * dt), spring = (currentVelocity + omega * offset) * dt;
			currentVelocity = (currentVelocity - omega * spring) * decay;
			return current - offset + (offset + spring) * decay;
		}
	}

	public static class Time { public static float timeScale = 1, deltaTime, time; }

	public enum KeyCode { C, H, R, Escape }
	public enum TouchPhase { Began, Ended }
	public struct Touch { public TouchPhase phase; public Vector2 position; }

	public static class Input {
		public static readonly List<KeyCode> keys = new();
		public static readonly List<Touch> touches = new();
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetKeyDown (KeyCode key) => keys.Contains(key);
	}

	public static class GUI {
		public static GUISkin skin;
		public static Vector2? click;
		public static readonly List<(Rect rect, string text)> drawn = new();
		public static bool Button (Rect position, string text) { drawn.Add((position, text)); return click.HasValue && position.Contains(click.Value); }
		public static void Box (Rect position, string text) { drawn.Add((position, text)); }
		public static void Label (Rect position, string text) { drawn.Add((position, text)); }
	}

	public enum RuntimePlatform { WindowsPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel;
		public static string levelAsked, urlOpened;
		public static bool quitAsked;
		/// <summary>
		/// This only records the request and loads nothing, unlike Unity.
		/// </summary>
		public static void LoadLevel (string name) { levelAsked = name; }
		public static void LoadLevel (int index) { levelAsked = index.ToString(); }
		public static void OpenURL (string url) { urlOpened = url; }
		/// <summary>
		/// This records the request instead of closing the player.
		/// </summary>
		public static void Quit () { quitAsked = true; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new();
		public static int GetInt (string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Debug { public static void Log (object message) { Console.WriteLine(message); } }
}
