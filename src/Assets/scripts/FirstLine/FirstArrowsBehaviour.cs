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
		Vector3 _V04 = arrowLeft.transform.position;
		float _LeftArrowLeftXPosition09 = _V04.x = Coords.getEdgeLeft();
		arrowLeft.transform.position = _V04;
		float _LeftArrowRestY10 = Coords.offsetY() + Coords.getLaneOffset() + 2.5f * Coords.getLaneHeight();
		Vector3 _V05 = arrowLeft.transform.position;
		float _V06 = _V05.y = _LeftArrowRestY10;
		arrowLeft.transform.position = _V05;
		Vector3 _V07 = arrowRight.transform.position;
		float _RightArrowRightXPosition11 = _V07.x = Coords.getEdgeRight();
		arrowRight.transform.position = _V07;
		float _V08 = arrowLeft.transform.position.y;
		Vector3 _V09 = arrowRight.transform.position;
		float _V010 = _V09.y = _V08;
		arrowRight.transform.position = _V09;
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
			if(activateTimer >= 0.02f)
			{
				activateTimer = 0;
				activateCount++;
				arrowLeft.active = !arrowLeft.active;
				arrowRight.active = !arrowRight.active;
			}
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
