/*
 * Plays whole races and checks the car's physics and controls, fuel, scoring, obstacles, scenery
 * recycling, pausing and the win and fail dialogs. It also checks the save data, ads, analytics
 * events and recording these touch. Race loads Main before the stage so the shared game setup
 * exists. Count tallies active objects by exact name, which is how dialogs and effects spawned as
 * clones are found. Win must follow a stage load: it collects one coin, moves the car to x 240,
 * crosses the finish and waits for the win dialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	static Engine car => Engine.instance;

	/// <summary>
	/// Only objects active in the hierarchy count, so hidden copies with the same name are ignored.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name && t.gameObject.activeInHierarchy);

	void Race(string scene = "Game1_1")
	{
		Load("Main");
		Load(scene);
	}

	[Fact]
	public void TheCarSpawnsWithItsSavedUpgradesOnTheGroundOfThePathAndIsRecorded()
	{
		Load("Main");
		// The upgrades are written to the save and the game is restarted, so the car spawned in
		// the race is built from them.
		data.saveVehicleData("engine", 2, 2, data.coin);
		data.saveVehicleData("wheel", 1, 3, data.coin);
		data.saveVehicleData("bumper", 1, 2, data.coin);
		Restart();
		Race();
		Assert.Equal("vehicle_l1(Clone)", car.name);
		// The saved engine level gives 1.1 times the base torque of 620, about 682.
		Assert.Equal(620 * 1.1f, car.maxEngineTorque, 2);
		Assert.Equal("lv1_wheel4", car.foreAnim.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(new[] { false, false, true, false, false, false }, car.bumpers.Select(b => b.activeSelf));
		var ground = GameObject.FindGameObjectsWithTag("Terrain").Single();
		Assert.Equal("TerrainCreator", ground.transform.parent.name);
		var nodes = GameObject.FindGameObjectsWithTag("PathNode").Select(n => (Vector2)n.transform.position);
		var mesh = ground.GetComponent<MeshCollider>().sharedMesh;
		// The second row of 16 vertices, indices 16 to 31, lies on the path nodes in x and y, so
		// the collider's surface follows the path.
		Assert.Equal(nodes, mesh.vertices.Skip(16).Take(16).Select(v => (Vector2)v));
		// Each triangle joins neighbouring nodes, and the road top reaches the last node.
		Assert.All(mesh.triangles.Chunk(3), t => Assert.InRange(t.Max(v => v % 16) - t.Min(v => v % 16), 0, 1));
		// 47 is 2·16 + 15, the last column of the third row.
		Assert.Contains(47, mesh.triangles);
		Assert.True(Everyplay.SharedInstance.IsRecording);
	}

	[Fact]
	public void TorqueFollowsTheSpeedLimitAndTheControlsTurnTheCarOnlyInTheAir()
	{
		Race();
		var rb = car.rigidbody;
		Play("ground on", "run 1");
		// Below maxXSpeed the front wheel gets full torque; once the speed exceeds it by 1, the
		// torque drops to 0.
		Assert.Equal(car.maxEngineTorque, car.fore.motorTorque);
		rb.velocity = new Vector3(car.maxXSpeed + 1, 0, 0);
		Play("run 1");
		Assert.Equal(0, car.fore.motorTorque);
		Play("hold A", "run 3");
		// Holding A on the ground leaves the spin at zero; the same key turns the car only once it
		// is in the air.
		Assert.Equal(Vector3.zero, rb.angularVelocity);
		Play("ground off", "run 1");
		float z = rb.angularVelocity.z;
		Assert.True(z > 0.3f);
		Play("release A", "hold D", "run 1", "release D");
		Assert.True(rb.angularVelocity.z < z - 0.3f);
	}

	[Fact]
	public void ForTwoSecondsAfterALandingTheCarGetsBackTheSpeedItLoses()
	{
		Race();
		car.rigidbody.velocity = new Vector3(10, 0, 0);
		// The car flies at 10, lands and is slowed to 6, and within a step it is back at 10. About
		// 100 steps later the window has closed, and a slowdown to 6 stays.
		Play("ground off", "run 5", "ground on", "run 1");
		car.rigidbody.velocity = new Vector3(6, 0, 0);
		Play("run 1");
		Assert.Equal(10, car.rigidbody.velocity.x);
		Play("run 100");
		car.rigidbody.velocity = new Vector3(6, 0, 0);
		Play("run 1");
		Assert.Equal(6, car.rigidbody.velocity.x);
	}

	[Fact]
	public void FuelRunsDownEachStepAndRunsOutWithOneNotice()
	{
		Race();
		car.rigidbody.velocity = new Vector3(5, 0, 0);
		float full = car.fuelPercentage();
		Play("run 150");
		// 150 steps use a tenth of the tank, checked to four decimals. 1400 more exhaust it,
		// giving just one out-of-fuel notice and no more torque.
		Assert.Equal(full - 0.1f, car.fuelPercentage(), 4);
		Assert.Equal(0, Count("OutOffUel(Clone)"));
		Play("run 1400");
		Assert.Equal(1, Count("OutOffUel(Clone)"));
		Assert.Equal(0, car.fore.motorTorque);
	}

	[Fact]
	public void ACoinAndAFullFlipInTheAirPayWithTheirTexts()
	{
		Race();
		int coins = data.coin;
		Play("ground on", "touch goldCoin");
		Assert.Equal(coins + 10, data.coin);
		Assert.Equal("+10", Text("t0"));
		Assert.Null(Find("goldCoin"));
		// In the air after the nitro, two seconds of A turn the car over once; D turns it the other way.
		Play("touch n2o", "ground off", "hold A", "run 100");
		// The coin pays 10 and the flip 5, so the total is coins + 15.
		Assert.Equal(coins + 15, data.coin);
		var reward = Object.FindObjectsOfType<flipRewards>().Single();
		Assert.Equal("flip_5", reward.rewardSprite.spriteName);
		Assert.Equal(5, reward.transform.localPosition.z);
		float z = car.transform.eulerAngles.z;
		Play("release A", "hold D", "run 30");
		// Adding 360 and taking the remainder wraps the change into 0 to 360, so a turn back by 20
		// degrees reads 340, which is above 180.
		Assert.True((car.transform.eulerAngles.z - z + 360) % 360 > 180);
	}

	[Fact]
	public void AFingerOnTheTurnButtonTurnsTheCarAsTheKeyDoes()
	{
		Race();
		int coins = data.coin;
		// Holding the on-screen left button with a finger earns the same 5-coin flip as holding A,
		// and lifting the finger clears its touching flag.
		Play("ground on", "touch n2o", "ground off", "finger left", "run 100");
		Assert.Equal(coins + 5, data.coin);
		Assert.True(car.rotateLeft.touching);
		Play("finger off", "run 1");
		Assert.False(car.rotateLeft.touching);
	}

	[Fact]
	public void ACoinAnimatesOnlyWhileTheCameraSeesIt()
	{
		Race();
		var coin = new GameObject("spinningCoin");
		coin.SetActive(false);
		coin.AddComponent<MeshRenderer>();
		var animator = coin.AddComponent<tk2dSpriteAnimator>();
		coin.AddComponent<tk2dTileMapDemoCoin>().animator = animator;
		coin.transform.position = car.transform.position;
		coin.SetActive(true);
		// The animator starts disabled and is enabled only after a step with the coin in the
		// camera's view; moving the coin 1000 units away disables it again.
		Assert.False(animator.enabled);
		Play("run 1");
		Assert.True(animator.enabled);
		coin.transform.position += new Vector3(1000, 0, 0);
		Play("run 1");
		Assert.False(animator.enabled);
	}

	[Fact]
	public void AnAudioPlayerLoopsItsMusicAndPlaysItsEffectOneShot()
	{
		Race();
		var player = new GameObject("audioPlayer").AddComponent<AudioPlayer>();
		var music = player.gameObject.AddComponent<AudioSource>();
		player.lvl1 = new AudioClip();
		player.lvl2 = new AudioClip();
		player.bgmAudioSource = new GameObject("bgm").AddComponent<AudioSource>();
		Play("run 1");
		// On its first step the player loops lvl1 on its own source. playSE then plays lvl2 once
		// on the music source without setting that source's clip.
		Assert.True(music.isPlaying && music.loop);
		Assert.Same(player.lvl1, music.clip);
		player.playSE();
		Assert.Equal(new[] { player.lvl2 }, player.bgmAudioSource.oneShots);
		Assert.Null(player.bgmAudioSource.clip);
	}

	[Fact]
	public void AShakingSplineShakesAroundItsOwnPoints()
	{
		Race();
		var shape = new GameObject("shape");
		var spline = shape.AddComponent<RageSpline>();
		spline.points.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(10, 5, 0) });
		shape.AddComponent<Shake>().shakeSize = new Vector2(2, 2);
		for (int i = 0; i < 50; i++) {
			Play("run 1");
			// With a shake size of 2, the second point stays within 1 of (10, 5) on each of 50
			// steps, so the shake never drifts away from the point.
			Assert.InRange(spline.points[1].x, 9, 11);
			Assert.InRange(spline.points[1].y, 4, 6);
		}
	}

	[Fact]
	public void EachColliderOfTheCarTouchesACreatureOnceAndObstaclesAnswerTheirContacts()
	{
		Race();
		Play("ground on");
		car.rigidbody.velocity = new Vector3(20, 0, 0);
		Play("touch creature");
		// Touching a creature costs collisionSpeedLoss of the speed, so 20 becomes 20·(1 − loss).
		// Touching it again costs nothing more.
		Assert.Equal(20 * (1 - car.collisionSpeedLoss), car.rigidbody.velocity.x, 3);
		Assert.True(Playing("hit1"));
		Play("touch creature");
		Assert.Equal(20 * (1 - car.collisionSpeedLoss), car.rigidbody.velocity.x, 3);

		Play("touch pit");
		// A pit switches the face to depressed, and a crash into a crate plays the hit sound and
		// removes the crate.
		Assert.Equal("expressions_depressed", Get<tk2dSprite>("expressions").spriteName);
		Race();
		Play("crash crate");
		Assert.True(Playing("hit1"));
		Assert.Null(Find("crate"));

		// The bomb bombs the crate near it, and leaves another fragile thing tagged Crate alone.
		Race();
		// The box is placed exactly at the bomb's position, so nearness alone cannot be why it
		// stays at z 0.
		var box = new GameObject("box") { tag = "Crate" };
		box.AddComponent<Rigidbody>();
		box.AddComponent<BoxCollider>();
		box.AddComponent<FragileObstacle>();
		box.transform.position = Find("bomb").transform.position;
		Play("touch bomb");
		Assert.Equal(5, Find("crate").transform.position.z);
		Assert.Equal(0, box.transform.position.z);
		Assert.Null(Find("bomb"));
	}

	[Fact]
	public void AccessoriesLeftBehindArePutDownAheadAndTheVegetationJumpsAhead()
	{
		Race();
		var accessories = Object.FindObjectsOfType<Accessory>();
		var vegetation = new[] { "veg1", "veg2", "veg3" }.Select(n => Find(n).transform).ToArray();
		Play("ground on", "run 10");
		// At the start the accessories sit at x 0, 25 and 50, and the vegetation at 100, 170 and
		// 240.
		Assert.Equal(new[] { 0f, 25, 50 }, accessories.Select(a => a.transform.position.x));
		Assert.Equal(new[] { 100f, 170, 240 }, vegetation.Select(v => v.position.x));
		// The hole throws the car far ahead. Afterwards each accessory lies within 80 units ahead
		// of the car and on the ground: a ray cast down from 100 above meets the surface at its
		// height.
		Play("touch aHole", "run 50");
		float x = car.transform.position.x;
		Assert.All(accessories, a => {
			var p = a.transform.position;
			Assert.InRange(p.x, x, x + 80);
			Assert.True(Physics.Raycast(p + Vector3.up * 100, Vector3.down, out RaycastHit hit));
			Assert.Equal(p.y, hit.point.y, 3);
		});
		Assert.All(vegetation, v => Assert.True(v.position.x > x + 50));
	}

	/// Wins the race loaded, half-way along the track, with a coin.
	void Win()
	{
		Play("ground on", "touch goldCoin");
		car.transform.position = new Vector3(240, -12.5f, 0);
		Play("run 1", "touch finish");
		// The finish does not open the win dialog on the same step; it appears within the next 50.
		Assert.Equal(0, Count("WinDlg(Clone)"));
		Play("run 50");
		Assert.Equal(1, Count("WinDlg(Clone)"));
	}

	[Fact]
	public void TheFinishLineSavesTheStageAndItsWinDialogReplaysGoesOnOrBackToTheMaps()
	{
		Load("Main");
		data.guideStepIndex = 13;
		Load("Game1_1");
		Win();
		// The title shrinks from twice its size to its own over a second.
		var title = Get<WinFailureDlg>("WinDlg(Clone)").title;
		Assert.True(title.localScale.x > 1.5f);
		Play("run 50");
		Assert.Equal(1f, title.localScale.x, 3);
		Assert.Equal("Coins earned: 10", Text("gotCoin"));
		// The 10-coin pickup on a balance of 2000 gives 2,010, and three wins end at 2030.
		Assert.Equal("Coins balance: 2,010", Text("allCoin"));
		Assert.Equal("expressions_excited", Get<tk2dSprite>("WinDlg/expression").spriteName);
		Assert.True(Get<AdMobPlugin>("AdMobPlugin").shown);
		Assert.False(Everyplay.SharedInstance.IsRecording);
		Assert.Contains(FlurryAgent.Instance.events, e => e.name == "lvl_win" && e.parameters["lvl"] == "Game1_1");
		Play("tap next", "run 3");
		Assert.Equal("Game1_2", Application.loadedLevelName);
		Assert.True(Everyplay.SharedInstance.IsRecording);
		Win();
		Play("tap replay", "run 3");
		Assert.Equal("Game1_2", Application.loadedLevelName);
		Win();
		Play("tap item", "run 3");
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType<SelectMapDlg>());
		Restart();
		Load("Main");
		Assert.True(data.smallMapIsUnlock(0, 1) && data.smallMapIsUnlock(0, 2));
		Assert.False(data.smallMapIsUnlock(0, 3));
		// The high score of 0.5 matches a finish with the car moved half-way along the track.
		Assert.Equal(0.5f, data.getSmallMapHighScore(), 3);
		Assert.Equal(2030, data.coin);
	}

	[Fact]
	public void StallingCrashingOrFallingOpensTheFailDialog()
	{
		Race();
		car.rigidbody.velocity = new Vector3(5, 0, 0);
		Play("ground on", "run 150");
		car.rigidbody.velocity = Vector3.zero;
		// A stalled car has not lost after 95 steps but has after 60 more. The fail dialog shows
		// the depressed face and guide13, opens no ad, and logs lvl_fail last.
		Play("run 95");
		Assert.False(GameManager.isGameFinished());
		Play("run 60");
		Assert.Equal(1, Count("FailUreDlg(Clone)"));
		Assert.Equal("expressions_depressed", Get<tk2dSprite>("FailUreDlg/expression").spriteName);
		Assert.NotNull(Find("guide13"));
		Assert.False(Get<AdMobPlugin>("AdMobPlugin").shown);
		Assert.Equal("lvl_fail", FlurryAgent.Instance.events.Last().name);

		Load("Game1_1");
		// Touching the terrain blows the car up, and crossing the finish afterwards still fails
		// without unlocking the next stage.
		Play("ground on", "touch Terrain");
		Assert.Equal(1, Count("Explosion(Clone)"));
		Play("touch finish", "run 55");
		Assert.Equal(1, Count("FailUreDlg(Clone)"));
		Assert.Equal(0, Count("WinDlg(Clone)"));
		Assert.False(data.smallMapIsUnlock(0, 1));

		Load("Game1_1");
		car.rigidbody.velocity = new Vector3(5, 0, 0);
		// Dropping the car to y −41 counts as a fall and fails within 55 steps.
		car.transform.position = new Vector3(0, -41, 0);
		Play("run 55");
		Assert.Equal(1, Count("FailUreDlg(Clone)"));
	}

	[Fact]
	public void WinningTheLastStageOfTheLastMapGoesToTheEnding()
	{
		Load("Main");
		// Unlocking maps 2 to 10 and choosing the last stage of map index 9 makes Game10_4 the
		// final stage.
		for (int i = 1; i < 10; i++) data.saveMapUnlockData(i);
		data.currentMapIndex = 9;
		data.currentSmallMapIndex = 3;
		Load("Game10_4");
		Play("ground on", "touch finish", "run 55");
		Assert.Equal("Ending", Application.loadedLevelName);
		Assert.True(data.mapIsSuccess(9));
		// The game is beaten the first time only.
		Assert.Single(FlurryAgent.Instance.events, e => e.name == "gameBeat");
		Load("Game10_4");
		Play("ground on", "touch finish", "run 55");
		Assert.Single(FlurryAgent.Instance.events, e => e.name == "gameBeat");
	}

	[Fact]
	public void PauseStopsTimeAndTheBackgroundUntilResumeAndItsGarageButtonLeaves()
	{
		Race();
		car.rigidbody.velocity = new Vector3(20, 0, 0);
		var uv = Get<MeshFilter>("midBG").mesh;
		Play("ground on", "tap pause");
		// Fuel and the first UV of the middle background are read after pausing. Ten steps later
		// neither has moved, and the UV moves again once the race resumes.
		float fuel = car.fuelPercentage(), x = uv.uv[0].x;
		var sound = Get<AudioSource>("car_audio_1(Clone)");
		Play("run 10");
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Find("pause"));
		Assert.True(sound.mute);
		Assert.Equal(fuel, car.fuelPercentage());
		Assert.Equal(x, uv.uv[0].x);
		Play("tap resumeBtn", "run 1");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find("pause"));
		Assert.Null(Find("TimeOutDlg(Clone)"));
		Assert.False(sound.mute);
		Assert.NotEqual(x, uv.uv[0].x);
		// A second pause opens the TimeOutDlg. Leaving through its garage button loads the garage
		// with time running at 1 again.
		Play("tap pause");
		Assert.Single(Object.FindObjectsOfType<TimeOutDlg>());
		Assert.Equal(0, Time.timeScale);
		Play("tap garageBtn", "run 3");
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}
}
