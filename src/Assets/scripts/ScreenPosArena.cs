/*
 * Shifts this sprite down by the player's height from the y recorded at Start while it is in
 * scene, and snaps it back when height is 0 and isActive is set.
 */
using System;

using UnityScript.Lang;

[Serializable]
public class ScreenPosArena : UnityEngine.MonoBehaviour
{
	private float height;
	
	private float start_y;
	
	private HeightManage heightmanager;
	
	private bool inScene = true;
	
	public bool isActive = true;
	
	 public virtual void Start()
	{
		start_y = Coords.getY(this.transform.position.y);
		heightmanager = (HeightManage) UnityEngine.GameObject.Find("Scene").GetComponent(typeof(HeightManage));
	} /* Start */
	
	 public virtual void Restart()
	{
		UnityEngine.Vector3 pos = this.transform.position;
		pos.y = start_y;
		this.transform.position = pos;
		inScene = true;
		isActive = true;
	} /* Restart */
	
	 public virtual void Update()
	{
		height = Coords.getY(heightmanager.player_height);
		if(inScene && height != 0)
		{
			UnityEngine.Vector3 pos = this.transform.position;
			pos.y = start_y - height;
			this.transform.position = pos;
		} else if(height == 0 && isActive)
		{
			UnityEngine.Vector3 pos = this.transform.position;
			pos.y = start_y;
			this.transform.position = pos;
		}
		// Recomputed after the move, so it affects the next frame; e.g. start_y 100 and sprite
		// height 50 keep it following up to height 170.
		if(height <= start_y + ((tk2dBaseSprite) this.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y + 20)
		{
			inScene = true;
		} else
		{
			inScene = false;
		} /* if */
	} /* Update */
	
	 public virtual void Main()
	{
	} /* Main */
} /* ScreenPosArena */
