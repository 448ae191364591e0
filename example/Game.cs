// The host's part, which Unity plays for the real game: it builds each of the five levels of the
// main game when Application.LoadLevel asks for it, with the objects that the scripts use and the
// numbers that Unity's Inspector would hold. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Seconds of scaled game time since the last Count message. It is reset to 0 when it fires and
	/// again at the end of BuildGame, so each new game's countdown starts from zero whatever level
	/// 2 time had built up before.
	/// </summary>
	static float countdownClock;

	public static void Start()
	{
		// This is ten times the stub's default of 9.81 downward. The scene is measured in hundreds
		// of units: the orthographic size of 250 shows 500 units from bottom to top.
		Physics.gravity = new Vector3(0, -100, 0);
		// The builder must be registered before the first LoadLevel call, or scene 0 would load
		// without its objects. The closing Engine.Frame call skips Game.Frame's countdown step.
		Engine.levelBuilder = Build;
		Application.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>A frame, with the Count calls that the countdown's animation makes once a second.</summary>
	public static void Frame(float dt = 1 / 30f)
	{
		// The clock is scaled by Time.timeScale, so a time scale of 0 holds the countdown still.
		countdownClock += dt * Time.timeScale;
		GameObject countdown = GameObject.Find("countdown");
		// The countdown object exists only in level 2, and the clock is then set to 0 rather than
		// reduced by 1. At the default 1/30 s frame and a time scale of 1, Count is sent about
		// every 30 frames.
		if (countdown != null && countdownClock >= 1)
		{
			countdownClock = 0;
			countdown.SendMessage("Count");
		}
		// The engine frame runs after Count is sent, so the message's effects show up in this same
		// frame.
		Engine.Frame(dt);
	}

	/// <summary>
	/// Every level gets a gesture reader, a main camera and an iris; indices outside 0 to 4 get
	/// nothing more. The camera sits at x 50, y 20, and objects meant for the middle of the view
	/// use those coordinates.
	/// </summary>
	static void Build(int level)
	{
		Debug.Log("Level " + level + " loaded");
		new GameObject("FingerGestures").AddComponent<FingerGestures>();
		// The MainCamera tag is what Camera.main searches for, and Program's screen points depend
		// on finding it.
		Camera cam = Make("Main Camera", null, 50, 20, -500, "MainCamera").AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 250;
		// The iris sits at z -50, between the camera at -500 and the scene at z 0 and above. It is
		// handed to the script of each level.
		GameObject iris = Make("iris", null, 50, 20, -50);
		iris.AddComponent<Animation>();
		if (level == 0)
		{
			loadgame splash = Make("splash", null, 50, 20, 0).AddComponent<loadgame>();
			splash.iris = iris;
			splash.loading = Make("loading", null, 50, 20, 0);
		}
		else if (level == 1)
		{
			titleScreenTouchScript title = Make("title", null, 50, 20, 0).AddComponent<titleScreenTouchScript>();
			title.iris = iris;
			// Label names each object after its key. This lets GameObject.Find, and so Program's
			// tap command, reach the button by that word.
			Label("start", null, 50, 0);
			Label("Leaderboard", null, 50, -100);
		}
		else if (level == 2) BuildGame(cam.gameObject, iris);
		else if (level == 3)
		{
			spinningPaper paper = Make("gameOver", null, 50, 20, 0).AddComponent<spinningPaper>();
			paper.iris = iris;
			paper.paper = Make("paper", null, 50, 20, 10);
			paper.paper.AddComponent<Renderer>();
			// Both texts are children of paper, so they move with it.
			paper.scoreText = Text("score", paper.paper.transform, 50, 100);
			paper.hiscoretext = Text("hiscore", paper.paper.transform, 50, 50);
			// The two buttons sit 100 units either side of the camera's x of 50.
			Label("restart", null, -50, -100);
			Label("Leaderboard", null, 150, -100);
		}
		else if (level == 4)
		{
			GameObject board = Make("leaderboard", null, 50, 20, 0);
			board.AddComponent<facebookTouchScript>().iris = iris;
			Text("a", null, 50, 200);
			Text("b", null, 50, 150);
			Text("c", null, 50, 100);
			Make("3", null, 50, 0, 0).AddComponent<Renderer>();
			Label("restart", null, 50, -150);
			board.AddComponent<getFacebookPics>().urlPrefix = Facebook.graphUrl;
		}
	}

	static void BuildGame(GameObject cam, GameObject iris)
	{
		GameObject managerObject = Make("GameManager", null, 0, 0, 0);
		managerObject.AddComponent<AudioSource>();
		gameManager gm = managerObject.AddComponent<gameManager>();
		Make("!_DO_NOT_DESTROY", null, 0, 0, 0);
		Make("ui", null, 0, 0, 0);
		gm.gameCam = cam;
		gm.iris = iris;
		gm.soundSwitch = true;
		gm.levelPassScores = new[] { 3, 6, 10, 15, 20, 30 };
		// Ranges turns each pair into a Vector3 with the pair in x and y. For example, speedRange
		// becomes (40,70,0), (45,80,0) and so on up to (65,120,0). All five tables have six
		// entries, the same count as levelPassScores.
		gm.emitterRange = Ranges(0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6);
		gm.speedRange = Ranges(40, 70, 45, 80, 50, 90, 55, 100, 60, 110, 65, 120);
		gm.typeRange = Ranges(0, 1, 0, 2, 0, 3, 0, 4, 0, 4, 0, 4);
		gm.timeRange = Ranges(1, 2, 1, 2, 0.8f, 1.6f, 0.7f, 1.4f, 0.6f, 1.2f, 0.5f, 1);
		gm.numRange = Ranges(2, 4, 2, 5, 3, 6, 3, 7, 4, 8, 4, 9);
		gm.levels = new[] { Engine.Prefab("level1") };
		gm.scenes = new[] { Engine.Prefab("menuScene") };
		Label("start", gm.scenes[0].transform, 50, 0);

		gm.game = Make("game", null, 0, 0, 0);
		Transform game = gm.game.transform;
		// Body gives the group a mass of 100000 and a drag of 5. Forces barely move it, and the
		// stub's Step keeps 1 - 5/30, about 0.83, of its speed each 1/30 s.
		gm.leftFollow = Body("firemen", game, -60, -120, "firemen");
		Transform left = gm.leftFollow.transform;
		GameObject trampoline = Make("trampolineRigged", left, -60, -100, 0, "Player");
		Box(trampoline, 120, 20);
		trampoline.AddComponent<Animation>();
		Make("ultrafiremanA", left, -120, -130, 0, "firemen").AddComponent<Animation>();
		Make("ultrafiremanB", left, 0, -130, 0, "firemen").AddComponent<Animation>();
		Make("DizzyPositionA", left, -120, -80, 0);
		Make("DizzyPositionB", left, 0, -80, 0);
		gm.rightFollow = Body("ambulanceGroup", game, 300, -130, null);
		Transform right = gm.rightFollow.transform;
		GameObject ambulance = Make("ambulance", right, 300, -140, 0, "ambulence");
		Box(ambulance, 160, 40);
		ambulance.AddComponent<Animation>();
		Make("ambulanceAttach", right, 300, -130, 0).AddComponent<Animation>();
		Make("DizzyPositionC", right, 300, -80, 0);
		Transform pool = Make("newpool", right, 280, -110, 0).transform;
		gm.catchObj = Make("Clean", pool, 280, -110, 0, "catch");
		Box(gm.catchObj, 80, 20);
		Make("waterColor", pool, 280, -110, 1).AddComponent<Animation>();
		Make("poopFumesPosition", pool, 280, -100, 0);
		Make("splashA", pool, 250, -105, 0);
		Make("splashB", pool, 310, -105, 0);
		// Each of these boxes is 370 wide and covers one side of the view: LEFT spans x -325 to 45
		// and RIGHT spans 55 to 425. That leaves a 10-unit gap around the camera's x of 50. Their
		// z of 100 puts them behind the other objects.
		Box(Make("LEFT", game, -140, -60, 100), 370, 380);
		Box(Make("RIGHT", game, 240, -60, 100), 370, 380);
		gm.touchPoints = new[] { Make("touchPointL", game, -140, -60, -5), Make("touchPointR", game, 240, -60, -5) };
		foreach (GameObject point in gm.touchPoints) point.AddComponent<Renderer>();
		gm.scoreDisplay = Text("score", game, -280, 240);
		gm.scoreDisplay.AddComponent<Animation>();
		gm.timeDisplay = Text("time", game, 0, 240);
		gm.timeDisplay.AddComponent<Animation>();
		gm.babyXicon = new[] { Art("babyIcon"), Art("babyX") };
		// The six icons run from x -300 to -150 in steps of 30, and each starts with babyXicon[0].
		gm.healthObjs = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			gm.healthObjs[i] = Make("health" + i, game, -300 + i * 30, 200, -10);
			gm.healthObjs[i].AddComponent<Renderer>().material.mainTexture = gm.babyXicon[0];
		}
		Box(Make("menu", null, 380, 240, -10), 60, 40);
		Box(Make("ground", null, 50, -190, 0), 2000, 20);
		gm.upObj = Make("upObj", null, 0, 100, 0);
		gm.collapseSmoke = Make("collapseSmoke", null, -250, 0, 0);

		gm.extraFires = new GameObject[5];
		for (int i = 0; i < 5; i++) gm.extraFires[i] = Make("extraFire" + i, null, -250, 30 * i, 5);
		gm.emitSpots = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			gm.emitSpots[i] = Make("emitSpot" + i, null, -260, 20 * i, 0);
			// Only the first emit spot starts active.
			gm.emitSpots[i].active = i == 0;
		}
		// The index into names becomes each rock's objType: 0 is Baby, 1 Bomb, 2 Poop and 3
		// TimeBomb.
		string[] names = { "Baby", "Bomb", "Poop", "TimeBomb" };
		gm.emitObjs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject thrown = gm.emitObjs[i] = Prefab(names[i], "rock");
			thrown.AddComponent<Rigidbody>();
			thrown.AddComponent<SphereCollider>().radius = 15;
			thrown.collider.isTrigger = true;
			thrown.AddComponent<Animation>();
			rockScript rock = thrown.AddComponent<rockScript>();
			rock.objType = i;
		}

		// All eleven effects last one second. Only indices 1, 4 and 5 get more: a tag and body for
		// 1, and trigger spheres with their scripts for 4 and 5.
		gm.explosions = new GameObject[11];
		for (int i = 0; i < 11; i++) gm.explosions[i] = Effect("explosion" + i, 1, null);
		gm.explosions[1].tag = "deadBaby";
		gm.explosions[1].AddComponent<Rigidbody>();
		Trigger(gm.explosions[4], 40).AddComponent<bombScript>();
		Trigger(gm.explosions[5], 30).AddComponent<poopScript>();
		gm.pointsDisplay = Effect("points", 1, null);
		Text(gm.pointsDisplay);
		gm.babyDisplay = Effect("babyPoints", 1, null);
		Text(gm.babyDisplay);
		gm.announce = Prefab("announce", null);
		gm.announce.transform.position = new Vector3(50, 100, -10);
		Text(gm.announce);
		gm.angel = Effect("angel", 2, null);
		// With no gravity and the stub's default drag of 0, the angel rises at 50 units a second,
		// about 100 units over its two-second life.
		gm.angel.AddComponent<Rigidbody>().useGravity = false;
		gm.angel.rigidbody.velocity = new Vector3(0, 50, 0);
		gm.bloodSpray = Effect("bloodSpray", 1, "blood");
		gm.bloodSpray.AddComponent<bloodPosition>();
		gm.steam = Effect("steam", 1, null);
		gm.dizzy = Effect("dizzy", 2, null);
		gm.soundObj = Effect("sound", 1, "sound");
		gm.soundObj.AddComponent<AudioSource>();
		gm.sounds = new AudioClip[11];
		for (int i = 0; i < 11; i++) gm.sounds[i] = new AudioClip { name = "sound" + i };
		gm.coin = Prefab("coin", "coin");
		gm.coin.AddComponent<Rigidbody>();
		gm.coin.AddComponent<SphereCollider>().radius = 10;
		gm.coin.AddComponent<coin>().stars = Effect("stars", 1, null);
		GameObject flyer = Prefab("flyer", null);
		flyer.transform.position = new Vector3(-350, 200, 0);
		flyer.AddComponent<Rigidbody>().useGravity = false;
		Trigger(flyer, 30);
		GameObject flames = Make("flames", flyer.transform, -350, 200, 0);
		fly plane = flyer.AddComponent<fly>();
		plane.numBabies = 1;
		plane.pushForce = new Vector3(40, 0, 0);
		plane.deathForce = new Vector3(0, -50, 0);
		plane.flames = flames;
		// All six slots hold the same flyer object.
		gm.flyers = new[] { flyer, flyer, flyer, flyer, flyer, flyer };

		gm.music = Make("music", null, 0, 0, 0);
		gm.music.AddComponent<AudioSource>();
		gm.speakerButtons = new[] { Art("speakerOn"), Art("speakerOff") };
		gm.pauseMenu = Make("pauseMenu", null, 50, 20, -20);
		Transform pause = gm.pauseMenu.transform;
		string[] buttons = { "restart", "nextLevel", "mainMenu", "quitgame", "audioButton", "languageMenu", "loadleaderboards", "postScore" };
		// The buttons form two columns at x -100 and 100 (i % 2) and rows at y 150, 100, 50 and 0
		// (i / 2). For example, quitgame, at i = 3, lands at (100, 100).
		for (int i = 0; i < buttons.Length; i++) Box(Make(buttons[i], pause, -100 + 200 * (i % 2), 150 - 50 * (i / 2), -20), 160, 40).AddComponent<Renderer>();
		for (int i = 1; i <= 2; i++) Box(Make("" + i, pause, -150 + 100 * i, -50, -20, "levelButton"), 80, 40);
		Text("levelSelectText", pause, 150, -50);
		gm.languageMenu = Make("languageMenu", null, 50, 20, -30);
		// The seven buttons, named 1 to 7, run from x -220 to 320 in steps of 90. Their count
		// matches the seven values of Language.
		for (int i = 1; i <= 7; i++) Box(Make("" + i, gm.languageMenu.transform, -310 + 90 * i, 100, -30, "language"), 80, 40);
		// The menu and all its children stay hidden until something activates them again.
		gm.languageMenu.SetActiveRecursively(false);
		gm.fbleaderboards = Make("fbleaderboards", null, 50, 20, -25);
		gm.fbleaderboards.SetActiveRecursively(false);
		gm.instructions = Make("instructions", null, 50, 20, -40);
		Make("helpPlane", gm.instructions.transform, 50, 20, -40).AddComponent<Renderer>();
		Box(Make("nextHelp", gm.instructions.transform, 300, 150, -40), 80, 40);
		Box(Make("skipHelp", gm.instructions.transform, -200, 150, -40), 80, 40);
		gm.helpImages = new[] { Art("help0"), Art("help1"), Art("help2") };
		gameCountdown countdown = Make("countdown", null, 50, 20, -45).AddComponent<gameCountdown>();
		countdown.gameObject.AddComponent<Renderer>();
		countdown.textures = new[] { Art("3"), Art("2"), Art("1") };
		// This restarts the clock for the newly built countdown.
		countdownClock = 0;
	}

	/// <summary>
	/// The position is set before the parent. Unity keeps an object's world position when its
	/// parent is set, so x, y and z act as world coordinates. The children here repeat their
	/// parents' numbers, such as Clean at 280, -110. A null tag leaves the default tag in place.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z, string tag = null)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent;
		if (tag != null) g.tag = tag;
		return g;
	}

	static GameObject Box(GameObject g, float width, float height)
	{
		// The fixed depth of 40 gives every box thickness along z, which the camera's rays travel.
		g.AddComponent<BoxCollider>().size = new Vector3(width, height, 40);
		return g;
	}

	static GameObject Trigger(GameObject g, float radius)
	{
		SphereCollider sphere = g.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = true;
		return g;
	}

	static GameObject Text(string name, Transform parent, float x, float y)
	{
		// Text sits at z -10, in front of the scene's z of 0.
		return Text(Make(name, parent, x, y, -10));
	}

	// A text object: its TextMesh and the MeshRenderer that Unity gives it.
	static GameObject Text(GameObject g)
	{
		g.AddComponent<TextMesh>();
		g.AddComponent<Renderer>();
		return g;
	}

	// A button whose label is the text of its name's key in the loaded language.
	static void Label(string key, Transform parent, float x, float y)
	{
		GameObject g = Box(Text(key, parent, x, y), 160, 40);
		g.AddComponent<getLanguageString>().txt = key;
	}

	static GameObject Body(string name, Transform parent, float x, float y, string tag)
	{
		GameObject g = Make(name, parent, x, y, 0, tag);
		Rigidbody body = g.AddComponent<Rigidbody>();
		body.useGravity = false;
		// Forces are divided by this mass, so the body stays almost still unless it is moved
		// directly.
		body.mass = 100000;
		body.drag = 5;
		return g;
	}

	static GameObject Prefab(string name, string tag)
	{
		GameObject g = Engine.Prefab(name);
		if (tag != null) g.tag = tag;
		return g;
	}

	static GameObject Effect(string name, float life, string tag)
	{
		GameObject g = Prefab(name, tag);
		// dieInSeconds receives the lifetime in seconds.
		g.AddComponent<dieInSeconds>().timeToDie = life;
		return g;
	}

	/// <summary>
	/// A 1 by 1 texture that carries only a name, which Program's show command prints.
	/// </summary>
	static Texture2D Art(string name) => new Texture2D(1, 1) { name = name };

	static Vector3[] Ranges(params float[] pairs)
	{
		// An odd count drops the last value through integer division, and no arguments give an
		// empty array.
		var ranges = new Vector3[pairs.Length / 2];
		for (int i = 0; i < ranges.Length; i++) ranges[i] = new Vector3(pairs[2 * i], pairs[2 * i + 1], 0);
		return ranges;
	}
}
