using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh process-like state: no scene objects, the game's static singletons
/// cleared, an empty save folder; then plays the game through the example's scenes and commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "hillracing-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Application.persistentDataPath = saveDir;
		Application.levelBuilder = Scenes.Build;
		Restart();
	}

	/// <summary>SimpleUtilty reads the main camera once a process: here, as in the program, the title's camera.</summary>
	static GameTest()
	{
		var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.orthographicSize = 384;
		RuntimeHelpers.RunClassConstructor(typeof(SimpleUtilty).TypeHandle);
	}

	/// <summary>As a new start of the program on the same save.</summary>
	protected void Restart()
	{
		PlayerLoop.Reset();
		foreach (var (type, field) in new[] { (typeof(GameData), "_instance"), (typeof(Definations), "_instance"),
			(typeof(StartUpManager), "_instance"), (typeof(InitData), "done") })
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, field == "done" ? false : null);
		InitData.isAlertQuit = false;
		Time.timeScale = 1;
		FlurryAgent.Instance = new FlurryAgent();
		Everyplay.SharedInstance = new Everyplay();
		GoogleIAB.testPurchaseSucceeds = false;
		// A new process has no billing listeners left from the last one.
		foreach (var e in typeof(GoogleIABManager).GetEvents())
			typeof(GoogleIABManager).GetField(e.Name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GoogleIAB.owned.Clear();
		GoogleIAB.consumed.Clear();
	}

	public void Dispose()
	{
		GoogleIAB.testPurchaseSucceeds = false;
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}

	/// <summary>Loads a scene as the example does.</summary>
	protected void Load(string scene)
	{
		Application.LoadLevel(scene);
		PlayerLoop.Run(2);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>Plays the example's commands, one a line; each must be understood.</summary>
	protected void Play(params string[] commands)
	{
		foreach (var c in commands) {
			var words = c.Split(' ', 2);
			Assert.True(Program.Command(words[0], words.Length > 1 ? words[1] : ""), c);
		}
		Assert.Empty(PlayerLoop.exceptions);
	}

	protected static GameObject Find(string name) => Program.Find(name);

	protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

	protected static string Text(string name) => Get<tk2dTextMesh>(name).text;

	/// <summary>Whether the sound source of that name is playing.</summary>
	protected static bool Playing(string sound) => Find(sound)?.GetComponent<AudioSource>().isPlaying == true;

	protected static GameData data => GameData.instance;
}
