// The start: does the engine's part and no more. It registers and builds the two levels as their
// scenes would (objects, components, the fields an inspector sets, prefabs), then runs the game on
// typed commands, one a line, printing after each one line of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Each command steps the game by this many seconds. It equals the engine's fixed step, so
	/// while the time scale is 1 each Frame call runs exactly one FixedUpdate pass before Update.
	/// </summary>
	const float frame = 0.02f;

	/// <summary>
	/// These are the objects Screen reports as panels when they are active. Each level builder
	/// replaces this array, so it belongs to the level built last.
	/// </summary>
	static GameObject[] panels;

	/// <summary>
	/// Start has to run before the first command, because Screen reads the panels that a level
	/// builder sets.
	/// </summary>
	public static void Main(){
		Start();
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
	}

	/// <summary>
	/// The levels are registered in index order, so level 0 is the main menu and level 1 is the
	/// game. The first level is built, then one frame runs, so every script's Start has run before
	/// the first command is read.
	/// </summary>
	public static void Start(){
		Engine.levels.Add(new KeyValuePair<string, Action>("main menu", MainMenu));
		Engine.levels.Add(new KeyValuePair<string, Action>("game", Game));
		Engine.Load(0);
		Engine.Frame(frame);
	}

	/// <summary>
	/// One frame runs after the command and before the screen line is built, so the game has
	/// reacted to it. The wait and key commands run their own frames and return early. Unknown and
	/// unreadable commands return with no frame at all. For example, "tap start" sends OnPress
	/// true, OnPress false and OnClick to the object named start, then steps 0.02 seconds.
	/// </summary>
	public static string Run(string line){
		// Repeated spaces give no empty words, so "tap  start" still has two words. A blank line
		// gives none and gets the unknown-command reply.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			// The object is looked up for any command that has a second word, even wait or tilt
			// where that word is a number. Only the button commands use it.
			GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
			switch (words.Length == 0 ? "" : words[0]){
			case "wait":
				// Whole frames are stepped until the given seconds have passed. "wait 0.05" runs
				// three frames, with t at 0, 0.02 and 0.04, and a zero or negative time runs none.
				for (float t = 0; t < Number(words[1]); t += frame) Engine.Frame(frame);
				return Screen();
			case "tilt":
				// The tilt stays set until the next tilt command. Fewer than three numbers gives
				// "cannot read" and no frame.
				Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				break;
			case "key":
				// The key is held for exactly one Frame call. So "key Escape" makes
				// GetKeyDown(KeyCode.Escape) true during that frame's fixed steps and Update, and
				// false afterwards.
				Input.keyDown = words[1];
				Engine.Frame(frame);
				Input.keyDown = null;
				return Screen();
			case "tap": case "press": case "release": case "drag":
				// A name that matches no object is reported without running a frame.
				if (target == null) return "no object " + words[1] + " to " + words[0];
				// A tap sends press, release and click in that order. Press and release each send
				// one message, so a button can be held down across waits.
				if (words[0] == "tap" || words[0] == "press") target.SendMessage("OnPress", true);
				if (words[0] == "tap" || words[0] == "release") target.SendMessage("OnPress", false);
				if (words[0] == "tap") target.SendMessage("OnClick", null);
				// Only the horizontal distance is sent. With default sensitivity, "drag wheel 50"
				// lowers the wheel's steer value by 0.5.
				if (words[0] == "drag") target.SendMessage("OnDrag", new Vector2(Number(words[2]), 0));
				break;
			default:
				return "unknown command: " + line;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException){
			// Only a number that does not parse, or a missing word, is caught here. No frame runs
			// after it.
			return "cannot read: " + line;
		}
		// Commands that only set input or send button messages take effect through this frame.
		Engine.Frame(frame);
		return Screen();
	}

	/// <summary>
	/// Parsing uses the invariant culture, so 0.5 reads the same whatever the machine's locale.
	/// </summary>
	static float Number(string word){ return float.Parse(word, CultureInfo.InvariantCulture); }

	static string Screen(){
		// Panels are listed in array order, and only while active in the hierarchy, so a panel
		// under an inactive parent is left out.
		string screen = Application.loadedLevelName + " | panels:" + string.Concat(panels.Where(p => p.activeInHierarchy).Select(p => " " + p.name))
			+ " | labels:" + string.Concat(UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Select(l => " " + l.name + "=" + l.text));
		// The managers' counters are read only in the level named game.
		if (Application.loadedLevelName != "game") return screen;
		GameManager game = GameManager.instance;
		BonusManager bonus = BonusManager.instance;
		// F2 prints hp and bonus charge with two decimals, so 0.8 shows as 0.80. Lane is the
		// player car's track, 0 to 3.
		return screen + string.Format(CultureInfo.InvariantCulture, " | score {0} hp {1:F2} coins {2} lane {3} traffic {4} lives {5} nukes {6} nitros {7} bonus charge {8:F2}",
			game.score, game.playerHP, game.coins, game.playerCarBehaviour.track, MobBehaviour.activeMobs.Count, bonus.livesNumber, bonus.nukesNumber, bonus.nitrosNumber, bonus.bonusPowerCharge);
	}

	/// <summary>
	/// The object is placed at (x, 0, z) in its parent's space, or in world space when there is no
	/// parent. Its height is zero.
	/// </summary>
	static GameObject New(string name, GameObject parent, float x = 0, float z = 0){
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, 0, z);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new(){ return g.AddComponent<T>(); }

	/// <summary>
	/// Every button built here carries a UIPlaySound next to its own behaviour.
	/// </summary>
	static T Button<T>(string name, GameObject parent) where T : MonoBehaviour, new(){
		GameObject g = New(name, parent);
		Add<UIPlaySound>(g);
		return Add<T>(g);
	}

	/// <summary>
	/// When tapped, the UIButtonMessage forwards the click by calling functionName on target.
	/// </summary>
	static UIButtonMessage Button(string name, GameObject parent, GameObject target, string functionName){
		UIButtonMessage button = Button<UIButtonMessage>(name, parent);
		button.target = target;
		button.functionName = functionName;
		return button;
	}

	static MenuButtons MenuButton(string name, GameObject parent){
		MenuButtons button = Button<MenuButtons>(name, parent);
		// The object's name must be a ButtonType member, because it is parsed into buttonType. Any
		// other name throws while the level is being built.
		button.buttonType = (MenuButtons.ButtonType)Enum.Parse(typeof(MenuButtons.ButtonType), name);
		return button;
	}

	static UILabel Label(string name, GameObject parent, string text = ""){
		UILabel label = Add<UILabel>(New(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// The engine's overlap test treats this collider as a box of the given size, centred on the
	/// object.
	/// </summary>
	static GameObject Box(string name, GameObject parent, float x, float z, Vector3 size){
		GameObject g = New(name, parent, x, z);
		Add<Collider>(g).size = size;
		return g;
	}

	/// <summary>
	/// The Rigidbody is what lets this car's collider raise OnCollisionEnter, because the engine's
	/// overlap test skips pairs that have no Rigidbody.
	/// </summary>
	static GameObject Car(string name){
		GameObject car = Box(name, null, 0, 0, new Vector3(1, 1, 2));
		Add<Rigidbody>(car);
		Add<MeshRenderer>(New("body", car));
		return car;
	}

	/// <summary>
	/// This runs each time level 0 loads.
	/// </summary>
	static void MainMenu(){
		Add<MusicManager>(New("music", null)).gameObject.AddComponent<AudioSource>();

		GameObject plugins = New("plugins", null);
		Add<AdMobController>(plugins);
		Add<ShopController>(plugins);
		Add<VungleController>(plugins);
		Add<PlayHavenController>(plugins);
		Add<ChartboostController>(plugins);

		LoopTrack loop = Add<LoopTrack>(New("camera", null, 0, -5));
		Add<Camera>(loop.gameObject);
		loop.loopObject = New("road", null).transform;
		loop.speed = 10;

		GameObject ui = New("UI Root", null);
		PanelCash cash = Add<PanelCash>(New("cash", ui));
		cash.coins = Label("coins", cash.gameObject);
		cash.lives = Label("lives", cash.gameObject);
		cash.nukes = Label("nukes", cash.gameObject);
		cash.nitros = Label("nitros", cash.gameObject);

		GameObject main = New("main", ui);
		PanelMenu menu = Add<PanelMenu>(main);
		Button<StartButton>("start", main);
		MenuButton("shop", main);
		Button<UpgradeCarButton>("upgradecar", main);
		GameObject sound = Button<SoundButton>("sound", main).gameObject;
		// The on and off markers are children of the sound button, so PanelMenu.UpdateButtons can
		// show the one that matches the stored sound setting.
		menu.soundOn = New("on", sound);
		menu.soundOff = New("off", sound);
		Button<HideMeAfterClick>("freecoins", main);
		Button<ButtonVideos>("video", main);
		// The store that runs: after a reload, the one kept from the first load.
		Button("restore", main, ((Component)UnityEngine.Object.FindObjectOfType(typeof(ShopController))).gameObject, "RestorePurchases");
		Add<RevivesHuehue>(main).text = Label("revives", main);

		GameObject shop = New("shoppanel", ui);
		ShopPanel shopPanel = Add<ShopPanel>(shop);
		// Four car models are built, each next to a MenuButton named car0 to car3.
		shopPanel.carSelection = new GameObject[4];
		for (int i = 0; i < 4; i++){
			shopPanel.carSelection[i] = New("model" + i, shop);
			Add<MeshRenderer>(shopPanel.carSelection[i]);
			MenuButton("car" + i, shop);
		}
		shopPanel.buyButton = MenuButton("buy", shop).gameObject;
		shopPanel.priceTag = Label("price", shop, "5000");
		shopPanel.powerups = new[] { "doublescore", "shield", "boost" }.Select(n => MenuButton(n, shop).gameObject).ToArray();
		// Each powerup button starts showing its OFF child, with its ON child hidden.
		foreach (GameObject powerup in shopPanel.powerups){
			New("ON", powerup).SetActive(false);
			New("OFF", powerup);
		}

		GameObject race = New("race", ui);
		string[] steering = { "tilt", "arrows", "wheel" };
		// The buttons named tilt, arrows and wheel get steering codes 0, 1 and 2 in that order.
		for (int i = 0; i < 3; i++) Button<SteeringButton>(steering[i], race).steering = i;
		MenuButton("play", race);

		// Passing true includes inactive children, so every MenuButtons under the UI root gets the
		// shop and main panels and the same car model array.
		foreach (MenuButtons button in ui.transform.GetComponentsInChildren<MenuButtons>(true)){
			button.shop = shop;
			button.main = main;
			button.carSelection = shopPanel.carSelection;
		}

		// This order fixes PanelSwitcher's indexes: 0 main, 1 shoppanel, 2 upgrade, 3 panel3, 4
		// panel4, 5 race.
		panels = new[] { main, shop, New("upgrade", ui), New("panel3", ui), New("panel4", ui), race };
		Add<PanelSwitcher>(ui).panels = panels;
		// Only main and shoppanel stay active after building.
		foreach (GameObject panel in panels.Skip(2)) panel.SetActive(false);
		// A new array is built after the switcher took the old one. So Screen reports cash, but
		// ShowPanel never hides it.
		panels = panels.Concat(new[] { cash.gameObject }).ToArray();
	}

	/// <summary>
	/// Objects passed to Engine.Prefab leave the level's object list, so they get no messages or
	/// collisions themselves.
	/// </summary>
	static void Game(){
		GameObject camera = New("Main Camera", null);
		Add<Camera>(camera);
		Add<StraightEndlessCamera>(camera);

		GameManager game = Add<GameManager>(New("GameManager", null));
		game.speed = 10;
		game.carPrefabs = new GameObject[4];
		for (int i = 0; i < 4; i++){
			game.carPrefabs[i] = Engine.Prefab(Car("car" + i));
			game.carPrefabs[i].tag = "Player";
			Add<CarBehaviour>(game.carPrefabs[i]);
		}

		GameObject coin = Box("coin", null, 0, 0, new Vector3(0.6f, 0.6f, 0.6f));
		Add<CoinBehaviour>(coin);
		Add<MeshRenderer>(New("monetka", coin));
		Add<ParticleSystem>(New("particle", coin));

		MobManager mobs = Add<MobManager>(New("MobManager", null));
		mobs.mobs = new[] { new MobManager.Mob { length = 4, probabilityWeight = 0.3f }, new MobManager.Mob { length = 2, probabilityWeight = 0.7f } };
		foreach (MobManager.Mob mob in mobs.mobs){
			// A length above 3 gives the truck model, so the first mob is a truck and the second a
			// sedan.
			mob.mobPrefab = Engine.Prefab(Car(mob.length > 3 ? "truck" : "sedan"));
			Add<AudioSource>(mob.mobPrefab);
		}
		mobs.explosion = Engine.Prefab(New("explosion", null));
		Add<ParticleSystem>(mobs.explosion);
		// Making coin a template takes its child objects out of the level too. GenerateMobs below
		// is handed the same template.
		mobs.coinPrefab = Engine.Prefab(coin);
		mobs.ratios = new[] { 0.5f, 0.5f, 0.4f, 0.3f };
		mobs.generationSpaceStep = 20;

		BonusManager bonus = Add<BonusManager>(New("BonusManager", null));
		SoundManager sounds = Add<SoundManager>(New("SoundManager", null));
		// Each sound is its own AudioSource on a child of the SoundManager.
		sounds.deathSound = Add<AudioSource>(New("deathsound", sounds.gameObject));
		sounds.hitSound = Add<AudioSource>(New("hitsound", sounds.gameObject));
		sounds.coinSound = Add<AudioSource>(New("coinsound", sounds.gameObject));

		GameObject ui = New("UI Root", null);
		HUD hud = Add<HUD>(ui);
		hud.hud = New("hud", ui);
		// When clicked, nuke and nitro send UseNuke and UseNitro to the BonusManager object.
		Button("nuke", hud.hud, bonus.gameObject, "UseNuke");
		Button("nitro", hud.hud, bonus.gameObject, "UseNitro");
		hud.powerupIcons = new[] { New("lifeicon", hud.hud), New("nukeicon", hud.hud), New("nitroicon", hud.hud) };
		PlayerInput input = Add<PlayerInput>(New("PlayerInput", null));
		input.arrows = new[] { Button<ArrowButton>("left", hud.hud), Button<ArrowButton>("right", hud.hud) }.Select(a => a.gameObject).ToArray();
		// While held, left sets the button direction to -1 and right sets it to +1.
		input.arrows[0].GetComponent<ArrowButton>().direction = -1;
		input.arrows[1].GetComponent<ArrowButton>().direction = 1;
		// The arrows start hidden, while the wheel is left active.
		foreach (GameObject arrow in input.arrows) arrow.SetActive(false);
		input.wheel = Button<TouchSteering>("wheel", hud.hud).gameObject;
		hud.pause = New("pause", ui);
		hud.pause.SetActive(false);
		// The revive button sends UseLife, carries its count label as a child, and starts hidden.
		hud.reviveButton = Button("revive", ui, bonus.gameObject, "UseLife").gameObject;
		hud.reviveText = Label("count", hud.reviveButton);
		hud.reviveButton.SetActive(false);
		panels = new[] { hud.hud, hud.pause, hud.reviveButton };

		GameObject road = New("road", null);
		GenerateMobs generate = Add<GenerateMobs>(road);
		generate.coinPrefab = coin;
		generate.coinGenerationPresets = new Transform[2];
		for (int p = 0; p < 2; p++){
			generate.coinGenerationPresets[p] = New("preset" + p, road).transform;
			// Each preset gets six spots, 4 apart in z from -4905 to -4885. Preset 0 puts every
			// spot in track 2. Preset 1 alternates, using track 2 for even i and track 3 for odd
			// i.
			for (int i = 0; i < 6; i++) New("spot", generate.coinGenerationPresets[p].gameObject, MobManager.TrackToX(2 + p * (i % 2)), -4905 + 4 * i);
		}
		// The two barriers sit at x -3.3 and 3.3, 20 behind the first coin spot in z.
		Add<RoadBarrierBehaviour>(Box("barrier", road, -3.3f, -4925, new Vector3(1.2f, 1, 0.5f)));
		Add<RoadBarrierBehaviour>(Box("barrier", road, 3.3f, -4925, new Vector3(1.2f, 1, 0.5f)));
	}
}
