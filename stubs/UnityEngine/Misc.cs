// Stand-in for the Unity engine (UnityEngine): not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	// Host-simulated clock: advanced by EngineHost.Frame.
	public sealed class Time
	{
		internal static double t, real;
		static float dt, scale = 1f;
		public static float deltaTime { get { return dt; } }
		public static float time { get { return (float)t; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		internal static void Advance(float unscaled) { dt = unscaled * scale; t += dt; real += unscaled; }
		internal static void Reset() { t = real = 0; dt = 0f; scale = 1f; }
	}

	// Fed by the host: EngineHost.PressKey / Click.
	public sealed class Input
	{
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool nextClick, mDown, mUp;
		internal static Vector3 nextPos, mouse;
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mUp; }
		// A press is down in the next frame and up in the one after.
		internal static void Advance()
		{
			up = down; down = nextKeys; nextKeys = new HashSet<KeyCode>();
			mUp = mDown; mDown = nextClick; nextClick = false;
			// The mouse position moves only when a click arrives, unlike Unity, where
			// mousePosition follows the pointer every frame.
			if (mDown) mouse = nextPos;
		}
		internal static void Clear()
		{
			nextKeys.Clear(); down.Clear(); up.Clear();
			nextClick = mDown = mUp = false;
			mouse = nextPos = new Vector3();
		}
	}

	public enum KeyCode { Space = 32, Escape = 27, A = 97, D = 100, F = 102, H = 104, J = 106, K = 107, L = 108, S = 115 }

	public enum Space { World = 0 }

	public sealed class Screen
	{
		/// <summary>
		/// The screen is a fixed 768 by 1136 here, unlike Unity, where Screen.width and
		/// Screen.height give the current window or display size in pixels.
		/// </summary>
		public static int width { get { return 768; } }
		public static int height { get { return 1136; } }
	}

	public sealed class Application
	{
		internal static bool loading;
		internal static int level;
		public static bool isLoadingLevel { get { return loading; } }
		public static int loadedLevel { get { return level; } }
		/// <summary>
		/// Starts at 30 here, unlike Unity, where targetFrameRate starts at -1 (the platform's
		/// default rate).
		/// </summary>
		public static int targetFrameRate { get; set; } = 30;
		// Both take effect at the end of the current frame.
		public static void LoadLevel(int index) { Scene.loads.Add((index, false)); loading = true; }
		public static void LoadLevelAdditive(int index) { Scene.loads.Add((index, true)); loading = true; }
		public static void Quit() { PlayerPrefs.Save(); EngineHost.QuitRequested = true; }
		// No browser or web page here: say what would happen.
		public static void OpenURL(string url) { Console.WriteLine("Would open URL: " + url); }
		public static void ExternalEval(string script) { Console.WriteLine("Would evaluate in the web page: " + script); }
		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("Would call in the web page: " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	// Stored in a text file: one `key<TAB>i|f<TAB>value` line each. Path: $ZEZ_PREFS or zez-prefs.txt.
	public sealed class PlayerPrefs
	{
		static Dictionary<string, (char kind, string value)> prefs;
		static string FilePath { get { return Environment.GetEnvironmentVariable("ZEZ_PREFS") is string p && p != "" ? p : "zez-prefs.txt"; } }
		static Dictionary<string, (char kind, string value)> All
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, (char, string)>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var f = line.Split('\t');
						if (f.Length == 3 && f[1].Length == 1) prefs[f[0]] = (f[1][0], f[2]);
					}
				return prefs;
			}
		}
		internal static void Forget() { prefs = null; }
		public static int GetInt(string key, int defaultValue = 0)
		{
			return All.TryGetValue(key, out var v) && v.kind == 'i' ? int.Parse(v.value, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return All.TryGetValue(key, out var v) && v.kind == 'f' ? float.Parse(v.value, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetInt(string key, int value) { All[key] = ('i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { All[key] = ('f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in All) lines.Add(kv.Key + "\t" + kv.Value.kind + "\t" + kv.Value.value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	// The sign-in service is not rebuilt: it always refuses.
	public static class Social
	{
		sealed class Refusing : ILocalUser, ISocialPlatform
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		}
		static readonly Refusing service = new Refusing();
		public static ISocialPlatform Active { get { return service; } }
		public static ILocalUser localUser { get { return service; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public static void ShowLeaderboardUI() { }
	}

	public sealed class Resources
	{
		/// <summary>
		/// Does nothing and returns nothing here, unlike Unity, where it frees unreferenced assets
		/// and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public sealed class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
