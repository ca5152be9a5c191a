// Plays the engine's part, the way Unity would start the game: reads commands from standard input, builds each
// level's objects from the game's own components as its scene file would hold them, and steps the frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Runs before Program is first used, including when tests call command directly, so
	/// Application.LoadLevel has this build hook to fill each level.
	/// </summary>
	static Program() {
		Application.buildLevel = build;
	}

	public static void Main() {
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				command(line);
			} catch (Exception e) {
				// Reflection calls in call wrap the game's exceptions, so the inner message is
				// printed. A bad line, such as one with a missing argument, ends only that line,
				// and reading goes on.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void command(string line) {
		// Words are split on spaces, so "wait 1.5" gives ["wait", "1.5"]. Too few words throw on
		// w[1] and end up in Main's error line.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
			case "load":
				// The level's first frame is shown as it loads.
				Application.LoadLevel(w[1]);
				Engine.Frame();
				break;
			case "pref": PlayerPrefs.SetFloat(w[1], number(w[2])); break;
			case "wait":
				// Seconds become whole fixed steps: with the stub's 0.02 s, "wait 1.5" runs 75
				// frames and "wait 5" runs 250.
				for (int n = (int)Math.Round(number(w[1]) / Time.fixedDeltaTime); n > 0; n--) Engine.Frame();
				break;
			case "click":
				// X and y are GUI pixels from the top left. The flag set here is seen by the next
				// frame's Update and OnGUI and is cleared at the end of that frame.
				Input.click(number(w[1]), number(w[2]));
				Engine.Frame();
				break;
			case "call": call(w[1], w[2], w.Skip(3).ToArray()); break;
			case "show": show(); break;
			default: Console.WriteLine("commands: load SCENE, pref KEY VALUE, wait SECONDS, click X Y, call TYPE METHOD [ARGS], show"); break;
		}
	}

	static float number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Calls a public method of the scene's component of that type, or a static one, as another script would.
	static void call(string type, string method, string[] args) {
		// Looks the type up by name in the game's assembly and takes the first public method with
		// that name and argument count. An unknown type or method throws and is reported as an
		// error.
		MethodInfo m = typeof(LvlManagerSharpScript).Assembly.GetType(type).GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length);
		// Instance methods run on the first object, in creation order, that holds a component
		// whose class name matches; if none is found, this throws.
		Component target = m.IsStatic ? null : Engine.objects.Select(o => o.GetComponent(type)).First(c => c != null);
		// Each word is converted to its parameter's type with the invariant culture. A void method
		// returns null, so nothing is printed.
		object result = m.Invoke(target, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		if (result != null) Console.WriteLine(result);
	}

	/// <summary>
	/// Prints a line for each live object with its position and, where present, its sound, texture
	/// and bundle state, then each GUI item the last frame drew.
	/// </summary>
	static void show() {
		Console.WriteLine("level " + Application.loadedLevelName + " at " + Time.time.ToString("F2") + " s");
		foreach (GameObject o in Engine.objects) {
			string s = o.name + " at " + o.transform.position;
			AudioSource a = o.audio;
			if (a != null) s += ", clip " + a.clip?.name + " volume " + a.volume.ToString("F2") + (a.isPlaying ? " playing" : " stopped");
			Renderer r = o.renderer;
			if (r != null) s += ", texture " + r.material.mainTexture?.name + " scale " + r.material.mainTextureScale + " offset " + r.material.mainTextureOffset + (r.enabled ? "" : " hidden");
			LoadTexBundleScript t = o.GetComponent("LoadTexBundleScript") as LoadTexBundleScript;
			if (t != null && t.arr != null) s += ", holds " + string.Join(" ", t.arr.Where(x => x != null).Select(x => x.name));
			Console.WriteLine(s);
		}
		// Frame clears this list before OnGUI, so it holds only the latest frame's drawing.
		foreach (GUI.Drawn d in GUI.drawn) Console.WriteLine("GUI " + d);
	}

	static AudioClip clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Plays the scene file's part for LoadLevel: each level starts with an object named after it,
	/// which some levels fill with components. An unknown name leaves only that empty object.
	/// </summary>
	static void build(string level) {
		GameObject o = new GameObject(level);
		switch (level) {
			case "comics": comics(o); break;
			case "menu": menu(); break;
			case "store_amazone":
				o.AddComponent<AmazonIAPWrapper>();
				o.AddComponent<StoreAmazonCamera>();
				break;
			case "store_googleplay":
				o.AddComponent<GooglePlayIABWrapper>();
				o.AddComponent<StoreGooglePlayCamera>();
				break;
			case "lvl_1_1_1":
				o.AddComponent<AmazonIAPWrapper>();
				o.AddComponent<GooglePlayIABWrapper>();
				o.AddComponent<InGameMenuScript>();
				break;
			case "gamecenter": o.AddComponent<Test>(); break;
			case "text": o.AddComponent<TextCreator>(t => t.skin = new GUISkin()); break;
			case "bundle":
				// The path is set in setup because Awake opens the bundle at once, and the bundle
				// manager is added before the textured objects are built.
				o.AddComponent<BundleManager>(b => b.bundlePath = Path.Combine(AppContext.BaseDirectory, "textures.bundle"));
				textured("wall", "brick");
				textured("floor", "brick");
				textured("sky", "clouds");
				textured("collection", "");
				break;
		}
	}

	/// <summary>
	/// The Renderer comes first, so it is already on the object when LoadTexBundleScript's Awake
	/// and OnEnable run.
	/// </summary>
	static void textured(string name, string texName) {
		GameObject o = new GameObject(name);
		o.AddComponent<Renderer>();
		o.AddComponent<LoadTexBundleScript>(t => t.texName = texName);
	}

	/// <summary>
	/// The source is already playing the menu clip before the music script is added, and every clip
	/// and volume is set in setup, ahead of the script's Awake.
	/// </summary>
	static void musicBox() {
		AudioClip menuClip = clip("menu music");
		GameObject o = new GameObject("music box");
		o.AddComponent<AudioSource>(a => {
			a.clip = menuClip;
			a.Play();
		});
		o.AddComponent<LvlManagerSharpScript>();
		o.AddComponent<MusicBoxSharpScript>(m => {
			m.menuClip = menuClip;
			m.menuVolume = 0.8f;
			m.loc0Clip = clip("location 0 music");
			m.loc1Clip = clip("location 1 music");
			m.loc2Clip = clip("location 2 music");
			m.loc2Volume = 0.6f;
			m.loc3Clip = clip("location 3 music");
			m.comics1Clip = clip("comics music");
		});
	}

	static void menu() {
		musicBox();
		GameObject sounds = new GameObject("sound box");
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<SoundBoxSharpScript>(s => s.clips = new[] { clip("click"), clip("coin"), clip("door") });
		new GameObject("background sound").AddComponent<BGSoundBoxSharpScript>();
	}

	// Three frames side by side; the Next and Skip gizmos are children of the comics object, which the camera follows.
	static void comics(GameObject comics) {
		// This is the only Camera built here, so Camera.mainCamera finds it. At z -10 it faces
		// frames placed 3 units apart, at x 0, 3 and 6.
		new GameObject("camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		musicBox();
		GameObject[] frames = new GameObject[3];
		for (int n = 0; n < 3; n++) {
			frames[n] = new GameObject("frame " + (n + 1));
			frames[n].transform.position = new Vector3(3 * n, 0, 0);
			frames[n].AddComponent<Renderer>().material.mainTexture = new Texture2D { name = frames[n].name };
			frames[n].AddComponent<EnlargeMaterial>(e => e.targetPoint = new Vector2(0.5f, -0.5f));
		}
		// Only the middle frame gets a shaker.
		frames[1].AddComponent<ShakeObject>();
		comics.AddComponent<AudioSource>();
		comics.AddComponent<LvlManagerSharpScript>(l => l.currentLocId = 1);
		comics.AddComponent<ComicsExplorer>(c => {
			// The comics object sits at the origin, so with the camera over it the next gizmo's
			// centre is at 400 + 6 * 48 = 688 pixels across and the skip gizmo's centre is at 400
			// - 288 = 112.
			c.nextGizmo = gizmo("next", comics, 6);
			c.skipGizmo = gizmo("skip", comics, -6);
			c.comicsArr = frames;
			c.soundArr = new[] { clip("frame 1 sound"), clip("frame 2 sound"), clip("frame 3 sound") };
			c.frameSoundDelayArr = new[] { 0f, 0.5f, 0.3f };
			c.skipComicsSound = clip("page sound");
		});
		new GameObject("GestureHandler_Click").AddComponent<GestureHandler_Click_Script>();
		new GameObject("fade").AddComponent<FadeScript>();
	}

	// A 2 by 1 gizmo, 4 units below its parent: on screen, 96 by 48 pixels with its centre 48 * x right of the middle, at y 432.
	static GameObject gizmo(string name, GameObject parent, float x) {
		GameObject o = new GameObject(name);
		// The parent is set before the position, so the setter stores the offset from the parent
		// and the gizmo moves with the comics object.
		o.transform.parent = parent.transform;
		o.transform.position = parent.transform.position + new Vector3(x, -4, 0);
		// In the stub lossyScale is a plain field, so it can be set here.
		o.transform.lossyScale = new Vector3(2, 1, 1);
		o.AddComponent<Renderer>();
		return o;
	}
}
