/*
 * Tests of the garage scene through GameTest helpers: each test loads the scene, plays scripted
 * steps such as taps, drags and frame runs, and then checks shown objects, label texts and the
 * saved data. The asserts expect 2000 starting coins. Restart followed by Garage checks what is
 * kept: unlocks, upgrade levels, coins, the sound setting and hint progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	/// <summary>
	/// This text is expected in the content object whenever a price exceeds the coins held, and the
	/// line break is part of the expected string.
	/// </summary>
	const string tooFew = "You don't have \n enough coins.";

	static bool Shown(string name) => Find(name) != null;

	/// <summary>The garage, once its carousel has shown the current vehicle.</summary>
	void Garage()
	{
		Load("Garage");
		Play("run 1");
	}

	/// <summary>The mask is in front of the camera (shown) or behind it (hidden).</summary>
	static float MaskZ => LoadingMask.instance.transform.position.z - Camera.main.transform.position.z;

	[Fact]
	public void VehicleOneIsReadyAndVehicleTwoIsSoldForItsPriceOnce()
	{
		Garage();
		Assert.True(Shown("play") && Shown("upgrades") && Shown("right"));
		Assert.False(Shown("buyVehicle") || Shown("left"));
		Assert.Equal(("0/5", "300"), (Text("engineLevel"), Text("engineCost")));
		// One tap on right plus ten frames moves to vehicle 1, which is locked, so the buy button
		// and its 3000 price replace play and upgrades.
		Play("tap right", "run 10");
		Assert.Equal(1, data.currentVehicleIndex);
		Assert.True(Shown("buyVehicle") && Shown("left"));
		Assert.False(Shown("play") || Shown("upgrades"));
		Assert.Equal("3000", Text("buyVehicleCost"));

		// With 2000 coins the 3000 price fails: the dialog appears, its button closes it, and
		// neither the lock nor the coins change.
		Play("tap buyVehicle");
		Assert.Equal(tooFew, Text("content"));
		Play("tap CommonDlgButton");
		Assert.Null(Find("CommonDlg"));
		Assert.True(data.vehicleIsLock(1));
		Assert.Equal(2000, data.coin);

		// 2000 plus 1500 is 3500, which covers the 3000 price and leaves the 500 checked next.
		data.addCoin(1500);
		Play("tap buyVehicle");
		Assert.Equal(500, data.coin);
		Assert.True(Shown("play") && Shown("upgrades") && !Shown("buyVehicle"));
		// Vehicle 1 has its own upgrade prices: its first engine level costs 450, against 300 on
		// vehicle 0.
		Assert.Equal(("0/5", "450"), (Text("engineLevel"), Text("engineCost")));
		// Back in the garage, the carousel starts on the vehicle chosen before.
		Load("Garage");
		Play("run 10");
		Assert.Equal(1, GameController.instance.selectVehicleScroll.GetCurIndex());
		Assert.True(Shown("play") && Shown("left"));
		Restart();
		Garage();
		Assert.False(data.vehicleIsLock(1));
		Assert.Equal(500, data.coin);
	}

	[Fact]
	public void EachUpgradeChargesItsPriceSavesItsLevelAndShowsItsWheelOrBumperUpToTheLast()
	{
		Garage();
		var car = SelectVehicleDlg.instance.vehicleList[0];
		Assert.Equal("lv1_wheel1", car.foreAnim.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(new[] { "bumper1" }, car.bumpers.Where(b => b.activeSelf).Select(b => b.name));
		// 22000 coins cover all five first levels, which cost 300, 250, 200, 250 and 200, 1200 in
		// all.
		data.addCoin(20000);
		var parts = new[] { "engine", "wheel", "bumper", "suspension", "oiltank" };
		int[] price = { 300, 250, 200, 250, 200 };
		for (int i = 0; i < 5; i++) {
			int coin = data.coin;
			Play("tap " + parts[i]);
			Assert.Equal(coin - price[i], data.coin);
			Assert.Equal("1/5", Text(parts[i] + "Level"));
		}
		Assert.Equal("lv1_wheel2", car.foreAnim.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(new[] { "bumper2" }, car.bumpers.Where(b => b.activeSelf).Select(b => b.name));

		// Four more engine taps take it from 1/5 to 5/5, and a tap at MAX leaves the coins
		// unchanged.
		Play("tap engine", "tap engine", "tap engine", "tap engine");
		Assert.Equal(("5/5", "MAX"), (Text("engineLevel"), Text("engineCost")));
		int left = data.coin;
		Play("tap engine");
		Assert.Equal(left, data.coin);
		// With the coins cut to zero, a wheel upgrade shows the short-of-coins text and the wheel
		// stays at level 1.
		data.reduceCoin(left);
		Play("tap wheel");
		Assert.Equal(tooFew, Text("content"));
		Assert.Equal(1, data.getVehiclePartsLevel("wheel"));

		Restart();
		Garage();
		Assert.Equal(new[] { 5, 1, 1, 1, 1 }, parts.Select(data.getVehiclePartsLevel));
		Assert.Equal("lv1_wheel2", SelectVehicleDlg.instance.vehicleList[0].foreAnim.GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void CoinDisplayGroupsThousandsWithCommas()
	{
		Garage();
		Assert.Equal("2,000", Text("coinText"));
		// The amounts add to a running total: 2000 + 121456 = 123456, then + 1111111 = 1234567,
		// then - 1234000 = 567, which needs no comma.
		foreach (var (add, shown) in new[] { (121456, "123,456"), (1111111, "1,234,567"), (-1234000, "567") }) {
			data.addCoin(add);
			Play("run 1");
			Assert.Equal(shown, Text("coinText"));
		}
	}

	[Fact]
	public void DraggingTheCarouselChangesTheVehicleAsTheArrowsDo()
	{
		Garage();
		// A drag of -440 selects vehicle 1, with the same buttons and price as a tap on right.
		Play("drag -440");
		Assert.Equal(1, data.currentVehicleIndex);
		Assert.True(Shown("buyVehicle") && Shown("left") && !Shown("play"));
		Assert.Equal("3000", Text("buyVehicleCost"));
		Play("tap left", "run 10");
		Assert.Equal(0, data.currentVehicleIndex);
		Assert.True(Shown("play") && !Shown("buyVehicle"));
	}

	[Fact]
	public void TheCarouselEnlargesItsCurrentCellAndKeepsItThroughTrialModeAndRemovals()
	{
		data.currentVehicleIndex = 9;
		Garage();
		Play("run 10");
		var scroll = GameController.instance.selectVehicleScroll;
		var cells = Enumerable.Range(0, 10).Select(scroll.GetCellByIndex).ToArray();
		// Only the current cell is enlarged, to 1.02 within two decimals; its neighbour stays at
		// 1.
		Assert.Equal(1.02f, cells[9].localScale.x, 2);
		Assert.Equal(1f, cells[8].localScale.x);
		float z = scroll.transform.localPosition.z;
		// Trial mode lowers the carousel's local z by 50, turning it off restores z, and the cells
		// keep z at 0 throughout.
		scroll.setTotrialMode(true);
		Assert.Equal(z - 50, scroll.transform.localPosition.z);
		scroll.setTotrialMode(false);
		Assert.Equal(z, scroll.transform.localPosition.z);
		Assert.All(cells, c => Assert.Equal(0, c.localPosition.z));
		// The last cell is current: a cell before it goes, and the current one keeps its cell.
		Assert.True(scroll.RemoveCell(0));
		Play("run 60");
		Assert.Same(cells[9], scroll.GetCurrentCell());

		// The first cell is current and the last one goes.
		Restart();
		Garage();
		scroll = GameController.instance.selectVehicleScroll;
		var first = scroll.GetCurrentCell();
		Assert.True(scroll.RemoveCell(9));
		Play("run 60");
		Assert.Same(first, scroll.GetCurrentCell());
	}

	[Fact]
	public void SoundOffAndOnFadeTheMenuMusicAndAreSaved()
	{
		Load("Garage");
		Play("run 80");
		// After 80 frames the menu music is at volume 0.25, checked to three decimals, and
		// soundOff is hidden.
		Assert.Equal(0.25f, Get<AudioSource>("menu_in_game").volume, 3);
		Assert.False(Shown("soundOff"));
		Play("tap soundOn", "run 30");
		Assert.True(Shown("soundOff") && !Shown("soundOn"));
		Assert.Equal(0f, Get<AudioSource>("menu_in_game").volume, 3);
		Restart();
		Garage();
		Assert.True(data.soundOff && Shown("soundOff"));
		Play("tap soundOff", "run 80");
		Assert.Equal(0.25f, Get<AudioSource>("menu_in_game").volume, 3);
		Restart();
		Garage();
		Assert.True(Shown("soundOn") && !data.soundOff);
	}

	[Fact]
	public void InstructionsOpenAndAClickClosesThem()
	{
		Garage();
		Play("tap instructions");
		Assert.Single(Object.FindObjectsOfType<InstructionsDlg>());
		Play("click");
		Assert.Empty(Object.FindObjectsOfType<InstructionsDlg>());
	}

	[Fact]
	public void TheFirstHintShowsAndTappingItCompletesStepOneForGood()
	{
		Garage();
		// Tapping the first hint removes it and sets guideStepIndex to 1; after Restart guide1
		// stays gone and guide2 shows.
		Play("tap guide1");
		Assert.Null(Find("guide1"));
		Assert.Equal(1, data.guideStepIndex);
		Restart();
		Garage();
		Assert.Null(Find("guide1"));
		Assert.NotNull(Find("guide2"));
	}

	[Fact]
	public void TheShopListsItsBundlesAndAnUnpaidPurchaseChangesNothing()
	{
		Garage();
		Play("tap buyCoins", "run 1");
		Assert.Equal(new[] { "2000", "5000", "27000", "60000", "0.99", "1.99", "9.99", "22.99" },
			new[] { "coin1", "coin2", "coin3", "coin4", "money1", "money2", "money3", "money4" }.Select(Text));
		// Pressing buy1 directly, before any frame runs, catches the mask in front at 5; one frame
		// later it is back at -5.
		Get<tk2dButton>("buy1").Press();
		Assert.Equal(5, MaskZ);
		Play("run 1");
		Assert.Equal(-5, MaskZ);
		Assert.Equal(2000, data.coin);
		Assert.Contains(FlurryAgent.Instance.events, e => e.name.StartsWith("purchaseFailedEvent"));
		Assert.Empty(GoogleIAB.consumed);
		Play("tap back");
	}

	[Fact]
	public void APaidPurchaseAddsItsBundleOnceAndConsumesTheProduct()
	{
		Garage();
		GoogleIAB.testPurchaseSucceeds = true;
		Play("tap buyCoins", "run 1", "tap buy3", "run 3");
		// The third bundle adds 27000 to the starting 2000, giving 29000, and its product is the
		// only one consumed.
		Assert.Equal(29000, data.coin);
		Assert.Equal(new[] { "com.zaltedex.coin3" }, GoogleIAB.consumed);
		Assert.Equal(-5, MaskZ);
		Assert.Equal("29,000", Text("coinText"));
		Play("tap back");
	}
}
