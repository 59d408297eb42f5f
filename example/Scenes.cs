using UnityEngine;

/// The engine scenes, built in code: only the objects, names, tags and links that the game's scripts look up or bind.
public static class Scenes
{
	/// Application.levelBuilder: builds the scene of that name (Game{m}_{s} are the races).
	public static void Build(string scene)
	{
		var cam = Cam("Main Camera", scene.StartsWith("Game") ? 24 : 384).gameObject;
		cam.tag = "MainCamera";
		Obj("InitData").AddComponent<InitData>();
		switch (scene) {
		case "Main": Title(); break;
		case "Loading": Obj("Loading").AddComponent<Loading>(); break;
		case "Animation": Intro(); break;
		case "Garage": Garage(); break;
		case "Ending": Ending(); break;
		case "Waiting": Waiting(); break;
		default:
			if (scene.StartsWith("Game")) Race(scene, cam);
			else Debug.Log("no scene " + scene);
			break;
		}
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static Camera Cam(string name, float size)
	{
		var c = Obj(name).AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = size;
		// Behind the scene, looking along +z, so that nearer objects (dialogs) cover farther ones.
		c.transform.position = new Vector3(0, 0, -20);
		return c;
	}

	/// A button: tapping it sends message to target (default: the button itself).
	static GameObject Button(string name, GameObject parent, GameObject target, string message, float x = 0, float y = 0)
	{
		var g = Obj(name, parent, x, y);
		var b = g.AddComponent<tk2dButton>();
		b.targetObject = target ?? g;
		b.messageName = message;
		g.AddComponent<BoxCollider>().size = new Vector3(60, 40, 1);
		return g;
	}

	static tk2dTextMesh Text(string name, GameObject parent, string text = "")
	{
		var t = Obj(name, parent).AddComponent<tk2dTextMesh>();
		t.text = text;
		return t;
	}

	static tk2dSprite Sprite(string name, GameObject parent = null, bool active = true)
	{
		var s = Obj(name, parent).AddComponent<tk2dSprite>();
		s.gameObject.SetActive(active);
		return s;
	}

	/// The title: the start button.
	static void Title()
	{
		Obj("FlurryAndroid").AddComponent<FlurryAndroid>();
		var title = Obj("MainScreen");
		title.AddComponent<MainScreenFunctions>();
		Button("start", title, title, "startButtonPressed");
	}

	/// The intro: pages of pictures that fade in; "next" shows the next picture, page, and at the end the garage.
	static void Intro()
	{
		var a = Obj("AnimationScript").AddComponent<AnimationScript>();
		a.tapGo = Text("tapToContinue", null, "Tap to continue").gameObject;
		a.tapGo.SetActive(false);
		a.goList = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			var page = Obj("page" + (i + 1));
			var item = page.AddComponent<AnimationItemScript>();
			item.animationScript = a;
			item.tapGo = a.tapGo;
			item.spriteList = new[] { Sprite("picture" + (i + 1) + "a", page), Sprite("picture" + (i + 1) + "b", page) };
			a.goList[i] = page;
			page.SetActive(i == 0);
		}
		a.button = Button("next", null, a.goList[0], "showNext").GetComponent<tk2dButton>();
	}

	/// The garage: the vehicle carousel, upgrades, buy and play buttons, coins, sound and instructions.
	static void Garage()
	{
		Obj("LoadingMask").AddComponent<LoadingMask>();
		var gc = Obj("GameController").AddComponent<GameController>();
		var g = gc.gameObject;
		var scroll = Obj("selectVehicleScroll", null, 0, 60).AddComponent<Scroll>();
		scroll.bgLength = 1024;
		scroll.borderLength = 40;
		scroll.cellLength = 400;
		gc.selectVehicleScroll = scroll;
		gc.leftSprite = Button("left", g, g, "selectLeft", -450, 60);
		gc.rightSprite = Button("right", g, g, "selectRight", 450, 60);
		gc.tipTxt = Text("tip", g);
		gc.playBtn = Button("play", g, g, "play", 400, -300);
		gc.buyVehicleBtn = Button("buyVehicle", g, g, "buyVehicle", 400, -300);
		gc.buyVehicleCost = Text("buyVehicleCost", gc.buyVehicleBtn);
		gc.upgrades = Obj("upgrades", g, 0, -250);
		gc.upgradeItemList = new System.Collections.Generic.List<GameObject>();
		foreach (var part in new[] { "engine", "wheel", "bumper", "suspension", "oiltank" }) {
			var u = Button(part, gc.upgrades, null, "upgrade", -400 + 150 * gc.upgradeItemList.Count);
			var item = u.AddComponent<UpgradeItem>();
			item.part = part;
			item.levelText = Text(part + "Level", u);
			item.costText = Text(part + "Cost", u);
			gc.upgradeItemList.Add(u);
		}
		Button("instructions", g, g, "instructions", -450, 330);
		var coins = Obj("coins", null, 350, 330).AddComponent<CoinManager>();
		coins.coinText = Text("coinText", coins.gameObject);
		Button("buyCoins", coins.gameObject, coins.gameObject, "buyCoins", 120);
		var sound = Obj("sound", null, 450, 330);
		var onOff = sound.AddComponent<SoundOnOff>();
		onOff.onBtn = Button("soundOn", sound, sound, "clickOnBtn");
		onOff.offBtn = Button("soundOff", sound, sound, "clickOffBtn");
	}

