// Builds each scene's objects in code, in place of the engine's scene files. Art is a blank
// placeholder: a Texture with a name (digits are named "0".."9").
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build is the engine's scene builder. Splash, LoadingScreen and MainMenu get their own layouts,
/// and any other name gets the one level layout. Each layout comes from small helpers: Obj places a
/// named object, Look adds a renderer with a named texture, Box adds a collider, Button makes a
/// tappable Buttons, Row makes a line of digit objects and Screen makes a SmoothMove panel. Game
/// components are then linked through their public fields. Engine.Load calls Wake on the objects
/// only after Build returns.
/// </summary>
public static class Scenes {
	public static void Build (string scene) {
		switch (scene) {
		case "Splash":
			Splash splash = Obj("Splash", null, 0, 0, 0).AddComponent<Splash>();
			splash.name = Obj("Name", null, 0, 0, 0);
			Look(splash.name, "Name");
			break;
		case "LoadingScreen":
			Obj("Loading", null, 0, 0, 0).AddComponent<LoadingScreen>();
			break;
		case "MainMenu":
			Menu();
			break;
		default:
			Level();
			break;
		}
	}

	static void Menu () {
		GameObject m = Obj("Menu", null, 0, 0, 0);
		MainMenu menu = m.AddComponent<MainMenu>();
		// Shop sits on the menu's object and gets the menu, and later the menu's digit textures,
		// so both show numbers from one list.
		Shop shop = m.AddComponent<Shop>();
		shop.menu = menu;
		menu.numsText = Digits();
		// Six digits start at x -4, y 4, half a unit apart.
		menu.totalFoodNums = Row("FoodNums", null, 6, -4, 4);
		menu.blocker = Obj("Blocker", null, 0, 0, -1);
		menu.blocker.SetActive(false);
		Button("Play", null, 0, 1, Buttons.ButtonType.levelSelect, menu);
		Button("ShopButton", null, 0, -1, Buttons.ButtonType.shop, menu);
		menu.controlToggle = Button("ControlToggle", null, 3, -3, Buttons.ButtonType.controlToggle, menu);
		// Buttons.Start, on the first frame, picks one of these two textures from the saved
		// Control_Mode, so both must be set here.
		menu.controlToggle.touchText = Tex("touch");
		menu.controlToggle.stickText = Tex("stick");

		// Each screen starts 20 units off to one side, and its SmoothMove end is the origin.
		menu.control = Screen("Controls", new Vector3(20, 0, 0), Vector3.zero);
		Button("Touch", menu.control, -2, 0, Buttons.ButtonType.touch, menu);
		Button("DualStick", menu.control, 2, 0, Buttons.ButtonType.dualStick, menu);
		Button("ControlsBack", menu.control, 0, -3, Buttons.ButtonType.back, menu);

		//level 1 is open; 2 to 7 have a lock with a price
		menu.levelSelect = Screen("LevelSelect", new Vector3(0, 20, 0), Vector3.zero);
		for (int i = 1; i <= 7; i++) {
			// x = i * 2 - 8 spreads levels 1 to 7 from -6 to 6, two units apart.
			float x = i * 2 - 8;
			menu.levelButtons.Add(Button("Level" + i, menu.levelSelect, x, 1, Buttons.ButtonType.level, menu));
			menu.levelButtons[i - 1].level = i;
			if (i > 1) {
				// The lock sits on top of its level button. Buttons.Start turns off the level's
				// collider while the level is locked and hides the lock once it is unlocked. The
				// price grows by 50 a level: level 2 costs 50 and level 7 costs 300.
				Buttons l = Button("Lock" + i, menu.levelSelect, x, 1, Buttons.ButtonType.levelLock, menu);
				l.level = i;
				l.price = (i - 1) * 50;
			}
			menu.collectButtons.Add(Button("Collect" + i, menu.levelSelect, x, -0.5f, Buttons.ButtonType.collect, menu));
			menu.raceButtons.Add(Button("Race" + i, menu.levelSelect, x, -1.5f, Buttons.ButtonType.race, menu));
			menu.tagButtons.Add(Button("Tag" + i, menu.levelSelect, x, -2.5f, Buttons.ButtonType.tag, menu));
			// Mode buttons start hidden, and list index i - 1 matches level i.
			menu.collectButtons[i - 1].gameObject.SetActive(false);
			menu.raceButtons[i - 1].gameObject.SetActive(false);
			menu.tagButtons[i - 1].gameObject.SetActive(false);
		}
		Button("LevelSelectBack", menu.levelSelect, 0, -4, Buttons.ButtonType.back, menu);

		//item 0 is owned from the first run
		menu.shop = Screen("Shop", new Vector3(0, -20, 0), Vector3.zero);
		// Prices, items, locks and textures are parallel arrays indexed by item.
		shop.shop_prices = new int[] { 0, 50, 200 };
		shop.shop_Items = new GameObject[3];
		shop.shop_Locks = new GameObject[3];
		shop.shop_ItemTextures = new Texture[3];
		for (int i = 0; i < 3; i++) {
			// Items stand at x -3, 0 and 3, each with its lock half a unit off on z.
			Buttons item = Button("Item" + i, menu.shop, i * 3 - 3, 1, Buttons.ButtonType.shopItem, menu);
			item.shop = shop;
			shop.shop_Items[i] = item.gameObject;
			// The names Panda0 to Panda2 match the textures that CharaterController picks from by
			// Current_Character.
			shop.shop_ItemTextures[i] = Tex("Panda" + i);
			shop.shop_Locks[i] = Obj("ItemLock" + i, menu.shop, i * 3 - 3, 1, -0.5f);
		}
		shop.current_Item = Obj("CurrentItem", menu.shop, 0, 3, 0);
		// There is no texture here, so show prints tex=none for it.
		Look(shop.current_Item, null);
		Button("ShopBack", menu.shop, 0, -4, Buttons.ButtonType.back, menu);

		// This screen slides from x -20 to z -2, off the plane of the other screens.
		shop.unlock_Menu = Screen("UnlockMenu", new Vector3(-20, 0, 0), new Vector3(0, 0, -2));
		shop.numsText = menu.numsText;
		shop.totalFoodNums = Row("PriceNums", shop.unlock_Menu, 4, -1, 1);
		// yesButton keeps the object, so its Buttons is fetched again to give it the shop.
		shop.yesButton = Button("Yes", shop.unlock_Menu, -1.5f, -1, Buttons.ButtonType.unlockYes, menu).gameObject;
		shop.yesButton.GetComponent<Buttons>().shop = shop;
		Button("No", shop.unlock_Menu, 1.5f, -1, Buttons.ButtonType.unlockNo, menu).shop = shop;
	}

