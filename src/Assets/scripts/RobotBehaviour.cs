/*
 * Drives one pooled robot sprite each physics step: eased vertical tweens for entering, changing
 * rows and exiting, an idle wobble of the child "Small_Robot" sprite, a tag glow, tip and bounce
 * squashes, and a timed flashing "special" overlay. Callers set posX and posY, then call MakeType
 * to pick the animation library and snap to the grid cell, then Play to start an entry tween.
 * moveTo shifts rows, Pop and Unpop toggle the glow, and Retreat runs an exit tween that ends in
 * Free, which resets state and hands the object to the "RobotPool" ObjectPool. FixedUpdate polls
 * boolean flags, each paired with an elapsed-time counter, so several effects can run in the same
 * step, and reads SceneManage's frenzy flag to change wobble, glow color and animation.
 */
using UnityEngine;

[System.Serializable]
public class RobotBehaviour : MonoBehaviour {
	
	public tk2dSpriteAnimation libAbyss;
	public tk2dSpriteAnimation libStar;
	public tk2dSpriteAnimation libJelly;
	
	private SceneManage SceneManager;
	private tk2dAnimatedSprite SpriteComp;
	private float delayedYdelta = Coords.getY(200);
	private float movementYdelta = Coords.getY(200);
	private float movementStart, sideSpeed, ySpeed;
	private float yDrag, downSpeed;
	private float timeUp, timeHold, timeDown;
	public bool retreating = false;
	private float warningTime, warningInt, warningDuration;
	private float attackTime, attackDuration;
	private bool warning = false;
	public bool attacking = false;
	private bool waiting = false;
	private float waitDuration, waitTime;
	
	public float delay;
	
	/// <summary>
	/// Grid cell indices used by GetRobotPos; ActivateLane compares its lane with posX, and moveTo
	/// sends the robot to the back z layer when posY is 0.
	/// </summary>
	public int posX = -1, posY = -1;
	/// <summary>
	/// Local position of the current cell. moveTo overwrites coordY with the target before its
	/// tween finishes, so coordY is the destination rather than the live position.
	/// </summary>
	public float coordX = -1;
	public float coordY = -1;
	
	public bool activated = false;
	
	public float retreatSpeed;
	
	/// <summary>
	/// Index into Ref.GLOWOFFSET and Ref.ROBOOFFSET, and compared with Ref.ROBO1 to ROBO3 to choose
	/// sprites, colors and the animation library.
	/// </summary>
	public int type;
	private int side = Ref.SIDER;
	public bool tagged;
	/// <summary>
	/// Nonzero selects Pop's colored glow, its extra 20 vertical offset, and the larger 3 to 1.1
	/// scale-in; 0 selects the white glow scaling from 2 to 1.
	/// </summary>
	public int block;
	public int blocksize;
	
	/// <summary>
	/// Per-robot frequency and amplitude seeds, randomized in Awake so that robots do not wobble in
	/// step with each other.
	/// </summary>
	public float seedWave;
	public float seedAmpli;
	public float seedShakeX;
	public float seedShakeY;
	
	public bool hitonce =false;
	
	//Movement vars
	private bool moving = false;
	private float moveTime, moveDuration = 0.3f;
	private float moveStartY, moveDestinationY;
	private bool movingUp = false, movingDown = false;
	private bool entering = false;
	private float enterTime, enterDuration = 0.5f;
	private float enterStartY, enterDeltaY;
	private bool enteringBegin = false;
	/// <summary>
	/// The random part is drawn once when the component is created, so the value lies in [0.5, 2.0)
	/// seconds and Free does not draw a new one.
	/// </summary>
	private float enterBeginTime, enterBeginDuration = 0.5f + (Random.value*1.5f);
	private float enterBeginStartY, enterBeginDeltaY;
	private bool exiting = false;
	private float exitTime, exitDuration = 0.7f;
	private float exitStartY, exitDeltaY;
	private bool iswaving = true;
	
	public bool special = false;
	private bool shockwave = false;
	/// <summary>
	/// megaShake's amplitude falls linearly to zero across shockDuration.
	/// </summary>
	private float shockTime, shockDuration = 0.4f;
	private int combo;
	
	private bool flashing = false;
	private float flashTime = 0;
	private float flashTotalTime = 0f;
	private bool flashOff = false;
	/// <summary>
	/// While special, flashOn and flashOff alternate every 0.07 seconds to choose which color
	/// channel of the overlay ramps up.
	/// </summary>
	private bool flashOn = false;
	private bool flashWhite = false;
	
	private bool glowflashing = false;
	private float glowflashTime = 0;
	private bool glowflashOff = false;
	private bool glowflashOn = false;
	
	public bool specialExp = false;
	
	private AudioSource s_special;
	
	//Pop vars
	public bool popped = false;
	public bool popping = false;
	public bool popping1 = false;
	public bool popping2 = false;
	public float popTime = 0;
	public float popTime2 = 0;
	
	//Tip vars
	public bool tipping = false;
	public float tipTime = 0;
	
	//Glow
	public tk2dSprite GlowComp;
	
