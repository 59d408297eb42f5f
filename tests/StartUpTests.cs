/*
 * Covers start-up and the app lifecycle: the first launch seeds the save, and Escape and
 * backgrounding drive the quit prompt, the analytics session and the race pause. The title sends
 * new and returning players to different scenes. Restart keeps the save, so the second half of
 * each start-up check sees what the first half wrote. TaskTests needs no scene: Step is a task
 * that logs its name and then completes or throws. That lets the log show the order children run
 * in and which completion and error delegates fire.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartUpTests : GameTest
{
	[Fact]
	public void FirstStartSeedsTheSaveAndASecondStartKeepsIt()
	{
		Load("Main");
		Assert.Equal(2000, data.coin);
		Assert.Equal(10, data.vehicleList.Count);
		Assert.False(data.vehicleIsLock(0));
		// Only the first of the ten vehicles is open; the other nine carry the lock value yes.
		Assert.All(data.vehicleList.GetRange(1, 9), v => Assert.Equal("yes", v["lock"]));
		Assert.True(data.mapIsUnlock(0) && data.smallMapIsUnlock(0, 0));
		Assert.False(data.mapIsUnlock(1) || data.smallMapIsUnlock(0, 1));
		Assert.False(data.soundOff);
		Assert.Equal(6, Definations.instance.upgradeCost.Count);
		Assert.Equal(new[] { 2000, 5000, 27000, 60000 }, Definations.instance.iapList.ConvertAll(d => d.coin));
		Assert.Equal(10, Definations.instance.mapList.Count);
		Assert.All(Definations.instance.mapList, m => Assert.Equal(4, m.smallMapList.Count));

		data.addCoin(150);
		data.saveSoundOnOff(true);
		Restart();
		Load("Main");
		// The 2000 seeded coins plus 150 give 2150, and the vehicle list is not seeded a second
		// time.
		Assert.Equal(2150, data.coin);
		Assert.True(data.soundOff);
		Assert.Equal(10, data.vehicleList.Count);
	}

	[Fact]
	public void EscapeOpensTheQuitPromptOnceAndItsButtonsCloseOrQuit()
	{
		Load("Main");
		// Pressing Escape twice still leaves a single prompt.
		Play("key Escape", "key Escape");
		Assert.Single(Object.FindObjectsOfType<QuitDlg>());
		Play("tap no", "run 1");
		Assert.Empty(Object.FindObjectsOfType<QuitDlg>());
		Assert.False(Application.quitRequested);
		Assert.True(FlurryAgent.Instance.inSession);
		Play("key Escape", "tap yes");
		Assert.True(Application.quitRequested);
		Assert.False(FlurryAgent.Instance.inSession);
	}

	[Fact]
	public void TheBackgroundEndsTheAnalyticsSessionUntilTheForegroundAndPausesARace()
	{
		Load("Main");
		Play("background");
		Assert.False(FlurryAgent.Instance.inSession);
		Play("foreground");
		Assert.True(FlurryAgent.Instance.inSession);
		Load("Game1_1");
		// Backgrounding during a race pauses it, with time stopped and the TimeOutDlg open.
		Play("background", "foreground");
		Assert.Equal(0, Time.timeScale);
		Assert.Single(Object.FindObjectsOfType<TimeOutDlg>());
	}
}

public class TaskTests
{
	class Step : Task
	{
		readonly List<string> log;
		readonly bool fails;
		public Step(string name, List<string> log, bool fails = false) { this.name = name; this.log = log; this.fails = fails; }
		public override void run()
		{
			log.Add(name);
			// Throwing before complete leaves the task unfinished. The failing test shows the
			// exception reported through the error delegates rather than escaping start.
			if (fails) throw new System.InvalidOperationException(name);
			complete();
		}
	}

	[Fact]
	public void ChildrenRunInOrderOrTogetherAndTheParentCompletesAfterAllOfThem()
	{
		var log = new List<string>();
		var root = new Task { name = "root", taskCompleteDelegate = t => log.Add("done " + t.name) };
		var group = new Task { name = "group" };
		group.addTaskParallelly(new Step("p1", log));
		group.addTaskParallelly(new Step("p2", log));
		root.addTask(new Step("first", log));
		root.addTask(group);
		root.addTask(new Step("last", log));
		root.start();
		// Both parallel children of the group run before the next sequential child. The root's
		// complete delegate fires once, after its last child.
		Assert.Equal(new[] { "first", "p1", "p2", "last", "done root" }, log);
	}

	[Fact]
	public void AFailingChildReportsThroughTheErrorDelegatesAndStopsTheSequence()
	{
		var log = new List<string>();
		var root = new Task { name = "root", taskCompleteDelegate = t => log.Add("done"), taskErrorDelegate = t => log.Add("error " + t.name) };
		var bad = new Step("bad", log, true) { taskErrorDelegate = t => log.Add("error " + t.name) };
		root.addTask(bad);
		root.addTask(new Step("after", log));
		root.start();
		// The failing child's delegate fires first, then the root's. The after step never runs,
		// and the root never reports done.
		Assert.Equal(new[] { "bad", "error bad", "error root" }, log);
	}
}

public class TitleTests : GameTest
{
	[Fact]
	public void ANewPlayerSeesTheIntroBeforeTheGarageAndAReturningOneGoesStraightThere()
	{
		Load("Main");
		// On a first start the title opens the intro and logs fue, and three next taps lead on to
		// the garage. A start after Restart goes straight there.
		Play("tap start", "run 3");
		Assert.Equal("Animation", Application.loadedLevelName);
		Assert.Contains(FlurryAgent.Instance.events, e => e.name == "fue");
		Play("run 100", "tap next", "run 100", "tap next", "run 100", "tap next", "run 3");
		Assert.Equal("Garage", Application.loadedLevelName);

		Restart();
		Load("Main");
		Play("tap start", "run 3");
		Assert.Equal("Garage", Application.loadedLevelName);
	}
}
