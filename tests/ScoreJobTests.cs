using UnityEngine;
using Xunit;

/* the end of a round and the score screen: the impact endings, the coin count, perks, achievements and the tweet */
public class ScoreJobTests
{
	/* plays a round whose height is set through the game's HeightManage, and presses during the fall until Felix hits */
	internal static void FallFrom(TestGame game, int meters)
	{
		game.ToPlay();
		HeightManage height = TestGame.Script<HeightManage>("Scene");
		height.player_height = meters * Ref.HEIGHT_F;
		game.Run("wait 55");
		// Up to 40 half-second steps, 20 seconds more, until the scene reaches Falling; scene
		// numbers are ordered, so later scenes also end the loop.
		for (int i = 0; i < 40 && TestGame.Scene < SceneManage.Falling; i++)
			game.Run("wait 0.5");
		// One press a second, at most 20, until Felix has hit.
		for (int i = 0; i < 20 && height.falling; i++)
			game.Run("key Space", "wait 1");
		Assert.False(height.falling);
	}

	/* runs frames until the screen shows the text, for at most the given seconds; returns the last screen */
	private static string WaitFor(TestGame game, string text, float seconds)
	{
		string seen = "";
		// Stops at the first screen holding the text; if it never shows, the last screen is
		// returned so the assert fails with it.
		for (float t = 0; t < seconds && !seen.Contains(text); t += 0.1f)
			seen = game.Run("wait 0.1", "show");
		return seen;
	}

	/* the score screen of the round just played, with its height */
	private static void ReachesTheScoreScreen(TestGame game)
	{
		// The height shown is the last height over Ref.HEIGHT_F, truncated to whole meters.
		Assert.Contains("text: heightText: " + (int)(Prefs.GetLastHeight() / Ref.HEIGHT_F), WaitFor(game, "heightText", 30));
		Assert.True(TestGame.Script<GUIScore>("GUI").enabled);
	}

	[Fact]
	public void FallFromTenThousandMetersFromLevelThreeBreaksTheRing()
	{
		TestGame game = new TestGame(null, TestGame.Returning(3));
		FallFrom(game, 10500);
		ReachesTheScoreScreen(game);
		Assert.NotNull(GameObject.Find("RingFrontBroke"));
		Assert.Null(GameObject.Find("Crater"));
	}

	[Fact]
	public void FirstFallFromThirtyThousandMetersFromLevelNineDestroysTheArena()
	{
		TestGame game = new TestGame(null, TestGame.Returning(9));
		FallFrom(game, 31000);
		ReachesTheScoreScreen(game);
		Assert.NotNull(GameObject.Find("Crater"));
		Assert.Equal(1, Prefs.GetGamesNum());
		Assert.Equal(1, Prefs.GetAchievement5());
		Assert.Contains("text: discText: Destroy the arena", WaitFor(game, "Destroy the arena", 30));
		/* 1x, +0.5 for 30000 meters, +0.5 for the arena */
		Assert.Contains("text: multiText: launch multiplier: 2x", WaitFor(game, "multiText", 10));
	}

	[Fact]
	public void FirstFallFromSixtyThousandMetersFromLevelSixteenDestroysThePlanet()
	{
		TestGame game = new TestGame(null, TestGame.Returning(16));
		FallFrom(game, 61000);
		ReachesTheScoreScreen(game);
		Assert.NotNull(GameObject.Find("Earth"));
		Assert.Equal(0, Prefs.GetAchievement5());
		Assert.Equal(1, Prefs.GetAchievement6());
		Assert.Contains("text: discText: Destroy the planet", WaitFor(game, "Destroy the planet", 30));
		Assert.Contains("text: multiText: launch multiplier: 2x", WaitFor(game, "multiText", 10));

		/* the same fall without a press during it */
		TestGame quiet = new TestGame(null, TestGame.Returning(16));
		quiet.ToPlay();
		TestGame.Script<HeightManage>("Scene").player_height = 61000 * Ref.HEIGHT_F;
		quiet.Run("wait 100");
		ReachesTheScoreScreen(quiet);
		// Without presses the fall still ends on the score screen and the best height is over
		// 60000 meters.
		Assert.True(Prefs.GetBestHeight() > 60000 * Ref.HEIGHT_F);
	}

	[Fact]
	public void ClickWhileTheCoinsCountEndsTheCountAtOnce()
	{
		TestGame game = new TestGame(null, TestGame.Returning(1));
		game.ToPlay();
		/* the coins caught in play, as HeightManage.caughtScrap hands them to the HUD */
		TestGame.Script<GUIPlay>("GUI").setScrap(450);
		game.Run("wait 60");
		ReachesTheScoreScreen(game);
		TextMesh coins = TestGame.Script<TextMesh>("coinsText");
		for (int i = 0; i < 100 && coins.text == "0"; i++)
			game.Run("wait 0.1");
		// Partway through the count only a few coins show, and the wallet hasn't been credited
		// yet.
		Assert.InRange(int.Parse(coins.text), 1, 30);
		Assert.Equal(0, Prefs.GetTotalScrap());
		game.Run("click 384 568");
		// The click jumps the count to all 450 and credits both the total and the accumulated
		// coins.
		Assert.Contains("text: coinsText: 450", game.Show());
		Assert.Equal(450, Prefs.GetTotalScrap());
		Assert.Equal(450, Prefs.GetAccumScrap());
	}

