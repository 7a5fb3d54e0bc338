// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI): only the
// members that the game's scripts call, plus Engine, the part a host uses to register scenes and run
// frames. No rendering, physics or sound: the host hands in clicks, keys, triggers and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		sealed class Pending { internal MonoBehaviour owner; internal string method; internal float time; }
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>One frame: Start for new behaviours, Update, then due Invokes, coroutines and scene loads.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
				if (b != null && b.enabled && !b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
				if (b != null && b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var inv in invokes.ToArray()) {
				inv.time -= Time.deltaTime;
				if (inv.owner == null || inv.time <= 0) {
					invokes.Remove(inv);
					if (inv.owner != null) Call(inv.owner, inv.method);
				}
			}
			// Each coroutine takes one step a frame whatever it yields, unlike Unity, which waits
			// as the yielded value asks, such as the seconds of a WaitForSeconds.
			foreach (var co in coroutines.ToArray())
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy || !Step(co.routine)) coroutines.Remove(co);
			foreach (var op in loads.ToArray()) {
				// Progress rises by a fixed 0.3 a frame, not tied to any real loading: 0.3, 0.6,
				// then 0.9. The scene is built on the next frame, and only if allowSceneActivation
				// is true.
				if (op.progress >= 0.9f && op.allowSceneActivation) {
					loads.Remove(op);
					op.progress = 1;
					op.isDone = true;
					SceneManager.LoadScene(op.scene);
				} else op.progress = Math.Min(0.9f, op.progress + 0.3f);
			}
			Input.released.Clear();
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add(new Pending { owner = owner, method = method, time = time }); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) { if (Step(routine)) coroutines.Add((owner, routine)); }

		static bool Step(IEnumerator routine)
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); return false; }
		}

		/// <summary>Calls a method by name, public or not, with the argument where it takes one.</summary>
		internal static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			var methods = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name);
			var method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method == null) return false;
			try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
			catch (Exception e) { Debug.LogError(e.InnerException ?? e); }
			return true;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroys at once in this stub, children first, while Unity's Destroy takes effect later
		/// in the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) {
				for (int i = go.transform.childCount - 1; i >= 0; i--) Destroy(go.transform.GetChild(i).gameObject);
				go.transform.SetParent(null);
				foreach (var c in go.components) c.destroyed = true;
				go.destroyed = true;
				Engine.objects.Remove(go);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			return Engine.objects.Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => new Object[] { g }.Concat(g.components)).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only sets the flag here. Unlike Unity, no Awake, OnEnable or OnDisable runs when the
		/// object is shown or hidden.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			// Awake runs at once even on an inactive object, unlike Unity, which holds it until
			// the object is first active.
			if (c is MonoBehaviour b) Engine.Call(b, "Awake");
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				received |= value == null ? Engine.Call(b, methodName) : Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) { return FindObjectsOfType<GameObject>().Where(g => g.tag == tag).ToArray(); }
		/// <summary>
		/// An undefined tag just finds nothing here, an empty array or null, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Vector3 localPosition = Vector3.zero;
		Quaternion localRotation = Quaternion.identity;

		public Transform parent { get; private set; }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Keeps the world position and rotation, as the engine does.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
			position = p;
			rotation = r;
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.AngleAxis(eulers.y, Vector3.up) * Quaternion.AngleAxis(eulers.x, Vector3.right) * Quaternion.AngleAxis(eulers.z, Vector3.forward);
		}
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 n = axis * (float)(Math.Sin(half) / axis.magnitude);
			return new Quaternion(n.x, n.y, n.z, (float)Math.Cos(half));
		}

		/// <summary>Faces along forward with the world's up kept up: a turn about y, then a tilt about x.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
			double pitch = -Math.Asin(forward.y / forward.magnitude) * 180 / Math.PI;
			return AngleAxis((float)yaw, Vector3.up) * AngleAxis((float)pitch, Vector3.right);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	/// <summary>Prints to the console; a line already printed during the current host command is collapsed.</summary>
	public static class Debug
	{
		static readonly HashSet<string> shown = new HashSet<string>();
		public static void Log(object message) { Print(message + ""); }
		public static void LogError(object message) { Print("ERROR: " + message); }
		static void Print(string line) { if (shown.Add(line)) Console.WriteLine(line); }
		public static void ClearDeveloperConsole() { shown.Clear(); }
	}

	/// <summary>Kept in memory; Save writes them to the file named by Load, which reads it back.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static void Load(string path)
		{
			file = path;
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path)) {
					var parts = line.Split('=');
					values[parts[0]] = int.Parse(parts[1]);
				}
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	/// <summary>No browser or store here: OpenURL prints the address, Quit raises quitting for the host.</summary>
	public static class Application
	{
		public static event Action quitting;
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { quitting?.Invoke(); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		/// <summary>The host releases a key; GetKeyUp sees it until the end of the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { released.Add(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
	}

	public enum ScreenOrientation { Landscape }

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; }
	}

	public class Light : Behaviour { }

	public class AudioSource : Behaviour
	{
		public void Play() { Console.WriteLine("[sound] " + gameObject.name); }
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		/// <summary>
		/// False by default in this stub, so an async load never finishes until a script sets it;
		/// in Unity it starts true.
		/// </summary>
		public bool allowSceneActivation;
	}

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return FindObjectsOfType<Terrain>().FirstOrDefault(); } }
		public TerrainData terrainData;
	}

	/// <summary>An alphamap of [z, x, layer] weights, which SetAlphamaps grows to fit.</summary>
	public class TerrainData
	{
		float[,,] map = new float[0, 0, 0];
		public Vector3 size;
		public int alphamapWidth { get { return map.GetLength(1); } }
		public int alphamapHeight { get { return map.GetLength(0); } }

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			var result = new float[height, width, map.GetLength(2)];
			for (int i = 0; i < height; i++)
				for (int j = 0; j < width; j++)
					for (int k = 0; k < map.GetLength(2); k++) result[i, j, k] = map[y + i, x + j, k];
			return result;
		}

		public void SetAlphamaps(int x, int y, float[,,] weights)
		{
			var grown = new float[Math.Max(alphamapHeight, y + weights.GetLength(0)), Math.Max(alphamapWidth, x + weights.GetLength(1)), Math.Max(map.GetLength(2), weights.GetLength(2))];
			for (int i = 0; i < alphamapHeight; i++)
				for (int j = 0; j < alphamapWidth; j++)
					for (int k = 0; k < map.GetLength(2); k++) grown[i, j, k] = map[i, j, k];
			for (int i = 0; i < weights.GetLength(0); i++)
				for (int j = 0; j < weights.GetLength(1); j++)
					for (int k = 0; k < weights.GetLength(2); k++) grown[y + i, x + j, k] = weights[i, j, k];
			map = grown;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;

		public static Scene GetActiveScene() { return active; }

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the named scene.</summary>
		public static void LoadScene(string sceneName)
		{
			if (!Engine.scenes.TryGetValue(sceneName, out Action build)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			// Old objects are destroyed and the new scene is built during this call, while Unity's
			// LoadScene completes on the next frame.
			foreach (var go in Engine.objects.ToArray())
				if (go != null && !go.transform.root.gameObject.kept) Object.Destroy(go);
			active.name = sceneName;
			Console.WriteLine("[scene] " + sceneName);
			build();
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { scene = sceneName };
			Engine.loads.Add(op);
			return op;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Slider : Component
	{
		public float value;
	}
}
