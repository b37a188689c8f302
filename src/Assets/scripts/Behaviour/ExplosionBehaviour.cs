using UnityEngine;

/// <summary>
/// Controls the behaviour of explosions when the robots destory and create effects in the game.
/// </summary>
[System.Serializable]
public class ExplosionBehaviour : MonoBehaviour {

	/// <summary>
	/// Sprite animator for the explosions.
	/// </summary>
	private tk2dAnimatedSprite anim;
	
	/// <summary>
	/// Flag for Robots (pooled objects) flashing.
	/// </summary>
	private bool flashing = false;
	
	/// <summary>
	/// Time left to change the flash state
	/// </summary>
	private float flashTime = 0.0f;

	/// <summary>
	/// Total time of flash between From/To of colors 
	/// </summary>
	private float flashTotalTime = 0.0f;

	/// <summary>
	/// Flash flag off
	/// </summary>
	private bool flashOff = false;
	
	/// <summary>
	/// Flash flag on
	/// </summary>
	private bool flashOn = false;
	
	/// <summary>
	/// Flash flag white (white)
	/// </summary>
	private bool flashWhite = false;
	
	/// <summary>
	/// The powers behaviour script to see which powers are active
	/// </summary>
	private PowersBehaviour powers;

	/// <summary>
	/// Awake this instance, capturing components.
	/// </summary>
	void Awake () {
		anim = (tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite));
		// Every finished clip frees the object back to the pool. Each Play call therefore ends in
		// Free.
		anim.animationCompleteDelegate = AnimationEventDelegate;
		
		powers = (PowersBehaviour)GameObject.Find("Powers").GetComponent(typeof(PowersBehaviour));
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(flashing){
			// Each flash half-cycle lasts 0.1 s, and one channel ramps up across it. Example:
			// flashTime 0.05 gives a channel value of 0.5.
			float totalTime = 0.1f;
			
			flashTime += Time.deltaTime;
			
			if(flashOn){
				anim.color = new Color(1*flashTime/totalTime, 1, 1, 1);
			}
			else if(flashOff){
				anim.color = new Color(1, 1*flashTime/totalTime, 1, 1);
			}
			else if (flashWhite){
				anim.color = new Color(1, 1, 1, 1);
			}
			
			// flashOn and flashOff alternate. flashWhite keeps the sprite white and only restarts
			// its timer.
			if(flashOn && flashTime > totalTime){
				flashOff = true;
				flashOn = false;
				flashWhite = false;
				flashTime = 0;
			}
			else if (flashOff && flashTime > totalTime){
				flashOff = false;
				flashOn = true;
				flashWhite = false;
				flashTime = 0;
			}
			else if (flashWhite && flashTime > totalTime){
				flashOff = false;
				flashOn = false;
				flashWhite = true;
				flashTime = 0;
			}
		}
	}

	/// <summary>
	/// Makes special animation on the pooled objects in the game.
	/// </summary>
	public void makeSpecial() {}
	
	/// <summary>
	/// Animation finish action/event.
	/// </summary>
	/// <param name='sprite'>
	/// Sprite animator which called the script
	/// </param>
	/// <param name='clip'>
	/// Index of the clip which finished the animation
	/// </param>
	public void AnimationEventDelegate(tk2dAnimatedSprite sprite, int clip)
    {   	
		Free();
    }
	
	/// <summary>
	/// Call basic methods to free the pooled robot/object and turn back their default state
	/// </summary>
	public void Free() {
		
		// Both axes go back to 1. This undoes the 1.6 enlargement from PlayFrenzy or PlayNormal
		// before the object is reused.
		Vector3 scaleX = anim.scale;
		scaleX.x = 1;
		anim.scale = scaleX;
		Vector3 scaleY = anim.scale;
		scaleY.y = 1;
		anim.scale = scaleY;
		flashing = false;
		anim.color = Color.white;
		
		// The object is parked at y -2000, out of view, and its frame is reset before it is handed
		// back to the pool.
		Vector3 pos = transform.position;
		pos.y = -2000;
		transform.position = pos;
		anim.StopAndResetFrame();
		((ObjectPool)GameObject.Find("ExplosionPool").GetComponent(typeof(ObjectPool))).FreeRobot(gameObject);
	}
	
	/// <summary>
	/// Plays animation for Collection Frenzy
	/// </summary>
	public void PlayFrenzy(int type) {
		anim.Play("ExplosionMedium");
		if(powers.power3active){
			// With power 3 active the explosion is drawn 1.6 times larger on both axes. Free
			// restores scale 1.
			float proportion = 1.6f;
			Vector3 scaleX = anim.scale;
			scaleX.x = proportion;
			anim.scale = scaleX;
			Vector3 scaleY = anim.scale;
			scaleY.y = proportion;
			anim.scale = scaleY;
		}
	}
	
	/// <summary>
	/// Plays animation for Collection slow
	/// </summary>
	public void PlayNormal(int type) {
		anim.Play("ExplosionSlow");
		if(powers.power3active){
			float proportion = 1.6f;
			Vector3 scaleX = anim.scale;
			scaleX.x = proportion;
			anim.scale = scaleX;
			Vector3 scaleY = anim.scale;
			scaleY.y = proportion;
			anim.scale = scaleY;
		}
	}
	
	/// <summary>
	/// Plays normal animation for the before collected items
	/// </summary>
	public void PlayParticles(int type) {
		
		// Every listed type returns at once. Other types fall through, so no particles are played
		// in any case.
		if(type == Ref.ROBO1){
			return;
		}
		else if(type == Ref.ROBO2){
			return;
		}
		else if(type == Ref.ROBO3){
			return;
		}
	}
	
	/// <summary>
	/// Empty entry point of the script.
	/// </summary>
	void Main () {}
}
