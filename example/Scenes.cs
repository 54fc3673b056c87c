// The scenes, built in code in place of the Unity scenes that are not in the repository: "MenuMain" and
// "level0" to "level23". Sprites, clips and textures are blank placeholders; the animator clips stand in
// for the scenes' animations and raise the events that the scripts name.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is the scene builder that Program hands to Host; each call creates the named scene's
/// objects and stores the ones the host drives in these static fields. Building the menu leaves the
/// level fields as they were, and building a level overwrites them.
/// </summary>
public static class Scenes
{
	// MenuMain
	public static MenuCtrl menu;
	/// <summary>
	/// Index i holds the button whose level is i; indices 0 to 11 sit in Row1, and 12 to 23 sit in
	/// Row2, which starts hidden.
	/// </summary>
	public static Levels[] levelButtons;
	public static LevelScoreText levelScore;

	// a level
	public static PlayerController player;
	public static CtrlInitMsg intro;
	public static GameObject hud, endGame, outOfFuel, levelFailed, tutorial, controlsChoice, pad, buttons, pauseScreen, cop, copter, car, scenery;
	public static PauseCtrl pause;
	public static ShadowCtrl shadow;
	public static Text scoreText;

	/// <summary>
	/// Screen point of the stick's centre; VirtualMove measures from its own transform, which
	/// BuildScreens puts here. Program's Tap at (240, 600) lies 450 above it, beyond VirtualMove's
	/// default radius of 100, so a tap does not grab the stick.
	/// </summary>
	public const float PadX = 240, PadY = 150;
	/// <summary>
	/// Distances along the track in z: coins fill z 3 up to but short of 27, the turbo pad lies at
	/// 30, the jump pad at 40 and the finish at 85.
	/// </summary>
	public const float CoinsFrom = 3, CoinsTo = 27, TurboZ = 30, JumpZ = 40, FinishZ = 85;

