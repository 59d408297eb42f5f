// Stand-in for Unity's Object (UnityEngine): name, Instantiate (deep copy of a GameObject tree), deferred Destroy,
// DontDestroyOnLoad, FindObjectsOfType. A destroyed object is == null and false as a bool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool Alive(Object o) { return !(o is null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Takes effect at the end of the frame (after t seconds of scaled time, if given).</summary>
		public static void Destroy(Object obj, float t = 0) { if (obj) PlayerLoop.doomed.Add((obj, t > 0 ? Time.time + t : float.MinValue)); }
		public static void DestroyObject(Object obj, float t = 0) { Destroy(obj, t); }

		/// <summary>Keeps the object's root (and so its children) through level loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (!(go is null)) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>Components (and GameObjects) of that type on active scene objects; the array is of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in GameObject.all) if (go.activeInHierarchy) {
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (var c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			var a = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(a);
			return a;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null) {
				var copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>();
			var root = CopyTree(src, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.localRotation = rot ?? src.transform.rotation;
			foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			PlayerLoop.AddToScene(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, selfActive = src.selfActive };
			var t = go.transform;
			map[src] = go;
			map[src.transform] = t;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			t.localPosition = src.transform.localPosition;
			foreach (var c in src.components) if (!(c is Transform)) {
				var copy = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				if (c is Behaviour b) ((Behaviour)copy).on = b.on;
				map[c] = copy;
			}
			foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.Attach(t);
			return go;
		}

		/// <summary>Copies the serialized fields: public or [SerializeField], all fields of built-in components;
		/// never static, readonly, [NonSerialized] or delegates.</summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool builtIn = t.Namespace == "UnityEngine" && !typeof(MonoBehaviour).IsAssignableFrom(t);
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Auto-property backing fields pass this check and are copied in this stub,
					// unlike Unity, which serializes them only when they are marked with [field:
					// SerializeField].
					if (!builtIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField)) && !f.Name.EndsWith("k__BackingField")) continue;
					var v = CopyValue(f.GetValue(src), map);
					if (v != skip) f.SetValue(dst, v);
				}
			}
		}

		static readonly object skip = new object();

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (v is Array a) {
				var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					var e = CopyValue(a.GetValue(i), map);
					if (e == skip) return skip;
					r.SetValue(e, i);
				}
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var l = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) {
					var e = CopyValue(x, map);
					if (e == skip) return skip;
					l.Add(e);
				}
				return l;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly) {
				var c = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, c, map);
				return c;
			}
			return skip;
		}
	}
}
