/*
 * Animates a sprite highlight along one axis. Activate colours the sprite and starts a 0.05 s
 * phase that fixes that axis's scale while fading alpha. FixedUpdate then runs an eased 0.8 s
 * shrink that ends with the axis at zero. Orientation 1 drives the y scale and any other value
 * drives x. Start must run first, because it caches the sprite and the two managers that
 * FixedUpdate reads.
 */
using System;
using UnityEngine;
 
[Serializable]
public class HighlightsBehaviour : MonoBehaviour
{
	int orientation ;

	public void Start ()
	{
		// Both managers come from the object named "Scene", and FixedUpdate reads heightManager
		// every step, so that object must have both components.
		heightManager = (HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage));
		scenemanager = (SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage));
		spriteComp = (tk2dSprite)this.GetComponent(typeof(tk2dSprite));
	}
	
	public bool isquad ;

	bool activating ;

	bool shrinking ;

	bool activated ;

	float activateTime ;

	float activatedTime ;

	tk2dSprite spriteComp ;

	float flashTime ;

	bool flashOn ;

	HeightManage heightManager ;

	SceneManage scenemanager ;

	public void FixedUpdate ()
	{
		if(activating)
		{
			float activateDura = 0.05f;
			// The size set during the activate phase depends on orientation and isquad: 17 or 8 on
			// y, and 20 or 10 on x.
			if(orientation == 1)
			{
				if(isquad)
				{
					Vector3 scale = spriteComp.scale;
					scale.y = 17;
					spriteComp.scale = scale;
				}
				else
				{
					Vector3 scale = spriteComp.scale;
					scale.y = 8;
					spriteComp.scale = scale;
				}
			}
			else
			{
				if(isquad)
				{
					Vector3 scale = spriteComp.scale;
					scale.x = 20;
					spriteComp.scale = scale;
				}
				else
				{
					Vector3 scale = spriteComp.scale;
					scale.x = 10;
					spriteComp.scale = scale;
				}
			}
			Color color = spriteComp.color;
			// Alpha falls linearly over the phase: activateTime 0 gives 1, 0.025 gives 0.85, and
			// 0.05 gives 0.7.
			color.a = 1f - 0.3f * (activateTime / activateDura);
			spriteComp.color = color;
			if((activateTime >= activateDura))
			{
				activating = false;
				shrinking = true;
				activated = true;
				activateTime = 0;
				if(orientation == 1)
				{
					Vector3 scale = spriteComp.scale;
					scale.y = 7f;
					spriteComp.scale = scale;
				}
				else
				{
					Vector3 scale = spriteComp.scale;
					scale.x = 7f;
					spriteComp.scale = scale;
				}
			}
			// Time is added after the check, so the first step of the phase uses activateTime 0.
			activateTime += Time.deltaTime;
		}
		if(shrinking)
		{
			float shrinkDura = 0.8f;
			activatedTime += Time.deltaTime;
			if(orientation == 1)
			{
				Vector3 scale = spriteComp.scale;
				// Ease.outCubic gets elapsed time, start 0, change 3 and duration 0.8, and the
				// eased amount is subtracted from 3.
				scale.y = 3f - Ease.outCubic(activatedTime, 0, 3f, shrinkDura);
				spriteComp.scale = scale;
			}
			else
			{
				Vector3 scale = spriteComp.scale;
				scale.x = 3f - Ease.outCubic(activatedTime, 0, 3f, shrinkDura);
				spriteComp.scale = scale;
			}
			if((activatedTime >= shrinkDura))
			{
				if(orientation == 1)
				{
					Vector3 scale = spriteComp.scale;
					scale.y = 0;
					spriteComp.scale = scale;
				}
				else
				{
					Vector3 scale = spriteComp.scale;
					scale.x = 0;
					spriteComp.scale = scale;
				}
				shrinking = false;
				activatedTime = 0;
			}
		}
		// During frenzy the pipe colour replaces the sprite colour on every step of either phase,
		// overriding both the type colour and the fade alpha.
		if(heightManager.frenzy)
		{
			if(activating || shrinking)
			{
				spriteComp.color = scenemanager.colorPipe;
			}
		}
	}

	public void Activate (int orient, int type)
	{
		// The activated flag is cleared only by Deactivate, so repeat calls do nothing until
		// Deactivate has run.
		if(!(activated))
		{
			activateTime = 0;
			activatedTime = 0;
			spriteComp.active = true;
			orientation = orient;
			activating = true;
			// Types other than 1, 2 and 3 keep the sprite's current colour.
			if(type == 1)
			{
				spriteComp.color = new Color(0.0784313753247261f, 0.937254905700684f, 0.0784313753247261f, 1);
			}
			else if(type == 2)
			{
				spriteComp.color = new Color(0.270588245987892f, 0.956862735748291f, 1f, 1);
			}
			else if(type == 3)
			{
				spriteComp.color = new Color(1f, 0f, 0.478431373834610f, 1);
			}
		}
	}

	public void Deactivate ()
	{
		if(orientation == 1)
		{
			Vector3 scale = spriteComp.scale;
			scale.y = 0;
			spriteComp.scale = scale;
		}
		else if(orientation == 2)
		{
			Vector3 scale = spriteComp.scale;
			scale.x = 0;
			spriteComp.scale = scale;
		}
		activated = false;
		shrinking = false;
		activatedTime = 0;
	}

	public HighlightsBehaviour ()
	{
		// Starting at -1 means a Deactivate that runs before any Activate zeroes neither axis.
		this.orientation = -1;
		this.flashOn = true;
	}
}
