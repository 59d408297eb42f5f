// Stand-in for Unity's GameObject (UnityEngine): tag, activation, components, messages and the scene look-ups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		/// <summary>The scene's objects in creation order (templates from Resources are not in it).</summary>
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, selfActive = true, keepOnLoad;

		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if (inScene) {
				this.inScene = true;
				all.Add(this);
			}
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			PlayerLoop.Refresh(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (var c in GetComponentsInChildren<Transform>(true)) c.gameObject.selfActive = state;
			PlayerLoop.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(PlayerLoop.FindType(className)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return transform;
			var c = Attach((Component)Activator.CreateInstance(componentType, true));
			PlayerLoop.Refresh(this, false);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		/// <summary>The first component whose class, or a base class, has that name.</summary>
		public Component GetComponent(string type)
		{
			foreach (var c in components) for (var t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}

		/// <summary>Components of type T on this object and its descendants that are active (or all, with includeInactive).</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (var c in components) if (c is T x) list.Add(x);
			foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
		}

		/// <summary>Calls the method of that name (public or not, with or without the argument) on every
		/// MonoBehaviour of this active scene object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (inScene && activeInHierarchy)
				foreach (var c in components.ToArray()) if (c is MonoBehaviour m && !m.destroyed && PlayerLoop.Call(m, methodName, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>An active scene object by name, or by a path from a root object ("a/b").</summary>
		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/');
			int i = path.IndexOf('/');
			foreach (var go in all) {
				var t = go.transform;
				if (i >= 0) {
					if (!(t.parent is null) || go.name != path.Substring(0, i)) continue;
					t = t.Find(path.Substring(i + 1));
				} else if (go.name != path) continue;
				if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
