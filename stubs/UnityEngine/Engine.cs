// Stand-in for the Unity engine: the frame loop, coroutines, scene loading and mouse picking, and
// the driving surface (not Unity's) through which the game's start, the host and the tests run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> onLog;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
		internal static bool building, quit;
		internal static double time;
		internal static Vector3 mouse;
		static int frame;
		static string sceneName;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static bool pressed, released;
		static GameObject hovered, pressedObject;
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		/// <summary>
		/// OnMouseDrag and OnMouseUpAsButton, which Unity also sends, are neither looked for nor
		/// sent here, so an object with only those methods is never picked.
		/// </summary>
		static readonly string[] mouseMessages = { "OnMouseEnter", "OnMouseOver", "OnMouseExit", "OnMouseDown", "OnMouseUp" };
		const double eps = 1e-5;

		public static void addScene(string name, Action builder) { scenes[name] = builder; }

		public static void reset()
		{
			foreach (GameObject g in objects.ToArray()) kill(g);
			routines.Clear();
			destroys.Clear();
			loads.Clear();
			scenes.Clear();
			pendingAwake.Clear();
			PlayerPrefs.strings.Clear();
			Application.reset();
			Screen.SetResolution(1024, 768, false);
			Time.timeScale = 1f;
			time = 0;
			frame = 0;
			mouse = Vector3.zero;
			pressed = released = building = quit = false;
			hovered = pressedObject = null;
			sceneName = null;
		}

		public static void runFrames(int n) { for (int i = 0; i < n; i++) runFrame(); }
		public static void runSeconds(float s) { runFrames((int)Math.Ceiling(s * 30 - 1e-4)); }
		public static void moveMouse(float x, float y) { mouse = new Vector3(x, y, 0); }
		public static void pressMouse() { pressed = true; }
		public static void releaseMouse() { released = true; }
		public static List<GameObject> getObjects() { return new List<GameObject>(objects); }
		public static string getSceneName() { return sceneName; }
		public static bool hasQuit() { return quit; }

		public static void click(GameObject go)
		{
			if (!go || !go.activeInHierarchy || go.layer == 2) return;
			send(go, "OnMouseEnter");
			send(go, "OnMouseDown");
			send(go, "OnMouseUp");
		}

		// One frame: mouse events, Start, Update, coroutines, destroys, then a pending scene load.
		static void runFrame()
		{
			frame++;
			time += Time.timeScale / 30.0;
			pick();
			foreach (MonoBehaviour mb in behaviours())
				if (mb.awoken && !mb.started && mb.enabled && live(mb)) { mb.started = true; call(mb, "Start"); }
			foreach (MonoBehaviour mb in behaviours())
				if (mb.started && mb.enabled && live(mb)) call(mb, "Update");
			foreach (Coroutine c in routines.ToArray()) resume(c);
			routines.RemoveAll(c => c.done);
			var dying = destroys.FindAll(d => d.Value <= time + eps);
			destroys.RemoveAll(d => d.Value <= time + eps);
			// Neither a destroyed GameObject nor a destroyed component gets an OnDestroy call
			// here, unlike Unity, which calls OnDestroy on each MonoBehaviour being destroyed.
			foreach (var d in dying)
			{
				if (d.Key is GameObject) kill((GameObject)d.Key);
				else if (d.Key is Component && !d.Key.destroyed) { ((Component)d.Key).gameObject.components.Remove((Component)d.Key); d.Key.destroyed = true; }
			}
			var due = loads.ToArray();
			loads.Clear();
			foreach (var l in due) load(l.Key, l.Value);
		}

		static List<MonoBehaviour> behaviours()
		{
			var l = new List<MonoBehaviour>();
			foreach (GameObject g in objects) foreach (Component c in g.components) if (c is MonoBehaviour) l.Add((MonoBehaviour)c);
			return l;
		}

		static bool live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		internal static void kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform ch in g.transform.children.ToArray()) kill(ch.gameObject);
			objects.Remove(g);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
		}

		// Message methods are found by name, private ones too; those returning IEnumerator become coroutines.
		static MethodInfo method(Type type, string name)
		{
			Dictionary<string, MethodInfo> d;
			if (!methods.TryGetValue(type, out d)) methods[type] = d = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (d.TryGetValue(name, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return d[name] = m;
		}

		internal static void call(MonoBehaviour mb, string name)
		{
			MethodInfo m = method(mb.GetType(), name);
			if (m == null) return;
			object r;
			try { r = m.Invoke(mb, null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return; }
			if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
		}

		static void send(GameObject g, string name)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) call((MonoBehaviour)c, name);
		}

		// Awake now, or after the scene is filled while a builder runs; inactive ones wait for activation.
		internal static void wake(MonoBehaviour mb)
		{
			// A behaviour woken here gets no OnEnable after Awake, unlike Unity, which calls
			// OnEnable right after Awake on an enabled behaviour.
			if (building) pendingAwake.Add(mb);
			else if (!mb.awoken && live(mb)) { mb.awoken = true; call(mb, "Awake"); }
		}

		internal static void wakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) wake((MonoBehaviour)c);
			foreach (Transform ch in g.transform.children.ToArray()) wakeTree(ch.gameObject);
		}

		internal static void stopInactive()
		{
			foreach (Coroutine c in routines) if (!live(c.owner)) c.done = true;
		}

		// A routine that ends resumes at once the routines that waited for it, as in Unity.
		internal static void step(Coroutine c)
		{
			c.stepFrame = frame;
			bool more;
			try { more = c.e.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
			if (more)
			{
				c.waitFor = c.e.Current as Coroutine;
				c.resumeAt = c.e.Current is WaitForSeconds ? time + ((WaitForSeconds)c.e.Current).seconds : 0;
				return;
			}
			c.done = true;
			foreach (Coroutine w in routines.ToArray()) if (w.waitFor == c && !w.done && live(w.owner)) step(w);
		}

		static void resume(Coroutine c)
		{
			if (c.done) return;
			if (!live(c.owner)) { c.done = true; return; }
			if (c.stepFrame >= frame || (c.waitFor != null && !c.waitFor.done) || c.resumeAt > time + eps) return;
			step(c);
		}

		// The object under the mouse: active, not on layer 2, with an OnMouse* method, within 3 units
		// in x and y, nearest the camera (smallest z).
		static void pick()
		{
			GameObject best = null;
			foreach (GameObject g in objects)
			{
				if (g.layer == 2 || !g.activeInHierarchy || !hasMouse(g)) continue;
				Vector3 p = g.transform.position;
				if (Math.Abs(p.x - mouse.x) <= 3 && Math.Abs(p.y - mouse.y) <= 3 && (best == null || p.z < best.transform.position.z)) best = g;
			}
			if (!ReferenceEquals(best, hovered))
			{
				if (hovered) send(hovered, "OnMouseExit");
				hovered = best;
				if (best) send(best, "OnMouseEnter");
			}
			if (pressed)
			{
				pressed = false;
				pressedObject = best;
				if (best) send(best, "OnMouseDown");
			}
			if (released)
			{
				released = false;
				if (pressedObject) send(pressedObject, "OnMouseUp");
				pressedObject = null;
			}
			if (hovered) send(hovered, "OnMouseOver");
		}

		/// <summary>
		/// Unity sends OnMouse messages only to objects with a Collider; here no collider is
		/// needed, only a matching method on some MonoBehaviour of the object.
		/// </summary>
		static bool hasMouse(GameObject g)
		{
			foreach (Component c in g.components)
				if (c is MonoBehaviour) foreach (string n in mouseMessages) if (method(c.GetType(), n) != null) return true;
			return false;
		}

		// LoadLevel destroys all but DontDestroyOnLoad objects; then the builder runs, the null
		// Component fields of what it made are filled, and the new active behaviours wake.
		static void load(string name, bool additive)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder)) { Debug.LogError("Level '" + name + "' is not registered"); return; }
			if (!additive)
			{
				sceneName = name;
				foreach (GameObject g in objects.ToArray()) if (!g.keep && g.transform.parent == null) kill(g);
			}
			int first = objects.Count;
			building = true;
			try
			{
				builder();
				foreach (GameObject g in objects.GetRange(first, objects.Count - first))
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) fill((MonoBehaviour)c, new List<Type> { c.GetType() });
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
			building = false;
			var woken = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in woken) wake(mb);
		}

		// Each public Component field still null gets a child named after it holding that component,
		// filled in turn; a field whose type is already among its owners stays null.
		static void fill(MonoBehaviour mb, List<Type> owners)
		{
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || owners.Contains(t) || f.GetValue(mb) != null) continue;
				var g = new GameObject(f.Name);
				g.transform.parent = mb.transform;
				g.transform.localPosition = Vector3.zero;
				Component c = t == typeof(Transform) ? g.transform : t == typeof(Renderer) ? (Component)g.renderer : g.AddComponent(t);
				f.SetValue(mb, c);
				if (c is MonoBehaviour)
				{
					owners.Add(t);
					fill((MonoBehaviour)c, owners);
					owners.RemoveAt(owners.Count - 1);
				}
			}
		}
	}
}
