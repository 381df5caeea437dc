// Stand-in for the Unity engine: vectors, rotations, colours and small maths, with Unity's
// conventions (y up, z forward, Euler angles applied z, then x, then y).
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		//t is clamped to 0..1
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		//degrees, 0..180
		public static float Angle (Vector3 a, Vector3 b) {
			float d = a.magnitude * b.magnitude;
			if (d < 1e-10f)
				return 0;
			return (float)(Math.Acos(Math.Clamp(Dot(a, b) / d, -1f, 1f)) * 180 / Math.PI);
		}

		public static Vector3 MoveTowards (Vector3 a, Vector3 b, float step) {
			Vector3 d = b - a;
			float m = d.magnitude;
			return m <= step ? b : a + d / m * step;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion AngleAxis (float degrees, float ax, float ay, float az) {
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		//z first, then x, then y
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);
		}

		public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }

		//each angle 0..360
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x);
				double ex, ey, ez;
				if (Math.Abs(m12) > 0.99999f) {
					ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				else {
					ex = Math.Asin(-m12);
					ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees (double radians) {
			double d = radians * 180 / Math.PI % 360;
			return (float)(d < 0 ? d + 360 : d);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion LookRotation (Vector3 forward) { return LookRotation(forward, Vector3.up); }

		//a zero forward gives identity
		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			Vector3 r = Vector3.Cross(up, f).normalized;
			if (r.magnitude == 0)
				r = Vector3.Cross(new Vector3(0, 0, -1), f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if (trace > 0) {
				float s = (float)Math.Sqrt(trace + 1) * 2;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			else if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			else if (u.y > f.z) {
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			else {
				float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
			}
			return q;
		}

		//t is clamped to 0..1
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				dot = -dot;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			double ka = 1 - t, kb = t;
			if (dot < 0.9995) {
				double th = Math.Acos(dot), s = Math.Sin(th);
				ka = Math.Sin((1 - t) * th) / s;
				kb = Math.Sin(t * th) / s;
			}
			Quaternion q = new Quaternion((float)(ka * a.x + kb * b.x), (float)(ka * a.y + kb * b.y),
				(float)(ka * a.z + kb * b.z), (float)(ka * a.w + kb * b.w));
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
	}

	public static class Mathf {
		public static float Floor (float f) { return (float)Math.Floor(f); }
		public static float Abs (float f) { return Math.Abs(f); }

		//as Unity's: Sign(0) is 1
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random {
		/// <summary>
		/// Seeded with a fixed 1, so each run draws the same numbers, unlike Unity, which seeds its
		/// generator differently on each start.
		/// </summary>
		static System.Random random = new System.Random(1);

		//max is left out
		public static int Range (int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int (LayerMask m) { return m.value; }

		public static implicit operator LayerMask (int i) {
			LayerMask m;
			m.value = i;
			return m;
		}
	}
}
