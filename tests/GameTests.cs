/*
 * Drives whole games through TestGame and checks what they show, what they save in Prefs and which
 * scene they are in. Each test builds a TestGame, optionally with a setup action that seeds Prefs
 * before the game starts, then feeds it text commands such as wait, show, tap, key and click, and
 * reads the text that Run returns. Passing an earlier game's PrefsPath to a new TestGame starts a
 * second run on the same saved settings, so Application.Quit comes first whenever a test checks
 * what carries over. Scripts are reached through TestGame.Script by object name to read or poke
 * game state between commands.
 */
using UnityEngine;
using Xunit;

/* the title, the start program's commands and the saved settings */
public class TitleTests
{
	[Fact]
	public void FirstLaunchShowsTheTitleAndSavesItsDefaults()
	{
		TestGame game = new TestGame();
		// Three seconds is long enough for the title buttons to appear; the test at 505 shows they
		// are still hidden at 0.2 seconds.
		string seen = game.Run("wait 3", "show");
		Assert.Contains("level: 0", seen);
		Assert.Contains("scene: Intro", seen);
		Assert.Contains("ZEZButton", seen);
		Assert.Equal(1, Prefs.GetTutorial());
		Assert.Equal(1, Prefs.GetSound());
		Assert.Equal(3, Prefs.GetVersion());
	}

