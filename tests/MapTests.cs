/*
 * Drives the garage's map list through scripted taps and checks how map locking, buying and stage
 * selection show up in the save data and the loaded scene. CompleteMapOne writes the save as if
 * the fourth and last stage of the first map had been won. The later checks rely on that to make
 * the second map purchasable.
 */
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	/// <summary>Map 1 completed: its last stage won.</summary>
	static void CompleteMapOne()
	{
		data.currentMapIndex = 0;
		data.currentSmallMapIndex = 3;
		data.saveSmallMapData();
	}

	[Fact]
	public void PlayListsTenMapsAndMapTwoIsForSaleOnlyOnceMapOneIsCompleted()
	{
		Load("Garage");
		Play("tap play", "run 10");
		Assert.Equal(10, Find("SelectMapDlg/Scroll").transform.childCount);
		Assert.Equal(("Desert", "5000"), (Text("map2/name"), Text("map2/lock/cost")));
		Assert.NotNull(Find("map10"));
		Assert.Null(Find("map1/lock"));
		Assert.NotNull(Find("map2/lock"));
		Assert.Null(Find("unlock2"));
		Play("tap backBtn");
		Assert.Null(Find("SelectMapDlg"));

		// The second map offers an unlock button only once the first map's last stage is saved,
		// and the third map still offers none.
		CompleteMapOne();
		Play("tap play", "run 10");
		Assert.NotNull(Find("unlock2"));
		Assert.Null(Find("unlock3"));
	}

	[Fact]
	public void UnlockingAMapChargesItsCostWithEnoughCoinsOnly()
	{
		Load("Garage");
		CompleteMapOne();
		Play("tap play", "run 10", "tap unlock2");
		Assert.Equal("You don't have \n enough coins.", Text("content"));
		Assert.False(data.mapIsUnlock(1));
		// The player starts with 2000 coins, less than the 5000 the second map costs, so the
		// purchase is refused and the balance is untouched.
		Assert.Equal(2000, data.coin);
		Play("tap CommonDlgButton");

		data.addCoin(4000);
		Play("tap unlock2");
		// 2000 + 4000 = 6000 coins, less the 5000 cost, leaves 1000.
		Assert.Equal(1000, data.coin);
		Assert.Null(Find("map2/lock"));
		Play("drag -60", "tap map2", "run 3");
		Assert.Equal("Game2_1", Application.loadedLevelName);
		Restart();
		Load("Garage");
		Assert.True(data.mapIsUnlock(1) && data.smallMapIsUnlock(1, 0));
		Assert.Equal(1000, data.coin);
	}

	[Fact]
	public void SelectingAMapStartsItsFurthestOpenStageAndALockedMapDoesNot()
	{
		Load("Garage");
		Play("tap play", "run 10");
		Play("drag -60", "tap map2", "run 3");
		Assert.Equal("Garage", Application.loadedLevelName);
		Play("tap backBtn", "tap play", "run 10", "tap map1", "run 1");
		Assert.Equal("Game1_1", Globe.loadName);
		Assert.NotEqual("Garage", Application.loadedLevelName);

		Load("Garage");
		// Saving stages 1 and 2 of map 0 makes stage index 2 the furthest open one, and it loads
		// as Game1_3.
		data.saveSmallMapData(0, 1);
		data.saveSmallMapData(0, 2);
		Play("tap play", "run 10", "tap map1", "run 1");
		Assert.Equal("Game1_3", Globe.loadName);
		Assert.Equal((0, 2), (data.currentMapIndex, data.currentSmallMapIndex));
	}
}
