using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start program builds it, on a prefs file of its own,
/// with the start program's typed commands.
/// </summary>
public class TestGame
{
	public readonly string PrefsPath;
	private readonly StringWriter output = new StringWriter();
	private readonly Player player;

	public TestGame(string prefsPath = null, Action before = null)
	{
		// A fresh prefs file for each game, so no game sees what another one saved.
		PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "zez-test-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("ZEZ_PREFS", PrefsPath);
		EngineHost.Reset();
		/* a new start of the app: no achievement left unacknowledged by an earlier game */
		Array.Clear(Achievements.newAchievements, 0, Achievements.newAchievements.Length);
		if (before != null)
		{
			before();
			// Saved before the player is built, so the game starts on these prefs.
			PlayerPrefs.Save();
		}
		/* what the game prints itself (URLs it would open, calls into the web page) comes out with the commands' output */
		Console.SetOut(output);
		player = new Player(output);
	}

	/* runs the commands and returns what they printed */
	public string Run(params string[] commands)
	{
		// Only what these commands printed is returned, not earlier output.
		int start = output.GetStringBuilder().Length;
		foreach (string c in commands)
			player.Command(c);
		return output.ToString().Substring(start);
	}

	public string Show() { return Run("show"); }

	/* the prefs of a player past the first game (no tutorial, the manual seen) at a level, then what the test adds */
	public static Action Returning(int level = 0, Action more = null)
	{
		return () =>
		{
			Prefs.SetOpenedOnce(1);
			Prefs.SetTutorial(0);
			Prefs.SetShowedManual(1);
			Prefs.SetLevel(level);
			if (more != null)
				more();
		};
	}

	/* the game's own script on a named object */
	public static T Script<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	public static int Scene { get { return Script<SceneManage>("Scene").CurrentScene; } }

	/* from the title through the how-to-play page, the arena's launch and the rise, to play */
	public void ToPlay()
	{
		// Read before the title runs, because the tap on playManual depends on it.
		bool manual = Prefs.GetShowedManual() == 0;
		Run("wait 3", "tap ZEZButton", "wait 2");
		if (manual)
			Run("tap playManual");
		Run("wait 3", "key Space", "wait 7");
		Assert.Equal(SceneManage.Playing, Scene);
	}

	/* the first game's tutorial, with the lane each step asks for */
	public void Tutorial()
	{
		Run("key A", "key D", "wait 3", "key F", "wait 1", "key F", "wait 4", "key S", "wait 3", "key A", "wait 3", "key A", "key A", "key A");
	}

	/* lets the round end and Felix fall onto the boss, to the score screen */
	public void ToScore()
	{
		Run("wait 60", "key Space", "wait 15");
	}
}
