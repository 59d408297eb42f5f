// Stand-in for UnityScript's runtime library (UnityScript.Lang): the JavaScript-style Array and UnityBuiltins,
// as far as TestMeshCollider uses them.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public Array() { }
		public Array(IEnumerable items) { foreach (object o in items) Add(o); }
		public int length => Count;
		/// <summary>Appends the value; returns the new length.</summary>
		public int Push(object value) { Add(value); return Count; }
		/// <summary>A new Array: this one's items, then value's, then each of items (collections spread out).</summary>
		public Array Concat(ICollection value, params object[] items)
		{
			Array r = new Array(this);
			r.AddRange(value);
			foreach (object o in items) if (o is ICollection c) r.AddRange(c); else r.Add(o);
			return r;
		}
		/// <summary>A typed array (e.g. Vector3[]) of the items.</summary>
		public System.Array ToBuiltin(Type type) => ToArray(type);
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(int value) => value;
	}
}
