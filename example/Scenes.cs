/*
 * Builds each scene in code instead of loading it from a file. Register hooks the "Game2" and
 * "Menu" builders into Host and creates the shared sprite atlas and the body-part prefab, so it
 * must run before any builder: Sprite reads the atlas, and BuildPersistent already uses Sprite.
 * Make records every parentless object, inactive, in a shared list, and Add fills a new
 * component's serialized fields by name through Host.Set. Each builder ends with Wake, which
 * activates the recorded roots together so every component's Awake finds its references already
 * set.
 */
using System.Collections.Generic;
using SyroLio.UI.Controls;
using UnityEngine;

/// <summary>
/// The scenes as code (no scene files): each builder creates the objects, components and
/// serialized references that scene holds, as Unity's loader would, and nothing of the game's own
/// logic. Objects are built inactive and woken together at the end, so Awake sees its fields set.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer index registered under the name "GUI"; each Button is moved onto it.
	/// </summary>
	public const int GuiLayer = 8;

	/// <summary>
	/// Roots made since the last Wake; shared by all builders, so a builder that skipped Wake would
	/// leave its roots inactive until the next builder's Wake.
	/// </summary>
	private static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// The one sprite collection behind every Sprite and the body-part prefab; null until Register
	/// runs.
	/// </summary>
	private static tk2dSpriteCollectionData atlas;

	public static void Register()
	{
		Host.AddLayer("GUI", GuiLayer);
		Host.RegisterScene("Game2", BuildGame);
		Host.RegisterScene("Menu", BuildMenu);

		atlas = new tk2dSpriteCollectionData();
		// A sprite looked up by name must find it here, as the game-over title's "dead_title" is;
		// each AchievementType name is appended after the fixed names.
		List<string> names = new List<string> { "UINewRecord", "UIYourScore", "UiButtonIconRestart", "dead_title", "UiCampaignFailed", "UiWinText", "arm1", "body2", "leg3" };
		names.AddRange(System.Enum.GetNames(typeof(AchievementType)));
		atlas.spriteNames = names.ToArray();
		Host.RegisterAsset("Atlasses/SapperData/data", atlas);
		// The prefab sits under an inactive holder that no Wake activates, so only its clones run.
		GameObject bodyPart = Prefab("BodyPartPrefab");
		Add<tk2dSprite>(bodyPart, "Collection", atlas).renderer.sharedMaterial = new Material("atlas0 material");
		// Keeping the holder, the prefab's parent, alive keeps the registered asset valid across
		// scene loads.
		Object.DontDestroyOnLoad(bodyPart.transform.parent.gameObject);
		Host.RegisterAsset("Prefabs/BodyPartPrefab", bodyPart);
	}

	/// <summary>
	/// The first scene's objects that live on through every scene.
	/// </summary>
	public static void BuildPersistent()
	{
		// Each persistent component gets its own root, woken by the Wake at the end.
		Add<PlistLoader>(Make("PlistLoader"));
		Add<PGSController>(Make("PGSController"));
		Add<TapJoyController>(Make("TapJoyController"));
		Add<AmazonContrroler>(Make("AmazonContrroler"));
		Add<FortumoMAnager>(Make("FortumoMAnager"));
		Add<AskForReview>(Make("AskForReview"));
		// The version parts are strings, not numbers.
		Add<DebugInfo>(Make("DebugInfo"), "_isDebug", true, "MAJOR_version", "1", "MINOR_version", "0", "PATCH_version", "0");
		Add<FacebookController>(Make("FacebookController"));
		Add<SoundController>(Make("SoundController"));
		GameObject tutorial = Make("TutorialPopup");
		// The popup child is built inactive and stays so after the root wakes.
		Add<TutorialPopup>(tutorial, "popup", Hidden(Make("popup", tutorial)));

		GameObject ui = Make("UiController");
		GameObject popup = Make("AchievementPopup", ui);
		// Turned off so the "show" clip plays only when the view starts it.
		Animation animation = Add<Animation>(popup, "playAutomatically", false);
		animation.AddClip(new AnimationClip("show", 1.5f), "show");
		Add<AchievementPopupView>(popup, "_icon", Sprite(popup, "icon"), "_name", Text(popup, "name"));
		// The field takes the view component, not its GameObject.
		Add<UiController>(ui, "achievementPopup", popup.GetComponent<AchievementPopupView>());
		Wake();
	}

	private static void BuildGame()
	{
		GameObject player = Make("Player");
		player.tag = "Player";
		player.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1f, 0.6f);
		player.AddComponent<Rigidbody>().isKinematic = true;
		// HitText prefab: Player.addScore clones it and reads its HitTextController, so both
		// components are needed.
		GameObject hitText = Prefab("HitText");
		Add<tk2dTextMesh>(hitText);
		Add<HitTextController>(hitText);
		Add<Player>(player, "hitTextPrefab", hitText);
		// Kept for GameFacade, whose Awake reads its Player and moves it to the first row.
		PlayerController playerController = Add<PlayerController>(player);
		GameObject model = Make("model", player);
		Materials(model, "usa");
		Materials(Make("weapon", model), "amun");
		GameObject rig = Make("rig", model);
		foreach (string bone in new string[] { "arm1_png", "body2_png", "leg3_png" })
		{
			Make(bone, rig);
		}
		rig.AddComponent<Animation>().AddClip(new AnimationClip("walk", 1f), "walk");
		Add<ImportTk2dAnimationFromFbx>(rig, "atlasCollectionName", "Sapper");
		Add<Skin>(model, "bint", new Material("bint"), "eng", new Material("eng"), "swag", new Material("swag"), "talib", new Material("talib"), "usa", new Material("usa"));
		// Placed relative to the player; its handler is the one the main camera's
		// AnimationBehaviour receives.
		GameObject deathPoint = Make("DeathCameraPoint", player, new Vector3(0f, 6.3f, -4f));
		AnimationHandler handler = Add<AnimationHandler>(deathPoint, "AnimationType", AnimationType.DeathCameraAnimation);
		deathPoint.AddComponent<Animation>();

		GameObject mainCamera = Make("Main Camera");
		// Camera.main finds the camera by this tag; Program uses it to turn cell positions into
		// tap points.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		Add<SmoothFollow>(mainCamera, "rotX", 52f);
		Add<SwipeAndPinchZoom>(mainCamera, "target", player.transform, "offsetX", -4f);
		Add<AnimationBehaviour>(mainCamera, "_animationHandler", handler);

		// Far from the field along x, so the UI camera's objects stay apart from the game's.
		GameObject uiCamera = Make("UICamera", null, new Vector3(1000f, 0f, 0f));
		uiCamera.AddComponent<Camera>().orthographic = true;
		GameObject dimmer = Make("dimmer", uiCamera, new Vector3(0f, 0f, 1f));
		// The dimmer sprite has no collection set.
		Add<UICameraFade>(uiCamera, "dimmer", Add<tk2dSprite>(dimmer));

		GameObject plane = Make("Plane");
		plane.transform.eulerAngles = new Vector3(0f, 270f, 0f);
		// Parked far away with gravity off until the plane uses it.
		GameObject bomb = Make("Bomb", null, new Vector3(100f, 100f, 100f));
		bomb.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		bomb.AddComponent<Rigidbody>().useGravity = false;
		// GameFacade.Start passes each airplane zone of the level to this controller.
		PlaneController planeController = Add<PlaneController>(plane, "bomb", bomb, "player", player.transform, "smoke", Hidden(Make("smoke", plane)), "speed", 5f);
		Add<BombController>(bomb, "plane", planeController);

		GameObject bunker = Make("Bunker", null, new Vector3(-4f, 0f, 5f));
		bunker.AddComponent<BoxCollider>().size = new Vector3(6f, 2f, 5f);
		Add<BunkerController>(bunker);

		GameObject hud = Make("HUD", uiCamera, new Vector3(0f, 0f, 5f));
		GameObject hpObject = Make("hp", hud);
		Add<InfoView>(hud, "hp", Text(hpObject, "hpText"), "dollar", Text(hud, "dollarText"), "hpObject", hpObject);
		Add<UIGamePanel>(hud);
		Add<CameraPositing>(Make("coinIcon", hud), "camera", uiCamera.GetComponent<Camera>(), "useOffset", true, "xSide", CameraPositing.LeftRight.eRight, "offsetX", 40f, "ySide", CameraPositing.TopBot.eTop, "offsetY", 40f);
		Add<Blinking>(Make("tapHint", hud), "_sprite", Sprite(hud, "tapHintSprite"), "_speed", 2);
		// Built inactive; UIManager gets the BonusPopup component, and BonusPopup.Show activates
		// it.
		GameObject bonusPopup = Hidden(Make("BonusPopup", uiCamera));
		Add<UIManager>(hud, "BonusPopup", Add<BonusPopup>(bonusPopup));
		GameObject uiBuilder = Make("UiBuilder", uiCamera);
		Add<UiBuilder>(uiBuilder, "waitBack", Hidden(Make("waitBack", uiBuilder)));

		// Built inactive; GameFacade.showWin activates it, and that active WinView is what
		// Program's IsWon looks for.
		GameObject winView = Hidden(Make("WinView", uiCamera, new Vector3(0f, 0f, 5f)));
		// Slots 0 to 8 give each button its own x on the row; the downMenu button is then hidden.
		Add<WinView>(winView, "restartButton", Button(winView, "restart", 0), "nextButton", Button(winView, "next", 1),
			"menuButton", Button(winView, "menu", 2), "downMenuButton", Hidden(Button(winView, "downMenu", 3).gameObject).GetComponent<tk2dButton>(),
			"shopButton", Button(winView, "shop", 4), "statButton", Button(winView, "stat", 5), "inventoryButton", Button(winView, "inventory", 6),
			"achievButton", Button(winView, "achiev", 7), "closeStat", Button(winView, "closeStat", 8), "glowShop", Make("glowShop", winView),
			"scoreText", Text(winView, "score"), "earnedCoinsText", Text(winView, "coins"), "statScoreText", Text(winView, "statScore"),
			"statCamera", Hidden(Make("statCamera", winView)), "stats", Hidden(Make("stats", winView)), "waitBack", Make("waitBack", winView),
			"winText", Sprite(winView, "winText"), "restartButtonSprite", Sprite(winView, "restartSprite"), "restartButtonIcon", Sprite(winView, "restartIcon"),
			"notUsedBonusesPopup", Hidden(Make("notUsedBonuses", winView)));

		// Built inactive; GameFacade.showGameOver activates it.
		GameObject gameOver = Hidden(Make("GameOverView", uiCamera, new Vector3(0f, 0f, 5f)));
		GameObject goblet = Hidden(Make("goblet", gameOver));
		tk2dSprite deadTitle = Sprite(gameOver, "mainText");
		// Resolved by name in the atlas, which lists "dead_title".
		deadTitle.spriteId = deadTitle.GetSpriteIdByName("dead_title");
		Add<GameOverView>(gameOver, "restartButton", Button(gameOver, "restart", 0), "menuButton", Button(gameOver, "menu", 1),
			"shopButton", Button(gameOver, "shop", 2), "statButton", Button(gameOver, "stat", 3), "inventoryButton", Button(gameOver, "inventory", 4),
			"achievButton", Button(gameOver, "achiev", 5), "closeStat", Button(gameOver, "closeStat", 6),
			"scoreText", Text(gameOver, "score"), "statScoreText", Text(gameOver, "statScore"), "statCamera", Hidden(Make("statCamera", gameOver)),
			"stats", Hidden(Make("stats", gameOver)), "waitBack", Make("waitBack", gameOver), "mainText", deadTitle,
			"survMainText", Sprite(goblet, "survMainText"), "earnedCoinsText", Text(gameOver, "coins"), "restart", Make("restartGroup", gameOver),
			"restartButtonIcon", Sprite(gameOver, "restartIcon"), "tv", Make("tv", gameOver), "goblet", goblet,
			"encourageText", Make("encourage", gameOver), "survivalScore", Text(goblet, "survivalScore"),
			"survivalHighScore", Text(goblet, "survivalHighScore"), "_lineProgress", Hidden(Make("lineProgress", gameOver)),
			"_lineProgressText", Text(gameOver, "lineProgressText"));

		GameObject weather = Make("Weather");
		Add<WeatherController>(weather, "_sunnyDirectionalLight", Make("sun", weather), "_heavyRain", Make("rain", weather), "_heavyRainDirectionalLight", Make("rainLight", weather));
		Add<TreesAnimation>(Make("tree", null, new Vector3(-5f, 0f, 3f)));
		Add<TreesAnimation>(Make("tree", null, new Vector3(5f, 0f, 8f)));
		GameObject seagulls = Make("Seagulls");
		for (int i = 0; i < 2; i++)
		{
			Make("seagull", seagulls).AddComponent<Animation>().AddClip(new AnimationClip("fly", 1f), "fly");
		}
		Add<RandomSeaguls>(seagulls);
		GameObject explosions = Make("Explosions", null, new Vector3(0f, 0f, 20f));
		Add<RandomExplosions>(explosions, "_explosionPrefab", Make("explosion", explosions), "_minDelay", 2f, "_maxDelay", 5f, "_minX", -8f, "_maxX", 8f);
		Add<FingerGestures>(Make("FingerGestures"));
		Add<TokenADSInvoker>(Make("TokenADSInvoker"));

		// Built last so its fields can point at the player, cameras, plane and both end views.
		GameObject facade = Make("GameFacade");
		Add<GameFacade>(facade, "playerController", playerController, "camera", mainCamera, "cameraUI", uiCamera, "plane", planeController, "winView", winView, "gameOverView", gameOver);
		// GameFacade.Awake uses playerController and the level config, so it must run after the
		// fields above are set, which waking everything at once ensures.
		Wake();
	}

	private static void BuildMenu()
	{
		GameObject camera = Make("MenuCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographic = true;
		GameObject menu = Make("UiMenuController", camera, new Vector3(0f, 0f, 5f));
		// The four panels start inactive.
		Add<UiMenuController>(menu, "superShop", Hidden(Make("superShop", menu)), "shop", Hidden(Make("shop", menu)), "inventory", Hidden(Make("inventory", menu)), "map", Hidden(Make("map", menu)));
		// Slot 0 here and slots 1 to 3 for MoreGames share the same parent, so the four buttons
		// sit side by side.
		Add<InfoController>(menu, "openSuperShop", Button(menu, "openSuperShop", 0));
		GameObject uiBuilder = Make("UiBuilder", camera);
		Add<UiBuilder>(uiBuilder, "waitBack", Hidden(Make("waitBack", uiBuilder)));
		Add<MoreGames>(menu, "buttonMoreGames", Button(menu, "moreGames", 1), "buttonSubscribe", Button(menu, "subscribe", 2), "buttonRare", Button(menu, "rare", 3));

		// Row prefab handed to the leaderboard controller as its item prefab.
		GameObject row = Prefab("LeaderboardRow");
		GameObject invite = Make("invite", row);
		invite.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.15f, 0.1f);
		Add<LeaderboardItemView>(row, "photoSprite", Materials(Make("photo", row), "photo"), "nameText", Text(row, "name"), "positionText", Text(row, "position"),
			"scoreText", Text(row, "score"), "backgroundSprite", Add<tk2dSlicedSprite>(Make("background", row)), "inviteButton", Add<tk2dButton>(invite),
			"invite", invite, "defaultAvatar", new Texture2D(1, 1));
		GameObject leaderboard = Make("Leaderboard", camera, new Vector3(2f, 2f, 5f));
		MGList list = Add<MGList>(Make("facebookList", leaderboard));
		LeaderboardListController controller = Add<LeaderboardListController>(leaderboard, "itemPrefab", row, "facebookList", list, "gamecenterList", Add<MGList>(Make("gamecenterList", leaderboard)));
		// The list exists before its controller, so the back reference is set here after both are
		// made.
		list.controller = controller;

		GameObject pages = Make("Pages", camera, new Vector3(-2f, 0f, 5f));
		Transform[] pageObjects = { Make("page0", pages).transform, Make("page1", pages).transform, Make("page2", pages).transform };
		// The swipe input component lives on the same Pages object.
		Add<SwipeController>(pages, "obj", pageObjects, "swipeCtrl", Add<SwipeControlY>(pages));
		GameObject slider = Make("Slider", camera, new Vector3(0f, -3f, 5f));
		GameObject line = Materials(Make("line", slider), "line");
		// Stretched to four units wide and thin.
		line.transform.localScale = new Vector3(4f, 0.2f, 0.1f);
		Add<SliderController>(slider, "sliderLine", line, "sliderDot", Materials(Make("dot", slider), "dot"), "viewCamera", camera.GetComponent<Camera>());
		Wake();
	}

	/// <summary>
	/// A new object: a root starts inactive and wakes with the scene; a child follows its parent.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, Vector3 localPosition = default(Vector3))
	{
		GameObject go = new GameObject(name);
		// Only roots are recorded; a child's activity follows its parent's.
		if (parent == null)
		{
			go.SetActive(false);
			roots.Add(go);
		}
		else
		{
			go.transform.parent = parent.transform;
		}
		// Set after parenting, so it is relative to the parent; it defaults to zero.
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// Adds a component and fills its serialized fields: name, value, name, value...
	/// </summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		// On an inactive object Awake waits, so the fields below are set before it runs.
		T component = go.AddComponent<T>();
		// Fields come as name then value, so the count must be even; e.g. ("rotX", 52f) makes one
		// Host.Set(component, "rotX", 52f).
		for (int i = 0; i < fields.Length; i += 2)
		{
			Host.Set(component, (string)fields[i], fields[i + 1]);
		}
		return component;
	}

	/// <summary>
	/// A prefab asset: kept under an inactive holder, so it never runs; its clones do.
	/// </summary>
	private static GameObject Prefab(string name)
	{
		// A new holder on each call, not recorded in roots, so Wake never activates it.
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		return Make(name, holder);
	}

	/// <summary>
	/// Activates every root made since the last Wake, then clears the list so the next scene starts
	/// empty.
	/// </summary>
	public static void Wake()
	{
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
		roots.Clear();
	}

	/// <summary>
	/// Also used on children: one hidden here stays inactive after its root wakes.
	/// </summary>
	private static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	private static GameObject Materials(GameObject go, string material)
	{
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(material);
		return go;
	}

	/// <summary>
	/// A bare text mesh under the parent, with no fields set.
	/// </summary>
	private static tk2dTextMesh Text(GameObject parent, string name)
	{
		return Add<tk2dTextMesh>(Make(name, parent));
	}

	private static tk2dSprite Sprite(GameObject parent, string name)
	{
		// Uses the shared atlas, so Register must have run.
		return Add<tk2dSprite>(Make(name, parent), "Collection", atlas);
	}

	/// <summary>
	/// A GUI-layer button, laid out in a row in front of its camera.
	/// </summary>
	private static tk2dButton Button(GameObject parent, string name, int slot)
	{
		// x is -4 plus the slot, so slot 3 lands at x = -1; the 0.8-wide colliders one unit apart
		// never overlap.
		GameObject button = Make(name, parent, new Vector3(-4f + slot, -2f, 0f));
		button.layer = GuiLayer;
		button.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
		return Add<tk2dButton>(button);
	}
}