	private bool frenzyAnim = false;
	private float frenzyAnimTimer = 0;
	/// <summary>
	/// Seconds between forced "Frenzy" replays, drawn once in [0.5, 1.5).
	/// </summary>
	private float frenzyAnimDuration = 0.5f + Random.value;
	
	private bool bounceUp = false;
	private float bounceTime = 0;
	private float bounceDuration;
	private bool bounce = false;
	
	private AudioSource s_tag;
	private AudioSource s_tagblow;
	private AudioSource s_specialEnter;
	
	private bool wasSwitched = false;
	private float switchedTime = 0;
	private int switchedCount = 0;
	private bool switchOn = true;
	
	/// <summary>
	/// Overlay shown by makeSpecial. specialTime counts up to 5 seconds before the fade-out starts,
	/// and the two start times drive the scale-in and the fade-out.
	/// </summary>
	private tk2dSprite SpecialComp;
	private float specialTime = 0;
	private bool specialing = false;
	private float specialStartTime = 0;
	private bool unspecialing = false;
	private float unspecialStartTime = 0;
	
	//Functions	
	// Use this for initialization
	public virtual void Awake () {
		// The scene must contain objects with these names when Awake runs. GameObject.Find returns
		// null for a missing name, and the chained GetComponent call then throws.
		s_tag = (AudioSource)GameObject.Find("S_Tag").GetComponent(typeof(AudioSource));
		s_tagblow = (AudioSource)GameObject.Find("S_TagBlow").GetComponent(typeof(AudioSource));
		s_special = (AudioSource)GameObject.Find("S_SpecialAppear").GetComponent(typeof(AudioSource));
		s_specialEnter = (AudioSource)GameObject.Find("S_SpecialEnter").GetComponent(typeof(AudioSource));
		
		SceneManager = (SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage));
		SpriteComp = (tk2dAnimatedSprite)transform.Find("Small_Robot").GetComponent(typeof(tk2dAnimatedSprite));
		
		// Example: Random.value 0.5 gives seedWave 4.5 and seedAmpli 3.5. The ranges are [3, 6)
		// and [3, 4).
		seedWave = Random.value*3 + 3;
		seedAmpli = Random.value*1 + 3;
		
		// The shake seeds land in [20, 30).
		seedShakeX = 10 * (2+Random.value);
		seedShakeY = 10 * (2+Random.value);
				
		//Glow
		GlowComp = (tk2dSprite)transform.Find("Glow").GetComponent(typeof(tk2dSprite));
		// The glow starts fully transparent. It becomes visible only once popped is set, through
		// Pop's animation and the per-step glow-color line in FixedUpdate.
		Color gC = GlowComp.color;
		gC.a = 0;
		GlowComp.color = gC;
		
		// Lets AnimComplete restart "Frenzy" after other clips finish while frenzy is on.
		SpriteComp.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(AnimComplete);
		
