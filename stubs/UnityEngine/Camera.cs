// Stand-in for Unity's Camera (UnityEngine): holds its settings and maps screen points for an orthographic view.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		/// <summary>Unity 4's old name of farClipPlane.</summary>
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}
		/// <summary>Unity 4's old name of main.</summary>
		public static Camera mainCamera => main;

		/// <summary>Orthographic mapping over the whole screen; p.z is the distance along the camera's forward axis.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>The inverse of ScreenToWorldPoint: screen pixels, and z the distance along the forward axis.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / w + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}

		/// <summary>From the screen point on the near plane along the camera's forward axis (orthographic).</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			p.z = nearClipPlane;
			return new Ray(ScreenToWorldPoint(p), transform.rotation * Vector3.forward);
		}
	}
}
