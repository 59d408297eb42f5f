// Stand-in for Unity's Transform (UnityEngine): local position/rotation/scale under a parent, world values through
// the parents; setting parent keeps the world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World values are worked out afresh on each read by walking up the parent chain, so nothing
	/// is cached, while the parent setter and Attach keep each parent's children list in step.
	/// </summary>
	public class Transform : Component
	{
		Vector3 lp, ls = new Vector3(1, 1, 1);
		Quaternion lr = Quaternion.identity;
		Transform p;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position
		{
			get { return p is null ? lp : p.TransformPoint(lp); }
			set { lp = p is null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return p is null ? lr : p.rotation * lr; }
			set { lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		/// <summary>Product of the scales up the parents (rotation ignored).</summary>
		public Vector3 lossyScale { get { return p is null ? ls : Vector3.Scale(p.lossyScale, ls); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Read-only in this stub, unlike Unity, where setting Transform.up rotates the transform.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent
		{
			get { return p; }
			set {
				if (ReferenceEquals(value, p)) return;
				var pos = position;
				var rot = rotation;
				var scale = lossyScale;
				p?.children.Remove(this);
				p = null;
				if (!(value is null)) Attach(value);
				position = pos;
				rotation = rot;
				ls = p is null ? scale : Div(scale, p.lossyScale);
				PlayerLoop.Refresh(gameObject);
			}
		}
		/// <summary>Sets the parent without changing local values or sending messages.</summary>
		internal void Attach(Transform parent)
		{
			p = parent;
			parent.children.Add(this);
		}

		public Transform root { get { return p is null ? this : p.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>A child by name, or a descendant by path ("a/b"); inactive ones too.</summary>
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 v)
		{
			v = lr * Vector3.Scale(ls, v) + lp;
			return p is null ? v : p.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (!(p is null)) v = p.InverseTransformPoint(v);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}
		public Matrix4x4 localToWorldMatrix
		{
			get {
				var m = Matrix4x4.TRS(lp, lr, ls);
				return p is null ? m : p.localToWorldMatrix * m;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}
}
