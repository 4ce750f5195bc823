// Stand-in for the Unity engine's objects: game objects, their hierarchy, components and messages.
// PlayerLoop.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static void Destroy (Object o)
		{
			PlayerLoop.Destroy (o);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			((GameObject)o).kept = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			return GameObject.all.Where (g => g.activeInHierarchy).Select (g => g.GetComponent (type)).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				PlayerLoop.Activate (this, value);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent> (true)) {
				if (GetComponent (r.type) == null) {
					AddComponent (r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (c is Behaviour b) {
				PlayerLoop.Wake (b);
			}
			return c;
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent (typeof(T));
		}

		internal IEnumerable<GameObject> Tree (bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) {
				return Enumerable.Empty<GameObject> ();
			}
			return new[] { this }.Concat (transform.children.SelectMany (c => c.gameObject.Tree (includeInactive)));
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component
		{
			return Tree (includeInactive).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		public void GetComponentsInChildren<T> (List<T> result) where T : Component
		{
			result.AddRange (GetComponentsInChildren<T> ());
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage (string method, object arg = null)
		{
			foreach (Component c in components.ToArray ()) {
				PlayerLoop.Call (c, method, arg);
			}
		}

		public static GameObject Find (string name)
		{
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			return all.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public bool CompareTag (string tag)
		{
			return gameObject.CompareTag (tag);
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component
		{
			return gameObject.GetComponentsInChildren<T> (includeInactive);
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) {
					PlayerLoop.Call (this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine)
		{
			PlayerLoop.Start (this, routine, null, 0);
		}

		public void StopAllCoroutines ()
		{
			PlayerLoop.Stop (this, false);
		}

		public void Invoke (string method, float time)
		{
			PlayerLoop.Start (this, null, method, time);
		}

		public void CancelInvoke ()
		{
			PlayerLoop.CancelInvoke (this);
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		static float Wrap (float angle)
		{
			return (angle % 360 + 360) % 360;
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (c => c.gameObject.name == name);
		}

		public void Translate (Vector3 translation)
		{
			position += translation;
		}
	}
}
