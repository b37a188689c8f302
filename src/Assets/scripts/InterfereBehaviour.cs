/*
 * Once Climb is called, Update moves the sprite up 200 units per second and flips it vertically
 * every freq seconds. When it rises above Coords.totalHeight(), it wraps to minus the sprite
 * height measured in Start. Until Climb is called, it stays still.
 */
using System;
using UnityEngine;
 
[Serializable]
public class InterfereBehaviour : MonoBehaviour
{
	public bool activated ;

	public float posX ;

	public float posY ;

	public float freq = 0.02f;

	public float freqTime ;

	public tk2dSprite inter ;

	public float sizeY ;

	public void Start ()
	{
		posX = this.transform.position.x;
		posY = this.transform.position.y;
		inter = (tk2dSprite)this.GetComponent(typeof(tk2dSprite));
		sizeY = inter.GetBounds().size.y;
	}

	public void Update ()
	{
		if(activated)
		{
			float newY = (this.transform.position.y + 200 * Time.deltaTime);
			Vector3 position = this.transform.position;
			position.y = newY;
			this.transform.position = position;
			freqTime += Time.deltaTime;
			if((freqTime >= freq))
			{
				freqTime = 0;
				inter.FlipY = !(inter.FlipY);
			}
			if((this.transform.position.y > Coords.totalHeight()))
			{
				Vector3 resetPosition = this.transform.position;
				resetPosition.y = -sizeY;
				this.transform.position = resetPosition;
			}
		}
	}

	public void Climb ()
	{
		activated = true;
	}
}
