// Stand-in for 2D Toolkit (tk2d): not the vendor's code; written from the game's calls.
using System;
using UnityEngine;

// A sprite. The game's art is not here: every sprite is a blank placeholder of one fixed size.
public class tk2dBaseSprite : MonoBehaviour
{
	const float PlaceholderSize = 128f;

	public Color color = Color.white;
	public Vector3 scale = new Vector3(1f, 1f, 1f);
	public bool FlipY;

	// Host helper: the name given to SetSprite (null until set).
	public string spriteName { get; private set; }

	public void SetSprite(string name) { spriteName = name; }

	// Placeholder art size times |scale|.
	public Bounds GetBounds()
	{
		return new Bounds(new Vector3(PlaceholderSize * Math.Abs(scale.x), PlaceholderSize * Math.Abs(scale.y), 0f));
	}
}

public class tk2dSprite : tk2dBaseSprite { }

[Serializable]
public class tk2dSpriteCollectionData { }
