// Stand-in for the iTween animation plug-in: MoveTo, ScaleTo, ValueTo (float, Color, Vector3), AudioTo (volume), Stop, Hash.
// Each tween is an iTween component on its target, advanced by its Update with Time.deltaTime: after "delay",
// over "time" (default 1 s), eased. Keys are matched without case; callbacks are sent with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these ten ease types exist in this stub; iTween also has others, such as spring and
	/// easeOutBounce, and their names make Enum.Parse throw here.
	/// </summary>
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInExpo, easeOutExpo, easeInOutExpo }

	static readonly List<iTween> running = new List<iTween>();

	string kind;
	Dictionary<string, object> args;
	float delay, duration, elapsed;
	EaseType ease;
	bool begun, done, local;
	object from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd count of arguments drops the last key here, while iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, "move", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { launch(target, "scale", args); }

	public static void ValueTo(GameObject target, Hashtable args) { launch(target, "value", args); }

	public static void AudioTo(GameObject target, Hashtable args) { launch(target, "audio", args); }

	/// Ends the tweens of that object, without their oncomplete.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in running.ToArray())
			if (t == null || t.gameObject == target) t.end();
	}

	static void launch(GameObject target, string kind, Hashtable h)
	{
		// A new tween of a kind replaces the one of that kind running on the object.
		foreach (iTween t in running.ToArray())
			if (t == null || (t.gameObject == target && t.kind == kind)) t.end();
		Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in h) a[e.Key.ToString()] = e.Value;
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = a;
		// At launch only delay, time, islocal and easetype are read, and the callback and value
		// keys are read later; iTween's speed, looptype, onstart and ignoretimescale are ignored
		// in this stub.
		tw.delay = a.ContainsKey("delay") ? num(a["delay"]) : 0f;
		tw.duration = a.ContainsKey("time") ? num(a["time"]) : 1f;
		tw.local = a.ContainsKey("islocal") && (bool)a["islocal"];
		object e0;
		tw.ease = !a.TryGetValue("easetype", out e0) ? EaseType.easeOutExpo
			: e0 is EaseType ? (EaseType)e0 : (EaseType)Enum.Parse(typeof(EaseType), e0.ToString(), true);
		running.Add(tw);
	}

	static float num(object o) { return Convert.ToSingle(o, CultureInfo.InvariantCulture); }

	void end()
	{
		running.Remove(this);
		if (this == null || done) return;
		done = true;
		Destroy(this);
	}

	void OnDestroy() { running.Remove(this); }

	void Update()
	{
		if (done) return;
		if (args == null) { end(); return; }
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) { begun = true; begin(); }
		float t = duration <= 0f ? 1f : (elapsed - delay) / duration;
		if (t > 0.9999f) t = 1f;
		apply(eased(t));
		if (done || t < 1f) return;
		end();
		object target, name;
		if (args.TryGetValue("oncomplete", out name)) {
			GameObject go = args.TryGetValue("oncompletetarget", out target) ? (GameObject)target : gameObject;
			object param;
			args.TryGetValue("oncompleteparams", out param);
			go.SendMessage((string)name, param, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// Reads the start and end values when the tween starts (after its delay).
	void begin()
	{
		object v;
		switch (kind) {
		case "move":
		case "scale":
			Vector3 a = kind == "scale" ? transform.localScale : local ? transform.localPosition : transform.position;
			Vector3 b = a;
			if (args.TryGetValue(kind == "move" ? "position" : "scale", out v)) b = v is Transform ? (kind == "move" ? ((Transform)v).position : ((Transform)v).localScale) : (Vector3)v;
			if (args.TryGetValue("x", out v)) b.x = num(v);
			if (args.TryGetValue("y", out v)) b.y = num(v);
			if (args.TryGetValue("z", out v)) b.z = num(v);
			from = a;
			to = b;
			break;
		case "audio":
			float vol = GetComponent<AudioSource>().volume;
			from = vol;
			to = args.TryGetValue("volume", out v) ? num(v) : vol;
			break;
		default:
			from = args["from"];
			to = args["to"];
			if (from is IConvertible) { from = num(from); to = num(to); }
			break;
		}
	}

	void apply(float e)
	{
		object v = from is Color ? Color.Lerp((Color)from, (Color)to, e)
			: from is Vector3 ? (object)Vector3.Lerp((Vector3)from, (Vector3)to, e)
			: Mathf.Lerp((float)from, (float)to, e);
		switch (kind) {
		case "move":
			if (local) transform.localPosition = (Vector3)v;
			else transform.position = (Vector3)v;
			break;
		case "scale": transform.localScale = (Vector3)v; break;
		case "audio": GetComponent<AudioSource>().volume = (float)v; break;
		default:
			object name, target;
			if (args.TryGetValue("onupdate", out name)) {
				GameObject go = args.TryGetValue("onupdatetarget", out target) ? (GameObject)target : gameObject;
				go.SendMessage((string)name, v, SendMessageOptions.DontRequireReceiver);
			}
			break;
		}
	}

	float eased(float t)
	{
		if (ease == EaseType.linear) return t;
		string n = ease.ToString();
		Func<float, float> f = n.EndsWith("Expo") ? (Func<float, float>)(x => x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1)))
			: x => (float)Math.Pow(x, n.EndsWith("Quad") ? 2 : 3);
		if (n.StartsWith("easeInOut")) return t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
		if (n.StartsWith("easeOut")) return 1 - f(1 - t);
		return f(t);
	}
}
