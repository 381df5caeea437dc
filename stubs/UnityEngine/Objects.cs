// Stand-in for the Unity engine: objects, components, behaviours and transforms. A destroyed
// Object compares equal to null, as in Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		internal virtual bool dead { get { return destroyed; } }

		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.dead;
			bool bNull = ReferenceEquals(b, null) || b.dead;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Plain reference equality, so a destroyed object is not Equals(null) here, unlike Unity,
		/// whose Equals treats it as null just as == does.
		/// </summary>
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }

		//at the end of the frame
		public static void Destroy (Object obj) { Engine.dying.Add(obj); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The cast to GameObject makes a component argument throw here, unlike Unity, which
			// copies the component's object and returns the copied component.
			GameObject g = Engine.Copy((GameObject)original, null);
			g.name = original.name + "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			Engine.Wake(g);
			return g;
		}

		internal Object Clone () { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (!value && activeInHierarchy)
				Engine.Disable(this);
			activeSelf = value;
			if (value)
				Engine.Wake(this);
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) {
				T t = c as T;
				if (t != null)
					return t;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage (string methodName) { Engine.Send(this, methodName, null); }
		public void SendMessage (string methodName, object value) { Engine.Send(this, methodName, value); }

		//active objects only
		public static GameObject Find (string name) {
			// Only whole names match, unlike Unity, which follows a path with slashes down the
			// hierarchy.
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool dead { get { return ReferenceEquals(gameObject, null) || gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		//runs at once up to its first yield
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine(this, routine, null, 0); }

		public void Invoke (string methodName, float time) { Engine.StartCoroutine(this, null, methodName, time); }

		//its coroutines, not its Invokes
		public void StopAllCoroutines () { Engine.StopCoroutines(this); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		//keeps the world pose, as Unity does
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (!ReferenceEquals(parentTransform, null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public Vector3 position {
			// Parents' localScale is ignored here, unlike Unity, which scales the local offset by
			// it.
			get { return ReferenceEquals(parent, null) ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = ReferenceEquals(parent, null) ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return ReferenceEquals(parent, null) ? localRotation : parent.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parent, null) ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		//in its own space
		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void LookAt (Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
	}
}
