// Stand-in for the Unity engine: the frame loop that the host drives. Each frame of a fixed 0.02 s:
// Start, FixedUpdate, trigger and collision enters, Update, due coroutines and Invokes, end-of-frame
// coroutines, then Destroy and LoadLevel. Messages reach private or public methods by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Keeps every object, pending coroutine and touching pair in static fields. Load wipes them
	/// all before it calls sceneBuilder, which the host must set first.
	/// </summary>
	public static class Engine {
		//the host's: it builds the objects of the named scene, and hears scene loads and errors
		public static Action<string> sceneBuilder;
		public static TextWriter log = Console.Out;

		internal const float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> dying = new List<Object>();
		internal static string levelToLoad;
		static bool loading;
		static long frame;
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		//a coroutine, or an Invoke when method is set
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public double at;
			public long frame;
			public bool endOfFrame;
		}

		public static void Frame () {
			frame++;
			// Time moves by the fixed step each frame, unlike Unity, where deltaTime follows the
			// real frame rate.
			Time.time = (float)(frame * (double)step);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			Updates("FixedUpdate");
			Touches();
			Updates("Update");
			Resume(false);
			Resume(true);
			foreach (Object o in dying.ToArray())
				if (o is GameObject)
					Kill((GameObject)o, true);
			dying.Clear();
			Load();
		}

		//the active object first, else an inactive one
		public static GameObject Named (string name) {
			return GameObject.Find(name) ?? objects.Find(g => g.name == name);
		}

		//a message to each behaviour of an active object
		public static void Send (GameObject g, string method, object arg) {
			if (g == null || !g.activeInHierarchy)
				return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour)
					Call((MonoBehaviour)c, method, arg);
		}

		public static void Load () {
			if (levelToLoad == null)
				return;
			string scene = levelToLoad;
			levelToLoad = null;
			foreach (GameObject g in objects)
				g.destroyed = true;
			objects.Clear();
			routines.Clear();
			touching.Clear();
			dying.Clear();
			loading = true;
			sceneBuilder(scene);
			loading = false;
			log.WriteLine("scene " + scene);
			foreach (GameObject g in objects.ToArray())
				Wake(g);
		}

		//Awake for what has become active in a loaded scene
		internal static void Wake (GameObject g) {
			if (loading || !g.activeInHierarchy)
				return;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (!ReferenceEquals(b, null) && !b.awoken) {
					b.awoken = true;
					Call(b, "Awake", null);
				}
			}
			foreach (Transform t in g.transform.children.ToArray())
				Wake(t.gameObject);
		}

		//OnDisable for what goes inactive with it
		internal static void Disable (GameObject g) {
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (!ReferenceEquals(b, null) && b.awoken)
					Call(b, "OnDisable", null);
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf)
					Disable(t.gameObject);
		}

		internal static void StopCoroutines (MonoBehaviour owner) {
			routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && r.method == null);
		}

		internal static GameObject Copy (GameObject original, Transform parent) {
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.layer = original.layer;
			g.activeSelf = original.activeSelf;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (c is Transform)
					continue;
				Component k = (Component)c.Clone();
				k.gameObject = g;
				if (k is MonoBehaviour)
					((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false;
				g.components.Add(k);
			}
			foreach (Transform t in original.transform.children)
				Copy(t.gameObject, g.transform);
			return g;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine, string method, float time) {
			Routine r = new Routine();
			r.owner = owner;
			r.routine = routine;
			r.method = method;
			r.at = Time.time + time;
			routines.Add(r);
			if (routine != null)
				Step(r);
		}

		internal static List<Collider> Colliders () {
			List<Collider> found = new List<Collider>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy && !ReferenceEquals(g.collider, null) && g.collider.enabled)
					found.Add(g.collider);
			return found;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.components)
					if (c is MonoBehaviour)
						found.Add((MonoBehaviour)c);
			return found;
		}

		static bool Live (MonoBehaviour b) { return !b.dead && b.enabled && b.gameObject.activeInHierarchy; }

		static void Updates (string method) {
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b))
					Call(b, method, null);
		}

		static void Call (MonoBehaviour b, string method, object arg) {
			string key = b.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				methods[key] = m;
			}
			if (m == null)
				return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e) {
				log.WriteLine("error: " + e.InnerException.Message);
			}
		}

		//runs a coroutine to its next yield, and says when it goes on
		static void Step (Routine r) {
			r.frame = frame;
			try {
				if (!r.routine.MoveNext()) {
					routines.Remove(r);
					return;
				}
			}
			catch (Exception e) {
				log.WriteLine("error: " + e.Message);
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.at = wait == null ? 0 : Time.time + wait.seconds;
			r.endOfFrame = r.routine.Current is WaitForEndOfFrame;
		}

		//a coroutine stops with its object; an Invoke only when the object is destroyed
		static void Resume (bool endOfFrame) {
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r) || r.endOfFrame != endOfFrame)
					continue;
				if (r.owner.dead || (r.method == null && !r.owner.gameObject.activeInHierarchy)) {
					routines.Remove(r);
					continue;
				}
				if ((r.frame == frame && !endOfFrame) || r.at > Time.time + 0.0001)
					continue;
				if (r.method == null) {
					Step(r);
				}
				else {
					routines.Remove(r);
					Call(r.owner, r.method, null);
				}
			}
		}

		//enters of boxes that began to overlap this frame
		static void Touches () {
			List<Collider> cs = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> enters = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					if (!Overlap(cs[i], cs[j]))
						continue;
					Tuple<Collider, Collider> pair = Tuple.Create(cs[i], cs[j]);
					now.Add(pair);
					if (!touching.Contains(pair))
						enters.Add(pair);
				}
			touching = now;
			foreach (Tuple<Collider, Collider> p in enters) {
				// Only enters are sent, each with the other Collider even for OnCollisionEnter.
				// Unity also sends stay and exit messages and hands OnCollisionEnter a Collision.
				string message = p.Item1.isTrigger || p.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter";
				Send(p.Item1.gameObject, message, p.Item2);
				Send(p.Item2.gameObject, message, p.Item1);
			}
		}

		static bool Overlap (Collider a, Collider b) {
			// Boxes are compared by world position and size alone, ignoring rotation and scale,
			// unlike Unity's colliders.
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		static void Kill (GameObject g, bool root) {
			if (g.destroyed)
				return;
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform t in g.transform.children.ToArray())
				Kill(t.gameObject, false);
			if (root && !ReferenceEquals(g.transform.parent, null))
				g.transform.parent.children.Remove(g.transform);
		}
	}
}
