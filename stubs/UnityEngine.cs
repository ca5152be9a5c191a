// Unity engine stand-in: Unity can't run here, so these plain classes stand in for the members that the game's
// scripts use, and Engine plays the engine's part: it calls the scripts' callbacks frame by frame and runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public AudioSource audio { get { return GetComponent("AudioSource") as AudioSource; } }
		public Renderer renderer { get { return GetComponent("Renderer") as Renderer; } }

		// setup fills the component's fields, as a scene file would, before Awake and OnEnable.
		public T AddComponent<T>(Action<T> setup = null) where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (setup != null) setup(c);
			Engine.send(c, "Awake");
			Engine.send(c, "OnEnable");
			return c;
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.step(new Engine.Routine { owner = this, routine = routine });
		}

		public static void DontDestroyOnLoad(GameObject go) {
			go.keepOnLoad = true;
		}

		/// <summary>
		/// This stub destroys the object at once, whereas Unity waits until the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(GameObject go) {
			Engine.destroy(go);
		}

		public static void DestroyImmediate(GameObject go) {
			Engine.destroy(go);
		}
	}

	public class Transform : Component {
		public Transform parent;
		/// <summary>
		/// In this stub lossyScale is a settable field; in Unity it is read-only.
		/// </summary>
		public Vector3 lossyScale = new Vector3(1, 1, 1);
		Vector3 localPosition;

		// A child keeps its place beside its parent.
		public Vector3 position {
			// Only the parent's position is added here, whereas Unity also applies the parent's
			// rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera mainCamera {
			get { return Engine.objects.Select(o => o.GetComponent("Camera") as Camera).FirstOrDefault(c => c != null); }
		}

		// Orthographic: pixels from the bottom left of the screen.
		public Vector3 WorldToScreenPoint(Vector3 p) {
			// Ignores the camera's rotation and projection mode, which Unity takes into account.
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width / 2 + d.x * pixels, Screen.height / 2 + d.y * pixels, d.z);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play() {
			// Here playing lasts until Stop; in Unity isPlaying turns false once a non-looping
			// clip ends.
			isPlaying = clip != null;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Texture2D : Object {
	}

	public class Material {
		public Texture2D mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>
		/// Both names give the same Material here, whereas Unity's material returns this renderer's
		/// own copy of the shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	// A bundle file lists the names of its textures, one a line; each loads as a blank texture.
	public class AssetBundle {
		Dictionary<string, Texture2D> assets;

		public static AssetBundle CreateFromFile(string path) {
			if (!File.Exists(path)) return null;
			return new AssetBundle { assets = File.ReadAllLines(path).Where(n => n != "").ToDictionary(n => n, n => new Texture2D { name = n }) };
		}

		public object Load(string name) {
			return assets.GetValueOrDefault(name);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return $"({x:F2}, {y:F2})";
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public void Normalize() {
			float m = magnitude;
			this = m > 0 ? this * (1 / m) : zero;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public override string ToString() {
			return $"({x:F2}, {y:F2}, {z:F2})";
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 p) {
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}

		public override string ToString() {
			return $"({x:F0}, {y:F0}, {width:F0}x{height:F0})";
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class GUIStyleState {
		public Color textColor = new Color(1, 1, 1, 1);
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() {
		}

		public GUIStyle(GUIStyle other) {
			fontSize = other.fontSize;
			normal.textColor = other.normal.textColor;
		}
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
	}

	// Draws nothing: it keeps what each frame drew, for the example to print.
	public static class GUI {
		public class Drawn {
			public string kind, text;
			public Rect rect;
			public int fontSize;
			public float alpha;

			public override string ToString() {
				return $"{kind} \"{text}\" at {rect}, size {fontSize}, alpha {alpha:F2}";
			}
		}

		public static Color color = new Color(1, 1, 1, 1);
		public static List<Drawn> drawn = new List<Drawn>();

		public static bool Button(Rect rect, string text, GUIStyle style = null) {
			Label(rect, text, style ?? new GUIStyle()).kind = "Button";
			return Input.GetMouseButtonDown(0) && rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static Drawn Label(Rect rect, string text, GUIStyle style) {
			Drawn d = new Drawn { kind = "Label", text = text, rect = rect, fontSize = style.fontSize, alpha = style.normal.textColor.a };
			drawn.Add(d);
			return d;
		}

		public static void DrawTexture(Rect rect, Texture2D texture) {
			drawn.Add(new Drawn { kind = "Texture", text = texture.name, rect = rect, alpha = color.a });
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool clicked;

		/// <summary>
		/// The button number is ignored here, so any button reads as the single click; Unity tracks
		/// each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return clicked;
		}

		// The player clicks GUI point x, y (from the top left) in the next frame.
		public static void click(float x, float y) {
			mousePosition = new Vector3(x, Screen.height - y, 0);
			clicked = true;
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, float> saved = new Dictionary<string, float>();

		public static int GetInt(string key, int value) { return (int)saved.GetValueOrDefault(key, value); }
		public static float GetFloat(string key, float value) { return saved.GetValueOrDefault(key, value); }
		public static void SetFloat(string key, float value) { saved[key] = value; }
	}

	public static class Time {
		public static float time, deltaTime, fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static string loadedLevelName = "";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Builds a level's objects, as its scene file would: the program that plays the engine sets it.
		public static Action<string> buildLevel;

		public static void LoadLevel(string name) {
			loadedLevelName = name;
			foreach (GameObject o in Engine.objects.Where(o => !o.keepOnLoad).ToList()) Engine.destroy(o);
			if (buildLevel != null) buildLevel(name);
		}
	}

	public static class Engine {
		public class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
		}

		public static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();

		internal static void send(Component c, string callback) {
			MethodInfo m = c.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null && !c.destroyed) m.Invoke(c, null);
		}

		static void sendAll(string callback) {
			foreach (MonoBehaviour c in behaviours().Where(c => c.started)) send(c, callback);
		}

		static List<MonoBehaviour> behaviours() {
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		// Runs a coroutine on to its next yield: WaitForSeconds waits that much game time, any other yield one frame.
		internal static void step(Routine r) {
			routines.Remove(r);
			if (r.owner.destroyed || !r.routine.MoveNext()) return;
			WaitForSeconds w = r.routine.Current as WaitForSeconds;
			r.resumeAt = Time.time + (w != null ? w.seconds : Time.fixedDeltaTime / 2);
			routines.Add(r);
		}

		internal static void destroy(GameObject go) {
			objects.Remove(go);
			foreach (Component c in go.components) {
				send(c, "OnDisable");
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		public static void Frame() {
			// Every frame lasts exactly fixedDeltaTime here, whereas Unity's deltaTime follows
			// real time.
			Time.deltaTime = Time.fixedDeltaTime;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour c in behaviours().Where(c => !c.started)) {
				c.started = true;
				send(c, "Start");
			}
			// FixedUpdate runs once per frame here; Unity may run it zero or more times per frame.
			sendAll("FixedUpdate");
			sendAll("Update");
			foreach (Routine r in routines.Where(r => Time.time >= r.resumeAt).ToList()) step(r);
			GUI.drawn.Clear();
			sendAll("OnGUI");
			Input.clicked = false;
		}

		// A new world, for each test: no objects, no saved settings, time at 0, online.
		public static void Reset() {
			foreach (GameObject o in objects.ToList()) destroy(o);
			routines.Clear();
			PlayerPrefs.saved.Clear();
			Time.time = 0;
			Application.loadedLevelName = "";
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			GUI.drawn.Clear();
		}
	}
}
