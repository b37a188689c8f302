using System;
using UnityEngine;

/// <summary>
/// Levels plays the part of the game's Unity scenes: a builder for each level the code
/// loads creates the objects that carry the game's own scripts, where the code looks
/// for them. Everything else the code looks up is a blank placeholder of the engine.
/// </summary>
public static class Levels
{
	/* one fps for all the blank clips */
	public const float ClipFps = 10;

	/// <summary>
	/// The blank clips are set up before any level is registered, so they exist whenever a level
	/// builder runs.
	/// </summary>
	public static void Register()
	{
		RegisterClips();
		EngineHost.RegisterLevel(0, Title);
		EngineHost.RegisterLevel(1, Game);
		EngineHost.RegisterLevel(2, Credits);
		for (int i = 3; i <= 6; i++)
			EngineHost.RegisterLevel(i, Comic);
		// Level 12 is left out of the fist range so that it is registered once, as the store,
		// below.
		for (int i = 7; i <= 17; i++)
			if (i != 12)
				EngineHost.RegisterLevel(i, Fist);
		EngineHost.RegisterLevel(12, Store);
	}

	/* level 0: camera, loader, managers and the GUI scripts */
	public static void Title()
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		// The camera sits at the screen's centre and its orthographic size is half the screen
		// height, so one world unit is one pixel. A 640x960 screen puts it at (320, 480, -10).
		// Screen.width / 2 is integer division, so an odd width of 641 also gives 320.
		cam.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, -10);
		((Camera)cam.GetComponent(typeof(Camera))).orthographicSize = Screen.height / 2;
		Obj("XLoad", null, typeof(XLoad), typeof(achievementManager));
		Obj("KongregateAPI", null, typeof(KongregateAPI));
		Obj("MemoryManager", null, typeof(MemoryManageBehaviour));
		// GuiTutorial is added but disabled, so it does nothing until something enables it.
		GameObject gui = Obj("GUI", null, typeof(GUITitle2), typeof(GUIPlay), typeof(GUIScore), typeof(GUIPause), typeof(GuiTutorial));
		((Behaviour)gui.GetComponent(typeof(GuiTutorial))).enabled = false;
		/* the pause overlay's buttons, as the inspector sized them: in GUIPause's 700x1000 units */
		GUIPause pause = (GUIPause)gui.GetComponent(typeof(GUIPause));
		pause.resumePos = 300;
		pause.resumeScale = 200;
		pause.restartPos = 700;
		pause.restartScale = 200;

		/* the groups that GUITitle2 and GUIScore find their items in, then show and hide as a whole */
		Group("buttonsTitle", null, "soundTitle", "creditsTitle", "scoreTitle", "gamecenterTitle");
		Group("MobileButtons", null, "mobileAnd", "mobileIOS", "mobileWin");
		GameObject score = Group("GUISCORE", null, "LevelUpParticle", "ScorePart", "CoinsPart", "backButton", "storeButton",
			"heightText", "levelText", "coinsText", "bestScore", "multiText", "barTop", "shelf1", "shelf2", "levelIcon",
			"selectBox", "scrapCD", "tweetScore", "heightBarFelix", "heightBar", "PerksPart");
		// This adds 20 children, four per perk: heightPerk1, heightPerk1Locked, perkIcon1 and
		// heightLevel1, and so on up to 5.
		for (int i = 1; i <= 5; i++)
			foreach (string name in new string[] { "heightPerk" + i, "heightPerk" + i + "Locked", "perkIcon" + i, "heightLevel" + i })
				Obj(name, score.transform);
		// There are ten glove buttons, glove1 to glove10, each with its own
		// GUIGloveButtonBEhaviour.
		for (int i = 1; i <= 10; i++)
			Obj("glove" + i, score.transform, typeof(GUIGloveButtonBEhaviour));
		Group("levelUpGroup", score.transform, "levelUpDown", "levelUpTitle", "levelUpLine1", "levelUpLine2", "levelUpOK");
		GameObject achievements = Group("Achievements", score.transform);
		for (int i = 1; i <= 16; i++)
			Obj("achieve" + i, achievements.transform);
		Group("achieveDiscription", score.transform, "discText");
	}

	/* level 1: the arena, the rise and the play; pools first, their Start feeds SceneManage's */
	public static void Game()
	{
		// Walls and separators carry the "pipe" tag; every other prefab keeps the default tag.
		Pool("WallPool", Prefab("Wall", "pipe", typeof(Scrolling)));
		Pool("SeparatorPool", Prefab("Separator", "pipe", typeof(Scrolling)));
		Pool("RobotPool", Prefab("Robot", null, typeof(RobotBehaviour)));
		Pool("ExplosionPool", Prefab("Explosion", null, typeof(ExplosionBehaviour)));
		Pool("ScrapPool", Prefab("Scrap", null, typeof(ScrapBehaviour)));
		Pool("FlashPool", Prefab("Flash", null));
		// The star pool is kept so it can be handed straight to StarSpawner; no other pool is
		// wired to a spawner here.
		ObjectPool stars = Pool("StarPool", Prefab("Star", null, typeof(StarBehaviour)));
		Pool("WarningPool", Prefab("Warning", null, typeof(WarningBehaviour)));

		/* Control finds the trigger's "Button" before SceneManage hides the trigger */
		Obj("Scene", null, typeof(Control), typeof(SceneManage), typeof(HeightManage));
		GameObject rise = Obj("RiseScene", null, typeof(RobotSpawner), typeof(StarSpawner), typeof(TriSpawner), typeof(ObstacleSpawner));
		((StarSpawner)rise.GetComponent(typeof(StarSpawner))).pool = stars;
		GameObject felix = Obj("Felix", null, typeof(FelixBehaviour));
		Obj("FelixBounds", felix.transform, typeof(FelixCollider));
		GameObject trigger = Obj("Trigger", null, typeof(TriggerBehaviour));
		Obj("Button", trigger.transform);
		Obj("Bar", null, typeof(BarBehaviour));
		Obj("BigPimp", null, typeof(BigPimpBehaviour));
		Group("baloonGroup", null, "pimpBaloon", "baloonText", "baloonTextUp");
		Obj("FallFX", null, typeof(FallFXBehaviour));
		Obj("Powers", null, typeof(PowersBehaviour));
		Obj("SpecialFX", null, typeof(specialFXBehaviour));
		GameObject lights = Obj("HighLights", null, typeof(FirstLineBehaviour), typeof(FirstArrowsBehaviour));
		foreach (string name in new string[] { "FirstQuad", "FirstTri", "SecTri", "FirstCol", "SecCol", "ThirdCol", "FourthCol" })
			Obj(name, lights.transform, typeof(HighlightsBehaviour));

		GameObject arena = Obj("ArenaScene", null, typeof(ArenaManager));
		Obj("Boss", arena.transform, typeof(ScreenPosArena));
		Obj("Pimp", arena.transform, typeof(PimpBehaviour));
		Obj("Floor", arena.transform, typeof(InitPos));
		GameObject rocks = Obj("MaxDestroyRocks", arena.transform);
		foreach (string name in new string[] { "RockS1", "Rock1", "Rock2", "Rock3" })
			Obj(name, rocks.transform, typeof(RockBehaviour));
		Obj("Interfere", rocks.transform, typeof(InterfereBehaviour));

		// BarFrenzy gets its up and down prefabs directly, as untagged blanks with no scripts.
		GameObject frenzy = Obj("BarFrenzy", null, typeof(BarFrenzyBehaviour));
		((BarFrenzyBehaviour)frenzy.GetComponent(typeof(BarFrenzyBehaviour))).up = Prefab("BarUp", null);
		((BarFrenzyBehaviour)frenzy.GetComponent(typeof(BarFrenzyBehaviour))).down = Prefab("BarDown", null);
		GameObject clock = Obj("Clock", null, typeof(ClockBehaviour));
		// The children are named "Number 1" to "Number 4", with a space.
		for (int i = 1; i <= 4; i++)
			Obj("Number " + i, clock.transform, typeof(NumberBehaviour));
		Obj("TriCounter", null, typeof(TriCounterBehaviour));
		Obj("AnchorDownLeft", null, typeof(OffsetPos));
	}

	/* level 2: the credits, their two characters and the comics, each front over its back. The camera
	   arrives at y -1406, so a screen point (x, y) is the world point (x, y - 1974); a touch hits an
	   object from its position up to its 128-pixel placeholder's size */
	public static void Credits()
	{
		GameObject credits = Obj("CreditsScene", null, typeof(GUICredits), typeof(CreditsBehaviour));
		GameObject prideza = Obj("Prideza", credits.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		prideza.transform.position = new Vector3(100, -1100, 0);
		Obj("PridezaEyes", prideza.transform, typeof(tk2dSpriteAnimator));
		GameObject norvavio = Obj("Norvavio", credits.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		norvavio.transform.position = new Vector3(540, -1100, 0);
		Obj("NorvavioEyes", norvavio.transform, typeof(tk2dSpriteAnimator));
		for (int i = 1; i <= 4; i++)
		{
			// The four pictures sit 184 apart starting at x 40: 40, 224, 408, 592. At y -1900 they
			// show at screen y 74, and the characters at -1100 show at screen y 874.
			Vector3 at = new Vector3(40 + 184 * (i - 1), -1900, 0);
			// The back is created before the front, and both share one position.
			Obj("Pic" + i + "Back", credits.transform, typeof(tk2dSprite)).transform.position = at;
			Obj("Pic" + i + "Front", credits.transform, typeof(PictureBehaviour)).transform.position = at;
		}
	}

	/* levels 3-6: a comic page carries no script */
	public static void Comic()
	{
	}

	/* levels 7-11 and 13-17: the active fist */
	public static void Fist()
	{
		GameObject fist = Obj("Fist", null);
		Obj("FistCollider", fist.transform, typeof(FistCollider));
	}

	/* level 12: the in-app store */
	public static void Store()
	{
		GameObject store = Obj("Store", null, typeof(GUIPurchase));
		foreach (string name in new string[] { "CoinDoubler", "doublerPrice", "Restore", "NoAds" })
			Obj(name, store.transform);
	}

	/* the blank clips whose frame events the code reads: frames, each firing its own index */
	public static void RegisterClips()
	{
		// Each call makes a fresh animation, so registering again replaces the clips instead of
		// doubling them.
		tk2dSpriteAnimation.Blank = new tk2dSpriteAnimation();
		Clip("Intro", 11, true);
		Clip("Breathe", 3, false);
		Clip("Jump", 14, true);
		Clip("Rise1", 17, true);
		Clip("Rise2", 17, true);
		Clip("Recover", 17, true);
		Clip("AttackDown", 1, true);
		Clip("AttackUp", 6, true);
		Clip("AttackRecoverII", 6, true);
		Clip("Return", 2, true);
		Clip("FallPrep", 8, true);
		Clip("Falling", 8, true);
		Clip("Impact", 16, true);
		Clip("Impact2", 16, true);
		Clip("Impact3", 16, true);
		// Index 8 is the last of ImpactMaxPre's 9 frames and the only frame with eventFloat 1.
		// With fewer than 9 frames this line would throw.
		Clip("ImpactMaxPre", 9, true).frames[8].eventFloat = 1;
		Clip("ImpactMaxPos", 4, true);
		Clip("ImpactMaxDestroy", 5, true);
	}

	static tk2dSpriteAnimationClip Clip(string name, int frames, bool once)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.fps = ClipFps;
		// Only Breathe loops. At 10 fps a clip lasts frames / 10 seconds, so Intro's 11 frames
		// take 1.1 s.
		clip.wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop;
		clip.frames = new tk2dSpriteAnimationFrame[frames];
		for (int i = 0; i < frames; i++)
		{
			clip.frames[i] = new tk2dSpriteAnimationFrame();
			clip.frames[i].triggerEvent = true;
			// Every frame fires an event whose eventInt is its own index, so frame 0 reports 0.
			clip.frames[i].eventInt = i;
		}
		tk2dSpriteAnimation.Blank.clips.Add(clip);
		return clip;
	}

	static GameObject Obj(string name, Transform parent, params Type[] scripts)
	{
		return Attach(EngineHost.Create(name, parent), scripts);
	}

	static GameObject Prefab(string name, string tag, params Type[] scripts)
	{
		GameObject go = EngineHost.CreatePrefab(name);
		// A null tag leaves the engine's default tag in place.
		if (tag != null)
			go.tag = tag;
		return Attach(go, scripts);
	}

	static GameObject Attach(GameObject go, Type[] scripts)
	{
		foreach (Type t in scripts)
			EngineHost.Add(go, t);
		return go;
	}

	/* a blank object with blank children */
	static GameObject Group(string name, Transform parent, params string[] children)
	{
		GameObject group = Obj(name, parent);
		foreach (string child in children)
			Obj(child, group.transform);
		return group;
	}

	static ObjectPool Pool(string name, GameObject prefab)
	{
		ObjectPool pool = (ObjectPool)Obj(name, null, typeof(ObjectPool)).GetComponent(typeof(ObjectPool));
		// The prefab goes into the field named robot, whatever the pool holds.
		pool.robot = prefab;
		return pool;
	}
}
