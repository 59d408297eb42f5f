// Stand-in for Unity's Application, Time, Debug, Screen and SystemInfo (UnityEngine). Levels are built by the
// host's Application.levelBuilder when a queued load happens at the end of a frame (see PlayerLoop).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Set by the host: builds the named scene's objects (after the old scene's objects are destroyed).</summary>
		public static Action<string> levelBuilder;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>A stable index a level name, in the order the levels were first loaded.</summary>
		public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>Set by Quit().</summary>
		public static bool quitRequested { get; internal set; }
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "hillracing");
		/// <summary>A folder for saved data (created when asked for); the host or a test may set it.</summary>
		public static string persistentDataPath
		{
			get {
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		internal static string pending;
		internal static readonly List<string> levels = new List<string>();
		internal static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();

		/// <summary>Queues the load for the end of the frame.</summary>
		public static void LoadLevel(string name) { pending = name; }
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < levels.Count) pending = levels[index];
			else Debug.LogError("Level " + index + " is not known");
		}
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			LoadLevel(levelName);
			var op = new AsyncOperation();
			loadOps.Add(op);
			return op;
		}
		/// <summary>Sets quitRequested; the first time, every active scene object gets OnApplicationQuit.</summary>
		public static void Quit()
		{
			if (quitRequested) return;
			quitRequested = true;
			foreach (var go in GameObject.all.ToArray()) go.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Advanced by PlayerLoop: each frame lasts fixedDeltaTime * timeScale.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>Writes to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static DeviceType deviceType { get; set; } = DeviceType.Desktop;
	}
}
