/*
 * Moves a pooled sprite with the player's height while scrolling, setting y to startH minus
 * player_height each frame. Activate starts scrolling and caches the sprite height. Once the
 * sprite is fully below 0 or above Coords.totalHeight(), Deactivate reports the side and returns
 * it to the pool. Flash toggles a gray tint.
 */
using System;

using UnityScript.Lang;

[Serializable]
public class Scrolling : UnityEngine.MonoBehaviour
{
	internal float startH;
	
	private float height;

	private bool scrolling;
	
	private float bounds;
	
	private bool flashing;
	
	private tk2dSprite SpriteComp;
	
	private SceneManage scene;
	
	internal ObjectPool pool;
	
	internal SceneManage manager;
	
	internal HeightManage heightManage;
	
	internal int layerNum;
	
	[NonSerialized()]
	 public static int TOP = 1;
	
	[NonSerialized()]
	 public static int BOT = 2;
	
	 public virtual void Start()
	{
		heightManage = (HeightManage) UnityEngine.GameObject.Find("Scene").GetComponent(typeof(HeightManage));
		SpriteComp = (tk2dSprite) this.gameObject.GetComponent(typeof(tk2dSprite));
		scene = (SceneManage) UnityEngine.GameObject.Find("Scene").GetComponent(typeof(SceneManage));
	} /* Start */
	
	 public virtual void Update()
	{
		if(scrolling)
		{
			float pos = this.transform.position.y;
			height = heightManage.player_height;
			float newPos = 0f + (this.startH - height);
			UnityEngine.Vector3 newPosition = this.transform.position;
			newPosition.y = newPos;
			this.transform.position = newPosition;
			// Uses pos read before the move; e.g. pos -60 with bounds 50 gives -10, below 0, so it
			// leaves from BOT.
			if(pos + bounds < 0)
			{
				Deactivate(BOT);
			} else if(pos > Coords.totalHeight())
			{
				Deactivate(TOP);
			}
		}
		if(flashing)
		{
			SpriteComp.color = UnityEngine.Color.gray;
		} else
		{
			SpriteComp.color = UnityEngine.Color.white;
		} /* if */
	} /* Update */
	
	 public virtual void Restart()
	{
		Start();
		scrolling = false;
		flashing = false;
	} /* Restart */
	
	 public virtual void Deactivate(int side)
	{
		// Only a non-null manager is told the side (TOP or BOT) and layer the object left from.
		if(manager != null)
		{
			manager.removed(side,layerNum);
		}
		startH = 0f;
		scrolling = false;
		pool.FreeRobot(this.gameObject);
		SpriteComp.color = new UnityEngine.Color(1f,1f,1f,1f);
	} /* Deactivate */
	
	 public virtual void Activate()
	{
		scrolling = true;
		// Read once here, so the sprite height is treated as fixed while it scrolls.
		bounds = ((tk2dBaseSprite) this.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y;
	} /* Activate */
	
	 public virtual void Flash()
	{
		if(SpriteComp != null)
		{
			flashing = true;
		}
	} /* Flash */
	
	 public virtual void NoFlash()
	{
		if(SpriteComp != null)
		{
			flashing = false;
		}
	} /* NoFlash */
	
	 public virtual void Main()
	{
	} /* Main */
} /* Scrolling */