	/// <summary>
	/// Any name but "MenuMain" has its first five characters dropped and the rest parsed as the
	/// level index, so "level7" builds level 7; a tail that is not a number makes int.Parse throw.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "MenuMain") BuildMenu();
		else BuildLevel(int.Parse(name.Substring("level".Length)));
	}

	/// <summary>
	/// The parent is set before the position, and position is the world one, so x, y and z are
	/// world coordinates whatever the parent; a child meant to sit on its parent is given the
	/// parent's own coordinates.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x, float y, float z, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Ui(string name, Transform parent, params Type[] components)
	{
		var all = new Type[components.Length + 1];
		all[0] = typeof(RectTransform);
		components.CopyTo(all, 1);
		return Obj(name, parent, 0, 0, 0, all);
	}

	static Sprite Blank(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// Arguments come in fours: parameter, value, length in seconds and event name.
	/// Clips(levelsMenu, "shouldHide", false, 0.5f, "ActivateThis") adds one clip that sends
	/// ActivateThis 0.5 s of scaled time after shouldHide turns false. An existing Animator is
	/// reused, and with no clips the Animator only holds parameters.
	/// </summary>
	static Animator Clips(GameObject go, params object[] clips)
	{
		var anim = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
		for (int i = 0; i < clips.Length; i += 4)
			anim.AddClip((string)clips[i], clips[i + 1], Convert.ToSingle(clips[i + 2]), (string)clips[i + 3]);
		return anim;
	}

	/// <summary>
	/// The tag is set on the whole object, so one object carries one tag for all its colliders; the
	/// box is returned so that a caller can move its centre.
	/// </summary>
	static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, string tag)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		go.tag = tag;
		return box;
	}

	/// <summary>
	/// Every capsule is 1 high with its centre 0.3 up, so it spans y -0.2 to 0.8 about the object;
	/// at y 0.2 its bottom meets the floor's top at 0.
	/// </summary>
	static CharacterController Controller(GameObject go, float radius)
	{
		var cc = go.AddComponent<CharacterController>();
		cc.radius = radius;
		cc.height = 1;
		cc.center = new Vector3(0, 0.3f, 0);
		return cc;
	}

	static void BuildMenu()
	{
		// GameVar gets the two music clips, one medal texture for each of the 24 levels and a
		// banner.
		var gv = Obj("GameVar", null, 0, 0, 0, typeof(AudioSource)).AddComponent<GameVar>();
		gv.inGameMusic = new AudioClip { name = "inGame" };
		gv.menuMusic = new AudioClip { name = "menu" };
		gv.medals = new Texture2D[24];
		for (int i = 0; i < 24; i++) gv.medals[i] = new Texture2D(64, 64) { name = "medal" + i };
		gv.banner = new Texture2D(64, 64) { name = "banner" };
		Obj("Main Camera", null, 0, 0, -10, typeof(Camera)).tag = "MainCamera";

		Transform canvas = Ui("Canvas", null).transform;
		GameObject menuObj = Ui("MenuCtrl", canvas, typeof(AudioSource));
		menu = menuObj.AddComponent<MenuCtrl>();
		menu.mainMenuAnimator = Clips(Ui("MainMenu", canvas));
		menu.creditsMenuAnimator = Clips(Ui("CreditsMenu", canvas));
		GameObject levelsMenu = Ui("LevelsMenu", canvas, typeof(AudioSource));
		// When shouldHide turns false, ActivateThis reaches the LevelsMenu object, which also
		// holds LevelScoreText, half a second later.
		menu.levelsMenuAnimator = Clips(levelsMenu, "shouldHide", false, 0.5f, "ActivateThis");
		levelScore = levelsMenu.AddComponent<LevelScoreText>();
		levelScore.scoreText = Ui("LevelScoreText", levelsMenu.transform, typeof(Text)).GetComponent<Text>();
		menu.lvlGroup1 = (RectTransform)Ui("Row1", levelsMenu.transform).transform;
		menu.lvlGroup2 = (RectTransform)Ui("Row2", levelsMenu.transform).transform;
		menu.lvlGroup2.gameObject.SetActive(false);
		Sprite gold = Blank("gold"), silver = Blank("silver");
		levelButtons = new Levels[24];
		for (int i = 0; i < 24; i++)
		{
			GameObject button = Ui("Level" + i, i < 12 ? menu.lvlGroup1 : menu.lvlGroup2);
			levelButtons[i] = button.AddComponent<Levels>();
			levelButtons[i].level = i;
			Ui("White", button.transform, typeof(Image));
			Ui("Locked", button.transform, typeof(Image));
			Ui("Lvl", button.transform, typeof(Text)).GetComponent<Text>().text = "" + (i + 1);
			var coin = Ui("Coin", button.transform, typeof(Image)).AddComponent<LevelCoinSmall>();
			coin.level = i;
			coin.goldCoin = gold;
			coin.silverCoin = silver;
		}
		Obj("AdmobBanner", null, 0, 0, 0, typeof(AdmobBanner));
		Obj("ChartboostADs", null, 0, 0, 0, typeof(ChartboostADs));
	}

	/// <summary>
	/// Effects are made under the inactive Prefabs holder, so they stay inactive in the hierarchy
	/// and serve as templates.
	/// </summary>
	static GameObject Effect(string name, Transform prefabs)
	{
		return Obj(name, prefabs, 0, 0, 0, typeof(Explotion));
	}

	/// <summary>
	/// A wreck has a trigger box left Untagged, a Dummy child and its own Pow effect; the player's
	/// gets Prota and a "dead" sprite, the cop's gets ProtaCop without a sprite.
	/// </summary>
	static GameObject Wreck(string name, Transform prefabs, bool ofPlayer)
	{
		GameObject wreck = Obj(name, prefabs, 0, 0, 0, typeof(Rigidbody));
		Box(wreck, 1, 1, 1, true, "Untagged");
		GameObject dummy = Obj("Dummy", wreck.transform, 0.3f, -0.5f, -0.5f);
		GameObject pow = Effect("Pow", prefabs);
		if (ofPlayer)
		{
			var prota = wreck.AddComponent<Prota>();
			prota.dummy = dummy;
			prota.pow = pow;
			prota.dead = Blank("dead");
		}
		else
		{
			var prota = wreck.AddComponent<ProtaCop>();
			prota.dummy = dummy;
			prota.pow = pow;
		}
		return wreck;
	}

	static void Sides(Transform model, out GameObject left, out GameObject right)
	{
		left = Obj("DummyLeft", model, -0.4f, 0, -0.8f);
		right = Obj("DummyRight", model, 0.4f, 0, -0.8f);
	}

	/// <summary>
	/// The order matters: templates first so that the cars can take them, and the player before
	/// BuildScreens, which sets fields of player.
	/// </summary>
	static void BuildLevel(int n)
	{
		Transform prefabs = Obj("Prefabs", null, 0, 0, 0).transform;
		// Deactivated before any child is added, so none of the templates is active in the
		// hierarchy while it sits under this holder.
		prefabs.gameObject.SetActive(false);
		GameObject turbo = Effect("Turbo", prefabs), crash = Effect("Crash", prefabs), pow = Effect("Pow", prefabs);
		GameObject bulletHit = Effect("BulletHit", prefabs);
		// The bullet template: a kinematic Rigidbody and a 0.2 by 0.2 by 0.4 trigger tagged
		// Bullet, with its own explosion effect; the helicopter gets it as bulletPrefab.
		GameObject bulletObj = Obj("Bullet", prefabs, 0, 0, 0, typeof(Rigidbody));
		bulletObj.GetComponent<Rigidbody>().isKinematic = true;
		Box(bulletObj, 0.2f, 0.2f, 0.4f, true, "Bullet");
		bulletObj.AddComponent<Bullet>().explotion = Effect("Explotion", prefabs);

		// Five pieces 25 long with centres at z 2.5, 27.5, 52.5, 77.5 and 102.5 make one floor
		// from z -10 to 115, 20 wide, with its top at y 0.
		for (int i = 0; i < 5; i++)
			Box(Obj("Floor" + i, null, 0, -0.5f, -10 + 25 * i + 12.5f), 20, 1, 25, false, "Floor");

		// the player
		GameObject p = Obj("Player", null, 0, 0.2f, 0, typeof(AudioSource));
		p.tag = "Player";
		Controller(p, 0.5f);
		player = p.AddComponent<PlayerController>();
		p.AddComponent<CoinPickup>().SNDCoin = new AudioClip();
		p.AddComponent<OilPickup>().SNDOil = new AudioClip();
		player.sfxCaida = p.AddComponent<AudioSource>();
		player.sfxMotor = p.AddComponent<AudioSource>();
		player.sfxDerrape = p.AddComponent<AudioSource>();
		player.sfxTurbo = p.AddComponent<AudioSource>();
		player.sfxLevelFailed = p.AddComponent<AudioSource>();
		player.sfxDamage = p.AddComponent<AudioSource>();
		player.sfxChat = p.AddComponent<AudioSource>();
		player.playerObject3D = Obj("Model", p.transform, 0, 0.2f, 0);
		player.characterDrive = Obj("Driver", player.playerObject3D.transform, 0, 0.7f, 0);
		Sides(player.playerObject3D.transform, out player.dummyLeft, out player.dummyRight);
		player.turbo = turbo;
		player.crash = crash;
		player.pow = pow;
		player.bulletHit = bulletHit;
		player.characterBlow = Wreck("ProtaBlow", prefabs, true);
		player.chatList = new[] { Blank("lowFuel"), Blank("dead") };

		GameObject cam = Obj("Main Camera", null, -6, 10, -2.5f, typeof(Camera));
		cam.tag = "MainCamera";
		cam.AddComponent<CameraFollow>().target = p.transform;
		shadow = Obj("Shadow", null, 0, 0.02f, 0).AddComponent<ShadowCtrl>();
		shadow.player = p;
		shadow.shadow = Obj("ShadowSprite", shadow.transform, 0, 0.02f, 0);
		GameObject lives = Obj("CanvasLives", null, 0, 2.3f, 0);
		lives.AddComponent<LivesCtrl>().player = p;
		player.CanvasLives = lives;
		player.livesAnimator = Clips(Ui("Lives", lives.transform));

		// the track
		int coins = GameVar.levelCoinMax[n];
		for (int i = 0; i < coins; i++)
			Box(Obj("Coin" + i, null, 0, 0.5f, CoinsFrom + (CoinsTo - CoinsFrom) * i / coins, typeof(CoinRotator)), 0.5f, 0.5f, 0.5f, true, "Coin");
		Box(Obj("Oil", null, 0, 0.5f, 15, typeof(OilRotator)), 0.5f, 0.5f, 0.5f, true, "Oil");
		// The turbo and jump pads are triggers spanning the whole 20-wide floor.
		Box(Obj("TurboPad", null, 0, 0.25f, TurboZ), 20, 0.5f, 1, true, "Turbo");
		Box(Obj("JumpPad", null, 0, 0.25f, JumpZ), 20, 0.5f, 1, true, "TurboJump");
		Box(Obj("Wall", null, -4.5f, 1, 50), 1, 2, 2, false, "Wall");
		Box(Obj("Finish", null, 0, 5, FinishZ), 20, 10, 1, true, "Finish");
		scenery = Obj("Scenery", null, 0, 0, 0);
		Obj("Building0", scenery.transform, -8, 0, 20, typeof(pb_Object));
		// Block and Building1 both get the world point (8, 0, 40), so Building1 sits at its
		// parent's origin; RebuildMeshOnWake goes on the Scenery root above both buildings.
		Obj("Building1", Obj("Block", scenery.transform, 8, 0, 40).transform, 8, 0, 40, typeof(pb_Object));
		scenery.AddComponent<RebuildMeshOnWake>();

		// the police car and its activator
		cop = Obj("Cop", null, -3, 0.2f, 0, typeof(AudioSource));
		Controller(cop, 0.5f);
		Box(cop, 1.2f, 1, 1.2f, true, "Cop").center = new Vector3(0, 0.3f, 0);
		var copCtrl = cop.AddComponent<CopController>();
		copCtrl.Player = p;
		copCtrl.turbo = turbo;
		copCtrl.crash = crash;
		copCtrl.pow = pow;
		copCtrl.sfxTurbo = new AudioClip();
		copCtrl.playerObject3D = Obj("Model", cop.transform, -3, 0.2f, 0);
		copCtrl.characterDrive = Obj("Driver", copCtrl.playerObject3D.transform, -3, 0.9f, 0);
		Sides(copCtrl.playerObject3D.transform, out copCtrl.dummyLeft, out copCtrl.dummyRight);
		copCtrl.characterBlow = Wreck("CopBlow", prefabs, false);
		Box(Obj("CopActivator", null, 0, 5, 10), 20, 10, 1, true, "Untagged").gameObject.AddComponent<CopActivator>().Cop = cop;

		// the helicopter and its activator
		copter = Obj("Helicopter", null, -3, 0.2f, 55, typeof(AudioSource));
		Controller(copter, 0.5f);
		var heli = copter.AddComponent<CopterController>();
		heli.Player = p;
		heli.playerObject3D = Obj("Model", copter.transform, -3, 0.2f, 55);
		heli.Heli1 = Obj("Rotor1", heli.playerObject3D.transform, -3, 1.2f, 55).transform;
		heli.Heli2 = Obj("Rotor2", heli.playerObject3D.transform, -3, 1.2f, 53.5f).transform;
		heli.wLeft = Obj("GunLeft", copter.transform, -3.3f, 0.2f, 56);
		heli.wRight = Obj("GunRight", copter.transform, -2.7f, 0.2f, 56);
		heli.bulletPrefab = bulletObj;
		heli.sfxShoot = new AudioClip();
		Box(Obj("CopterActivator", null, 0, 5, 70), 20, 10, 1, true, "Untagged").gameObject.AddComponent<CopterActivator>().Copter = copter;

		// the traffic car, driving between its two nodes
		car = Obj("TrafficCar", null, 0, 0.2f, 20);
		Controller(car, 0.5f);
		var human = car.AddComponent<CarHuman>();
		human.Nodes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			human.Nodes[i] = Obj("Node" + i, null, 0, 0, i == 0 ? 60 : 20);
			Box(Obj("CarFlag" + i, null, 0, 0.5f, i == 0 ? 60 : 20), 2, 2, 2, true, "CarFlag");
		}

		BuildScreens(n);
		Obj("AdmobBanner", null, 0, 0, 0, typeof(AdmobBanner));
	}

	/// <summary>
	/// CtrlMsgs is added before the Text child, since the TextWriter there looks for it up its
	/// parents in Awake; the TapContainer stays hidden until that TextWriter sets showTap. When
	/// shouldHide turns true, ReadyToEnd follows 0.3 s later.
	/// </summary>
	static GameObject MessageBox(string name, Transform parent)
	{
		GameObject box = Ui(name, parent);
		Clips(box, "shouldHide", true, 0.3f, "ReadyToEnd");
		var ctrl = box.AddComponent<CtrlMsgs>();
		ctrl.TapContainer = Ui("TapContainer", box.transform);
		ctrl.TapContainer.SetActive(false);
		Ui("Text", box.transform, typeof(Text), typeof(TextWriter));
		Ui("Face", box.transform, typeof(Image)).AddComponent<MsgSprites>().sprs = new[] { Blank(name + "0"), Blank(name + "1"), Blank(name + "2") };
		return box;
	}

	/// <summary>
	/// The returned holder starts inactive, and it is the holder whose activeSelf Program checks;
	/// the clip sits on the inner Panel, sending HideCompleted 0.3 s after shouldHide turns true,
	/// and the MessageCtrl there points back at the given controller.
	/// </summary>
	static GameObject Panel(string name, Transform parent, GameObject controller)
	{
		GameObject holder = Ui(name, parent);
		GameObject panel = Ui("Panel", holder.transform);
		Clips(panel, "shouldHide", true, 0.3f, "HideCompleted");
		panel.AddComponent<MessageCtrl>().Controller = controller;
		holder.SetActive(false);
		return holder;
	}

	static void BuildScreens(int n)
	{
		Transform canvas = Ui("Canvas", null).transform;

		// the HUD, shown by Ready/Go
		hud = Ui("HUDGame", canvas);
		var bar = Ui("CoinBar", hud.transform).AddComponent<BarControl>();
		bar.isCoin = true;
		bar.image = (RectTransform)Ui("Fill", bar.transform).transform;
		bar = Ui("FuelBar", hud.transform).AddComponent<BarControl>();
		bar.isFuel = true;
		bar.image = (RectTransform)Ui("Fill", bar.transform).transform;
		Ui("FPS", hud.transform, typeof(Text)).AddComponent<HUDFPS>().uitext = hud.transform.FindChild("FPS").GetComponent<Text>();
		Ui("Score", hud.transform, typeof(Text), typeof(Scoring));
		pad = Ui("VirtualPad", hud.transform, typeof(VirtualMove));
		// VirtualMove takes this position as the stick's centre, so HoldStick's offsets from PadX
		// and PadY are measured from it.
		pad.transform.position = new Vector3(PadX, PadY, 0);
		buttons = Ui("VirtualButtons", hud.transform, typeof(VirtualButtons));
		var controls = Ui("Controls", hud.transform).AddComponent<ControlsCtrl>();
		controls.VirtualPad = pad;
		controls.VirtualButtons = buttons;
		pause = Ui("Pause", hud.transform).AddComponent<PauseCtrl>();
		pause.VirtualPad = pad;
		pause.VirtualButtons = buttons;
		pauseScreen = pause.pauseScreen = Ui("PauseScreen", canvas);
		var change = pauseScreen.AddComponent<ChangeControls>();
		change.VirtualPad = pad;
		change.VirtualButtons = buttons;
		pauseScreen.SetActive(false);
		player.chat = Ui("Chat", hud.transform, typeof(Image));
		player.chat.SetActive(false);

		// the intro: dialogue, tutorial, control choice and Ready/Go
		// The boxes come before their controller, so that their sprites are set up before it starts.
		GameObject protaMsg = MessageBox("ProtaMsg", canvas), enemMsg = MessageBox("EnemMsg", canvas);
		GameObject initMsg = Ui("InitMsg", canvas);
		protaMsg.GetComponent<CtrlMsgs>().InitMsg = enemMsg.GetComponent<CtrlMsgs>().InitMsg = initMsg;
		intro = initMsg.AddComponent<CtrlInitMsg>();
		intro.showDialogs = true;
		intro.showMsg = n == 0;
		intro.ProtaMsg = protaMsg;
		intro.EnemMsg = enemMsg;
		intro.TapMsg = Ui("TapMsg", canvas);
		// The three arrays have one entry per line and line up by index; ProtaMsg appears twice.
		intro.gameMsgs = new[] { protaMsg, enemMsg, protaMsg };
		intro.textMsg = new[] { "Level " + (n + 1) + ". The cops are on to us.", "Stop right there!", "Not today. Hold on!" };
		intro.charFrame = new[] { 0, 1, 2 };
		tutorial = intro.MessageTutorial = Panel("MessageTutorial", canvas, initMsg);
		controlsChoice = intro.Controls = Panel("ControlsChoice", canvas, initMsg);
		GameObject ready = Ui("GameReadyGO", canvas, typeof(AudioSource));
		var readyGo = ready.AddComponent<ReadyGOGO>();
		readyGo.HUDGame = hud;
		readyGo.isReadyAnim = true;
		// One Animator plays both stages: showReady turning true sends StartGOGOGO 0.8 s later,
		// and showGOGOGO turning true sends StartGame 0.8 s later; both sounds use the one
		// AudioSource.
		readyGo.readyAnimator = readyGo.gogogoAnimator = Clips(ready, "showReady", true, 0.8f, "StartGOGOGO", "showGOGOGO", true, 0.8f, "StartGame");
		readyGo.sfxReady = readyGo.sfxGo = ready.GetComponent<AudioSource>();
		intro.GameReadyGO = ready;
		ready.SetActive(false);

		// the end screen
		endGame = Ui("EndGame", canvas);
		var end = endGame.AddComponent<CtrlEndGame>();
		end.hudCanvas = hud;
		GameObject clear = Ui("LevelClear", endGame.transform);
		// The end screen runs as a chain of clips: showLevelClear turning true sends ShowCoin to
		// LevelClear after 1 s, and showCoin turning true sends ShowScore to Coin after 0.5 s;
		// each of these objects has a CtrlEndGameChild pointing back at EndGame.
		end.levelClearAnimator = Clips(clear, "showLevelClear", true, 1.0f, "ShowCoin");
		clear.AddComponent<CtrlEndGameChild>().ctrlEndGame = endGame;
		end.coinAndLight = Ui("CoinAndLight", endGame.transform);
		GameObject coin = Ui("Coin", end.coinAndLight.transform, typeof(Image));
		end.coinAnimator = Clips(coin, "showCoin", true, 0.5f, "ShowScore");
		coin.AddComponent<CtrlEndGameChild>().ctrlEndGame = endGame;
		var endCoin = coin.AddComponent<EndGameCoin>();
		endCoin.goldCoin = Blank("gold");
		endCoin.silverCoin = Blank("silver");
		endCoin.LightCanvas = Ui("Light", end.coinAndLight.transform);
		end.coinAndLight.SetActive(false);
		end.scoreContainer = Ui("ScoreContainer", endGame.transform, typeof(AudioSource));
		scoreText = Ui("ScoreText", end.scoreContainer.transform, typeof(Text)).GetComponent<Text>();
		end.scoreContainer.AddComponent<CtrlEndGameChildScore>().scoreText = scoreText;
		end.scoreContainer.SetActive(false);
		end.socialContainer = Ui("Social", endGame.transform);
		end.socialContainer.SetActive(false);
		endGame.SetActive(false);
		player.endGame = endGame;

		// the losing screens
		levelFailed = player.levelFailed = Ui("LevelFailed", canvas);
		levelFailed.SetActive(false);
		outOfFuel = player.outOfFuel = Ui("OutOfFuel", canvas);
		// A clip with no parameter plays each time OutOfFuel becomes active, sending
		// ShowLevelFailed to it 1 s of scaled time later; CtrlOutOfFuel on it holds the
		// LevelFailed screen.
		Clips(outOfFuel, null, null, 1.0f, "ShowLevelFailed");
		var fuel = outOfFuel.AddComponent<CtrlOutOfFuel>();
		fuel.LevelFailed = levelFailed;
		fuel.HUDGame = hud;
		outOfFuel.SetActive(false);
		// The HUD is hidden last, after all its parts are wired; ReadyGOGO holds it as HUDGame.
		hud.SetActive(false);
	}
}