		SpecialComp = (tk2dSprite)transform.Find("Special").GetComponent(typeof(tk2dSprite));
		// Needs SpecialComp from the line above. It hides the overlay and zeroes all the special
		// timers.
		makeUnspecial();
	}
	
	/// <summary>
	/// Returns the robot to its pooled state. It clears the motion, pop, tip and special flags,
	/// recenters the child sprite, parks the object below the screen and hands it to
	/// ObjectPool.FreeRobot. FixedUpdate calls it when the exit tween ends.
	/// </summary>
	public virtual void Free() {
		bounceUp = false;
		bounceTime = 0;
		bounce = false;
		
		popped = false;
		
		specialExp = false;
		makeUnspecial();
		
		//Reset position
		Vector3 resetPos = transform.position;
		resetPos.z = Coords.zRobots;
		transform.position = resetPos;
		
		Vector3 resetScale = transform.localScale;
		resetScale.y = 1;
		transform.localScale = resetScale;
		
		//Set defaults
		blocksize = 0;
		hitonce = false;
		block = 0;
		delay = 0;
		tagged = false;
		activated = false;
		moving = false;
		retreating = false;
		attacking = false;
		warning = false;
		entering = false;
		enteringBegin = false;
		exiting = false;
		
		transform.parent = null;
		
		//Resets for pop-related variables
		Color gC = GlowComp.color;
		gC.a = 0;
		GlowComp.color = gC;
		
		// Glow scale and alpha both go to zero here. Pop's animation rewrites the scale from 3 or
		// 2 on its first step.
		Vector3 gTemp = GlowComp.scale;
		gTemp.x = 0;
		GlowComp.scale = gTemp;
		
		gTemp = GlowComp.scale;
		gTemp.y = 0;
		GlowComp.scale = gTemp;
		
		gTemp = SpriteComp.scale;
		gTemp.x = 1;
		SpriteComp.scale = gTemp;
		
		gTemp = SpriteComp.scale;
		gTemp.y = 1;
		SpriteComp.scale = gTemp;
		
		popping = false;
		
		// Recenters the child sprite, discarding the offsets that waveAround and shakeShake have
		// accumulated.
		Vector3 r_tempVec3 = transform.Find("Small_Robot").transform.localPosition;
		r_tempVec3.x = 0;
		transform.Find("Small_Robot").transform.localPosition = r_tempVec3;
		
		r_tempVec3 = transform.Find("Small_Robot").transform.localPosition;
		r_tempVec3.y = 0;
		transform.Find("Small_Robot").transform.localPosition = r_tempVec3;
		
		// Parks the robot off-screen by its own height. Example: a sprite 100 units tall is placed
		// at y = -3100.
		float rY = -3000- SpriteComp.GetBounds().size.y;
		Vector3 rPos = transform.position;
		rPos.y = rY;
		transform.position = rPos;
		GameObject.Find("RobotPool").GetComponent<ObjectPool>().FreeRobot(gameObject);
		
		popTime = 0;
	}
	
	public virtual void FixedUpdate () {
		
		// waveAround and shakeShake add to the child's current offset instead of setting it, so
		// the offsets build up over steps. A popped robot shakes instead of waving.
		if (!popped)
			{
				waveAround();
				iswaving = true;
			}
		else
			{
				shakeShake();
				if (iswaving) iswaving = false;
			}
		
		// Every tween block follows the same pattern: add deltaTime, run an eased intermediate
		// step while elapsed ≤ duration, then one final call with end=true that snaps to the exact
		// target and clears the flag. Without the snap, the last eased step can fall short of the
		// target.
		if (moving)
		{
			moveTime += Time.deltaTime;
			if (moveTime <= moveDuration)
			{
				move(false);
			}
			else
			{
				move(true);
				moving = false;
			}
		}
		
		if (entering)
		{
			enterTime += Time.deltaTime;
			if (enterTime <= enterDuration)
			{
				enter(false);
			}
			else
			{
				enter(true);
				entering = false;
			}
		}
		
		if (enteringBegin)
		{
			enterBeginTime += Time.deltaTime;
			if (enterBeginTime <= enterBeginDuration)
			{
				enterBegin(false);
			}
			else
			{
				enterBegin(true);
				enteringBegin = false;
			}
		}
		
		// The exit end calls Free, which puts the object back in the pool. Nothing should touch
		// this robot after that.
		if (exiting)
		{
			exitTime += Time.deltaTime;
			if (exitTime <= exitDuration)
			{
				exit(false);
			}
			else
			{
				exit(true);
				
				//Robot's free
				exiting = false;
				Free();
			}
		}
		
		// Flashing runs only until the fade-out begins. It ramps red (flashOn) or green (flashOff)
		// from 0 to 1 over 0.07 seconds and then swaps, so the overlay pulses. The overlay's
		// transform scale is re-randomized to [0.5, 1.7) each step.
		if (special && !unspecialing)
		{
			float baseDuration = 0.07f;
			flashTime += Time.deltaTime;
			
			if (flashOn)
				SpecialComp.color = new Color((1*flashTime/baseDuration),1,1);
			else if (flashOff)
				SpecialComp.color = new Color(1,(1*flashTime/baseDuration),1);
			
			if (flashOn && flashTime > baseDuration) {
				flashOff = true;
				flashOn = false;
				flashTime = 0;
			} else if (flashOff && flashTime > baseDuration) {
				flashOff = false;
				flashOn = true;
				flashTime = 0;
			}
			
			specialTime += Time.deltaTime;
			
			float sX = (0.5f + (1.2f*Random.value));
			Vector3 tempScale = SpecialComp.transform.localScale;
			tempScale.x = sX;
			SpecialComp.transform.localScale = tempScale;
			
			float sY = (0.5f + (1.2f*Random.value));
			tempScale = SpecialComp.transform.localScale;
			tempScale.y = sY;
			SpecialComp.transform.localScale = tempScale;
			
			// After 5 seconds of flashing the fade-out block below takes over. The fade-out ends
			// by calling makeUnspecial.
			if (specialTime >= 5) if (!unspecialing) unspecialing = true;
			
			// A special robot that is also popped gets shakeShake twice in one step: once above
			// and once here.
			shakeShake();
		}
		
		// Intro scale-in: the overlay shrinks from 4 to 1 over 0.2 seconds. Example: at 0.1 s, 4 −
		// 3·0.5 = 2.5. At the end it is pinned to exactly 1.
		if (specialing)
		{
			specialStartTime += Time.deltaTime;
			float baseDuration = 0.2f;
			
			float sX = 4f - 3f*(specialStartTime/baseDuration);
			Vector3 tempScale = SpecialComp.scale;
			tempScale.x = sX;
			SpecialComp.scale = tempScale;
			
			float sY = 4f - 3f*(specialStartTime/baseDuration);
			tempScale = SpecialComp.scale;
			tempScale.y = sY;
			SpecialComp.scale = tempScale;
			
			if (specialStartTime >= baseDuration)
			{
				specialing = false;
				
				tempScale = SpecialComp.scale;
				tempScale.x = 1f;
				SpecialComp.scale = tempScale;
				
				tempScale = SpecialComp.scale;
				tempScale.y = 1f;
				SpecialComp.scale = tempScale;
			}
		}
		
		// Fade-out: alpha goes from 1 to 0.5 while the scale grows from 0.7 toward 5.7 over 0.07
		// seconds. Then alpha is set to 0 and makeUnspecial resets the special state.
		if (unspecialing)
		{
			unspecialStartTime += Time.deltaTime;
			float baseDuration = 0.07f;
			
			float sP = 1f - 0.5f*(unspecialStartTime/baseDuration);
			Color tempColor = SpecialComp.color;
			tempColor.a = sP;
			SpecialComp.color = tempColor;
			
			float sX = 0.7f + 5*(unspecialStartTime/baseDuration);
			Vector3 tempScale = SpecialComp.scale;
			tempScale.x = sX;
			SpecialComp.scale = tempScale;
			
			float sY = 0.7f + 5*(unspecialStartTime/baseDuration);
			tempScale = SpecialComp.scale;
			tempScale.y = sY;
			SpecialComp.scale = tempScale;
			
			if (unspecialStartTime >= baseDuration)
			{
				unspecialing = false;
				
				Color tempColor2 = SpecialComp.color;
				tempColor2.a = 0;
				SpecialComp.color = tempColor2;
				
				makeUnspecial();
			}
		}
		
		//Shockwave
		if (shockwave)
		{
			shockTime += Time.deltaTime;
			if (shockTime <= shockDuration)
			{
				megaShake();
			}
			else {
				shockTime = 0;
				shockwave = false;
				
				Vector3 tempSinStop = transform.Find("Small_Robot").transform.localPosition;
				tempSinStop.x = 0;
				transform.Find("Small_Robot").transform.localPosition = tempSinStop;
				
				tempSinStop = transform.Find("Small_Robot").transform.localPosition;
				tempSinStop.y = 0;
				transform.Find("Small_Robot").transform.localPosition = tempSinStop;
			}
		}
		
		//Pop
		if (popping)
		{
			if (block != 0)
			{
				float baseDuration = 0.03f;
				if (popTime <= baseDuration)
				{
					float gX = 3f - 1.9f*(popTime/baseDuration);
					Vector3 gTempVec3 = GlowComp.scale;
					gTempVec3.x = gX;
					GlowComp.scale = gTempVec3;
					
					float gY = 3f - 1.9f*(popTime/baseDuration);
					gTempVec3 = GlowComp.scale;
					gTempVec3.y = gY;
					GlowComp.scale = gTempVec3;
				}
				else {
					Color gC = GlowComp.color;
					gC.a = 1;
					GlowComp.color = gC;
					
					Vector3 gTempVec3 = GlowComp.scale;
					gTempVec3.x = 1.1f;
					GlowComp.scale = gTempVec3;
					
					gTempVec3 = GlowComp.scale;
					gTempVec3.y = 1.1f;
					GlowComp.scale = gTempVec3;
					
					popTime = 0;
					popping = false;
				}
			} else {
				float baseDuration = 0.03f;
				if (popTime <= baseDuration)
				{
					float gX = 2f - 1f*(popTime/baseDuration);
					Vector3 gTempVec3 = GlowComp.scale;
					gTempVec3.x = gX;
					GlowComp.scale = gTempVec3;
					
					float gY = 2f - 1f*(popTime/baseDuration);
					gTempVec3 = GlowComp.scale;
					gTempVec3.y = gY;
					GlowComp.scale = gTempVec3;
				}
				else {
					Color gC = GlowComp.color;
					gC.a = 1;
					GlowComp.color = gC;
					
					Vector3 gTempVec3 = GlowComp.scale;
					gTempVec3.x = 1;
					GlowComp.scale = gTempVec3;
					
					gTempVec3 = GlowComp.scale;
					gTempVec3.y = 1;
					GlowComp.scale = gTempVec3;
					
					popTime = 0;
					popping = false;
				}
			}
			
			popTime += Time.deltaTime;
		} else popTime = 0;
		
		//Change glow color on frenzy
		if (SceneManager.frenzy && popped) GlowComp.color = SceneManager.colorPipe;
		else if (!SceneManager.frenzy && popped) GlowComp.color = Color.white;
		
		//Tip
		if (tipping)
		{
			tipTime += Time.deltaTime;
			if (tipTime <= 0.2f)
			{
				float pX = 1.3f - 0.3f*(tipTime/0.2f);
				Vector3 pTempVec3 = SpriteComp.scale;
				pTempVec3.x = pX;
				SpriteComp.scale = pTempVec3;
				
				float pY = 1.3f - 0.3f*(tipTime/0.2f);
				pTempVec3 = SpriteComp.scale;
				pTempVec3.y = pY;
				SpriteComp.scale = pTempVec3;
			}
			else {
				Vector3 pTempVec3 = SpriteComp.scale;
				pTempVec3.x = 1;
				SpriteComp.scale = pTempVec3;
				
				pTempVec3 = SpriteComp.scale;
				pTempVec3.y = 1;
				SpriteComp.scale = pTempVec3;
				
				tipTime = 0;
				tipping = false;
			}
		}
		
		// Replays "Frenzy" every frenzyAnimDuration seconds while frenzy lasts. The timer keeps
		// its value when frenzy ends.
		if (SceneManager.frenzy)
		{
			frenzyAnimTimer += Time.deltaTime;
			if (frenzyAnimTimer > frenzyAnimDuration)
			{
				SpriteComp.Play ("Frenzy");
				frenzyAnimTimer = 0;
			}
		}
		
		//Bounce animation
		if (bounceUp)
		{
			bounceDuration = 0.15f;
			bounceTime += Time.deltaTime;
			
			float boopY = -70 + (bounceTime/bounceDuration)*50;
			Vector3 tempVec3 = transform.Find("Small_Robot").transform.localPosition;
			tempVec3.y = boopY;
			transform.Find("Small_Robot").transform.localPosition = tempVec3;
			
			if (bounceTime >= bounceDuration)
			{
				bounceUp = false;
				bounceTime = 0;
				
				tempVec3 = transform.Find("Small_Robot").transform.localPosition;
				tempVec3.y = -20;
				transform.Find("Small_Robot").transform.localPosition = tempVec3;
			}
		}
		
		// Runs last so that an override sees this step's final state. Here it does nothing.
		standOut();
		
	}
	
	public virtual void standOut()
	{
	}
	
	/// <summary>
	/// Drops the child to y −70 and arms the bounce. move(true) converts it into bounceUp, so the
	/// rise waits until a move tween finishes.
	/// </summary>
	public virtual void Bounce()
	{
		bounce = true;
		Vector3 tempVec3 = transform.Find("Small_Robot").transform.localPosition;
		tempVec3.y = -70;
		transform.Find("Small_Robot").transform.localPosition = tempVec3;
	}
	/// <summary>
	/// Brings the robot to the robot z layer and enlarges the sprite to 1.5. FixedUpdate's tip
	/// block then shrinks it back.
	/// </summary>
	public virtual void Tip()
	{		
		Vector3 temp = transform.position;
		temp.z = Coords.zRobots;
		transform.position = temp;
		
		Vector3 tempVec3 = SpriteComp.scale;
		tempVec3.x = 1.5f;
		SpriteComp.scale = tempVec3;
		
		tempVec3 = SpriteComp.scale;
		tempVec3.y = 1.5f;
		SpriteComp.scale = tempVec3;
		
		tipping = true;
	}
	
	/// <summary>
	/// Starts the glow pop. With block 0, the white glow sits at the type's base offset and the tag
	/// sound plays on every call. With a nonzero block, the glow is colored by type and raised by
	/// 20, and both sounds play only when the robot was not already popped. A type outside ROBO1 to
	/// ROBO3 keeps the previous glow sprite.
	/// </summary>
	public virtual void Pop()
	{
		popping = true;
		popTime = 0;
		if (block == 0)
		{
			GlowComp.SetSprite("tag_white");
			
			int setOffY = Ref.GLOWOFFSET[type][1];
			Vector3 tempVec3 = transform.Find("Glow").transform.localPosition;
			tempVec3.y = setOffY;
			transform.Find("Glow").transform.localPosition = tempVec3;
			
			s_tag.Play();
			popped = true;
		} else 
		{
			if (type == Ref.ROBO1) GlowComp.SetSprite("tag_green");
			else if (type == Ref.ROBO2) GlowComp.SetSprite("tag_blue");
			else if (type == Ref.ROBO3) GlowComp.SetSprite("tag_red");
			
			int setOffY = Ref.GLOWOFFSET[type][1] + 20;
			Vector3 tempVec3 = transform.Find("Glow").transform.localPosition;
			tempVec3.y = setOffY;
			transform.Find("Glow").transform.localPosition = tempVec3;
			
			if (!popped)
			{
				s_tag.Play();
				s_tagblow.Play();
			}
			popped = true;
		}
	}
	
	/// <summary>
	/// Hides the glow and cancels any running pop animation. moveTo calls it when the robot moves
	/// down.
	/// </summary>
	public virtual void Unpop()
	{
		popped = false;
		popTime = 0;
		
		Color tempColor = GlowComp.color;
		tempColor.a = 0;
		GlowComp.color = tempColor;
		
		popping = false;
	}
	
	/// <summary>
	/// Tints the robot gray when its column matches lane, and white otherwise.
	/// </summary>
	public virtual void ActivateLane(int lane)
	{
		if (lane == posX)
		{
			SpriteComp.color = Color.gray;
		}
		else 
		{
			SpriteComp.color = Color.white;
		}
	}
	
	/// <summary>
	/// Starts a 0.7-second eased exit toward y −300, and Free follows when it ends. Example:
	/// starting at y 100 gives a delta of −400. stopMovements does not clear exiting, so nothing
	/// here cancels the exit.
	/// </summary>
	public virtual void Retreat()
	{
		exiting = true;
		exitTime = 0;
		
		exitStartY = transform.position.y;
		exitDeltaY = -300 - exitStartY;
		
		SpriteComp.Play("LeftExit");
	}
	
	/// <summary>
	/// Amplitude is 15 × (1 − shockTime/0.4) × 0.8, which is 12 at the start, or × 1.3 (19.5) in
	/// frenzy. It does nothing while timeScale is 0.
	/// </summary>
	public virtual void megaShake()
	{
		if (Time.timeScale != 0)
		{
			float shakeX, shakeY;
			
			if (!SceneManager.frenzy)
			{
				shakeX = (Mathf.Sin(Time.time*seedWave*6) *15) * (1-(shockTime/shockDuration)) * 0.8f;
				shakeY = (Mathf.Cos(Time.time*seedWave*10) *15) * (1-(shockTime/shockDuration)) * 0.8f;
			} else {
				shakeX = (Mathf.Sin(Time.time*seedWave*6) *15) * (1-(shockTime/shockDuration)) * 1.3f;
				shakeY = (Mathf.Cos(Time.time*seedWave*10) *15) * (1-(shockTime/shockDuration)) * 1.3f;
			}
			
			Vector3 temp1 = transform.Find("Small_Robot").transform.localPosition;
			temp1.x = shakeX;
			transform.Find("Small_Robot").transform.localPosition = temp1;
			
			temp1 = transform.Find("Small_Robot").transform.localPosition;
			temp1.y = shakeY;
			transform.Find("Small_Robot").transform.localPosition = temp1;
		}
	}
	
	/// <summary>
	/// shockTime is not reset here. A second call during a shock continues the current decay
	/// instead of restarting it. combo is only stored.
	/// </summary>
	public virtual void Shockwave(int inCombo) {
		shockwave = true;
		combo = inCombo;
	}
	
	/// <summary>
	/// Shows the overlay with a per-type sprite and tint, and arms the 4-to-1 scale-in and the
	/// red-channel flash. flashTime keeps its last value, so the first flash phase may be shorter
	/// than 0.07 seconds.
	/// </summary>
	public virtual void makeSpecial() {
		special = true;
		specialing = true;
		flashOn = true;
		SpecialComp.active = true;
		if (type == Ref.ROBO1) {
			SpecialComp.SetSprite("greenSpecial");
			SpecialComp.color = new Color(20/255f, 239/255f, 20/255f);
		}
		else if (type == Ref.ROBO2) {
			SpecialComp.SetSprite("blueSpecial");
			SpecialComp.color = new Color(69/255f, 244/255f, 1);
		}
		else if (type == Ref.ROBO3) {
			SpecialComp.SetSprite("redSpecial");
			SpecialComp.color = new Color(1, 0, 122/255f);
		}
		
		s_specialEnter.Play();
	}
	
	/// <summary>
	/// Also run from Awake and Free. Zeroing the timers lets the next makeSpecial start a full
	/// 5-second cycle.
	/// </summary>
	public virtual void makeUnspecial() {
		SpecialComp.active = false;
		special = false;
		unspecialing = false;
		specialing = false;
		specialStartTime = 0;
		unspecialStartTime = 0;
		specialTime = 0;
	}
	
	/// <summary>
	/// Ease.outCubic gets elapsed time, start 0, change exitDeltaY and the duration, and returns an
	/// offset that is added to exitStartY. The end call pins the position at start + delta.
	/// </summary>
	public virtual void exit(bool end) {
		
		//Translate y
		float exitY = exitStartY + Ease.outCubic(exitTime, 0, exitDeltaY, exitDuration);
		Vector3 tempV = transform.localPosition;
		tempV.y = exitY;
		transform.localPosition = tempV;
		
		//End properly
		if (end)
		{
			float exitY2 = exitStartY + exitDeltaY;
			tempV = transform.localPosition;
			tempV.y = exitY2;
			transform.localPosition = tempV;
		}	
	}
	
	/// <summary>
	/// Same easing as exit, but moveDestinationY holds a delta, not a target. At the end it plays
	/// the landing clip that matches the direction and turns an armed Bounce into the rising
	/// bounceUp.
	/// </summary>
	public virtual void move(bool end) {
		
		//Translate y
		float moveY = moveStartY + Ease.outCubic(moveTime, 0, moveDestinationY, moveDuration);
		Vector3 tempV = transform.localPosition;
		tempV.y = moveY;
		transform.localPosition = tempV;
		
		//End properly
		if (end)
		{
			float moveY2 = moveStartY + moveDestinationY;
			tempV = transform.localPosition;
			tempV.y = moveY2;
			transform.localPosition = tempV;
			
			if (movingUp) SpriteComp.Play("LeftEnterEnd");
			else if (movingDown) SpriteComp.Play("LeftExitEnd");
			
			if (bounce)
			{
				bounceUp = true;
				bounce = false;
			}
		}	
	}
	
	/// <summary>
	/// Eased rise from enterStartY by enterDeltaY. The end call snaps to the cell and plays
	/// "LeftEnterEnd".
	/// </summary>
	public virtual void enter(bool end) {
		
		//Translate y
		float enterY = enterStartY + Ease.outCubic(enterTime, 0, enterDeltaY, enterDuration);
		Vector3 tempV = transform.localPosition;
		tempV.y = enterY;
		transform.localPosition = tempV;
		
		//End properly
		if (end)
		{
			float enterY2 = enterStartY + enterDeltaY;
			tempV = transform.localPosition;
			tempV.y = enterY2;
			transform.localPosition = tempV;
			
			SpriteComp.Play("LeftEnterEnd");
		}	
	}
	
	/// <summary>
	/// Same as enter, using the begin-phase start, delta and random duration.
	/// </summary>
	public virtual void enterBegin(bool end) {
		
		//Translate y
		float enterBeginY = enterBeginStartY + Ease.outCubic(enterBeginTime, 0, enterBeginDeltaY, enterBeginDuration);
		Vector3 tempV = transform.localPosition;
		tempV.y = enterBeginY;
		transform.localPosition = tempV;
		
		//End properly
		if (end)
		{
			float enterY2 = enterBeginStartY + enterBeginDeltaY;
			tempV = transform.localPosition;
			tempV.y = enterY2;
			transform.localPosition = tempV;
			
			SpriteComp.Play("LeftEnterEnd");
		}	
	}
	
	/// <summary>
	/// Adds a sine offset to the child's current position each step. Normally the per-step x is at
	/// most 1/7 and y at most 1/seedAmpli. In frenzy both become 1.5 with the faster shake seeds,
	/// so the robot jitters noticeably.
	/// </summary>
	public virtual void waveAround()
	{
		if (Time.timeScale != 0)
		{
			float waveX, waveY;
			
			if (!SceneManager.frenzy)
			{
				waveX = Mathf.Sin(Time.time*seedWave*2)/7;
				waveY = Mathf.Cos(Time.time*seedWave/2)/seedAmpli; // Wave amplitude
			} else {
				waveX = Mathf.Sin(Time.time*seedShakeX*2) *1.5f;
				waveY = Mathf.Cos(Time.time*seedShakeY*2) *1.5f;
			}
			
			float moveWaveX = transform.Find("Small_Robot").transform.localPosition.x + waveX + 0;
			Vector3 temp1 = transform.Find("Small_Robot").transform.localPosition;
			temp1.x = moveWaveX;
			transform.Find("Small_Robot").transform.localPosition = temp1;
			
			float moveWaveY = transform.Find("Small_Robot").transform.localPosition.y + waveY + 0;
			temp1 = transform.Find("Small_Robot").transform.localPosition;
			temp1.y = moveWaveY;
			transform.Find("Small_Robot").transform.localPosition = temp1;
		}
	}
	
	/// <summary>
	/// Adds up to 4 units per axis to the child's offset each step. Used while popped and while
	/// special.
	/// </summary>
	public virtual void shakeShake()
	{
		if (Time.timeScale != 0)
		{
			float shakeX = Mathf.Sin(Time.time*seedShakeX*3) *4;
			float shakeY = Mathf.Cos(Time.time*seedShakeY*3) *4;
			
			float moveShakeX = transform.Find("Small_Robot").transform.localPosition.x + shakeX;
			Vector3 temp1 = transform.Find("Small_Robot").transform.localPosition;
			temp1.x = moveShakeX;
			transform.Find("Small_Robot").transform.localPosition = temp1;
			
			float moveShakeY = transform.Find("Small_Robot").transform.localPosition.y + shakeY;
			temp1 = transform.Find("Small_Robot").transform.localPosition;
			temp1.y = moveShakeY;
			transform.Find("Small_Robot").transform.localPosition = temp1;
		}
	}
	
	/// <summary>
	/// posX and posY must be set before this call because GetRobotPos reads them. It places the
	/// glow and the overlay at the type's glow offset, snaps the robot to its cell, records coordX
	/// and coordY, cancels running tweens and shows the landed clip. An intype outside ROBO1 to
	/// ROBO3 leaves the animation library unchanged.
	/// </summary>
	public virtual void MakeType(int intype)
	{
		type = intype;
		
		if (intype == Ref.ROBO1) SpriteComp.Library = libAbyss;
		else if (intype == Ref.ROBO2) SpriteComp.Library = libStar;
		else if (intype == Ref.ROBO3) SpriteComp.Library = libJelly;
		
		Vector2 localPos;
		
		int setOffX = Ref.GLOWOFFSET[intype][0];
		Vector3 tempVec3 = transform.Find("Glow").transform.localPosition;
		tempVec3.x = setOffX;
		transform.Find("Glow").transform.localPosition = tempVec3;
		
		int setOffY = Ref.GLOWOFFSET[intype][1];
		tempVec3 = transform.Find("Glow").transform.localPosition;
		tempVec3.y = setOffY;
		transform.Find("Glow").transform.localPosition = tempVec3;
		
		localPos = GetRobotPos(posX, posY, type);
		
		Vector3 tempVec32 = transform.Find("Small_Robot").transform.localPosition;
		tempVec32.x = 0;
		transform.Find("Small_Robot").transform.localPosition = tempVec32;
		
		tempVec32 = transform.Find("Small_Robot").transform.localPosition;
		tempVec32.y = 0;
		transform.Find("Small_Robot").transform.localPosition = tempVec32;
		
		transform.localPosition = new Vector3(localPos.x, localPos.y, Coords.zRobots);
		coordX = localPos.x; 
		coordY = localPos.y;
		
		stopMovements();
		
		SpriteComp.Play("LeftEnterEnd");
		
		
		int setLowOffX = Ref.GLOWOFFSET[intype][0];
		Vector3 tempVecLow = SpecialComp.transform.localPosition;
		tempVecLow.x = setLowOffX;
		SpecialComp.transform.localPosition = tempVecLow;
		
		int setLowOffY = Ref.GLOWOFFSET[intype][1];
		tempVecLow = SpecialComp.transform.localPosition;
		tempVecLow.y = setLowOffY;
		SpecialComp.transform.localPosition = tempVecLow;
	}
	
	/// <summary>
	/// begin selects the slow rise from −200 with a random duration. Otherwise the robot rises from
	/// −500 with a duration shortened by combo.
	/// </summary>
	public virtual void Play(bool begin, int combo) {
		SpriteComp.Play("LeftEnter");
		if (begin) enterBeginTo();
		else enterTo(combo);
	}
	
	public virtual void Activate() {
		activated = true;
	}
	
	/// <summary>
	/// targetY is compared with coordY to choose the clip. Moving down also unpops the robot.
	/// Example: coordY 100 and targetY 250 give moveStartY 100 and a delta of 150, and coordY
	/// becomes 250 at once.
	/// </summary>
	public virtual void moveTo(float targetX, float targetY) {
		
		stopMovements();
		
		if (targetY > coordY)
		{
			SpriteComp.Play("LeftEnter");
			movingUp = true;
			movingDown = false;
		}
		else if (targetY < coordY)
		{
			SpriteComp.Play("LeftExit");
			movingDown = true;
			movingUp = false;
			Unpop();
			wasSwitched = true;
		}
		else {
			movingDown = false;
			movingUp = false;
		}
		
		moveTime = 0;
		moveStartY = coordY;
		moveDestinationY = targetY - moveStartY;
		coordY = targetY;
		
		moving = true;
		entering = false;
		
		// Checks the posY value at the time of the call, and pushes the robot to the back z layer
		// for row 0.
		if (posY == 0)
		{
			Vector3 r_temp = transform.position;
			r_temp.z = Coords.zRobotsBack;
			transform.position = r_temp;
		}
	}
	
	//Movement functions
	public virtual void enterTo(int combo) {
		stopMovements();
		
		// Each combo point removes about 0.0286 seconds: combo 7 gives 0.1 s. From combo 11 the
		// duration is negative, and the first step then skips straight to the final snap.
		enterDuration = (0.3f - (combo*0.028571429f));
		
		enterTime = 0;
		enterStartY = -500;
		enterDeltaY = coordY - enterStartY;
		
		entering = true;
		
		if (special) s_special.Play();
		
		Vector3 temp = transform.position;
		temp.y = enterStartY;
		transform.position = temp;
	}
	
	/// <summary>
	/// Unlike enterTo, this does not call stopMovements. A tween that is already running keeps its
	/// flag.
	/// </summary>
	public virtual void enterBeginTo() {
		enterBeginTime = 0;
		enterBeginStartY = -200;
		enterBeginDeltaY = coordY - enterBeginStartY;
		
		enteringBegin = true;
		
		Vector3 temp = transform.position;
		temp.y = enterBeginStartY;
		transform.position = temp;
	}
	
	/// <summary>
	/// exiting is left alone, so an exit in progress always reaches Free.
	/// </summary>
	public virtual void stopMovements() {
		moving = false;
		entering = false;
		enteringBegin = false;
	}
	
	/// <summary>
	/// Column and row scale by lane width and height, plus per-type offsets. Example: i = 2 with a
	/// lane width of 100 adds 200 to the left edge.
	/// </summary>
	public virtual Vector2 GetRobotPos(int i, int j, int type) {
		float laneWidth = Coords.getLaneWidth();
		float laneHeight = Coords.getLaneHeight();
		
		float x = Coords.getEdgeLeft() + Ref.ROBOOFFSET[type][0] + i*laneWidth;
		float y = Coords.offsetY() + Ref.ROBOOFFSET[type][1] + j*laneHeight + Coords.getLaneOffset();
		
		return new Vector2(x, y);
	}
	
	/// <summary>
	/// When any clip other than "Frenzy" finishes during frenzy, "Frenzy" is restarted. When
	/// "Frenzy" itself finishes, nothing happens here, and the FixedUpdate timer replays it.
	/// </summary>
	public virtual void AnimComplete(tk2dAnimatedSprite sprite, int clip)
	{
		if (clip == sprite.GetClipIdByName("Frenzy"))
		{
			
		} else {
			if (SceneManager.frenzy) SpriteComp.Play("Frenzy");
		}
	}
}
