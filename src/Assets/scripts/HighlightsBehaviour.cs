using System;
using UnityEngine;
 
[Serializable]
public class HighlightsBehaviour : MonoBehaviour
{
	int orientation ;

	public void Start ()
	{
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
			float activateDura = 0.050000000744057f;
			if(orientation == 1)
			{
				if(isquad)
				{
					int stretch = 17;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.y = (float)stretch);
					spriteComp.scale = scale;
				}
				else
				{
					int stretch = 8;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.y = (float)stretch);
					spriteComp.scale = scale;
				}
			}
			else
			{
				if(isquad)
				{
					int stretch = 20;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.x = (float)stretch);
					spriteComp.scale = scale;
				}
				else
				{
					int stretch = 10;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.x = (float)stretch);
					spriteComp.scale = scale;
				}
			}
			float alpha = (1f - 0.300000011920929f * (activateTime / activateDura));
			Color color = spriteComp.color;
			float newAlpha = (color.a = alpha);
			spriteComp.color = color;
			if((activateTime >= activateDura))
			{
				activating = false;
				shrinking = true;
				activated = true;
				activateTime = 0;
				if(orientation == 1)
				{
					float restScale = 7f;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.y = restScale);
					spriteComp.scale = scale;
				}
				else
				{
					float restScale = 7f;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.x = restScale);
					spriteComp.scale = scale;
				}
			}
			activateTime += Time.deltaTime;
		}
		if(shrinking)
		{
			float shrinkDura = 0.800000011920929f;
			activatedTime += Time.deltaTime;
			if(orientation == 1)
			{
				float shrunk = (3f - Ease.outCubic(activatedTime, 0, 3f, shrinkDura));
				Vector3 scale = spriteComp.scale;
				float newScale = (scale.y = shrunk);
				spriteComp.scale = scale;
			}
			else
			{
				float shrunk = (3f - Ease.outCubic(activatedTime, 0, 3f, shrinkDura));
				Vector3 scale = spriteComp.scale;
				float newScale = (scale.x = shrunk);
				spriteComp.scale = scale;
			}
			if((activatedTime >= shrinkDura))
			{
				if(orientation == 1)
				{
					int emptyScale = 0;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.y = (float)emptyScale);
					spriteComp.scale = scale;
				}
				else
				{
					int emptyScale = 0;
					Vector3 scale = spriteComp.scale;
					float newScale = (scale.x = (float)emptyScale);
					spriteComp.scale = scale;
				}
				shrinking = false;
				activatedTime = 0;
			}
		}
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
		if(!(activated))
		{
			activateTime = 0;
			activatedTime = 0;
			((Component)(spriteComp)).active = true;
			orientation = orient;
			activating = true;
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
			int emptyScale = 0;
			Vector3 scale = spriteComp.scale;
			float newScale = (scale.y = (float)emptyScale);
			spriteComp.scale = scale;
		}
		else if(orientation == 2)
		{
			int emptyScale = 0;
			Vector3 scale = spriteComp.scale;
			float newScale = (scale.x = (float)emptyScale);
			spriteComp.scale = scale;
		}
		activated = false;
		shrinking = false;
		activatedTime = 0;
	}

	public HighlightsBehaviour ()
	{
		this.orientation = -1;
		this.flashOn = true;
	}
}
