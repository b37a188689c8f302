using System;
using System.IO;
using UnityEngine;
using Xunit;

/* the title's links out: the mobile stores and the Kongregate page */
public class OutsideTests
{
	[Fact]
	public void MobileButtonsOnTheTitleOpenTheThreeStores()
	{
		TestGame game = new TestGame();
		game.Run("wait 3");
		Assert.StartsWith("Would open URL: http://play.google.com/", game.Run("tap mobileAnd"));
		Assert.StartsWith("Would open URL: http://itunes.com/", game.Run("tap mobileIOS"));
		Assert.StartsWith("Would open URL: http://windowsphone.com/", game.Run("tap mobileWin"));
	}

	[Fact]
	public void KongregateSetsTheUserAndGetsOnlyANewBestHeight()
	{
		TestGame game = new TestGame(null, TestGame.Returning());
		// The payload splits on "|" into userId 1, username "felix" and gameAuthToken "token", as
		// the asserts below read them.
		game.Run("wait 3", "send KongregateAPI OnKongregateAPILoaded 1|felix|token");
		KongregateAPI kongregate = TestGame.Script<KongregateAPI>("KongregateAPI");
		Assert.True(kongregate.isKongregate);
		Assert.Equal(1, kongregate.userId);
		Assert.Equal("token", kongregate.gameAuthToken);
		Assert.Equal("felix", KongregateAPI.username);
		game.ToPlay();
		string round = game.Run("wait 75");
		// The stored height divided by Ref.HEIGHT_F and truncated is the whole meters the page is
		// sent.
		int best = (int)(Prefs.GetBestHeight() / Ref.HEIGHT_F);
		Assert.True(best > 0);
		Assert.Contains("Would call in the web page: kongregate.stats.submit(Highscore, " + best + ")", round);

		float high = Ref.HEIGHTLEVELS[3] * Ref.HEIGHT_F;
		// The best is set to level 3's height, which a round from level 0 in 75 seconds stays
		// under, so nothing is submitted even though a last height is recorded.
		TestGame beaten = new TestGame(null, TestGame.Returning(0, () => Prefs.SetBestHeight(high)));
		beaten.ToPlay();
		round = beaten.Run("wait 75");
		Assert.Equal(SceneManage.Impacting, TestGame.Scene);
		Assert.True(Prefs.GetLastHeight() > 0);
		Assert.Equal(high, Prefs.GetBestHeight());
		Assert.DoesNotContain("kongregate.stats.submit", round);
	}
}

/* rounds of play: four-robot lines, their coins, the perks' combos, frenzy and special robots, and no ad */
public class RoundTests
{
	[Fact]
	public void AFourRobotLineDropsCoinsIntoTheHudAndAfterTheRoundTheWallet()
	{
		TestGame game = Play(0, () => Prefs.AddTotalScrap(100));
		PunchFourRobotLine(game);
		game.Run("wait 1");
		/* three coins from each of the four robots */
		Assert.Contains("label: 12\n", game.Show());
		// The 12 caught coins join the 100 already owned: 112 in the wallet and in the unibill
		// currency pref.
		game.Run("wait 75");
		Assert.Equal(12, Prefs.GetLastScrap());
		Assert.Equal(112, Prefs.GetTotalScrap());
		Assert.Equal(112, PlayerPrefs.GetInt("unibill.currency.parts", 0));
	}

	[Fact]
	public void ThreeFourRobotLinesReachFrenzyOnlyWithTheComboAndFrenzyPerks()
	{
		TestGame game = Play(Ref.UNLOCK_FRENZY, () => { Prefs.SetPerk1(1); Prefs.SetPerk2(1); });
		HeightManage height = TestGame.Script<HeightManage>("Scene");
		PunchFourRobotLine(game);
		Assert.Equal(1, height.combo);
		PunchFourRobotLine(game);
		PunchFourRobotLine(game);
		Assert.Equal(Ref.FRENZY_NUM, height.combo);
		Assert.True(height.frenzy);

		// The same three lines without the perks leave the combo at 0.
		TestGame plain = Play(Ref.UNLOCK_FRENZY, () => { });
		// The new game's own HeightManage; the one fetched above belongs to the game before.
		height = TestGame.Script<HeightManage>("Scene");
		for (int i = 0; i < 3; i++)
			PunchFourRobotLine(plain);
		Assert.Equal(0, height.combo);
		Assert.False(height.frenzy);
	}