	/// A race: a track of path nodes, one of each pick-up and obstacle, roadside accessories and vegetation, the finish line, the HUD.
	static void Race(string scene, GameObject cam)
	{
		var follow = cam.AddComponent<Camera_follow>();
		follow.mainCamera = cam.GetComponent<Camera>();
		follow.farBG = Sprite("farBG", cam);
		var bg = Obj("BGManager").AddComponent<BGManager>();
		follow.midBG = bg.mbs = Obj("midBG", cam).AddComponent<MidBGScrolling>();
		var ground = Obj("TerrainCreator").AddComponent<TerrainCreator>();
		ground.terrainGraphicalMaterial = Material(512);
		ground.terrainSurfaceMaterial = Material(96);
		// The track: path nodes every 40 units, hills shaped by the map and stage numbers of Game{m}_{s}.
		var ms = scene.Substring(4).Split('_');
		int m = int.Parse(ms[0]), s = int.Parse(ms[1]), n = 2;
		float Y(int i) => -15 + (i * (m + s) % 4) * 2;
		for (int i = 0; i < 16; i++) Obj("PathNode" + i, null, -80 + 40 * i, Y(i), "PathNode");
		// One of each pick-up and obstacle, on the nodes from x = 40 on.
		GameObject Item(string name, string tag = null)
		{
			var p = Obj(name, null, -80 + 40 * ++n, Y(n) + 3, tag);
			p.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
			return p;
		}
		Item("goldCoin", "Coin").AddComponent<Coin>().coinValue = 10;
		Item("fuelTank").AddComponent<FuelTank>();
		Item("n2o").AddComponent<N2O>();
		Item("magnet").AddComponent<Magnet>();
		Item("cloak").AddComponent<Cloak>();
		Item("antiGravity").AddComponent<AntiGravity>();
		var bHole = Obj("bHole", null, 440, Y(13) + 3);
		Item("aHole").AddComponent<AHole>().bHole = bHole;
		bHole.SetActive(false);
		var crate = Item("crate", "Crate");
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<Crate>();
		crate.AddComponent<AudioEffectHit>();
		var bomb = Item("bomb").AddComponent<Bomb>();
		bomb.radius = 50;
		bomb.power = 1000;
		var creature = Item("creature", "Creature");
		creature.AddComponent<Rigidbody>();
		var block = creature.AddComponent<roadBlocks>();
		block.lvl = 1;
		block.angularSpeed = 5;
		Item("pit").AddComponent<EmptyColider>();
		// Roadside accessories on the ground in view, recycled behind the camera and put down again ahead.
		var accessories = Obj("AccessoryManager").AddComponent<AccessoryManager>();
		for (int i = 0; i < 3; i++) {
			var a = Obj("accessory" + (i + 1), null, 25 * i, Y(2));
			a.AddComponent<MeshFilter>().mesh.bounds = new Bounds(new Vector3(0, 2, 0), new Vector3(4, 4, 0));
			a.AddComponent<Accessory>();
			accessories.lastAccessory = a;
		}
		// Vegetation that jumps ahead of the camera.
		var vegetation = Obj("vegetation", cam).AddComponent<MoveVegetation>();
		vegetation.veg1 = Obj("veg1", null, 100, Y(4));
		vegetation.veg2 = Obj("veg2", null, 170, Y(6));
		vegetation.veg3 = Obj("veg3", null, 240, Y(8));
		var finish = Obj("finish", null, 480, Y(14), "FinishLine");
		finish.AddComponent<RaceFinishLine>();
		finish.AddComponent<BoxCollider>().size = new Vector3(2, 60, 30);
		Obj("AdMobPlugin").AddComponent<AdMobPlugin>();
		// The HUD: under "GUI Camera/Buttons" the controls, the fuel bar and the progress bar.
		var gui = Cam("GUI Camera", 384).gameObject;
		// In front of the GUI camera, so that a touch's ray from it finds the buttons.
		var hud = Obj("Buttons", gui);
		hud.transform.localPosition = new Vector3(0, 0, 10);
		var race = Obj("RaceManager").AddComponent<RaceManager>();
		race.hudElements = hud;
		race.bgmanager = bg;
		race.rotateLeft = Button("left", hud, null, null, -450, -300).AddComponent<HUDTouch>();
		race.rotateRight = Button("right", hud, null, null, 450, -300).AddComponent<HUDTouch>();
		race.jumpButton = Button("jump", hud, null, "jumpUp", 300, -300).GetComponent<tk2dButton>();
		var pause = Button("pause", hud, null, "pauseGame", 450, 330);
		pause.AddComponent<HudButtonScript>().bgManager = bg;
		race.fa = Obj("fuel", hud, -300, 330).AddComponent<FuelAmount>();
		race.fa.fuelBar = Obj("fuelBar", race.fa.gameObject).AddComponent<tk2dClippedSprite>();
		var pd = race.pd = Obj("progress", hud, 0, 330).AddComponent<ProgressDisplay>();
		pd.endingPoint = finish;
		pd.vehicleIcon = Obj("vehicleIcon", pd.gameObject, -200);
		pd.endingIcon = Obj("endingIcon", pd.gameObject, 200);
		pd.hightScoreIcon = Obj("highScoreIcon", pd.gameObject, -200);
		Obj("ExpressionsManager").AddComponent<ExpressionsManager>();
	}

	/// A material with a blank texture of that size as its main texture.
	static Material Material(int size)
	{
		var m = new Material();
		m.SetTexture("_MainTex", new Texture2D(size, size));
		return m;
	}

	static void Ending()
	{
		var e = Obj("EndingAnimation").AddComponent<EndingAnimation>();
		e.spriteList = new[] { Sprite("ending1", e.gameObject, false), Sprite("ending2", e.gameObject, false), Sprite("ending3", e.gameObject, false) };
	}

	static void Waiting()
	{
		var w = Obj("Waiting").AddComponent<Waiting>();
		w.waiting = Sprite("waiting", w.gameObject).gameObject;
		w.doneBtn = Button("done", w.gameObject, w.gameObject, "done");
		w.doneBtn.SetActive(false);
	}
}
