// Stand-in for the Unity engine (UnityEngine): objects, components, the scene and its frame loop, Time, Debug,
// PlayerPrefs, Application, Resources, Screen, Camera. Nothing is drawn. The host drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool dead;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : (object)a == b;
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => o != null;
		public override bool Equals (object o) => ReferenceEquals(this, o);
		public override int GetHashCode () => base.GetHashCode();

		/// <summary>
		/// Takes effect at once, so the object equals null for the rest of the frame; Unity
		/// destroys it only after the current Update loop.
		/// </summary>
		public static void Destroy (Object o) {
			if (o == null)
				return;
			if (o is GameObject) {
				((GameObject)o).Kill();
			} else if (!(o is Transform)) {
				Component c = (Component)o;
				c.gameObject.comps.Remove(c);
				c.dead = true;
			}
		}

		public static void DontDestroyOnLoad (Object o) {
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		public static Object Instantiate (Object original) {
			Transform t = (original as GameObject ?? ((Component)original).gameObject).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// Clones the whole tree; references into the tree point at the clones.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			return map[original];
		}

		static GameObject CloneTree (GameObject src, Dictionary<Object, Object> map) {
			GameObject g = new(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.active = src.active;
			Transform s = src.transform, t = g.transform;
			t.lp = s.lp; t.lr = s.lr; t.ls = s.ls; t.le = s.le;
			map[src] = g;
			map[s] = t;
			foreach (Component c in src.comps)
				if (!(c is Transform))
					map[c] = g.Add(c.GetType());
			foreach (Transform k in s.kids)
				CloneTree(k.gameObject, map).transform.Attach(t);
			return g;
		}

		// Public and [SerializeField] fields, as Unity serializes them; private ones keep their initial values.
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, MapValue(f.GetValue(from), map));
			to.CopyState(from);
		}

		static object MapValue (object v, Dictionary<Object, Object> map) {
			Object o = v as Object;
			if ((object)o != null && map.ContainsKey(o))
				return map[o];
			if (v is IList && v.GetType().IsGenericType) {
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v)
					list.Add(MapValue(e, map));
				return list;
			}
			return v;
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new();
		internal bool active = true, prefab, kept, seen;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") {}
		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			transform.go = this;
			comps.Add(transform);
			Engine.roots.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => !dead && active && (transform.p == null || transform.p.go.activeInHierarchy);

		internal bool InScene {
			get {
				for (Transform t = transform; t != null; t = t.p)
					if (t.go.prefab)
						return false;
				return !dead;
			}
		}
		internal bool Live => activeInHierarchy && InScene;

		/// <summary>
		/// Only the flag changes; Unity also sends OnEnable or OnDisable to the object's scripts.
		/// </summary>
		public void SetActive (bool value) => active = value;

		public T AddComponent<T> () where T : Component => (T)Add(typeof(T));

		internal Component Add (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour)
				Engine.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in comps)
				if (c is T)
					return (T)c;
			return null;
		}

		// By name, or by a path "a/b/c" whose leading names are the object's parents.
		public static GameObject Find (string path) {
			string[] parts = path.Split('/');
			foreach (GameObject g in Engine.SceneObjects) {
				Transform t = g.transform;
				int i = parts.Length - 1;
				for (; i >= 0 && t != null && t.name == parts[i]; i--)
					t = t.p;
				if (i < 0 && g.activeInHierarchy)
					return g;
			}
			return null;
		}

		// To every component, disabled ones too.
		public void SendMessage (string method, object arg = null) {
			if (!activeInHierarchy)
				return;
			foreach (Component c in comps.ToArray())
				if (!c.dead)
					Engine.Call(c, method, arg);
		}

		internal void Kill () {
			MarkDead();
			transform.Attach(null);
		}

		// OnDestroy goes to each script that has woken, while its object still stands, as in Unity.
		void MarkDead () {
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Engine.Call(c, "OnDestroy", null);
			dead = true;
			foreach (Component c in comps)
				c.dead = true;
			foreach (Transform k in transform.kids)
				k.go.MarkDead();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T> () where T : Component => go.GetComponent<T>();
		public void SendMessage (string method, object arg = null) => go.SendMessage(method, arg);

		// Copies a stand-in's non-public state into a clone.
		internal virtual void CopyState (Component from) {}
	}

	public class Transform : Component {
		internal Transform p;
		internal List<Transform> kids = new();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3? le;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Quaternion localRotation { get => lr; set { lr = value; le = null; } }
		public Vector3 localEulerAngles {
			get => le ?? lr.eulerAngles;
			set { lr = Quaternion.Euler(value); le = value; }
		}

		internal Vector3 lossyScale => p == null ? ls : Mul(p.lossyScale, ls);

		public Vector3 position {
			get => p == null ? lp : p.position + p.rotation * Mul(p.lossyScale, lp);
			set {
				if (p == null) {
					lp = value;
				} else {
					Vector3 v = Quaternion.Inverse(p.rotation) * (value - p.position), s = p.lossyScale;
					lp = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
				}
			}
		}

		public Quaternion rotation {
			get => p == null ? lr : p.rotation * lr;
			set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		// Keeps the world position and rotation.
		public Transform parent {
			get => p;
			set {
				if (ReferenceEquals(value, p))
					return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Attach(value);
				position = pos;
				rotation = rot;
			}
		}

		internal void Attach (Transform to) {
			if (p != null)
				p.kids.Remove(this);
			else
				Engine.roots.Remove(go);
			p = to;
			if (to != null)
				to.kids.Add(this);
			else if (!go.dead)
				Engine.roots.Add(go);
		}

		public int childCount => kids.Count;
		public Transform GetChild (int index) => kids[index];

		public void Rotate (Vector3 eulers) => localRotation = lr * Quaternion.Euler(eulers);
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;

		static Vector3 Mul (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static float Div (float a, float b) => b == 0 ? 0 : a / b;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string method, float time) {
			Engine.timers.Add(new Engine.Timer { mb = this, method = method, due = Time.time + time, frame = Engine.frame });
		}
		public void CancelInvoke () => Engine.timers.RemoveAll(t => ReferenceEquals(t.mb, this) && t.method != null);
		public void CancelInvoke (string method) => Engine.timers.RemoveAll(t => ReferenceEquals(t.mb, this) && t.method == method);

		public void StartCoroutine (string method) {
			IEnumerator routine = Engine.Call(this, method, null) as IEnumerator;
			if (routine != null)
				StartCoroutine(routine);
		}

		// Runs to the first yield now; yield null waits a step, WaitForSeconds that much scaled time.
		public void StartCoroutine (IEnumerator routine) {
			Engine.Timer t = new Engine.Timer { mb = this, routine = routine };
			if (Engine.Resume(t))
				Engine.timers.Add(t);
		}
	}

	public class YieldInstruction {}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class SerializeField : Attribute {}

	public class Camera : Behaviour {
		internal static List<Camera> all = new();
		public float orthographicSize = 3.2f;

		public Camera () => all.Add(this);

		// The first active camera tagged MainCamera.
		public static Camera main {
			get {
				all.RemoveAll(c => c.dead);
				return all.Find(c => c.enabled && c.go != null && c.go.Live && c.tag == "MainCamera");
			}
		}
		public static Camera mainCamera => main;

		// One linear mapping around the camera's position; the screen's height spans 2 * orthographicSize.
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			// Camera rotation and perspective are ignored, unlike Unity's projection.
			return new Vector3((p.x - c.x) * Ppu + Screen.width / 2f, (p.y - c.y) * Ppu + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s) {
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / Ppu + c.x, (s.y - Screen.height / 2f) / Ppu + c.y, s.z + c.z);
		}

		float Ppu => Screen.height / (2 * orthographicSize);
	}

	public static class Screen {
		/// <summary>
		/// A fixed 960 by 640 screen, where Unity reports the real display or window size.
		/// </summary>
		public static int width => 960;
		public static int height => 640;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug {
		public static void Log (object message) => Engine.Logs.Add(Text(message));
		public static void LogError (object message) {
			Engine.Errors.Add(Text(message));
			Console.Error.WriteLine(Text(message));
		}
		static string Text (object m) => m == null ? "Null" : m.ToString();
	}

	// Kept in memory only.
	public static class PlayerPrefs {
		static Dictionary<string, object> data = new();

		public static int GetInt (string key, int defaultValue = 0) => data.GetValueOrDefault(key) is int v ? v : defaultValue;
		public static string GetString (string key, string defaultValue = "") => data.GetValueOrDefault(key) as string ?? defaultValue;
		public static void SetInt (string key, int value) => data[key] = value;
		public static void SetString (string key, string value) => data[key] = value;
		public static void DeleteAll () => data.Clear();
	}

	public static class Application {
		internal static string pending;

		public static string loadedLevelName { get; internal set; } = "";
		// Carried out at the end of the current (or next) Engine.Step.
		public static void LoadLevel (string name) => pending = name;
		/// <summary>
		/// Only records the call for the host and stepping goes on; Unity closes the player.
		/// </summary>
		public static void Quit () => Engine.QuitCalled = true;
		/// <summary>
		/// Only records the URL; nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL (string url) => Engine.OpenedURL = url;
	}

	public static class Resources {
		public static Object Load (string path) => Engine.prefabs.GetValueOrDefault(path);
	}

	// Host only, not Unity's: runs the frames, holds the scene builders and the Resources prefabs.
	public static class Engine {
		public static List<string> Logs = new(), Errors = new();
		public static bool QuitCalled;
		public static string OpenedURL;

		internal static List<GameObject> roots = new();
		internal static List<MonoBehaviour> behaviours = new();
		internal static List<Timer> timers = new();
		internal static Dictionary<string, GameObject> prefabs = new();
		internal static int frame;
		static List<Action> next = new();
		static Dictionary<string, Action> scenes = new();
		static Dictionary<(Type, string), MethodInfo> methods = new();

		// An Invoke (method set) or a coroutine (routine set).
		internal class Timer { public MonoBehaviour mb; public string method; public IEnumerator routine; public float due; public int frame; }

		public static void RegisterScene (string name, Action build) => scenes[name] = build;
		public static void RegisterPrefab (string resourcesPath, GameObject prefab) {
			MarkPrefab(prefab);
			prefabs[resourcesPath] = prefab;
		}
		// It and its children leave the scene: never found, started, updated or unloaded.
		public static void MarkPrefab (GameObject prefab) => prefab.prefab = true;
		public static void NextFrame (Action action) => next.Add(action);

		// Live scene objects, depth-first in attachment order.
		public static List<GameObject> SceneObjects {
			get {
				List<GameObject> list = new();
				foreach (GameObject g in roots)
					Walk(g.transform, list);
				return list;
			}
		}

		static void Walk (Transform t, List<GameObject> list) {
			if (t.go.prefab || t.go.dead)
				return;
			list.Add(t.go);
			foreach (Transform k in t.kids)
				Walk(k, list);
		}

		public static void Step (float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;

			List<Action> actions = next;
			next = new List<Action>();
			foreach (Action a in actions) {
				try { a(); } catch (Exception e) { Debug.LogError(e.ToString()); }
			}

			// Awake and Start wait for the next Step here; Unity runs Awake at once when an active
			// object is instantiated or given the component.
			for (bool again = true; again;) {
				again = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.awoken && Live(b)) {
						b.awoken = again = true;
						Call(b, "Awake", null);
					}
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.awoken && !b.started && b.enabled && Live(b)) {
						b.started = again = true;
						Call(b, "Start", null);
					}
			}

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.enabled && Live(b))
					Call(b, "Update", null);
			iTween.Advance();

			foreach (Timer t in timers.ToArray()) {
				if (t.mb.dead)
					timers.Remove(t);
				// An inactive object's Invoke and coroutine timers only wait here; Unity stops a
				// deactivated object's coroutines.
				if (t.frame >= frame || Time.time < t.due || !timers.Contains(t) || !t.mb.go.activeInHierarchy)
					continue;
				timers.Remove(t);
				if (t.routine == null)
					Call(t.mb, t.method, null);
				else if (Resume(t))
					timers.Add(t);
			}

			Camera cam = Camera.main;
			if (cam != null)
				foreach (GameObject g in SceneObjects) {
					if (g.seen || !g.activeInHierarchy)
						continue;
					Vector3 s = cam.WorldToScreenPoint(g.transform.position);
					if (s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) {
						g.seen = true;
						// Sent once per object whose position lies on screen, renderer or not, and
						// no OnBecameInvisible follows; Unity ties both to a renderer's
						// visibility.
						g.SendMessage("OnBecameVisible");
					}
				}

			if (Application.pending != null) {
				string level = Application.pending;
				Application.pending = null;
				Load(level);
			}
			behaviours.RemoveAll(b => b.dead);
		}

		static bool Live (MonoBehaviour b) => !b.dead && b.go.Live;

		static void Load (string level) {
			if (!scenes.TryGetValue(level, out Action build)) {
				Debug.LogError("Scene '" + level + "' is not registered");
				return;
			}
			foreach (GameObject g in roots.ToArray())
				if (!g.kept && !g.prefab)
					Object.Destroy(g);
			Application.loadedLevelName = level;
			build();
		}

		// Advances a coroutine; false once it has ended (or thrown).
		internal static bool Resume (Timer t) {
			try {
				if (!t.routine.MoveNext())
					return false;
			} catch (Exception e) {
				Debug.LogError(e.ToString());
				return false;
			}
			WaitForSeconds w = t.routine.Current as WaitForSeconds;
			t.due = w == null ? 0 : Time.time + w.seconds;
			t.frame = frame;
			return true;
		}

		// Calls a method by name (any visibility, inherited too) taking one parameter or none;
		// an exception is logged and the caller goes on.
		internal static object Call (object target, string name, object arg) {
			(Type, string) key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = key.Item1; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) {
							m = mi;
							break;
						}
				methods[key] = m;
			}
			// A missing method is skipped silently; Unity's SendMessage by default logs an error
			// when no receiver exists.
			if (m == null)
				return null;
			try {
				return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			} catch (Exception e) {
				Debug.LogError((e.InnerException ?? e).ToString());
				return null;
			}
		}

		public static void Reset () {
			foreach (GameObject g in roots.ToArray())
				Object.Destroy(g);
			roots.Clear(); behaviours.Clear(); timers.Clear(); next.Clear(); scenes.Clear(); prefabs.Clear();
			Logs.Clear(); Errors.Clear(); Camera.all.Clear(); Collider.all.Clear(); iTween.tweens.Clear();
			AudioController.Playing.Clear();
			PlayerPrefs.DeleteAll();
			AndroidJavaObject.AnswerPaid = false;
			QuitCalled = false;
			OpenedURL = null;
			Application.pending = null;
			Application.loadedLevelName = "";
			Time.timeScale = 1;
			Time.time = Time.deltaTime = 0;
		}
	}
}
