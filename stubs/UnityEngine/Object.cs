// Stand-in for the Unity engine (a whole engine is not rebuilt): the objects, components and
// behaviours that the game's scripts use. Objects belong to the loaded scene of PlayerLoop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal virtual bool destroyed { get { return false; } }

		// As in Unity, an object of an unloaded scene compares equal to null and tests false.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		// Components of active objects, disabled ones included.
		public static T[] FindObjectsOfType<T>() where T : Object {
			return PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool unloaded;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		internal override bool destroyed { get { return unloaded; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			return PlayerLoop.objects.Where(g => g.activeInHierarchy && g.IsInside(this)).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		bool IsInside(GameObject root) { return this == root || transform.parent && transform.parent.gameObject.IsInside(root); }

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return PlayerLoop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// A message that no component takes is skipped silently, whereas Unity's SendMessage by
		/// default logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component component in components.ToArray())
				PlayerLoop.Call(component, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool destroyed { get { return gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { PlayerLoop.Resume(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)PlayerLoop.Call(this, methodName)); }
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field: unlike Unity's world-space position, it does not follow the parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Transform parent;
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
	}
}
