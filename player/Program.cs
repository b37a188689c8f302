using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The start program: it plays Unity's part. It loads level 0, runs the frames at
/// Application.targetFrameRate and reads the player's commands, one a line:
/// wait SECONDS, key NAME, click X Y, tap NAME, send OBJECT METHOD [ARG], show.
/// At the end of the input the game quits as Application.Quit does.
/// </summary>
public class Player
{
	private TextWriter output;

	public Player(TextWriter output)
	{
		this.output = output;
		EngineHost.Reset();
		Levels.Register();
		Application.LoadLevel(0);
		Frames(1);
	}

	public static void Main(string[] args)
	{
		Player player = new Player(Console.Out);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			player.Command(line);
		if (!EngineHost.QuitRequested)
			Application.Quit();
	}

	/* frames a second: the game's Application.targetFrameRate, 30 until it sets one */
	static int Rate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }

	public void Frames(int n)
	{
		float dt = 1f / Rate;
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
			EngineHost.Frame(dt);
	}

	public void Command(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		float x, y;
		KeyCode key;
		if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], out x))
			Frames((int)Math.Round(x * Rate));
		else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out key))
		{
			EngineHost.PressKey(key);
			Frames(2);
		}
		else if (w[0] == "click" && w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y))
		{
			EngineHost.Click(x, y);
			Frames(2);
		}
		else if (w[0] == "tap" && w.Length == 2)
		{
			GameObject go = Active(w[1]);
			if (go == null || !tk2dUIItem.Tap(go))
				output.WriteLine("nothing to tap: " + w[1]);
			else
				Frames(1);
		}
		else if (w[0] == "send" && (w.Length == 3 || w.Length == 4))
		{
			GameObject go = Active(w[1]);
			if (go == null)
				output.WriteLine("no object: " + w[1]);
			else
			{
				go.SendMessage(w[2], w.Length == 4 ? w[3] : null);
				Frames(1);
			}
		}
		else if (w[0] == "show" && w.Length == 1)
			Show();
		else
			output.WriteLine("unknown command: " + line.Trim());
	}

	/* an active scene object of that name, without making a placeholder */
	static GameObject Active(string name)
	{
		foreach (GameObject go in EngineHost.SceneObjects)
			if (go.name == name && go.active)
				return go;
		return null;
	}

	/* what a player would see, as text */
	public void Show()
	{
		output.WriteLine("level: " + Application.loadedLevel);
		GameObject scene = Active("Scene");
		SceneManage manager = scene != null ? (SceneManage)scene.GetComponent(typeof(SceneManage)) : null;
		if (manager != null)
			output.WriteLine("scene: " + SceneName(manager.CurrentScene));
		List<string> taps = new List<string>();
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			if (!go.active)
				continue;
			foreach (Component c in EngineHost.ComponentsOf(go))
			{
				if (c is TextMesh && !string.IsNullOrEmpty(((TextMesh)c).text))
					output.WriteLine("text: " + go.name + ": " + ((TextMesh)c).text);
				else if (c is tk2dBaseSprite && ((tk2dBaseSprite)c).spriteName != null)
					output.WriteLine("sprite: " + go.name + ": " + ((tk2dBaseSprite)c).spriteName);
				else if (c is tk2dUIItem)
					taps.Add(go.name);
			}
		}
		foreach (string label in EngineHost.Labels)
			output.WriteLine("label: " + label);
		output.WriteLine("tap: " + string.Join(" ", taps));
	}

	static string SceneName(int scene)
	{
		foreach (System.Reflection.FieldInfo f in typeof(SceneManage).GetFields())
			if (f.IsStatic && f.FieldType == typeof(int) && (int)f.GetValue(null) == scene)
				return f.Name;
		return scene.ToString();
	}
}
