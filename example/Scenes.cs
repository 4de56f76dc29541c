/*
 * Builds every scene of the game in code: it creates GameObjects, adds the game's script
 * components and fills in the fields those scripts read. Register maps each scene name to a
 * builder, and Engine runs that builder when the scene loads. While a builder runs, Engine does
 * not wake scripts as they are added, so every field set after Add is in place before Awake.
 * Objects passed through Engine.Prefab are kept as templates: they are not woken, and the scripts
 * hold them in fields. The Venue builder lays out the curling sheet along +x from the origin,
 * using trigger boxes for its zones.
 */
using System;
using UnityEngine;

/// <summary>
/// What the game's scene files held: each scene built from the real scripts, with the fields the
/// inspector set. Art is blank placeholder textures named after what they stand for.
/// </summary>
public static class Scenes
{
	/// <summary>The news stand-in on this machine, unless NEWS_URL points elsewhere.</summary>
	public static string NewsUrl { get { return Environment.GetEnvironmentVariable("NEWS_URL") ?? "http://127.0.0.1:8000/news.txt"; } }

	// The sheet runs along +x from the spawn point; a straight throw's force sends the rock about
	// force / 10 units, so a release at y 245 stops short of the far hog line, y 300 in the free
	// guard zone, y 380 in the house and y 470 beyond the arena.
	public const float FarHogLine = 24.5f, HouseX = 27.3f, HouseRadius = 1.5f, BackLine = 29f, ArenaEnd = 31f, SheetHalfWidth = 3.5f;
	public const float RockRadius = 0.15f, RockMass = 0.25f, RockDrag = 0.8f;

