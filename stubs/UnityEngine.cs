// Stand-in for the Unity engine (Unity 4 API): a plain engine with a frame loop, only the members the
// game calls, and the host's side (Engine) that Unity itself does: scenes, prefabs, frames, keys, log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public class SerializeField : Attribute {}

#pragma warning disable 660, 661
	public class Object
	{
		public virtual string name { get; set; }
		internal virtual bool destroyed { get { return false; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (a is null) return b.destroyed;
			if (b is null) return a.destroyed;
			return false;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>
		/// Only a GameObject is queued: a component gives a null key, which DestroyNow ignores, so
		/// destroying a component does nothing in this stub, unlike Unity, which removes the
		/// component.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<GameObject, float>(obj as GameObject, Time.time + t)); }
		/// <summary>
		/// Accepts only what Resources.Load returned and builds a fresh object from the prefab's
		/// builder; Unity clones any object, but here anything else throws an InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original) { return ((Prefab)original).build(); }
		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}
#pragma warning restore 660, 661

	class Prefab : Object { internal Func<GameObject> build; }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		internal bool dead;
		internal override bool destroyed { get { return dead; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable message is sent when the state changes.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Unity runs Awake at once when a component is added to an active object; here Awake and
		/// Start wait for the next Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToList()) {
				MethodInfo m = Engine.Method(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.Write("Error: SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } }
		internal override bool destroyed { get { return gameObject.dead; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent {
			get { return parentTransform; }
			set {
				// Unlike Unity, which by default keeps the world position when the parent changes,
				// localPosition is kept as it is.
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		/// <summary>
		/// World position is the sum of local positions up the chain; parent scale and rotation are
		/// ignored, unlike Unity.
		/// </summary>
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
	}

	public class Behaviour : Component
	{
		internal bool awoken, started;
		/// <summary>
		/// Unlike Unity, switching enabled sends no OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, steps = routine }); }
		public void Invoke(string methodName, float time) { Engine.Step(new Engine.Routine { owner = this, steps = Later(methodName, time), invoked = methodName }); }
		public void CancelInvoke(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.invoked == methodName); }
		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, Engine.Method(GetType(), methodName), null);
		}
	}

	public class Collider : Component { public bool enabled = true; }

	public class Camera : Behaviour
	{
		// Orthographic size 1 on a 1280x720 screen.
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(640 + 360 * p.x, 360 + 360 * p.y, p.z); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { Engine.Write(name + " plays " + clip.name); }
		public void Stop() { Engine.Write(name + " stops its sound"); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Engine.Write(name + " plays " + clip.name); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static int touchCount { get { return Engine.touchCount; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.Write("LoadLevel " + name); Engine.levelToLoad = name; }
		public static void OpenURL(string url) { Engine.Write("OpenURL " + url); }
		public static void Quit() { Engine.Write("Application.Quit"); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Func<GameObject> build;
			return Engine.prefabs.TryGetValue(path, out build) ? new Prefab { name = path, build = build } : null;
		}
		/// <summary>
		/// Does nothing in this stub; Unity frees assets no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() {}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in this dictionary for the run, unlike Unity, which stores them on disk;
		/// Engine.Reset clears them.
		/// </summary>
		public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return saved.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static bool HasKey(string key) { return saved.ContainsKey(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write("" + message); }
	}

	// The host's side: what Unity does around the scripts, and what a player's hands do.
	public static class Engine
	{
		internal class Routine { internal MonoBehaviour owner; internal IEnumerator steps; internal string invoked; internal float due; internal int frame; }

		public const float frameTime = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> log = new List<string>();
		public static int touchCount;
		public static event Action Resetting;
		internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string levelToLoad;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static List<Action> later = new List<Action>();
		static int frame;

		public static void Scene(string name, Action build) { scenes[name] = build; }
		public static void Prefab(string name, Func<GameObject> build) { prefabs[name] = build; }
		public static void Press(KeyCode key) { keysPressed.Add(key); }
		public static void Later(Action action) { later.Add(action); }

		public static void Write(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		public static GameObject Find(string name) { return objects.Find(g => g.name == name && g.activeInHierarchy); }

		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			routines.Clear(); destroys.Clear(); later.Clear(); log.Clear(); PlayerPrefs.saved.Clear();
			keysPressed.Clear(); keysDown.Clear();
			levelToLoad = null; touchCount = 0; Time.time = 0; Time.timeScale = 1;
			if (Resetting != null) Resetting();
		}

		public static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Write("Error: Level '" + name + "' couldn't be loaded because it is not in the build settings.");
				return;
			}
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			Application.loadedLevelName = name;
			build();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime); i++) Frame();
		}

		public static void Frame()
		{
			frame++;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in Live().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
			foreach (Behaviour b in Live().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
			foreach (Behaviour b in Live().Where(b => b.started)) Send(b, "Update");
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.frame < frame && r.due <= Time.time) Step(r);
			List<Action> now = later;
			later = new List<Action>();
			foreach (Action a in now) a();
			foreach (KeyValuePair<GameObject, float> d in destroys.ToList())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			string level = levelToLoad;
			levelToLoad = null;
			if (level != null) Load(level);
		}

		static List<Behaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled).ToList();
		}

		static void DestroyNow(GameObject g)
		{
			if (g == null) return;
			foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
			g.dead = true;
			g.transform.parent = null;
			objects.Remove(g);
			routines.RemoveAll(r => r.owner.gameObject == g);
		}

		internal static void Step(Routine r)
		{
			routines.Remove(r);
			bool more = false;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Write("Exception: " + e.Message);
			}
			if (!more) return;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.due = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			routines.Add(r);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			return methods[key] = m;
		}

		static void Send(Component c, string name)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m != null) Call(c, m, null);
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		public static object Call(object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Write("Exception: " + e.InnerException.Message);
				return null;
			}
		}
	}
}
