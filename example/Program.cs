using System;
using System.Linq;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

/// The host: builds scenes, runs frames and plays the player's commands read from standard input, one a line.
static class Program
{
	static void Main(string[] args)
	{
		Application.levelBuilder = Scenes.Build;
		Application.LoadLevel(args.Length > 0 ? args[0] : "Main");
		PlayerLoop.Run(2);	// the load happens at the end of the first frame, the scene starts in the second
		Status();
		string line;
		while ((line = Console.ReadLine()) != null && !Application.quitRequested) {
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			var words = line.Split(' ', 2);
			try {
				if (Command(words[0], words.Length > 1 ? words[1].Trim() : "")) Status();
			} catch (Exception e) {
				Console.WriteLine("error: " + e);
			}
		}
		Application.Quit();
	}

	internal static bool Command(string cmd, string arg)
	{
		switch (cmd) {
		case "tap":
			var b = Find(arg)?.GetComponent<tk2dButton>();
			if (b == null) return Error("no button " + arg);
			b.Press();
			PlayerLoop.Run(1);
			break;
		case "click":
			Input.SetMouseButton(0, true);
			PlayerLoop.Run(1);
			Input.SetMouseButton(0, false);
			PlayerLoop.Run(1);
			break;
		case "key": case "hold": case "release":
			if (!Enum.TryParse(arg, out KeyCode k)) return Error("no key " + arg);
			Input.SetKey(k, cmd != "release");
			if (cmd == "key") {
				PlayerLoop.Run(1);
				Input.SetKey(k, false);
				PlayerLoop.Run(1);
			}
			break;
		case "drag":
			if (!int.TryParse(arg, out int dx)) return Error("drag needs a number");
			Drag(dx);
			break;
		case "finger":
			if (arg == "off") Input.touches = new Touch[0];
			else if (Find(arg) is GameObject f) Input.touches = new[] { new Touch { position = Shows(f).WorldToScreenPoint(f.transform.position), phase = TouchPhase.Began } };
			else return Error("no object " + arg);
			break;
		case "background": case "foreground":
			foreach (var g in Active()) g.SendMessage("OnApplicationPause", cmd == "background", SendMessageOptions.DontRequireReceiver);
			break;
		case "run":
			if (!int.TryParse(arg, out int n)) return Error("run needs a number");
			PlayerLoop.Run(n);
			break;
		case "touch": case "crash":
			var v = Vehicle();
			var o = Find(arg);
			if (v == null || o == null) return Error(v == null ? "no vehicle" : "no object " + arg);
			Contact(v, o, cmd == "crash");
			PlayerLoop.Run(1);
			break;
		case "ground":
			if (Vehicle() == null) return Error("no vehicle");
			foreach (var w in Vehicle().GetComponentsInChildren<WheelCollider>()) w.isGrounded = arg == "on";
			break;
		default:
			return Error("unknown command " + cmd);
		}
		return true;
	}

	static bool Error(string message)
	{
		Console.WriteLine("error: " + message);
		return false;
	}

	/// Every active object of the scene, in creation order.
	static GameObject[] Active()
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToArray();
	}

	/// The active object NAME (or NAME(Clone)); "a/b" is b under a parent a.
	internal static GameObject Find(string path)
	{
		var names = path.Split('/');
		return Active().FirstOrDefault(g => {
			Transform t = g.transform;
			for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || (t.name != names[i] && t.name != names[i] + "(Clone)")) return false;
			return true;
		});
	}

	/// The left button down at the middle of the screen, moved dx pixels over 5 frames and let go; then 20 frames to settle.
	static void Drag(int dx)
	{
		var middle = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Input.mousePosition = middle;
		Input.SetMouseButton(0, true);
		PlayerLoop.Run(1);
		for (int i = 1; i <= 5; i++) {
			Input.mousePosition = middle + new Vector3(dx * i / 5f, 0, 0);
			PlayerLoop.Run(1);
		}
		Input.SetMouseButton(0, false);
		PlayerLoop.Run(20);
	}

	/// The camera that shows g: the nearest camera above it (the HUD's GUI camera), else the main camera.
	static Camera Shows(GameObject g)
	{
		for (var t = g.transform; t != null; t = t.parent)
			if (t.GetComponent<Camera>() is Camera c) return c;
		return Camera.main;
	}

	static GameObject Vehicle()
	{
		return Active().FirstOrDefault(g => g.tag == "Vehicle");
	}

	/// A contact between the vehicle and o, unless o's collider is disabled. In a touch o gets one for each enabled collider
	/// of the vehicle (root and parts). On the vehicle's side the root and each of its parts with its own collider get the message.
	static void Contact(GameObject v, GameObject o, bool crash)
	{
		Collider oc = o.GetComponent<Collider>();
		if (oc != null && !oc.enabled) return;
		var colliders = v.GetComponentsInChildren<Collider>().Where(c => c.enabled && !(c is WheelCollider)).ToList();
		var parts = colliders.Select(c => c.gameObject).Prepend(v).Distinct().ToList();
		if (crash) {
			o.SendMessage("OnCollisionEnter", Hit(v.GetComponent<Collider>() ?? colliders.FirstOrDefault(), v), SendMessageOptions.DontRequireReceiver);
			foreach (var p in parts) p.SendMessage("OnCollisionEnter", Hit(oc, o), SendMessageOptions.DontRequireReceiver);
		} else {
			foreach (var c in colliders) o.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
			foreach (var p in parts) p.SendMessage("OnTriggerEnter", oc, SendMessageOptions.DontRequireReceiver);
		}
	}

	static Collision Hit(Collider c, GameObject g)
	{
		return new Collision { collider = c, gameObject = g, impactForceSum = new Vector3(0, -1000, 0), relativeVelocity = new Vector3(-20, -20, 0) };
	}

	static void Status()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName + "  coins: " + GameData.instance.coin);
		var texts = Active().Select(g => g.GetComponent<tk2dTextMesh>()).Where(t => t != null && !string.IsNullOrEmpty(t.text)).Select(t => t.name + ": " + t.text.Replace("\n", ""));
		if (texts.Any()) Console.WriteLine("  " + string.Join(" | ", texts));
	}
}