	//one layout for Level_1 to Level_7: the panda starts at the origin and walks ahead (+z) past
	//the food and the race's points
	static void Level () {
		// The HUD hangs under GUI_Camera at x 500, away from the level world around the origin.
		// Its children take positions relative to it.
		GameObject gui = Obj("GUI_Camera", null, 500, 0, 0);
		gui.AddComponent<AudioSource>();
		GamePlay gp = gui.AddComponent<GamePlay>();
		LevelTimer timer = gui.AddComponent<LevelTimer>();
		gp.numsText = Digits();
		gp.raceTimer = 62;
		gp.sound_carrots = Clip(0.04f);
		gp.collectionHUD = Obj("CollectHUD", gui, 0, 4, 0);
		gp.melonNums = Row("FruitNums", gp.collectionHUD, 4, 0, 0);
		gp.raceHUD = Obj("RaceHUD", gui, 0, 4, 0);
		gp.racePointsCurrents = Row("RaceCurrent", gp.raceHUD, 2, -3, 0);
		gp.racePointsTotatls = Row("RaceTotal", gp.raceHUD, 2, -1, 0);
		// The four digits read left to right as minute tens and ones, then second tens and ones.
		List<GameObject> time = Row("RaceTime", gp.raceHUD, 4, 1, 0);
		gp.raceTimesMinTen = time[0];
		gp.raceTimesMinOne = time[1];
		gp.raceTimesSecTen = time[2];
		gp.raceTimesSecOne = time[3];
		gp.tagHUD = Obj("TagHUD", gui, 0, 3, 0);
		time = Row("TagTime", gp.tagHUD, 4, 1, 0);
		gp.tagTimesMinTen = time[0];
		gp.tagTimesMinOne = time[1];
		gp.tagTimesSecTen = time[2];
		gp.tagTimesSecOne = time[3];
		gp.clock = Obj("Clock", gui, 4, 4, 0);
		timer.clockHand = Obj("ClockHand", gp.clock, 0, 0, 0);
		// Look returns the Renderer, so blackSquare holds the renderer, not the object.
		gp.blackSquare = Look(Obj("BlackSquare", gui, 0, 0, -1), "black");
		gp.part_Start = Obj("StartParticles", gui, 0, 0, 0).AddComponent<ParticleSystem>();
		gp.part_carrots = Obj("FoodParticles", gui, 0, 0, 0).AddComponent<ParticleSystem>();
		// Level buttons get gp or a plane area instead of a menu, which stays null.
		Button("Pause", gui, 4, 3, Buttons.ButtonType.pause, null).gp = gp;

		//the pause screen is the end screen too
		gp.pauseScreen = Screen("PauseScreen", new Vector3(500, 20, 0), new Vector3(500, 0, 0));
		gp.pauseWords = Obj("PauseWords", gp.pauseScreen, 0, 2, 0);
		gp.endGameWords = Obj("EndWords", gp.pauseScreen, 0, 2, 0);
		gp.endRaceWordsWon = Obj("RaceWon", gp.pauseScreen, 0, 2, 0);
		gp.endRaceWordsWon.SetActive(false);
		gp.endRaceWordsLost = Obj("RaceLost", gp.pauseScreen, 0, 2, 0);
		gp.endRaceWordsLost.SetActive(false);
		gp.endGameTotals = Obj("EndTotals", gp.pauseScreen, 0, 0, 0);
		gp.totals = Row("Totals", gp.endGameTotals, 6, -2, 0);
		gp.pandaFood = Row("PandaFood", gp.endGameTotals, 4, 2, 0);
		Button("MenuButton", gp.pauseScreen, 0, -2, Buttons.ButtonType.menu, null);

		//both control rigs start inactive: GamePlay keeps the chosen one
		gp.touchPanda = Obj("TouchControls", gui, 0, -3, 0);
		GameObject forward = Obj("Forward", gp.touchPanda, 0, 0, 0);
		// This is a solid 1 unit box, because tap needs an enabled collider.
		Box(forward, 1, 1, 1, false);
		HoldButton hold = forward.AddComponent<HoldButton>();
		// norm is the texture Look just gave the button, and hold is a second texture named held.
		hold.norm = Look(forward, "forward").material.mainTexture;
		hold.hold = Tex("held");
		gp.touchPanda.SetActive(false);
		gp.stickPanda = Obj("StickControls", gui, 0, -3, 0);
		Joystick stick = Obj("MoveStick", gp.stickPanda, 0, 0, 0).AddComponent<Joystick>();
		gp.stickPanda.SetActive(false);
		gp.blockers = Obj("Blockers", gui, 0, -3, 0);

		//the stick moves Player, the forward button Panda_prefab; the camera follows
		GameObject player = Obj("Player", null, 0, 0, 0);
		BearController bc = player.AddComponent<BearController>();
		// This is the same Joystick that sits under StickControls, so the stick command on
		// MoveStick drives BearController.
		bc.moveStick = stick;
		bc.mPos = Obj("mPos", player, 0, 0, 0).transform;
		bc.movementSpeed = 4;
		GameObject panda = Obj("Panda_prefab", player, 0, 0, 0);
		// The Player tag is what AIPanda checks on a trigger enter.
		panda.tag = "Player";
		Box(panda, 1, 1, 1, false);
		Look(panda, null);
		panda.AddComponent<AudioSource>();
		gp.bear = panda.AddComponent<CharaterController>();
		gp.bear.gp = gp;
		gp.bear.playerObj = player;
		gp.bear.sound_eat = Clip(0.3f);
		gp.bear.characters = new Texture[] { Tex("Panda0"), Tex("Panda1"), Tex("Panda2") };
		// The camera rides 3 up and 6 behind the panda and follows it as a child.
		GameObject cam = Obj("MainCamera", panda, 0, 3, -6);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// Ground spans y -1.5 to -0.5 and the panda spans -0.5 to 0.5. Overlap needs a gap below
		// the summed half sizes, and 1 is not below 1, so the two never touch while the panda
		// stays at y 0.
		Box(Obj("Ground", null, 0, -1, 0), 200, 1, 200, false);

		// Food lies straight ahead at z 3, 7 and 12.
		Food("Carrot", PickUp.type.carrot, 0, 0, 3);
		Food("Pumpkin", PickUp.type.pumpkin, 0, 0, 7);
		Food("Melon", PickUp.type.melon, 0, 0, 12);
		GameObject cross = Obj("RaceCross", null, 0, 0, 0);
		cross.AddComponent<ParticleSystem>();
		cross.SetActive(false);
		string[] points = { "RaceStart", "RacePoint", "RaceEnd" };
		for (int i = 0; i < 3; i++) {
			// The trigger gates stand at z 5, 10 and 15.
			GameObject g = Obj(points[i], null, 0, 0, 5 + i * 5);
			Box(g, 2, 2, 1, true);
			RacePoints r = g.AddComponent<RacePoints>();
			r.pointType = (RacePoints.PointType)i;
			r.part_raceCross = cross;
			gp.racePoints.Add(r);
		}
		//AI pandas walk two hubs' waypoint loops; the way between the hubs crosses the panda's at z 24
		WayPointHub left = Hub("Hub1", -6, -8);
		WayPointHub right = Hub("Hub2", 6, 8);
		left.nextHubs.Add(right);
		right.nextHubs.Add(left);
		for (int i = 0; i < 2; i++) {
			// AIPanda1 starts at x -6 and AIPanda2 at x 12, both at z 24.
			GameObject g = Obj("AIPanda" + (i + 1), null, i * 18 - 6, 0, 24);
			Box(g, 1, 1, 1, true);
			Look(g, "AIPanda");
			AIPanda ai = g.AddComponent<AIPanda>();
			ai.gp = gp;
			ai.firstHub = i == 0 ? left : right;
			gp.ai_bears.Add(ai);
		}
		//the plane area lies to the right of the start, the slide further ahead
		PlaneArea area = Obj("PlaneArea", null, 8, 0, 0).AddComponent<PlaneArea>();
		area.gameObject.layer = 2;
		// The area box covers x 6.5 to 9.5 and z -8 to 8, so it lies beside the panda's straight
		// walk at x 0, not on it.
		Box(area.gameObject, 3, 20, 16, true);
		area.dummy = Obj("Dummy", null, 8, 0, 0);
		Look(area.dummy, "plane");
		area.plane = Obj("Plane", null, 12, 6, 0);
		area.plane.tag = "Plane";
		Box(area.plane, 1, 0.5f, 1, false);
		Look(area.plane, "plane");
		PlaneMovement flight = area.plane.AddComponent<PlaneMovement>();
		flight.turnSpeed = 90;
		flight.prop = Obj("Prop", area.plane, 0.6f, 0, 0).transform;
		// The plane's stick and back button live on the HUD and start hidden, like the plane
		// camera below.
		area.planeStick = Obj("PlaneStick", gui, 0, -3, 0);
		flight.moveStick = area.planeStick.AddComponent<Joystick>();
		Buttons back = Button("PlaneBack", area.planeStick, 3, 0, Buttons.ButtonType.planeBack, null);
		back.planeArea = area;
		area.planeBackButton = back.gameObject;
		area.planeStick.SetActive(false);
		area.planeCam = Obj("PlaneCam", null, 6, 8, 0);
		area.planeCam.AddComponent<Camera>();
		PlaneCamera follow = area.planeCam.AddComponent<PlaneCamera>();
		// camPoint moves with the plane as its child, and camFocus is the plane itself.
		follow.camPoint = Obj("CamPoint", area.plane, -6, 2, 0).transform;
		follow.camFocus = area.plane.transform;
		area.planeCam.SetActive(false);
		// CharaterController.ExitPlane puts the panda back at this point's position.
		area.returnPoint = Obj("ReturnPoint", null, 4, 0, -3);
		area.returnPoint.SetActive(false);
		// This carrot floats at the plane's height, 6 up.
		Food("SkyCarrot", PickUp.type.carrot, 20, 6, 0);

		Slide slide = Obj("Slide", null, 0, 0, 30).AddComponent<Slide>();
		Box(slide.gameObject, 2, 2, 2, true);
		// The points are (0, 31), (2, 35) and (2, 41), with speeds 2, 4 and 6.
		float[] x = { 0, 2, 2 };
		float[] z = { 31, 35, 41 };
		for (int i = 0; i < 3; i++) {
			slide.slidePoints.Add(Obj("SlidePoint" + i, null, x[i], 0, z[i]).transform);
			slide.slideSpeeds.Add(i * 2 + 2);
		}
		slide.slideCar = Obj("SlideCar", null, 0, 0, 31).transform;
		Look(slide.slideCar.gameObject, "car");
		slide.seat = Obj("Seat", slide.slideCar.gameObject, 0, 0, 0).transform;
		// (2, 0, 4) is the step from the first slide point to the second, so the car starts facing
		// along the first leg.
		slide.slideCar.rotation = Quaternion.LookRotation(new Vector3(2, 0, 4));
		slide.seat.gameObject.AddComponent<AudioSource>().clip = Clip(1);
		slide.exit = Obj("SlideExit", null, 2, 0, 43).transform;

		Transition fade = Obj("Transition", null, 0, 1, 18).AddComponent<Transition>();
		fade.dark = Look(Obj("Dark", fade.gameObject, 0, 0, 0), "dark").transform;
		fade.light = Look(Obj("Light", fade.gameObject, 0, 0, 0), "light").transform;
		// The light layer is half transparent, so show prints alpha=0.50 for it.
		fade.light.renderer.material.color = new Color(1, 1, 1, 0.5f);
	}