	/// <summary>
	/// The two menu names share one builder and differ only in which custom match menu script they
	/// add.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("curling_mainMenu", () => MainMenu(false));
		Engine.RegisterScene("curling_mainMenu_b", () => MainMenu(true));
		// All four venue names build the same sheet, so a script can tell them apart only by
		// Engine.loadedLevel.
		foreach (string venue in new[] { "curling_winnipeg", "curling_bygdoy", "curling_apollo", "curling_test02" })
			Engine.RegisterScene(venue, Venue);
		Engine.RegisterScene("touchtest", TouchTest);
	}

	/// <summary>
	/// Makes a 1x1 texture whose name is the only thing that tells it apart from the others.
	/// </summary>
	static Texture2D Tex(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	static Texture2D[] Texs(params string[] names) { return Array.ConvertAll(names, Tex); }

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Object(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// Returned as a prefab, so the help script is not woken with the scene; the menus keep it in
	/// their gameGuide field.
	/// </summary>
	static GameObject GameGuide()
	{
		GUI_Help help = Add<GUI_Help>(Object("GUI_Help"));
		help.helpScreens = Texs("helpPage1", "helpPage2", "helpPage3", "helpPage4");
		help.backgroundImage = Tex("helpBackground");
		help.buttonGfx = Tex("helpButtonHighlight");
		return Engine.Prefab(help.gameObject);
	}

	static void MainMenu(bool matchTypeMenu)
	{
		Add<startupScript>(Object("Startup"));
		GameObject guide = GameGuide();
		GameObject menuObject = Object("GUI_MainMenu");
		// FileReadWrite and GUIMainMenu go on the same object, FileReadWrite first.
		Add<FileReadWrite>(menuObject);
		GUIMainMenu menu = Add<GUIMainMenu>(menuObject);
		menu.backgroundImage = Tex("mainMenuBackground");
		menu.url = NewsUrl;
		menu.gameGuide = guide;
		menu.buttonGfx = Tex("menuButtonHighlight");
		menu.newsOnTex = Tex("newsOn");
		menu.newsOffTex = Tex("newsOff");
		menu.newsHighlightTex = Tex("newsHighlight");
		GameObject custom = Object("GUI_CustomMatchMenu");
		// Because this runs during building, SetActive only clears the flag and sends no
		// OnDisable, and LoadScene then skips the object, so its menu script stays unwoken until
		// something activates it.
		custom.active = false;
		menu.customMenu = custom;
		if (matchTypeMenu) {
			GUICustomMatchMenuB customMenuB = Add<GUICustomMatchMenuB>(custom);
			// The custom menu keeps a link back to the main menu object, just as the main menu
			// keeps customMenu.
			customMenuB.mainMenu = menuObject;
			customMenuB.backgroundImage = Tex("customMenuBackground");
			customMenuB.gfxVenues = Texs("venueRandom", "venueBygdoy", "venueTest02");
			customMenuB.gfxMatchType = Texs("matchTypeClassic", "matchTypeChallenge");
			customMenuB.gfxRounds = Tex("roundsBar");
			customMenuB.gfxTurns = Tex("turnsBar");
			customMenuB.gfxSlider = Tex("slider");
			customMenuB.gfxPresetMenu = Texs("preset1", "preset2", "preset3", "preset4");
			customMenuB.buttonGfx = Tex("playButtonHighlight");
			customMenuB.style = new GUIStyle();
		} else {
			GUICustomMatchMenu customMenu = Add<GUICustomMatchMenu>(custom);
			customMenu.mainMenu = menuObject;
			customMenu.backgroundImage = Tex("customMenuBackground");
			customMenu.gfxVenues = Texs("venueRandom", "venueWinnipeg", "venueBygdoy", "venueApollo");
			customMenu.gfxPresetMenu = Texs("preset1", "preset2", "preset3", "preset4");
			customMenu.buttonGfx = Tex("playButtonHighlight");
			customMenu.style = new GUIStyle();
		}
	}

	/// <summary>
	/// Puts a box on the ground plane centred at (x, 0, z): length runs along the sheet (x), width
	/// across it (z), and it is 2 high. Every box is a trigger except the BackBoard. For example,
	/// HogArea is centred at x 12.75 with length 23.5, so it spans x 1 to 24.5, and it spans z -3.5
	/// to 3.5.
	/// </summary>
	static BoxCollider Box(string name, float x, float z, float length, float width, bool trigger = true)
	{
		BoxCollider box = Add<BoxCollider>(Object(name, null, x, 0, z));
		box.size = new Vector3(length, 2, width);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The root holds a child "rock" that carries the physics body, the collider and a renderer in
	/// the team colour. Under the rock sits a shadow whose renderer starts disabled and whose
	/// shadowController follows the rock. The whole tree is returned as a prefab.
	/// </summary>
	static GameObject Rock(string name, Color color)
	{
		GameObject root = Object(name);
		GameObject rock = Object("rock", root.transform);
		Add<rockStats>(rock);
		Rigidbody body = Add<Rigidbody>(rock);
		body.mass = RockMass;
		body.drag = RockDrag;
		body.angularDrag = 0.5f;
		Add<SphereCollider>(rock).radius = RockRadius;
		Add<Renderer>(rock).material.color = color;
		GameObject shadow = Object("shadow", rock.transform);
		Add<Renderer>(shadow).enabled = false;
		Add<shadowController>(shadow).target = rock.transform;
		return Engine.Prefab(root);
	}

	/// <summary>
	/// The aiming arrows sit 0.3 above the rig. The direction control sits 3 units ahead along +x.
	/// The rig is returned as a prefab for aimAndShootPrefab.
	/// </summary>
	static GameObject AimRig()
	{
		GameObject rig = Object("AimAndShoot");
		addForceOnTouch force = Add<addForceOnTouch>(rig);
		GameObject ring = Object("SelectionRing", rig.transform, 0, 0.3f, 0);
		Add<Renderer>(ring);
		force.selectionRing = ring;
		force.directionArrow = Object("DirectionArrow", rig.transform, 0, 0.3f, 0).transform;
		force.speedMarker = Tex("speedMarker");
		force.speedoMeter = Tex("speedoMeter");
		GameObject direction = Object("controlDirection", rig.transform, 3, 0.3f, 0);
		GameObject marker = Object("directionMarkerArrow", direction.transform);
		Add<Renderer>(marker);
		Add<controlDirection>(direction).thisArrow = marker;
		GameObject angle = Object("controlAngle", rig.transform, 0, 0.3f, 0);
		controlAngle spin = Add<controlAngle>(angle);
		spin.leftArrow = Object("spinArrowLeft", angle.transform);
		spin.rightArrow = Object("spinArrowRight", angle.transform);
		Add<Renderer>(spin.leftArrow);
		Add<Renderer>(spin.rightArrow);
		return Engine.Prefab(rig);
	}

	static void Venue()
	{
		GameObject guide = GameGuide();
		GameObject controller = Object("GameController");
		controller.tag = "GameController";
		GameControlScript game = Add<GameControlScript>(controller);
		Add<TempTimeDisplay>(controller);
		game.teamNames = new[] { "Red", "Yellow" };
		game.teamColor = new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.9f, 0.8f, 0.1f), new Color(0.5f, 0.5f, 0.5f) };
		game.teamColorDarker = new[] { new Color(0.4f, 0.05f, 0.05f), new Color(0.45f, 0.4f, 0.05f), new Color(0.25f, 0.25f, 0.25f) };
		// The rock prefabs take teamColor[0] and [1], so the colours must be assigned first.
		game.teamRockModel = new[] { Rock("RockRed", game.teamColor[0]), Rock("RockYellow", game.teamColor[1]) };
		game.aimAndShootPrefab = AimRig();
		GUI_HUD_FGZInfo info = Add<GUI_HUD_FGZInfo>(Object("GUI_FGZInfo"));
		info.tex = Tex("freeGuardZoneInfo");
		game.GUI_FGZInfo = Engine.Prefab(info.gameObject);

		// The main camera sits 6 units behind the spawn point on the sheet's axis and 2 units up.
		GameObject cam = Object("Main Camera", null, -6, 2, 0);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<TiltOrbit>(cam);
		GameObject topView = Object("TopViewCamera", null, 10.5f, 6.6f, -22.3f);
		Add<Camera>(topView);
		Add<changeCameraRect>(topView);

		GameObject hudObject = Object("GUI_HUD");
		GUI_HUD hud = Add<GUI_HUD>(hudObject);
		hud.mytexture = Tex("hudOverlay");
		hud.menuButtonHover = Tex("menuButtonHover");
		hud.style = new GUIStyle();
		hud.iconStyle = new GUIStyle();
		hud.rockCountTex = Tex("rockCount");
		// Engine walks components in the order they were added, so these HUD scripts get their
		// messages in this order.
		IngameMenu(hud, guide);
		Add<GUIFunctions>(hudObject);
		Add<fps>(hudObject);
		Add<GUI_Scores>(hudObject).GameControlScript = game;
		game.GUI_HUD = hud;

		GameObject starterHelp = Object("StarterHelp");
		Add<GUI_showtextureAndDestroy>(starterHelp).mytexture = Tex("starterHelp");
		// The starter help starts inactive and is woken only when it is activated; the opening
		// script holds the reference to it.
		starterHelp.active = false;
		Add<OpeningAnimationControlScript>(Object("Opening")).starterHelp = starterHelp;

		game.spawnPoint = Object("SpawnPoint").transform;
		// The house trigger is a sphere at x 27.3 with radius 1.5, covering x 25.8 to 28.8.
		SphereCollider house = Add<SphereCollider>(Object("House", null, HouseX));
		house.radius = HouseRadius;
		house.isTrigger = true;
		game.house = house;
		game.theButton = Object("Button", null, HouseX).transform;
		game.hogArea = Box("HogArea", (1f + FarHogLine) / 2, 0, FarHogLine - 1f, 2 * SheetHalfWidth);
		// Centred at x 30 with length 2, so it spans the strip from the back line (29) to the
		// arena end (31).
		game.farHogArea = Box("FarHogArea", (BackLine + ArenaEnd) / 2, 0, ArenaEnd - BackLine, 2 * SheetHalfWidth);
		// This is the front edge of the house: 27.3 - 1.5 = 25.8.
		float guardEnd = HouseX - HouseRadius;
		// Centred at x 25.15 with length 1.3, so it spans x 24.5 to 25.8, from the far hog line to
		// the house front.
		Add<FreeGuardZoneScript>(Box("FreeGuardZone", (FarHogLine + guardEnd) / 2, 0, guardEnd - FarHogLine, 2 * SheetHalfWidth).gameObject);
		// Centred at x 15 with length 32, so it spans x -1 to 31. It is 8 wide, half a unit wider
		// than the sheet on each side.
		Add<DestroyStonesOutsideArena>(Box("Arena", (ArenaEnd - 1f) / 2, 0, ArenaEnd + 1f, 2 * SheetHalfWidth + 1f).gameObject);
		// The only solid box: it is centred at x 32 with length 1, so it stands just past the
		// arena end, and it is 9 wide.
		Add<onCollisionOutOfTheGame>(Box("BackBoard", ArenaEnd + 1f, 0, 1f, 2 * SheetHalfWidth + 2f, false).gameObject);
		// Each gutter is centred at x 15.5 with length 31, so it spans x 0 to 31. It is 0.6 wide
		// on a sheet edge, for example z 3.2 to 3.8 on the +z side.
		foreach (float side in new[] { -1f, 1f })
			Add<onTriggerOutOfTheGame>(Box("Gutter", ArenaEnd / 2, side * SheetHalfWidth, ArenaEnd, 0.6f).gameObject);
		// Centred at x 25.5 with length 11, so it spans x 20 to the arena end.
		Add<switchShadowsOnOffTrigger>(Box("ShadowZone", (20f + ArenaEnd) / 2, 0, ArenaEnd - 20f, 2 * SheetHalfWidth).gameObject);
	}

	/// <summary>
	/// The in-game menu is made a prefab and held by the HUD, so it does not run with the scene.
	/// </summary>
	static void IngameMenu(GUI_HUD hud, GameObject guide)
	{
		GUIIngameMenu menu = Add<GUIIngameMenu>(Object("GUI_IngameMenu"));
		menu.backgroundImage = Tex("ingameMenuBackground");
		menu.gameGuide = guide;
		menu.buttonGfx = Tex("menuButtonHighlight");
		hud.ingameMenu = Engine.Prefab(menu.gameObject);
	}

	static void TouchTest()
	{
		GameObject cam = Object("Main Camera");
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<GUI_show_simple_instructions>(Object("GUI"));

		GameObject particle = Object("FingerParticles");
		Add<ParticleEmitter>(particle);
		GameObject line = Object("SwipeLine");
		Add<LineRenderer>(line);
		Add<selfDestructionTimer>(line);
		scriptOnObject touches = Add<scriptOnObject>(Object("ScriptOnObject"));
		// The particle and line objects become prefabs only after their components are added.
		// Because this happens during building, their scripts never wake here.
		touches.particlePrefab = Engine.Prefab(particle).transform;
		touches.linePrefab = Engine.Prefab(line).transform;

		moveObjects move = Add<moveObjects>(Object("MoveObjects"));
		// thing is indexed but never created here, so the array must already exist with at least
		// five slots. The finger objects sit 5 units in front of the camera.
		for (int n = 0; n < 5; n++) {
			move.thing[n] = Object("finger" + n, null, 0, 0, 5);
			Add<Renderer>(move.thing[n]);
		}
		copyPosition follower = Add<copyPosition>(Object("Follower"));
		Add<Renderer>(follower.gameObject);
		// The follower tracks finger0, half a unit above it.
		follower.target = move.thing[0];
		follower.offset = new Vector3(0, 0.5f, 0);
		GameObject watcher = Object("Watcher", null, 0, -2, 5);
		Add<Renderer>(watcher);
		Add<orientTowards>(watcher).target = move.thing[0].transform;

		GameObject theObject = Object("TheObject");
		Add<testscript>(theObject);
		Add<GUI_TestControls>(Object("GUI_TestControls")).theobject = theObject;
		Add<GUI_ShowMousePos>(Object("MousePos"));
		Add<GUI_showtexture>(Object("Background")).mytexture = Tex("touchtestBackground");
		// The Rigidbody joins the same object as addForceRandomly. Both are added during building,
		// so both wake together after the builder returns.
		Add<addForceRandomly>(Object("Body", null, 0, 0, 10)).gameObject.AddComponent<Rigidbody>();
	}
}
