// Stand-in for 2D Toolkit (tk2d): not the vendor's code; written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

// A library of clips; a clip's id is its index here.
[Serializable]
public class tk2dSpriteAnimation
{
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	// Host API: clips a sprite's own library lacks are taken from here by name.
	public static tk2dSpriteAnimation Blank = new tk2dSpriteAnimation();
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }
	public string name = "";
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode;
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
	public int eventInt;
	public float eventFloat;
}

// Playback state of one sprite: a struct, so a clone made by Instantiate gets its own copy.
internal struct tk2dPlayback
{
	public tk2dSpriteAnimationClip clip;
	public int clipId, next, generation; // next: index of the next frame to reach (counts on across loops)
	public double time;                 // in frames since Play
	public float fps;                   // ClipFps override, 0 = the clip's
	public bool playing;
}

// Clip lookup and stepping shared by tk2dAnimatedSprite and tk2dSpriteAnimator.
internal static class tk2dClips
{
	const int BlankIds = 1000, PlaceholderIds = 100000;
	static readonly Dictionary<string, tk2dSpriteAnimationClip> placeholders = new Dictionary<string, tk2dSpriteAnimationClip>();
	static readonly List<string> placeholderNames = new List<string>();

	// The clip of that name: the library's, else Blank's, else a one-frame placeholder (played once).
	public static tk2dSpriteAnimationClip Find(tk2dSpriteAnimation lib, string name, out int id)
	{
		id = IndexIn(lib, name);
		if (id >= 0) return lib.clips[id];
		id = IndexIn(tk2dSpriteAnimation.Blank, name);
		if (id >= 0) { var c = tk2dSpriteAnimation.Blank.clips[id]; id += BlankIds; return c; }
		if (!placeholders.TryGetValue(name, out var p))
		{
			p = new tk2dSpriteAnimationClip { name = name, frames = new[] { new tk2dSpriteAnimationFrame() }, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
			placeholders[name] = p;
			placeholderNames.Add(name);
		}
		id = PlaceholderIds + placeholderNames.IndexOf(name);
		return p;
	}

	static int IndexIn(tk2dSpriteAnimation lib, string name)
	{
		if (lib == null || lib.clips == null) return -1;
		return lib.clips.FindIndex(c => c != null && c.name == name);
	}

	public static void Play(ref tk2dPlayback p, tk2dSpriteAnimation lib, string name)
	{
		p.clip = Find(lib, name, out p.clipId);
		p.next = 0; p.time = 0; p.fps = 0; p.playing = true;
		p.generation++;
	}

	public static void Stop(ref tk2dPlayback p, bool forget)
	{
		p.playing = false;
		if (forget) p.clip = null;
		p.generation++;
	}

	// Advances by dt scaled seconds: fires each reached frame's event in order, then completion for a Once clip.
	// Stops as soon as a handler plays, stops or resets this sprite.
	public static void Step(ref tk2dPlayback p, float dt, Action<tk2dSpriteAnimationFrame, int> onEvent, Action onComplete)
	{
		if (!p.playing || p.clip == null) return;
		var frames = p.clip.frames ?? new tk2dSpriteAnimationFrame[0];
		int count = Math.Max(frames.Length, 1), gen = p.generation;
		bool once = p.clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once;
		p.time += (double)dt * (p.fps > 0 ? p.fps : p.clip.fps);
		while (p.generation == gen)
		{
			if (!once && p.next >= count) { p.next -= count; p.time -= count; }
			if (p.next > (int)Math.Floor(p.time + 1e-6)) return;
			if (p.next >= count)
			{
				p.playing = false;
				onComplete();
				return;
			}
			int i = p.next++;
			var f = i < frames.Length ? frames[i] : null;
			if (f != null && f.triggerEvent) onEvent(f, i);
		}
	}
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public AnimationCompleteDelegate animationCompleteDelegate;
	public AnimationEventDelegate animationEventDelegate;
	public tk2dSpriteAnimation Library;
	tk2dPlayback state;

	// Overrides the current clip's fps until the next Play.
	public float ClipFps { set { state.fps = value; } }

	public void Play(string name) { tk2dClips.Play(ref state, Library, name); }
	public void Stop() { tk2dClips.Stop(ref state, true); }
	public void StopAndResetFrame() { tk2dClips.Stop(ref state, true); }
	public int GetClipIdByName(string name) { int id; tk2dClips.Find(Library, name, out id); return id; }

	void Update()
	{
		var clip = state.clip;
		int id = state.clipId;
		tk2dClips.Step(ref state, Time.deltaTime,
			(f, i) => { if (animationEventDelegate != null) animationEventDelegate(this, clip, f, i); },
			() => { if (animationCompleteDelegate != null) animationCompleteDelegate(this, id); });
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public tk2dSpriteAnimation Library;
	tk2dPlayback state;

	// Overrides the current clip's fps until the next Play.
	public float ClipFps { set { state.fps = value; } }

	public void Play(string name) { tk2dClips.Play(ref state, Library, name); }
	public void StopAndResetFrame() { tk2dClips.Stop(ref state, true); }

	void Update()
	{
		var clip = state.clip;
		tk2dClips.Step(ref state, Time.deltaTime, (f, i) => { },
			() => { if (AnimationCompleted != null) AnimationCompleted(this, clip); });
	}
}