	//a hub at z 24 with a loop of two waypoints at x
	static WayPointHub Hub (string name, float hubX, float x) {
		WayPointHub hub = Obj(name, null, hubX, 0, 24).AddComponent<WayPointHub>();
		WayPoint a = Obj(name + "A", null, x, 0, 22).AddComponent<WayPoint>();
		WayPoint b = Obj(name + "B", null, x, 0, 26).AddComponent<WayPoint>();
		a.gameObject.tag = "WayPoint";
		b.gameObject.tag = "WayPoint";
		// A loop runs from the hub to A at z 22, then B at z 26, and back to the hub.
		hub.firstWP = a.transform;
		a.nextPoint = b.transform;
		b.nextPoint = hub.transform;
		return hub;
	}

	//food that shrinks away when eaten
	static void Food (string name, PickUp.type type, float x, float y, float z) {
		GameObject g = Obj(name, null, x, y, z);
		// The PickUp tag is what CharaterController's trigger handler checks.
		g.tag = "PickUp";
		Box(g, 1, 1, 1, true);
		PickUp p = g.AddComponent<PickUp>();
		p.pickUpType = type;
		p.part = g.AddComponent<ParticleSystem>();
		// The item floats 0.2 up and spins with speed 90, and the shadow lies under it at -0.45.
		p.item = Obj(name + "Item", g, 0, 0.2f, 0);
		Look(p.item, name);
		p.item.AddComponent<ShrinkDestroy>();
		p.item.AddComponent<Rotate>().speed = 90;
		p.shadow = Obj(name + "Shadow", g, 0, -0.45f, 0);
		Look(p.shadow, "shadow");
		p.shadow.AddComponent<ShrinkDestroy>();
	}