	[Fact]
	public void PerksChargedByHeightAndLevelAreSpentByTheNextGame()
	{
		TestGame game = new TestGame(null, TestGame.Returning(9, () => Prefs.SetReachedTier3(1)));
		FallFrom(game, 46000);
		ReachesTheScoreScreen(game);
		/* 45000 meters charge the fourth perk from level 12 only */
		Assert.Equal(new[] { 1, 1, 1, 0, 0 }, new[] { Prefs.GetPerk1(), Prefs.GetPerk2(), Prefs.GetPerk3(), Prefs.GetPerk4(), Prefs.GetPerk5() });

		WaitFor(game, "backButton", 30);
		game.Run("tap backButton", "wait 3", "tap ZEZButton", "wait 5");
		Assert.Equal(SceneManage.Arena, TestGame.Scene);
		// Level 9 and 45000 meters charge the third perk but not the fourth, as the arena shows.
		Assert.NotNull(GameObject.Find("arenaPerk3"));
		Assert.Null(GameObject.Find("arenaPerk4"));
		// The launch spends every charged perk, so the prefs read zero once in play.
		game.Run("key Space", "wait 7");
		Assert.Equal(SceneManage.Playing, TestGame.Scene);
		Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { Prefs.GetPerk1(), Prefs.GetPerk2(), Prefs.GetPerk3(), Prefs.GetPerk4(), Prefs.GetPerk5() });

		/* three 4-robot lines in a row, as RobotSpawner reports them: the combos lead into frenzy */
		HeightManage height = TestGame.Script<HeightManage>("Scene");
		game.Run("wait 3");
		Assert.Equal(1, height.HitCounter(4));
		height.HitCounter(4);
		height.HitCounter(4);
		Assert.True(height.frenzy);
	}

	[Fact]
	public void ThirdPerfectLaunchIsAcknowledgedOnTheScoreScreenAndRaisesTheMultiplier()
	{
		// Two perfect launches before this one, so this one is the third: achievement 1 and a 1.5x
		// multiplier.
		TestGame game = new TestGame(null, TestGame.Returning(1, () => Prefs.SetPerfectLaunches(2)));
		game.Run("wait 3", "tap ZEZButton", "wait 5");
		Assert.Equal(SceneManage.Arena, TestGame.Scene);
		/* the launch as the meter's top light comes on */
		for (int i = 0; i < 60 && GameObject.Find("BarShine") == null; i++)
			game.Run("wait 0.034");
		game.Run("key Space", "wait 67");
		Assert.Equal(3, Prefs.GetPerfectLaunches());
		Assert.Equal(1, Prefs.GetAchievement1());
		Assert.Contains("text: discText: Perform 3 perfect launches  (3)", WaitFor(game, "discText", 30));
		Assert.Contains("text: multiText: launch multiplier: 1.5x", WaitFor(game, "multiText", 10));
	}

	[Fact]
	public void AFailedLaunchEndsTheStreakOfPerfectLaunches()
	{
		// A streak of 4; the failed launch resets it, so the next perfect one counts 1 and
		// achievement 7 stays unearned.
		TestGame game = new TestGame(null, TestGame.Returning(1, () => Prefs.SetPerfectSeqLaunches(4)));
		game.Run("wait 3");
		/* as HeightManage.Jump reports two launches of one session */
		Achievements.failedLaunch();
		Achievements.perfectLaunch();
		Assert.Equal(1, Prefs.GetPerfectSeqLaunches());
		Assert.Equal(0, Prefs.GetAchievement7());
	}

	[Fact]
	public void AchieveButtonShowsItsDescriptionAndCounter()
	{
		TestGame game = new TestGame(null, TestGame.Returning(2, () => { Prefs.SetLastHeight(3000); Prefs.SetPerfectLaunches(2); }));
		game.Run("wait 3", "tap scoreTitle", "wait 1");
		Assert.DoesNotContain("discText", game.Show());
		game.Run("tap achieve1");
		Assert.Contains("text: discText: Perform 3 perfect launches  (2)", game.Show());
	}

	[Fact]
	public void TweetButtonOpensTheTweetWithTheBestScore()
	{
		// The tweet carries the best height, 12345 meters, not the last height of 3000.
		TestGame game = new TestGame(null, TestGame.Returning(2, () => { Prefs.SetLastHeight(3000); Prefs.SetBestHeight(12345 * Ref.HEIGHT_F); }));
		game.Run("wait 3", "tap scoreTitle", "wait 1");
		string opened = game.Run("tap tweetScore");
		Assert.Contains("Would open URL: twitter:///post?message=Scored%2012345%20on%20ZEZ!", opened);
		// The app link opens first and the web page only after 2 seconds, hence the wait of 2.1.
		Assert.DoesNotContain("intent/tweet", opened);
		/* no app took over: the web page after 2 seconds */
		Assert.Contains("Would open URL: http://twitter.com/intent/tweet?text=Scored%2012345%20on%20ZEZ", game.Run("wait 2.1"));
	}
}