	[Fact]
	public void SpecialRobotsOfTheThreeColoursAppearOnlyWithThePowerPerks()
	{
		string seen = null, plain = null;
		string errors = Errors(() =>
		{
			/* each power's timer runs out within 37 seconds of play */
			seen = Watch(Play(Ref.UNLOCK_SPECIAL3, () => { Prefs.SetPerk3(1); Prefs.SetPerk4(1); Prefs.SetPerk5(1); }), 37);
			plain = Watch(Play(Ref.UNLOCK_SPECIAL3, () => { }), 37);
		});
		Assert.Equal("", errors);
		Assert.Contains("sprite: Special: greenSpecial", seen);
		Assert.Contains("sprite: Special: blueSpecial", seen);
		Assert.Contains("sprite: Special: redSpecial", seen);
		Assert.DoesNotContain("sprite: Special:", plain);
	}

	[Fact]
	public void AGreenSpecialRobotSlowsTheMusicUntilItsPowerRunsOut()
	{
		TestGame game = Play(0, () => { });
		/* the flash that marks a special robot, after an arena restart */
		specialFXBehaviour flash = TestGame.Script<specialFXBehaviour>("SpecialFX");
		flash.Restart();
		FourRobotLine();
		// Lane 0 of row 2, the lowest row, is the one key A punches.
		Robot(TestGame.Script<RobotSpawner>("RiseScene"), 0, 2).makeSpecial();
		flash.Activate(100, 100);
		game.Run("wait 0.034");
		Assert.NotNull(GameObject.Find("specialFXDown"));
		AudioSource music = TestGame.Script<AudioSource>("GameTheme4");
		game.Run("key A", "wait 1.5");
		Assert.True(TestGame.Script<PowersBehaviour>("Powers").power1active);
		// The music runs at half pitch while the first power is active, and back at 1 once its
		// timer ends within the next 10 seconds.
		Assert.Equal(0.5f, music.pitch);
		game.Run("wait 10");
		Assert.False(TestGame.Script<PowersBehaviour>("Powers").power1active);
		Assert.Equal(1f, music.pitch);
	}

	[Fact]
	public void ARoundGoesFromTheTitleToTheScoreAndBackWithoutAnyAd()
	{
		TestGame game = new TestGame(null, TestGame.Returning());
		string errors = Errors(() =>
		{
			game.ToPlay();
			game.ToScore();
			game.Run("wait 8");
			Assert.True(TestGame.Script<GUIScore>("GUI").enabled);
			game.Run("tap backButton", "wait 3");
		});
		Assert.Equal("", errors);
		Assert.Equal(SceneManage.Intro, TestGame.Scene);
		// No cooldown and no interstitial ready means no ad came between the rounds.
		Assert.Equal(0, Prefs.GetCD());
		Assert.False(Publicity.isInterReady);
	}

	/* a game without tutorial at that level, with what the last one earned, in play */
	private static TestGame Play(int level, Action earned)
	{
		TestGame game = new TestGame(null, TestGame.Returning(level, earned));
		game.ToPlay();
		return game;
	}

	/* the lowest row, the one Felix punches, turned into one line; the first lane punched */
	private static void PunchFourRobotLine(TestGame game)
	{
		FourRobotLine();
		game.Run("key A", "wait 1.5");
	}

	/* green robots in the lowest row and one of each other colour above, so that each power finds one */
	private static void FourRobotLine()
	{
		RobotSpawner spawner = TestGame.Script<RobotSpawner>("RiseScene");
		for (int lane = 0; lane < 4; lane++)
			Robot(spawner, lane, 2).MakeType(Ref.ROBO1);
		Robot(spawner, 0, 0).MakeType(Ref.ROBO2);
		Robot(spawner, 1, 0).MakeType(Ref.ROBO3);
		// The types are set first so that lineMatrix sees the finished line.
		spawner.lineMatrix();
	}

	private static RobotBehaviour Robot(RobotSpawner spawner, int lane, int row)
	{
		return (RobotBehaviour)spawner.matrix[lane, row].GetComponent(typeof(RobotBehaviour));
	}

	/* what the player sees every half second for that long, robots unpunched */
	private static string Watch(TestGame game, float seconds)
	{
		FourRobotLine();
		string seen = "";
		// 37 seconds in half-second steps are 74 screens joined into one string.
		for (float t = 0; t < seconds; t += 0.5f)
			seen += game.Run("wait 0.5", "show");
		return seen;
	}

	/* what the game logs as errors meanwhile */
	private static string Errors(Action run)
	{
		// Console.Error is put back even when run throws, so later tests don't write into this
		// test's writer.
		TextWriter old = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		try { run(); }
		finally { Console.SetError(old); }
		return errors.ToString();
	}
}
