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
		Assert.All(data.vehicleList.GetRange(1, 9), v => Assert.Equal("yes", v["lock"]));
		Assert.True(data.mapIsUnlock(0) && data.smallMapIsUnlock(0, 0));
		Assert.False(data.mapIsUnlock(1) || data.smallMapIsUnlock(0, 1));
		Assert.False(data.soundOff);
		Assert.Equal(6, Definations.instance.upgradeCost.Count);
		Assert.Equal(new[] { 2000, 5000, 27000, 60000 }, Definations.instance.iapList.ConvertAll(d => d.coin));
		Assert.Equal(10, Definations.instance.mapList.Count);
		Assert.All(Definations.instance.mapList, m => Assert.Equal(4, m.smallMapList.Count));

		data.addCoin(150);
		data.saveSoundOdOff(true);
		Restart();
		Load("Main");
		Assert.Equal(2150, data.coin);
		Assert.True(data.soundOff);
		Assert.Equal(10, data.vehicleList.Count);
	}

	[Fact]
	public void EscapeOpensTheQuitPromptOnceAndItsButtonsCloseOrQuit()
	{
		Load("Main");
		Play("key Escape", "key Escape");
		Assert.Single(Object.FindObjectsOfType<QuitDlg>());
		Play("tap no", "run 1");
		Assert.Empty(Object.FindObjectsOfType<QuitDlg>());
		Assert.False(Application.quitRequested);
		Play("key Escape", "tap yes");
		Assert.True(Application.quitRequested);
	}
}
