// Stand-in for 2D Toolkit (tk2d): not the vendor's code; written from the game's calls.
using System;
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position; // screen pixels
}

// A pressable UI item.
public class tk2dUIItem : MonoBehaviour
{
	public event Action OnUp;
	public event Action<tk2dUIItem> OnUpUIItem;
	tk2dUITouch touch;
	public tk2dUITouch Touch { get { return touch; } }

	// Host API: presses the object's item (down, then up). False when the object is inactive or has no item.
	public static bool Tap(GameObject go)
	{
		if (go == null || !go.active) return false;
		tk2dUIItem item = null;
		foreach (var c in EngineHost.ComponentsOf(go)) if (c is tk2dUIItem u) { item = u; break; }
		if (item == null) return false;
		Vector3 w = go.transform.position;
		Camera cam = Camera.main;
		Vector3 p = cam == null ? w : cam.WorldToScreenPoint(w);
		item.touch.position = new Vector2(p.x, p.y);
		// A handler's exception is logged and the game goes on, as in Unity.
		try
		{
			if (item.OnUp != null) item.OnUp();
			if (item.OnUpUIItem != null) item.OnUpUIItem(item);
		}
		catch (Exception e) { Console.Error.WriteLine("tk2dUIItem " + go.name + ": " + e); }
		return true;
	}
}
