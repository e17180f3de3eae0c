// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: only the members that src/ and host/ call.
// Engine is the part the host drives: it builds scenes registered by name and runs their frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static string sceneName;
		public static bool quit;
		static bool running;
		static string pending;

		public static void Load(string _name) {
			if (builders.ContainsKey(_name)) pending = _name;
			else Console.WriteLine("Level '" + _name + "' couldn't be loaded: it is not a registered scene.");
		}

		// One frame: Start (once), Update and OnGUI on every component, then the scene load asked for
		// during the frame. Returns true when a scene was loaded.
		public static bool Frame() {
			GUI.drawn.Clear();
			List<Component> all = scene.ToList().SelectMany(_go => _go.components.ToList()).ToList();
			foreach (Component c in all.Where(_c => !_c.started)) { c.started = true; Call(c, "Start"); }
			foreach (Component c in all) Call(c, "Update");
			// Update and OnGUI each run once per frame for every component; Unity may call OnGUI
			// several times a frame, once per GUI event.
			foreach (Component c in all) Call(c, "OnGUI");
			Input.keys.Clear();
			Input.clicked = false;
			if (pending == null) return false;
			sceneName = pending;
			pending = null;
			scene = new List<GameObject>();
			running = false;
			builders[sceneName]();
			running = true;
			foreach (Component c in scene.ToList().SelectMany(_go => _go.components.ToList())) Call(c, "Awake");
			return true;
		}

		// A prefab is a template: it is kept out of the scene and never runs.
		public static GameObject Prefab(string _name) {
			GameObject go = new GameObject(_name);
			scene.Remove(go);
			return go;
		}

		/// <summary>
		/// Awake comes at once only while a scene runs and the object is in it; during a builder it
		/// waits for Frame, and prefab components never get it, whereas Unity wakes a component on
		/// AddComponent to an active object.
		/// </summary>
		internal static void Added(Component _c) {
			if (running && scene.Contains(_c.gameObject)) Call(_c, "Awake");
		}

		internal static void Call(Component _c, string _method, object _arg = null) {
			MethodInfo m = _c.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(_c, m.GetParameters().Length == 0 ? null : new object[] { _arg });
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + " in " + _c.GetType().Name + "." + _method + ": " + e.InnerException.Message);
			}
		}
	}

	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation) {
			GameObject source = (GameObject)_original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = _position;
			copy.transform.rotation = _rotation;
			foreach (Component c in source.components.Where(_c => !(_c is Transform))) {
				// MemberwiseClone makes a shallow copy, so lists, arrays and other objects in the
				// clone's fields are the prefab's own; Unity's Instantiate makes new copies of
				// serialized lists and arrays.
				Component clone = c.Copy();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add(clone);
			}
			foreach (Component c in copy.components.ToList()) Engine.Added(c);
			return copy;
		}

		public static List<T> FindObjectsOfType<T>() where T : Component {
			// Results come in object creation order, which the FirstOrDefault lookups depend on;
			// Unity guarantees no order.
			return Engine.scene.SelectMany(_go => _go.components.OfType<T>()).ToList();
		}

		public override string ToString() { return name; }
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string _name) {
			name = _name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(_c => r.type.IsInstanceOfType(_c))) Add((Component)Activator.CreateInstance(r.type));
			return (T)Add(new T());
		}

		Component Add(Component _c) {
			_c.gameObject = this;
			components.Add(_c);
			Engine.Added(_c);
			return _c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string _method, object _value = null) {
			// A message no component answers does nothing here; Unity's SendMessage logs an error
			// by default when no receiver has the method.
			foreach (Component c in components.ToList()) Engine.Call(c, _method, _value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		public static void print(object _message) { Console.WriteLine(_message); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type _type) { type = _type; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public static float Distance(Vector3 _a, Vector3 _b) {
			return (float)Math.Sqrt((_a.x - _b.x) * (_a.x - _b.x) + (_a.y - _b.y) * (_a.y - _b.y) + (_a.z - _b.z) * (_a.z - _b.z));
		}
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public static Quaternion identity = new Quaternion();
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range(float _min, float _max) { return _min + (float)random.NextDouble() * (_max - _min); }
		public static int Range(int _min, int _max) { return _max <= _min ? _min : random.Next(_min, _max); }
	}

	public static class Mathf {
		public static float Abs(float _f) { return Math.Abs(_f); }
		public static float Max(float _a, float _b) { return Math.Max(_a, _b); }
		public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
		public static int Clamp(int _value, int _min, int _max) { return Math.Max(_min, Math.Min(_max, _value)); }
		public static float Round(float _f) { return (float)Math.Round(_f); }
	}

	// An orthographic camera; the first camera in the scene is the main one.
	public class Camera : Component {
		public float orthographicSize = 5;
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

		public Vector3 ViewportToWorldPoint(Vector3 _v) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (2 * _v.x - 1) * orthographicSize * aspect, p.y + (2 * _v.y - 1) * orthographicSize, p.z + _v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 _s) {
			return ViewportToWorldPoint(new Vector3(_s.x / Screen.width, _s.y / Screen.height, _s.z));
		}
	}

	public struct Resolution {
		public int width, height;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static int sleepTimeout;
		public static void SetResolution(int _width, int _height, bool _fullscreen) {
			width = _width;
			height = _height;
			fullScreen = _fullscreen;
		}
	}

	public enum KeyCode { B, E, M, T, Escape }

	// Keys pressed and the mouse click hold for the next frame only; mousePosition counts y from the bottom.
	public static class Input {
		public static Vector3 mousePosition;
		public static List<KeyCode> keys = new List<KeyCode>();
		public static bool clicked;
		public static bool GetKeyDown(KeyCode _key) { return keys.Contains(_key); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
		public bool Contains(float _x, float _y) { return _x >= x && _x < x + width && _y >= y && _y < y + height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
	}

	// Immediate-mode buttons: a button is pressed when this frame's click falls in its rectangle
	// (rectangles count y from the top). The host prints the rectangles drawn in the last frame.
	public static class GUI {
		public static Color backgroundColor;
		public static List<Rect> drawn = new List<Rect>();
		public static bool Button(Rect _rect, Texture2D _image) {
			drawn.Add(_rect);
			return Input.clicked && _rect.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }

	// A blank clip never ends: a source plays until it is stopped.
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class RenderSettings {
		public static float haloStrength;
	}

	public static class Application {
		public static void LoadLevel(string _name) { Engine.Load(_name); }
		/// <summary>
		/// Only sets Engine.quit, which Program.Main checks before reading the next command; Unity
		/// closes the player instead.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 seconds scaled by timeScale, unlike Unity, which measures the real frame
		/// time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	// Keys live in a plain text file, one "key=value" a line, read at first use and written at each Set.
	// The path comes from PLAYERPREFS_FILE, by default playerprefs.txt in the working folder.
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (File.Exists(Path))
						foreach (string line in File.ReadAllLines(Path).Where(_l => _l.Contains('=')))
							prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return prefs;
			}
		}

		static void Set(string _key, string _value) {
			Prefs[_key] = _value;
			File.WriteAllLines(Path, Prefs.Select(_p => _p.Key + "=" + _p.Value));
		}

		static double Number(string _key) {
			double value;
			double.TryParse(GetString(_key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static bool HasKey(string _key) { return Prefs.ContainsKey(_key); }
		public static void DeleteAll() { Prefs.Clear(); File.Delete(Path); }
		public static void SetInt(string _key, int _value) { Set(_key, _value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string _key) { return (int)Number(_key); }
		public static void SetFloat(string _key, float _value) { Set(_key, _value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string _key) { return (float)Number(_key); }
		public static void SetString(string _key, string _value) { Set(_key, _value); }
		public static string GetString(string _key) { string value; return Prefs.TryGetValue(_key, out value) ? value : ""; }
	}
}
