// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine), with coroutines, Invoke and the
// yield instructions; messages are run by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		/// <summary>A disabled behaviour gets no Start/Update messages; changing it sends OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (!(gameObject is null)) PlayerLoop.Refresh(gameObject, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, notified;

		/// <summary>Runs the routine up to its first yield now, then once a frame after Update (see PlayerLoop).</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }

		/// <summary>Calls the method after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { PlayerLoop.invokes.Add((this, methodName, Time.time + time)); }
		public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(i => ReferenceEquals(i.m, this) && i.name == methodName); }
	}

	public class YieldInstruction { }

	/// <summary>Waits for seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	/// <summary>A level load; done once the level is loaded at the end of the frame.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1 : 0; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
