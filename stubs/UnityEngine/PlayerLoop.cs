// Stand-in for Unity's player loop (stand-in-only host API): runs frames with the script messages, coroutines and
// invokes, then the deferred destroys and a pending level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Exceptions thrown by scripts' messages and coroutines; each is also printed, and the frame goes on (as in Unity).</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal static int frame;
		internal static bool building;
		internal static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour m, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>Runs frames: Start for new behaviours, FixedUpdate and the bodies' turn (if timeScale > 0), Update,
		/// coroutines, invokes, LateUpdate, the renderers' visibility messages; then Input's down/up flags clear (a
		/// touch that began is stationary), pending destroys happen, then a pending level load.</summary>
		public static void Run(int frames = 1)
		{
			for (int n = 0; n < frames; n++) {
				frame++;
				Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Time.timeSinceLevelLoad += Time.deltaTime;
				foreach (var m in Behaviours()) if (!m.started && Live(m)) {
					m.started = true;
					Call(m, "Start");
				}
				if (Time.timeScale > 0) {
					Each("FixedUpdate");
					Rigidbody.Turn();
				}
				Each("Update");
				foreach (var c in coroutines.ToArray()) if (Ready(c)) Step(c);
				coroutines.RemoveAll(c => c.done);
				foreach (var i in invokes.ToArray()) if (Due(i.at) && invokes.Remove(i) && i.m) Call(i.m, i.name);
				Each("LateUpdate");
				Renderer.CheckVisibility();
				Input.EndFrame();
				foreach (var d in doomed.ToArray()) if (Due(d.at) && doomed.Remove(d)) DestroyNow(d.o);
				if (Application.pending != null) Load();
			}
		}

		/// <summary>For tests: destroys every scene object at once (no messages), drops pending loads, invokes,
		/// coroutines, the Resources cache and Input state, and sets Time back to 0 (timeScale 1).</summary>
		public static void Reset()
		{
			foreach (var go in GameObject.all) {
				go.destroyed = true;
				go.inScene = false;
				foreach (var c in go.components) c.destroyed = true;
			}
			GameObject.all.Clear();
			doomed.Clear();
			invokes.Clear();
			coroutines.Clear();
			exceptions.Clear();
			Resources.cache.Clear();
			Application.pending = null;
			Application.loadOps.Clear();
			Application.loadedLevelName = "";
			Application.quitRequested = false;
			Input.Reset();
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			frame = 0;
			building = false;
		}

		/// <summary>Whether a timer is due, allowing for float rounding of the summed frame steps.</summary>
		static bool Due(float at) { return at <= Time.time + 1e-4f; }
		static List<MonoBehaviour> Behaviours() { return GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }
		static bool Live(MonoBehaviour m) { return !m.destroyed && m.awoken && m.on && m.gameObject.inScene && m.gameObject.activeInHierarchy; }
		static void Each(string message) { foreach (var m in Behaviours()) if (m.started && Live(m)) Call(m, message); }

		/// <summary>Calls a method of that name declared on the class or a base class, public or not, with the
		/// argument if it takes one; a returned IEnumerator runs as a coroutine. False if there is no such method.</summary>
		internal static bool Call(MonoBehaviour m, string name, object arg = null)
		{
			var key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out var mi)) {
				for (var t = key.Item1; t != null && mi == null; t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = mi;
			}
			if (mi == null) return false;
			try {
				if (mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e) m.StartCoroutine(e);
			} catch (Exception ex) {
				Report(ex is TargetInvocationException t ? t.InnerException : ex);
			}
			return true;
		}

		static void Report(Exception e)
		{
			exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		/// <summary>Brings the behaviours of the object (and its descendants) in line with its state: Awake once
		/// when first active in the scene, OnEnable/OnDisable as it turns on or off; coroutines stop when inactive.
		/// While a level is being built, new behaviours wait until the builder is done.</summary>
		internal static void Refresh(GameObject go, bool deep = true)
		{
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) {
				bool active = go.inScene && go.activeInHierarchy;
				if (active && building && !m.awoken) continue;
				if (active && !m.awoken) {
					m.awoken = true;
					Call(m, "Awake");
				}
				bool on = go.inScene && go.activeInHierarchy && m.on && !m.destroyed;
				if (on != m.notified) {
					m.notified = on;
					Call(m, on ? "OnEnable" : "OnDisable");
				}
				if (!active) StopCoroutines(m);
			}
			if (deep) foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		/// <summary>Puts an instantiated tree into the scene, then wakes it.</summary>
		internal static void AddToScene(GameObject root)
		{
			foreach (var t in root.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.inScene = true;
				GameObject.all.Add(t.gameObject);
			}
			Refresh(root);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go) {
				foreach (var t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (var c in go.components.ToArray()) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				GameObject.all.Remove(go);
				go.inScene = false;
			} else if (o is Component c) {
				if (c is MonoBehaviour m) {
					if (m.notified) {
						m.notified = false;
						Call(m, "OnDisable");
					}
					if (m.awoken) Call(m, "OnDestroy");
					StopCoroutines(m);
				}
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			var c = new Coroutine { owner = m, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void StopCoroutines(MonoBehaviour m) { foreach (var c in coroutines) if (ReferenceEquals(c.owner, m)) c.done = true; }

		/// <summary>Resumes the routine up to its next yield; a yielded IEnumerator or Coroutine is waited for.</summary>
		static void Step(Coroutine c)
		{
			while (!c.done) {
				bool more = false;
				try { more = c.routine.MoveNext(); } catch (Exception ex) { Report(ex); }
				if (!more) {
					c.done = true;
					foreach (var w in c.waiters) if (!w.done && w.owner) Step(w);
					return;
				}
				var y = c.routine.Current;
				if (y is IEnumerator e) y = StartCoroutine(c.owner, e);
				c.wait = y;
				c.frame = frame;
				if (y is WaitForSeconds s) c.until = Time.time + s.seconds;
				if (y is Coroutine sub) {
					if (sub.done) continue;
					sub.waiters.Add(c);
				}
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.done) return false;
			if (!c.owner) {
				c.done = true;
				return false;
			}
			if (c.wait is Coroutine) return false;
			if (c.wait is AsyncOperation op) return op.isDone;
			return c.frame < frame && (!(c.wait is WaitForSeconds) || Due(c.until));
		}

		/// <summary>The level load at the end of a frame: every scene object not kept by DontDestroyOnLoad is
		/// destroyed, the level named, then the host's levelBuilder builds it; its behaviours wake after that.</summary>
		static void Load()
		{
			var name = Application.pending;
			Application.pending = null;
			foreach (var go in GameObject.all.ToArray()) if (go.transform.parent is null && !go.keepOnLoad) DestroyNow(go);
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = name;
			if (!Application.levels.Contains(name)) Application.levels.Add(name);
			building = true;
			try {
				Application.levelBuilder?.Invoke(name);
			} finally {
				building = false;
			}
			foreach (var go in GameObject.all.ToArray()) Refresh(go, false);
			foreach (var op in Application.loadOps) op.isDone = true;
			Application.loadOps.Clear();
		}

		/// <summary>A component class by name, from any loaded assembly.</summary>
		internal static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out var type)) {
				type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => {
					try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
				}).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				types[name] = type ?? throw new ArgumentException("No component class " + name);
			}
			return type;
		}
	}
}