	[Fact]
	public void SoundButtonMutesAndTheNextRunKeepsIt()
	{
		TestGame game = new TestGame();
		// AudioListener.volume is static, so the mute is checked right away and again after the
		// settings are reloaded.
		game.Run("wait 3", "tap soundTitle");
		Assert.Equal(0, Prefs.GetSound());
		Assert.Equal(0f, AudioListener.volume);
		Application.Quit();

		TestGame next = new TestGame(game.PrefsPath);
		string seen = next.Run("wait 3", "show");
		Assert.Contains("sprite: soundTitle: soundofficon", seen);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void WrongCommandsAndHiddenButtonsAreAnsweredAndSkipped()
	{
		TestGame game = new TestGame();
		game.Run("wait 3");
		// Run returns only the answer to its own commands, so an unknown command yields exactly
		// one line ending in a newline.
		Assert.Equal("unknown command: jump\n", game.Run("jump"));
		Assert.Equal("unknown command: key Nokey\n", game.Run("key Nokey"));
		/* the how-to-play button shows only after the title is left */
		Assert.Equal("nothing to tap: playManual\n", game.Run("tap playManual"));
		Assert.Equal(SceneManage.Intro, TestGame.Scene);
	}
	[Fact]
	public void TitleButtonsHideInPlayAndComeBackAndTheLevelUpDialogCloses()
	{
		// Accumulated coins start one short of the level 1 threshold, so the single coin at 512 is
		// enough to trigger the level-up dialog at the score screen.
		TestGame game = new TestGame(null, TestGame.Returning(1, () => Prefs.SetAccumScrap(Ref.SCRAPLEVELS[1] - 1)));
		Assert.DoesNotContain("soundTitle", game.Run("wait 0.2", "show"));
		string title = game.Run("wait 3", "show");
		Assert.Contains("soundTitle", title);
		Assert.DoesNotContain("tweetScore", title);
		game.ToPlay();
		// During play the title buttons are gone, so tapping one is answered instead of acted on.
		Assert.Equal("nothing to tap: soundTitle\n", game.Run("tap soundTitle"));
		/* the coin that fills the level, as HeightManage.caughtScrap hands it to the HUD */
		TestGame.Script<GUIPlay>("GUI").setScrap(1);
		game.ToScore();
		Assert.Contains("text: levelUpLine1: DIY Fist Unlocked!", game.Show());
		game.Run("tap levelUpOKButton", "wait 0.5");
		Assert.DoesNotContain("levelUpLine1", game.Show());
		Assert.Equal("nothing to tap: levelUpOKButton\n", game.Run("tap levelUpOKButton"));
		// The long wait lets the score screen finish before its back button is tapped.
		game.Run("wait 8", "tap backButton", "wait 3");
		Assert.Contains("soundTitle", game.Show());
	}

	[Fact]
	public void CreditsOpenFromTheTitleFromLevelFiveAndLeadBackToIt()
	{
		// Level 4 is one below the level that shows the credits button, so the tap finds nothing.
		TestGame low = new TestGame(null, () => Prefs.SetLevel(4));
		Assert.Equal("nothing to tap: creditsTitle\n", low.Run("wait 3", "tap creditsTitle"));

		TestGame game = new TestGame(null, () => Prefs.SetLevel(5));
		game.Run("wait 3", "tap creditsTitle", "wait 5");
		Assert.Equal(SceneManage.Credits, TestGame.Scene);
		Assert.Contains("label: game design", game.Show());
		game.Run("tap backCredits", "wait 2");
		Assert.Equal(SceneManage.Intro, TestGame.Scene);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CreditsTouchesOpenTheStudiosPagesAndTheUnlockedComicsOnly()
	{
		// At this level the first two comics are unlocked and the third and fourth are not, which
		// the two loops below rely on.
		TestGame game = new TestGame(null, () => Prefs.SetLevel(Ref.UNLOCK_PIC2));
		game.Run("wait 3", "tap creditsTitle", "wait 5");
		/* empty space, then the comics 3 and 4, still locked */
		foreach (string miss in new string[] { "click 384 600", "click 472 138", "click 656 138" })
		{
			string seen = game.Run(miss, "wait 2", "show");
			Assert.DoesNotContain("Would open", seen);
			Assert.Contains("label: TOM HALE", seen);
		}
		// Each point here opens a page, and the game only reports the URL it would open.
		Assert.Equal("Would open URL: https://www.facebook.com/artbitgames\n", game.Run("click 164 938", "wait 2"));
		Assert.Equal("Would open URL: https://twitter.com/TeltanorStudios\n", game.Run("click 604 938", "wait 2"));
		/* a comic hides the credits until the next touch */
		foreach (string comic in new string[] { "click 104 138", "click 288 138" })
		{
			// A click on an unlocked comic hides the credits text, and any later click, even in an
			// empty corner, brings it back.
			Assert.DoesNotContain("label: TOM HALE", game.Run(comic, "wait 1", "show"));
			Assert.Contains("label: TOM HALE", game.Run("click 10 10", "wait 1", "show"));
		}
	}
}

/* the arena, the launch, the rise and the play */
public class FlowTests
{
	[Fact]
	public void IntroClipBringsFelixToTheArenaAndTheLaunchRisesIntoPlay()
	{
		TestGame game = new TestGame();
		// The taps go through the intro clip and the manual into the arena; Space then launches,
		// and the scene moves from Jump to Rising and then to Playing.
		game.Run("wait 3", "tap ZEZButton", "wait 2", "tap playManual", "wait 3");
		Assert.Equal(SceneManage.Arena, TestGame.Scene);
		game.Run("key Space");
		Assert.Equal(SceneManage.Jump, TestGame.Scene);
		game.Run("wait 2");
		Assert.Equal(SceneManage.Rising, TestGame.Scene);
		game.Run("wait 4");
		Assert.Equal(SceneManage.Playing, TestGame.Scene);
		Assert.True(TestGame.Script<HeightManage>("Scene").player_height > 0);
	}

	[Fact]
	public void TutorialRunsItsStepsOnceAndOnlyTheAskedLanesCount()
	{
		TestGame game = new TestGame();
		game.ToPlay();
		GuiTutorial tutorial = TestGame.Script<GuiTutorial>("GUI");
		Assert.True(tutorial.enabled);
		Assert.Contains("label: PUNCH THE ROBOTS TO CLIMB! TAP TO CONTINUE", game.Show());
		game.Run("key A");
		// Key A answers step 1 and moves on to step 2.
		Assert.Equal(2, tutorial.tutorialStep);
		/* step 2 accepts the 3rd lane only */
		game.Run("key A", "key S");
		Assert.Equal(2, tutorial.tutorialStep);
		Assert.True(tutorial.showStep);
		Assert.Contains("label: TAP LANE 3", game.Show());

		game.Tutorial();
		Assert.False(tutorial.enabled);
		Assert.Equal(0, Prefs.GetTutorial());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(TestGame.Script<GUIPlay>("GUI").enabled);
	}

	[Fact]
	public void LaneCommandsAreCountedAndPunchedUntilTheQueueIsEmpty()
	{
		TestGame game = new TestGame(null, TestGame.Returning());
		game.ToPlay();
		FelixBehaviour felix = TestGame.Script<FelixBehaviour>("Felix");
		felix.startStack();
		// The queue starts with seven commands, three for lane 3 and two for lane 0; five seconds
		// of play empties it.
		Assert.Equal(7, felix.commandStack.length);
		Assert.Equal(3, felix.countStack(3));
		Assert.Equal(2, felix.countStack(0));
		game.Run("wait 5");
		Assert.Equal(0, felix.commandStack.length);
	}

	[Fact]
	public void TheClockShowsTheTenthsAndHundredthsOfTheTimeLeft()
	{
		TestGame game = new TestGame(null, TestGame.Returning());
		game.ToPlay();
		HeightManage height = TestGame.Script<HeightManage>("Scene");
		NumberBehaviour tenths = TestGame.Script<NumberBehaviour>("Number 3");
		NumberBehaviour hundredths = TestGame.Script<NumberBehaviour>("Number 4");
		// Six frames of about 0.034 s. For example, run_time 12.345 leaves 47.655 s, so part is
		// 0.655, b is 6 and the hundredths digit is floor(65.5 - 60) = 5.
		for (int i = 0; i < 6; i++)
		{
			game.Run("wait 0.034");
			float left = 60 - height.run_time;
			float part = left - Mathf.FloorToInt(left);
			int b = Mathf.FloorToInt(part * 10);
			Assert.True(Shows(tenths, b));
			Assert.True(Shows(hundredths, Mathf.FloorToInt(part * 100 - b * 10)));
		}
	}

	/* whether a number of the clock shows the digit: its segments stay as NumberBehaviour draws that digit */
	private static bool Shows(NumberBehaviour n, int digit)
	{
		// setNumber redraws the number with the expected digit; the segments match the earlier
		// snapshot only if that digit was already shown, and the number is left showing it either
		// way.
		string shown = Segments(n);
		n.setNumber(digit);
		return Segments(n) == shown;
	}

	private static string Segments(NumberBehaviour n)
	{
		// The alpha of each of the seven segments, joined into one string, so two states of a
		// number compare as text.
		return string.Join(" ", new float[] { n.one.color.a, n.two.color.a, n.three.color.a, n.four.color.a, n.five.color.a, n.six.color.a, n.seven.color.a });
	}

	[Fact]
	public void RoundEndsWithTheFallAndTheScoreScreenAndTheTitleShowsTheBest()
	{
		// Without Returning the tutorial runs, so it has to be finished before the round can end.
		TestGame game = new TestGame();
		game.ToPlay();
		game.Tutorial();
		game.ToScore();
		Assert.Equal(SceneManage.Impacting, TestGame.Scene);
		Assert.True(TestGame.Script<GUIScore>("GUI").enabled);
		string seen = game.Show();
		// The score screen shows the height truncated to whole units; in a first round the best
		// height equals the last one.
		int height = (int)(Prefs.GetLastHeight() / Ref.HEIGHT_F);
		Assert.True(height > 0);
		Assert.Contains("text: heightText: " + height, seen);
		Assert.Equal(Prefs.GetBestHeight(), Prefs.GetLastHeight());
		Application.Quit();

		TestGame next = new TestGame(game.PrefsPath);
		seen = next.Run("wait 3", "show");
		Assert.Contains("text: bestScoreText: BEST " + height, seen);
		Assert.Contains("scoreTitle", seen);
	}

	[Fact]
	public void PauseStopsTheClockResumeGoesOnAndRestartReturnsToTheTitle()
	{
		TestGame game = new TestGame(null, TestGame.Returning());
		game.ToPlay();
		HeightManage height = TestGame.Script<HeightManage>("Scene");
		// This click pauses the game, so run_time must not move during the next three seconds; the
		// click at 679 resumes it.
		game.Run("click 100 1006");
		float paused = height.run_time;
		game.Run("wait 3");
		Assert.Equal(paused, height.run_time);
		game.Run("click 384 686", "wait 1");
		Assert.True(height.run_time > paused);
		Assert.True(TestGame.Script<GUIPlay>("GUI").enabled);
		// Escape opens the menu again and this click leaves to the title.
		game.Run("key Escape", "click 384 264", "wait 1");
		Assert.Equal(SceneManage.Intro, TestGame.Scene);
	}

	[Fact]
	public void AMatchAfterAnArenaRestartRisesEndsAndKeepsOnlyItsOwnHeight()
	{
		TestGame game = new TestGame(null, TestGame.Returning());
		ScoreJobTests.FallFrom(game, 3000);
		HeightManage height = TestGame.Script<HeightManage>("Scene");
		float first = Prefs.GetLastHeight();
		Assert.True(first > 2900 * Ref.HEIGHT_F);

		/* the clips whose frames reach the game's event handler */
		tk2dAnimatedSprite felix = TestGame.Script<tk2dAnimatedSprite>("Felix");
		// The wrapper records each clip name and still calls the game's handler. Step calls the
		// event handler only for frames with triggerEvent set, so the list holds just clips that
		// have event frames.
		tk2dAnimatedSprite.AnimationEventDelegate events = felix.animationEventDelegate;
		System.Collections.Generic.List<string> clips = new System.Collections.Generic.List<string>();
		felix.animationEventDelegate = (sprite, clip, frame, n) => { clips.Add(clip.name); events(sprite, clip, frame, n); };
		TestGame.Script<SceneManage>("Scene").gameReset();
		game.Run("wait 1", "key Space");
		/* the launch meter blinks its lights again */
		BarBehaviour bar = TestGame.Script<BarBehaviour>("Bar");
		int blinks = 0;
		// Fifteen samples 0.034 s apart, about half a second; at least two colour changes of the
		// first light count as blinking.
		for (int i = 0; i < 15; i++)
		{
			Color light = bar.bars[0].color;
			game.Run("wait 0.034");
			if (bar.bars[0].color != light)
				blinks++;
		}
		Assert.True(blinks >= 2);
		game.Run("wait 7");
		Assert.Equal(SceneManage.Playing, TestGame.Scene);
		Assert.Contains("Rise1", clips);

		/* the robots of the first match, back from the pool, leave as slowly as the first time */
		System.Collections.ArrayList pool = TestGame.Script<ObjectPool>("RobotPool").robotsFree;
		int free = pool.Count;
		// At most 1860 frames of 0.034 s, about 63 seconds. free holds the pool size from the
		// frame before fallprep became true, so no robot may come back in that frame, and twelve
		// come back within the following second.
		for (int i = 0; i < 30 * 62 && !height.fallprep; i++)
		{
			free = pool.Count;
			game.Run("wait 0.034");
		}
		Assert.True(height.fallprep);
		Assert.Equal(free, pool.Count);
		game.Run("wait 1");
		Assert.Equal(free + 12, pool.Count);
		// Each Space press with a one-second wait moves the fall on; forty tries bound the loop if
		// the impact never comes.
		for (int i = 0; i < 40 && TestGame.Scene != SceneManage.Impacting; i++)
			game.Run("key Space", "wait 1");
		Assert.Equal(SceneManage.Impacting, TestGame.Scene);
		Assert.True(Prefs.GetLastHeight() < first);
	}

	[Fact]
	public void ArenaRestartReturnsTheBossToItsPlace()
	{
		TestGame game = new TestGame(null, TestGame.Returning());
		game.Run("wait 3");
		// The boss position is read in the arena before play, then compared after the restart.
		Transform boss = GameObject.Find("Boss").transform;
		float start = boss.position.y;
		game.ToPlay();
		Assert.NotEqual(start, boss.position.y);
		TestGame.Script<SceneManage>("Scene").gameReset();
		game.Run("wait 0.1");
		Assert.Equal(start, boss.position.y);
		Assert.Equal(SceneManage.Arena, TestGame.Scene);
	}
}

/* the in-app store and the coin wallet */
public class StoreTests
{
	[Fact]
	public void StorePurchaseEndsUnpaidAndCoinsLastAcrossRuns()
	{
		TestGame game = new TestGame(null, () => Prefs.AddTotalScrap(1234));
		game.ToPlay();
		game.Tutorial();
		game.ToScore();
		int coins = Prefs.GetTotalScrap();
		Assert.True(coins >= 1234);
		game.Run("tap storeButton", "wait 1");
		// The price text comes from the store's fourth item.
		Assert.Contains("text: doublerPrice: " + Unibiller.AllPurchasableItems[3].localizedPriceString, game.Show());
		game.Run("tap CoinDoubler", "wait 0.5");
		Assert.Contains("label: Failed...", game.Show());
		/* the store's return button */
		game.Run("click 384 208", "wait 1");
		Assert.True(TestGame.Script<GUIScore>("GUI").enabled);
		game.Run("tap storeButton", "wait 1", "tap Restore", "wait 0.5", "click 384 208", "wait 1");
		Assert.Equal(0, Prefs.GetCD());
		Assert.Equal(coins, Prefs.GetTotalScrap());
		Application.Quit();

		// Building the game only reloads the saved settings, which is enough to read the coin
		// total.
		new TestGame(game.PrefsPath);
		Assert.Equal(coins, Prefs.GetTotalScrap());
	}

	[Fact]
	public void ShopSellsAnUnlockedGloveForItsPriceAndSelectsIt()
	{
		// The player has seen the game before, has reached the DIY glove's level and holds 2500
		// coins.
		TestGame game = new TestGame(null, () => { Prefs.SetOpenedOnce(1); Prefs.SetLevel(Ref.UNLOCK_F2); Prefs.SetLastHeight(3000); Prefs.AddTotalScrap(2500); });
		game.Run("wait 3", "tap scoreTitle", "wait 4");
		Assert.Contains("text: coinsText: 2500", game.Show());
		/* the bear glove is not unlocked at this level */
		game.Run("tap glove3", "wait 0.5");
		Assert.False(Prefs.GetBearFistPurchased());
		game.Run("tap glove2", "wait 0.5");
		Assert.True(Prefs.GetDiyFistPurchased());
		Assert.Equal(Ref.FISTDIY, Prefs.GetActiveFist());
		// Together with the coin text at 792 this requires the DIY glove to cost 2000: 2500 - 2000
		// = 500.
		Assert.Equal(2500 - Ref.GLOVEPRICES[Ref.FISTDIY], Prefs.GetTotalScrap());
		Assert.Contains("text: coinsText: 500", game.Show());
		/* too few coins for the next one */
		Prefs.SetLevel(Ref.UNLOCK_F3);
		game.Run("tap glove3", "wait 0.5");
		Assert.False(Prefs.GetBearFistPurchased());
		Assert.Equal(500, Prefs.GetTotalScrap());
	}
}
