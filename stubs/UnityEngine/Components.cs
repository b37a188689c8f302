// Stand-in for the Unity engine (UnityEngine): not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f; // host-settable
		// The camera on the active scene object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (var g in Scene.objects)
					if (!g.Dead && g.tag == "MainCamera" && g.InHierarchy) return (Camera)g.GetComponent(typeof(Camera));
				return null;
			}
		}
		float K { get { return 2f * orthographicSize / Screen.height; } }
		// Orthographic: screen pixels (origin bottom-left) around the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * K, c.y + (p.y - Screen.height / 2f) * K, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / K + Screen.width / 2f, (w.y - c.y) / K + Screen.height / 2f, w.z);
		}
	}

	// No sound device: the source keeps its state; the play position runs at 44100 samples per real second.
	public sealed class AudioSource : Behaviour
	{
		int pos;
		double since;
		public bool isPlaying { get; private set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public int timeSamples
		{
			get { return isPlaying ? pos + (int)((Time.real - since) * 44100) : pos; }
			set { pos = value; since = Time.real; }
		}
		public void Play() { if (!isPlaying) since = Time.real; isPlaying = true; }
		public void Stop() { isPlaying = false; pos = 0; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
	}

	public sealed class ParticleSystem : Component
	{
		internal int plays;
		public void Play() { plays++; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Collider : Component { }

	public class Texture : Object { }

	public enum TextureFormat { RGBA32 = 4 }

	// Pixels are not kept: nothing is drawn.
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public enum ScaleMode { StretchToFill = 0 }

	// Immediate GUI: nothing is drawn; labels are recorded for the host and buttons answer clicks.
	public class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		public static void Label(Rect position, string text, GUIStyle style) { EngineHost.Labels.Add(text); }
		// True in the frame where mouse button 0 goes up inside the rect (GUI y runs downwards).
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(m.x, Screen.height - m.y);
		}
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void Box(Rect position, GUIContent content) { }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle box { get; } = new GUIStyle();
	}

	[Serializable]
	public sealed class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
		// Width 0.6 em per character, height 1.2 em (font size 0 means 12).
		public Vector2 CalcSize(GUIContent content)
		{
			float fs = fontSize == 0 ? 12f : fontSize;
			return new Vector2(0.6f * fs * (content.text ?? "").Length, 1.2f * fs);
		}
	}

	[Serializable]
	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIContent
	{
		internal string text;
		public GUIContent(string text) { this.text = text; }
		public static GUIContent none = new GUIContent("");
	}
}
