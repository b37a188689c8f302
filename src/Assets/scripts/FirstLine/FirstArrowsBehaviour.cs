/*
 * Places two arrow sprites at the left and right screen edges at a shared height and hides them.
 * Once ActivateArrows is called, Update blinks both twenty times and then leaves them shown.
 */
using System;
using UnityEngine;


[Serializable]
public class FirstArrowsBehaviour : MonoBehaviour
{
	tk2dSprite arrowLeft;
	tk2dSprite arrowRight;
	bool activating;
	float activateTimer;
	float activateCount;
		
	public virtual void Start()
	{
		arrowLeft =((tk2dSprite)GameObject.Find("LeftArrow").GetComponent(typeof(tk2dSprite))) ;
		arrowRight =((tk2dSprite)GameObject.Find("RightArrow").GetComponent(typeof(tk2dSprite))) ;
		arrowLeft.active = false;
		arrowRight.active = false;
		Vector3 pos = arrowLeft.transform.position;
		pos.x = Coords.getEdgeLeft();
		arrowLeft.transform.position = pos;
		pos = arrowLeft.transform.position;
		// The height is two and a half lane heights above the offsets, and the right arrow copies
		// this y.
		pos.y = Coords.offsetY() + Coords.getLaneOffset() + 2.5f * Coords.getLaneHeight();
		arrowLeft.transform.position = pos;
		pos = arrowRight.transform.position;
		pos.x = Coords.getEdgeRight();
		arrowRight.transform.position = pos;
		pos = arrowRight.transform.position;
		pos.y = arrowLeft.transform.position.y;
		arrowRight.transform.position = pos;
	}
		
	public virtual void ActivateArrows()
	{
		activating = true;
	}
		
	public virtual void Update()
	{
    		if(activating)
    		{
			activateTimer += Time.deltaTime;
			// At most one toggle happens per frame, and resetting to zero drops any time past
			// 0.02s.
			if(activateTimer >= 0.02f)
			{
				activateTimer = 0;
				activateCount++;
				arrowLeft.active = !arrowLeft.active;
				arrowRight.active = !arrowRight.active;
			}
			// Twenty is an even number of toggles, so the arrows are back to hidden here; they are
			// then forced visible.
			if(activateCount == 20)
			{
				activating = false;
				arrowLeft.active = true;
				arrowRight.active = true;
			}
		}
	}
		
	public virtual void Main()
	{
	}
		
		
}
