// Stand-in for the Unity engine: renderers, colliders, sounds, particles, lights and cameras hold
// their values and draw or sound nothing; raycasts, time, scene loading and saved preferences.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	//an axis-aligned box of size around its object
	public class Collider : Component {
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		public bool enabled = true;

		internal static float Axis (Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}

	public class AudioClip : Object {
		public float length;
	}

	//isPlaying is true while a clip plays for its length
	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;
		float end;

		public bool isPlaying { get { return Time.time < end; } }
		public void Play () { end = ReferenceEquals(clip, null) ? 0 : Time.time + clip.length; }
		public void Stop () { end = 0; }
		public void PlayOneShot (AudioClip c) { end = Math.Max(end, Time.time + c.length); }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;

		public void Play () {
		}
	}

	public class Light : Behaviour {
	}

	public class Camera : Behaviour {
		//the active camera tagged "MainCamera"
		public static Camera main {
			get {
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null)
						return g.GetComponent<Camera>();
				return null;
			}
		}
	}

	//editor only: draws nothing
	public static class Gizmos {
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to) { }
		public static void DrawCube (Vector3 center, Vector3 size) { }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {
	}

	public class HideInInspector : Attribute {
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public static class Physics {
		//the nearest box on the ray within distance whose layer the mask allows; a box that holds
		//the origin is not hit
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Engine.Colliders()) {
				if (((layerMask >> c.gameObject.layer) & 1) == 0)
					continue;
				float near = 0, far = best;
				bool inside = true;
				for (int a = 0; a < 3; a++) {
					float o = Collider.Axis(origin, a), v = Collider.Axis(d, a);
					float lo = Collider.Axis(c.transform.position - c.size / 2, a), hi = Collider.Axis(c.transform.position + c.size / 2, a);
					inside &= o > lo && o < hi;
					if (Math.Abs(v) < 1e-8f) {
						if (o < lo || o > hi)
							far = -1;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far) {
					best = near;
					found = true;
					hitInfo.point = origin + d * near;
				}
			}
			return found;
		}
	}

	public static class Time {
		public static float deltaTime { get { return Engine.step; } }
		public static float time { get; internal set; }
	}

	public static class Application {
		//at the end of the frame
		public static void LoadLevel (string name) { Engine.levelToLoad = name; }
	}

	//kept in playerprefs.txt in the current folder, or the file PLAYERPREFS_FILE names
	public static class PlayerPrefs {
		static string FileName () {
			string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			return string.IsNullOrEmpty(f) ? "playerprefs.txt" : f;
		}

		public static SortedDictionary<string, string> All () {
			SortedDictionary<string, string> prefs = new SortedDictionary<string, string>(StringComparer.Ordinal);
			if (System.IO.File.Exists(FileName()))
				foreach (string line in System.IO.File.ReadAllLines(FileName())) {
					int i = line.IndexOf('=');
					if (i > 0)
						prefs[line.Substring(0, i)] = line.Substring(i + 1);
				}
			return prefs;
		}

		static void Set (string key, string value) {
			SortedDictionary<string, string> prefs = All();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in prefs)
				lines.Add(p.Key + "=" + p.Value);
			System.IO.File.WriteAllLines(FileName(), lines);
		}

		public static int GetInt (string key) {
			int i;
			return int.TryParse(GetString(key), out i) ? i : 0;
		}

		public static string GetString (string key) {
			string v;
			return All().TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt (string key, int value) { Set(key, value.ToString()); }
		public static void SetString (string key, string value) { Set(key, value); }
	}
}