	/// <summary>
	/// The stub AudioSource counts a clip as playing for exactly this length.
	/// </summary>
	static AudioClip Clip (float length) {
		AudioClip a = new AudioClip();
		a.length = length;
		return a;
	}

	static GameObject Obj (string name, GameObject parent, float x, float y, float z) {
		GameObject g = new GameObject(name);
		// Parenting comes first, so the position given is local to the parent.
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Texture Tex (string name) {
		Texture t = new Texture();
		t.name = name;
		return t;
	}

	static Renderer Look (GameObject g, string texture) {
		Renderer r = g.AddComponent<Renderer>();
		// A null name leaves mainTexture null.
		if (texture != null)
			r.material.mainTexture = Tex(texture);
		return r;
	}

	static Collider Box (GameObject g, float x, float y, float z, bool trigger) {
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static List<Texture> Digits () {
		List<Texture> digits = new List<Texture>();
		// Index i holds the texture named i, so index and name agree.
		for (int i = 0; i < 10; i++)
			digits.Add(Tex(i.ToString()));
		return digits;
	}

	//a digit row: its children show one digit each
	static List<GameObject> Row (string name, GameObject parent, int count, float x, float y) {
		GameObject row = Obj(name, parent, x, y, 0);
		List<GameObject> digits = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			// Each digit is half a unit right of the one before and starts on its own texture
			// named "0".
			digits.Add(Obj(name + i, row, i * 0.5f, 0, 0));
			Look(digits[i], "0");
		}
		return digits;
	}

	static Buttons Button (string name, GameObject parent, float x, float y, Buttons.ButtonType type, MainMenu menu) {
		GameObject g = Obj(name, parent, x, y, 0);
		// The button's texture takes the button's name, so show prints that name as tex.
		Look(g, name);
		Box(g, 1, 1, 1, false);
		Buttons b = g.AddComponent<Buttons>();
		b.buttonType = type;
		b.menu = menu;
		return b;
	}

	//a screen that slides from its start point to its end point and back
	static GameObject Screen (string name, Vector3 start, Vector3 end) {
		// The panel starts at start, and start and end are separate marker objects.
		GameObject g = Obj(name, null, start.x, start.y, start.z);
		SmoothMove move = g.AddComponent<SmoothMove>();
		move.start = Obj(name + "Start", null, start.x, start.y, start.z).transform;
		move.end = Obj(name + "End", null, end.x, end.y, end.z).transform;
		move.speed = 40;
		return g;
	}
}
