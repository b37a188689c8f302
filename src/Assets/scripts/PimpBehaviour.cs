/*
 * Picks idle animations at random intervals: usually a blink, but at most two blinks in a row,
 * with one shake between runs of blinks.
 */
using UnityEngine;

[System.Serializable]
public class PimpBehaviour : MonoBehaviour {
	private float action_timer = 1.0f;
	private float elapsed = 0;
	private int blinks = 0, shakes = 0;

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		elapsed += Time.deltaTime;
		if (elapsed >= action_timer)
		{
			if (Random.value <= 0.7f && blinks < 2)
			{
				blinks ++;
				shakes = 0;
				if (Random.value <= 0.5f)
					((tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite))).Play ("BlinkTwice");
				else ((tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite))).Play ("Blink");
				action_timer = 0.4f + Random.value*2.0f;
				elapsed = 0;
			}	
			else 
				if (shakes < 1)
				{
					((tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite))).Play ("Shake");
					shakes ++;
					blinks = 0;
					action_timer = 0.7f + Random.value;
					elapsed = 0;
				}
		}
	}

}
