/*
 * Drives the player character from a queue of target lanes (commandStack), filled by touch
 * position (addStack), by key (addStackKey) or by the tutorial (TutorialStack). Each FixedUpdate
 * first works out the current lane from the x position of the bounds object, then smashes when
 * Felix stands on the head lane, or else moves or teleports toward it. Smash sets attacking,
 * AttackDown then runs every tick, and Return ends the attack and removes the served lane. During
 * the falling phase, Fall, FastFall and SlowFall set speed_factor and the shake mode, and Layers
 * and Shake turn these into effect alphas, animation speed and jitter. Start must run before any
 * other member, because it resolves every scene object by name.
 */
using System;
using UnityEngine;
using UnityScript;
using Boo;

[Serializable]
public class FelixBehaviour : MonoBehaviour
{
	/// <summary>
	/// The smash, boost, return-duration and overshoot timing fields are only initialised here and
	/// in the constructor; the attack itself is driven by attacking and attackstate.
	/// </summary>
	private bool smashing;
	private bool cansmash;
	private float smashTime;
	private float smashDuration;
	private float ini_smashDownDuration = 0.7f;
	private float ini_smashUpDuration = 0.8f;
	private float ini_smashBackDuration = 1;
	private float ini_returnDuration = 0.2f;
	private float smashDownDuration;
	private float smashUpDuration;
	private float smashBackDuration;
	/// <summary>
	/// Sum of the three smash phases, 0.7 + 0.8 + 1 = 2.5 seconds with the initial values, computed
	/// once in the constructor.
	/// </summary>
	public float smashTotalDuration;
	private float smashYDelta;
	private float smashYStart;
	private bool boosting;
	private float boostTime;
	private float boostDuration = 0.6f;
	private float boostYStart;
	/// <summary>
	/// Values assigned to attackstate; ATTACKDOWN has no initialiser and so is 0, while REST is -1.
	/// </summary>
	[NonSerialized]
	private static int ATTACKDOWN;
	[NonSerialized]
	private static int REST = -1;
	[NonSerialized]
	private static int ATTACKUP = 1;
	[NonSerialized]
	private static int ATTACKREC1 = 2;
	[NonSerialized]
	private static int RETURN = 3;
	private float normalPos = Ref.FELIXNORM;
	private float ini_overshoot = Coords.getY(40);
	private float overshoot;
	private float smashPos = Coords.getY(-20);
	private float spriteWidth;
	/// <summary>
	/// Starts at REST's value of -1.
	/// </summary>
	private int felixState = -1;
	private tk2dAnimatedSprite felixAnim;
	private tk2dAnimatedSprite fistAnim;
	private GameObject fire;
	private GameObject fist;
	private GameObject smoke;
	private GameObject trail;
	private GameObject ash;
	private GameObject tears;
	private GameObject wind;
	private GameObject shine;
	private HeightManage heightmanager;
	private SceneManage scenemanager;
	public float asked;
	private bool returning;
	private float returnTime;
	private float returnDuration;
	private float returnYStart;
	private float returnYDelta;
	[UnityEngine.HideInInspector]
	public bool frozen;
	[UnityEngine.HideInInspector]
	public bool powerpause;
	private float shakeTime;
	private bool shaking;
	private float turbulenceTime = 5;
	private bool turbulence;
	public bool falling;
	public bool posImpact;
	public float posImpactTime;
	public float shakeFact;
	public bool attacking;
	public int attackstate;
	private tk2dSpriteAnimator attackFlash;
	private bool felldown;
	private float recoverTime;
	private bool elevatorhit;
	private bool moveStop;
	private bool flashing;
	private float flashTime;
	private float flashTotalTime;
	private bool flashOff;
	private bool flashOn;
	private bool callfall;
	public int combo;
	public bool boostAnimation;
	private float boostAnimTime;
	private float boostAnimDuration = 1;
	private bool firing;
	private float fireTime;
	private float fireDuration = 0.5f;
	/// <summary>
	/// Length in seconds of the boost animation, set through round(); FixedUpdate plays
	/// AttackRecoverII once boostAnimTime reaches it.
	/// </summary>
	private float roundDelay;
	public GameObject felixbounds;
	private AudioSource s_attack;
	/// <summary>
	/// Stays -2 until CheckLane first assigns a lane; CheckLane then yields -1 left of the
	/// playfield, 0 to 3 for the four lanes, or 4 right of it.
	/// </summary>
	public int lane = -2;
	private float edge1;
	private float edge2;
	private float edge3;
	private float edge4;
	private float edge5;
	private RobotSpawner robospawner;
	/// <summary>
	/// FIFO queue of boxed lane indices 0 to 3; element 0 is the current target, Push appends and
	/// Shift removes the head.
	/// </summary>
	public UnityScript.Lang.Array commandStack;
	/// <summary>
	/// Fall intensity passed to Fall(), expected between 0 and 1; Layers scales effect alphas, clip
	/// speed and shakeFact by it.
	/// </summary>
	private float speed_factor;
	public bool decided;
	private bool shakingFast;
	private GuiTutorial GUITut;
	private bool TutSmash;
	private int tutStep2Count;
	private int tutStep2Up;
	private AudioSource s_Lick;
	private AudioSource s_Scrub;
	private AudioSource s_Teleport;
	private PowersBehaviour powers;
	private bool teleportedStart;
	private bool teleportedEnd;
	private float teleportStartTime;
	private float teleportEndTime;
	private int teleportSide;
	private tk2dSprite felixTeleport;
	private tk2dSprite flashTeleport;
	private int smashedTut;
	
	/// <summary>
	/// Computes the five lane boundaries from Coords once, at construction, so a later change in
	/// Coords is not reflected here; for example, a left edge of 0 and a lane width of 100 give
	/// edges 0, 100, 200, 300 and 400.
	/// </summary>
	public FelixBehaviour()
	{
		smashDownDuration = ini_smashDownDuration;
		smashUpDuration = ini_smashUpDuration;
		smashBackDuration = ini_smashBackDuration;
		smashTotalDuration = smashDownDuration + smashUpDuration + smashBackDuration;
		overshoot = ini_overshoot;
		returnDuration = ini_returnDuration;
		turbulenceTime = 5;
		boostAnimDuration = 1;
		fireDuration = 0.5f;
		lane = -2;
		edge1 = Coords.getEdgeLeft();
		edge2 = edge1 + Coords.getLaneWidth();
		edge3 = edge2 + Coords.getLaneWidth();
		edge4 = edge3 + Coords.getLaneWidth();
		edge5 = edge4 + Coords.getLaneWidth();
		commandStack = new UnityScript.Lang.Array();
	}
	
	/// <summary>
	/// Every name looked up here must exist in the scene with the expected component, otherwise the
	/// cast component is null and the first call on it throws. The effect objects start hidden and
	/// are shown only by their Start methods.
	/// </summary>
	public virtual void Start()
	{
		robospawner = (RobotSpawner)GameObject.Find("RiseScene").GetComponent(typeof(RobotSpawner));
		attackFlash = (tk2dSpriteAnimator)GameObject.Find("AttackFlash").GetComponent(typeof(tk2dSpriteAnimator));
		heightmanager = (HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage));
		scenemanager = (SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage));
		fist = GameObject.Find("Fist");
		fire = GameObject.Find("Fire");
		smoke = GameObject.Find("Smoke");
		trail = GameObject.Find("Trail");
		ash = GameObject.Find("Ash");
		tears = GameObject.Find("Tears");
		wind = GameObject.Find("Wind");
		shine = GameObject.Find("Shine");
		fire.active = false;
		smoke.active = false;
		trail.active = false;
		ash.active = false;
		tears.active = false;
		wind.active = false;
		shine.active = false;
		falling = false;
		felixbounds = GameObject.Find("FelixBounds");
		felixAnim = (tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite));
		fistAnim = (tk2dAnimatedSprite)fist.GetComponent(typeof(tk2dAnimatedSprite));
		((tk2dSpriteAnimator)ash.GetComponent(typeof(tk2dSpriteAnimator))).AnimationCompleted = new global::System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.AshEnd);
		felixAnim.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(this.FelixAnimComplete);
		GUITut = (GuiTutorial)GameObject.Find("GUI").GetComponent(typeof(GuiTutorial));
		s_attack = (AudioSource)GameObject.Find("S_Attack").GetComponent(typeof(AudioSource));
		s_Lick = (AudioSource)GameObject.Find("S_Lick").GetComponent(typeof(AudioSource));
		s_Scrub = (AudioSource)GameObject.Find("S_Scrub").GetComponent(typeof(AudioSource));
		s_Teleport = (AudioSource)GameObject.Find("S_Teleport").GetComponent(typeof(AudioSource));
		powers = (PowersBehaviour)GameObject.Find("Powers").GetComponent(typeof(PowersBehaviour));
		felixTeleport = (tk2dSprite)GameObject.Find("Teleport").GetComponent(typeof(tk2dSprite));
		felixTeleport.active = false;
		flashTeleport = (tk2dSprite)GameObject.Find("TeleportFlash").GetComponent(typeof(tk2dSprite));
		flashTeleport.active = false;
	}
	
	/// <summary>
	/// Time.deltaTime inside FixedUpdate is the fixed step, so all timers here advance by the
	/// physics step.
	/// </summary>
	public virtual void FixedUpdate()
	{
		// CheckLane must run first so that SmashLane and SwitchLane compare the head of the queue
		// with this tick's lane.
		CheckLane();
		SmashLane();
		SwitchLane();
		FallingPos();
		// While a fall is pending, every timer below is frozen, and FallPrep waits until no
		// attack, return or boost animation is in progress.
		if (callfall)
		{
			if (!attacking && !returning && !felldown && !boostAnimation)
			{
				FallPrep();
			}
		}
		else
		{
			// Once boostAnimTime reaches roundDelay, the recover clip plays and the boost
			// animation ends.
			if (boostAnimation)
			{
				boostAnimTime += Time.deltaTime;
				if (!(boostAnimTime < roundDelay))
				{
					if (!callfall)
					{
						felixAnim.Play("AttackRecoverII");
						fistAnim.Play("AttackRecoverII");
					}
					boostAnimTime = 0;
					boostAnimation = false;
				}
			}
			if (attacking)
			{
				AttackDown();
			}
			if (shaking)
			{
				Shake();
			}
			// Fire() resets fireTime on each call, so fire and smoke stay on until 0.5 seconds
			// have passed without a new call.
			if (firing)
			{
				fireTime += Time.deltaTime;
				if (!(fireTime < fireDuration))
				{
					FireEnd();
					SmokeEnd();
					firing = false;
					fireTime = 0;
				}
			}
			if (falling)
			{
				Layers();
			}
			if (posImpact)
			{
				PosImpact();
			}
			// Blocks FallPrep for 0.2 seconds after Return.
			if (returning)
			{
				returnTime += Time.deltaTime;
				if (!(returnTime < 0.2f))
				{
					returnTime = 0;
					returning = false;
				}
			}
			// Toggles Felix and fist alpha between 0 and 1 once more than 0.05 seconds have passed
			// in the current phase; after more than 4 seconds in total, it stops and forces full
			// alpha back.
			if (flashing)
			{
				flashTime += Time.deltaTime;
				flashTotalTime += Time.deltaTime;
				if (flashOn && !(flashTime <= 0.05f))
				{
					flashOff = true;
					Color felixColor = felixAnim.color;
					felixColor.a = 0;
					felixAnim.color = felixColor;
					Color fistColor = fistAnim.color;
					fistColor.a = 0;
					fistAnim.color = fistColor;
					flashOn = false;
					flashTime = 0;
				}
				else
				{
					if (flashOff && !(flashTime <= 0.05f))
					{
						flashOff = false;
						Color felixColor = felixAnim.color;
						felixColor.a = 1;
						felixAnim.color = felixColor;
						Color fistColor = fistAnim.color;
						fistColor.a = 1;
						fistAnim.color = fistColor;
						flashOn = true;
						flashTime = 0;
					}
				}
				if (!(flashTotalTime <= 4))
				{
					flashing = false;
					flashOff = false;
					flashOn = false;
					flashTotalTime = 0;
					Color felixColor = felixAnim.color;
					felixColor.a = 1;
					felixAnim.color = felixColor;
					Color fistColor = fistAnim.color;
					fistColor.a = 1;
					fistAnim.color = fistColor;
				}
			}
			// The teleport sprite slides right at 1500 units per second, or left at 1000, and
			// stretches horizontally for 0.1 seconds before Felix himself is moved.
			if (teleportedStart)
			{
				teleportStartTime += Time.deltaTime;
				felixTeleport.active = true;
				if (teleportSide == 2)
				{
					Vector3 teleportPos = felixTeleport.transform.localPosition;
					teleportPos.x += 1500 * Time.deltaTime;
					felixTeleport.transform.localPosition = teleportPos;
				}
				else
				{
					Vector3 teleportPos = felixTeleport.transform.localPosition;
					teleportPos.x -= 1000 * Time.deltaTime;
					felixTeleport.transform.localPosition = teleportPos;
				}
				// Scale x grows linearly from 1 to 3 over 0.1 seconds, for example 1 + 2 × 0.05 /
				// 0.1 = 2 halfway through.
				float stretch = 1 + 2 * teleportStartTime / 0.1f;
				Vector3 teleportScale = felixTeleport.transform.localScale;
				teleportScale.x = stretch;
				felixTeleport.transform.localScale = teleportScale;
				// At the end, the sprite is put back at local x 111 with scale 1, Felix jumps to
				// the target lane, and teleportedEnd keeps the sprite visible for another 0.05
				// seconds.
				if (!(teleportStartTime < 0.1f))
				{
					Vector3 resetPos = felixTeleport.transform.localPosition;
					resetPos.x = 111;
					felixTeleport.transform.localPosition = resetPos;
					Vector3 resetScale = felixTeleport.transform.localScale;
					resetScale.x = 1;
					felixTeleport.transform.localScale = resetScale;
					teleportStartTime = 0;
					teleportEndTime = 0;
					teleportedStart = false;
					teleportedEnd = true;
					teleportFelix();
				}
			}
			if (teleportedEnd)
			{
				teleportEndTime += Time.deltaTime;
				if (!(teleportEndTime < 0.05f))
				{
					teleportEndTime = 0;
					teleportedEnd = false;
					felixTeleport.active = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Places Felix so that his bounds object, not his own transform, lands on the centre of the
	/// head lane. The offset between the two transforms is added back to achieve this. For example,
	/// with edge 0, width 100 and lane 2, the centre is 250, and a transform 10 units right of the
	/// bounds ends at 260. Requires a non-empty queue.
	/// </summary>
	public virtual void teleportFelix()
	{
		int lanedest = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(commandStack[0]);
		float xpos = Coords.getEdgeLeft() + ((lanedest) + 0.5f) * Coords.getLaneWidth() + (felixAnim.transform.position.x - felixbounds.transform.position.x);
		Vector3 felixPos = felixAnim.transform.position;
		felixPos.x = xpos;
		felixAnim.transform.position = felixPos;
	}
	
	/// <summary>
	/// Appends a fixed sequence of seven lanes directly, without the per-lane limit of 3 or the
	/// queue limit of 5 that addStack enforces.
	/// </summary>
	public virtual void startStack()
	{
		commandStack.Push(0);
		commandStack.Push(1);
		commandStack.Push(2);
		commandStack.Push(3);
		commandStack.Push(3);
		commandStack.Push(3);
		commandStack.Push(0);
	}
	
	/// <summary>
	/// SwitchLane calls this on every tick while the queue is empty, so ClearPop is also called on
	/// every such tick.
	/// </summary>
	public virtual void clearStack()
	{
		commandStack.Clear();
		robospawner.ClearPop();
	}
	
	/// <summary>
	/// Maps a world x to a lane through open intervals between edges, so an x exactly on a boundary
	/// or outside the four lanes gives -1 and is ignored. For example, with edge 0 and width 100, x
	/// = 150 gives lane 1 and x = 100 gives nothing.
	/// </summary>
	public virtual void addStack(float positionX)
	{
		int dlane = -1;
		if (!(positionX <= Coords.getEdgeLeft()) && !(positionX >= Coords.getEdgeLeft() + Coords.getLaneWidth()))
		{
			dlane = 0;
		}
		else
		{
			if (!(positionX <= Coords.getEdgeLeft() + Coords.getLaneWidth()) && !(positionX >= Coords.getEdgeLeft() + Coords.getLaneWidth() * 2))
			{
				dlane = 1;
			}
			else
			{
				if (!(positionX <= Coords.getEdgeLeft() + Coords.getLaneWidth() * 2) && !(positionX >= Coords.getEdgeLeft() + Coords.getLaneWidth() * 3))
				{
					dlane = 2;
				}
				else
				{
					if (!(positionX <= Coords.getEdgeLeft() + Coords.getLaneWidth() * 3) && !(positionX >= Coords.getEdgeLeft() + Coords.getLaneWidth() * 4))
					{
						dlane = 3;
					}
				}
			}
		}
		// Accepted only while that lane has fewer than 3 queued entries, the queue holds fewer
		// than 5, and the scene is Playing.
		if (dlane != -1 && countStack(dlane) < 3 && commandStack.length < 5 && scenemanager.CurrentScene == SceneManage.Playing)
		{
			if (!GUITut.enabled)
			{
				// Outside the tutorial, the spawner decides through Pop whether the lane may be
				// queued; the lane is pushed only on true.
				bool proceed = robospawner.Pop(dlane);
				if (proceed)
				{
					commandStack.Push(dlane);
				}
			}
			else
			{
				TutorialStack(dlane);
			}
		}
	}
	
	/// <summary>
	/// Same acceptance rules as addStack, but the lane comes straight from a key index 0 to 3; any
	/// other value is ignored.
	/// </summary>
	public virtual void addStackKey(int pos)
	{
		int dlane = -1;
		if (pos == 0)
		{
			dlane = 0;
		}
		else
		{
			if (pos == 1)
			{
				dlane = 1;
			}
			else
			{
				if (pos == 2)
				{
					dlane = 2;
				}
				else
				{
					if (pos == 3)
					{
						dlane = 3;
					}
				}
			}
		}
		if (dlane != -1 && countStack(dlane) < 3 && commandStack.length < 5 && scenemanager.CurrentScene == SceneManage.Playing)
		{
			if (!GUITut.enabled)
			{
				bool proceed = robospawner.Pop(dlane);
				if (proceed)
				{
					commandStack.Push(dlane);
				}
			}
			else
			{
				TutorialStack(dlane);
			}
		}
	}
	
	/// <summary>
	/// Acts only while a tutorial step is showing. Steps 1, 6 and 7 advance on any input. Steps 2,
	/// 3, 4 and 5 queue only the lane they expect, ignore Pop's result, and then hide the prompt
	/// and run time at 0.7 speed. Step 3 needs two lane-3 inputs, counted in tutStep2Count, before
	/// it hides.
	/// </summary>
	public virtual void TutorialStack(int laneIn)
	{
		if (GUITut.showStep)
		{
			if (GUITut.tutorialStep == 1)
			{
				GUITut.tutorialStep = GUITut.tutorialStep + 1;
			}
			else
			{
				if (GUITut.tutorialStep == 2)
				{
					if (laneIn == 2 && GUITut.showStep)
					{
						commandStack.Push(laneIn);
						robospawner.Pop(laneIn);
						GUITut.showStep = false;
						Time.timeScale = 0.7f;
					}
				}
				else
				{
					if (GUITut.tutorialStep == 3)
					{
						if (laneIn == 3 && GUITut.showStep)
						{
							commandStack.Push(laneIn);
							robospawner.Pop(laneIn);
							tutStep2Count++;
							if (tutStep2Count == 2)
							{
								GUITut.showStep = false;
								Time.timeScale = 0.7f;
							}
						}
					}
					else
					{
						if (GUITut.tutorialStep == 4)
						{
							// In step 4, lane 0 is the only input that is not accepted.
							switch (laneIn)
							{
							case 1:
							case 2:
							case 3:
							{
								if (GUITut.showStep)
								{
									commandStack.Push(laneIn);
									robospawner.Pop(laneIn);
									GUITut.showStep = false;
									Time.timeScale = 0.7f;
								}
								break;
							}
							}
						}
						else
						{
							if (GUITut.tutorialStep == 5)
							{
								if (laneIn == 0 && GUITut.showStep)
								{
									commandStack.Push(laneIn);
									robospawner.Pop(laneIn);
									GUITut.showStep = false;
									Time.timeScale = 0.7f;
								}
							}
							else
							{
								if (GUITut.tutorialStep == 6)
								{
									GUITut.tutorialStep = GUITut.tutorialStep + 1;
								}
								else
								{
									if (GUITut.tutorialStep == 7)
									{
										GUITut.tutorialStep = GUITut.tutorialStep + 1;
										((GUIPlay)GameObject.Find("GUI").GetComponent(typeof(GUIPlay))).enabled = true;
									}
									else
									{
										// The last step restores normal time, turns the tutorial
										// off and stores the tutorial flag as 0, which AttackDown
										// reads to stop counting smashes.
										if (GUITut.tutorialStep == 8)
										{
											Time.timeScale = 1;
											GUITut.enabled = false;
											Prefs.SetTutorial(0);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs each time Felix is home. When the current step's prompt is hidden and smashedTut has
	/// exactly the required value, it moves to the next step, shows it, pauses time with timeScale
	/// 0 and resets the counter. Step 3 also needs this to be exactly the second home arrival
	/// counted in tutStep2Up.
	/// </summary>
	public virtual void TutorialConditions()
	{
		if (GUITut.tutorialStep == 2 && !GUITut.showStep && smashedTut == 1)
		{
			GUITut.tutorialStep = GUITut.tutorialStep + 1;
			GUITut.showStep = true;
			Time.timeScale = 0;
			smashedTut = 0;
		}
		else
		{
			if (GUITut.tutorialStep == 3 && !GUITut.showStep)
			{
				tutStep2Up++;
				if (tutStep2Up == 2 && smashedTut == 2)
				{
					GUITut.tutorialStep = GUITut.tutorialStep + 1;
					GUITut.showStep = true;
					Time.timeScale = 0;
					smashedTut = 0;
				}
			}
			else
			{
				if (GUITut.tutorialStep == 4 && !GUITut.showStep && smashedTut == 1)
				{
					GUITut.tutorialStep = GUITut.tutorialStep + 1;
					GUITut.showStep = true;
					Time.timeScale = 0;
					smashedTut = 0;
				}
				else
				{
					if (GUITut.tutorialStep == 5 && !GUITut.showStep && smashedTut == 1)
					{
						GUITut.tutorialStep = GUITut.tutorialStep + 1;
						GUITut.showStep = true;
						Time.timeScale = 0;
						smashedTut = 0;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Re-enables smashing, which Return disabled, and then checks tutorial progress.
	/// </summary>
	public virtual void isHome()
	{
		CanSmash();
		TutorialConditions();
	}
	
	public virtual void round(float rtime)
	{
		roundDelay = rtime;
	}
	
	/// <summary>
	/// Compares each boxed queue entry with the lane through Boo's runtime equality; an empty queue
	/// gives 0.
	/// </summary>
	public virtual int countStack(int lane)
	{
		int count = 0;
		for (int i = 0; i < commandStack.length; i++)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(commandStack[i], lane))
			{
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// While the scene is Falling, pulls the bounds toward the screen middle at 400 units per
	/// second until it is within 10 units either side.
	/// </summary>
	public virtual void FallingPos()
	{
		if (scenemanager.CurrentScene == SceneManage.Falling)
		{
			float felixX = felixbounds.transform.position.x;
			if (!(felixX >= Coords.getMiddle() - 10))
			{
				Move(400 * Time.deltaTime);
			}
			else
			{
				if (!(felixX <= Coords.getMiddle() + 10))
				{
					Move(-400 * Time.deltaTime);
				}
			}
		}
	}
	
	public virtual void Fire()
	{
		if (!firing)
		{
			FireStart();
			SmokeStart();
			firing = true;
		}
		fireTime = 0;
	}
	
	/// <summary>
	/// Both branches move down at the same 2500 units per second. Once Felix is below three lane
	/// heights plus the lane offset, contact is reported on the current lane, and the tutorial
	/// smash counter is raised, on every tick he stays below.
	/// </summary>
	public virtual void AttackDown()
	{
		if (!scenemanager.frenzy)
		{
			Vector3 pos = this.transform.position;
			pos.y -= 2500 * Time.deltaTime;
			this.transform.position = pos;
		}
		else
		{
			Vector3 pos = this.transform.position;
			pos.y -= 2500 * Time.deltaTime;
			this.transform.position = pos;
		}
		heightmanager.BouncerSuspend();
		if (!(this.transform.position.y >= Coords.getLaneHeight() * 3 + Coords.getLaneOffset()))
		{
			robospawner.GotContact(lane);
			if (Prefs.GetTutorial() == 1)
			{
				smashedTut++;
			}
		}
	}
	
	/// <summary>
	/// With the teleport power active and a different target lane, one teleport starts, guarded by
	/// teleportedStart; side 2 means moving right. Otherwise Felix walks at 900 units per second,
	/// or 1000 in frenzy. No move happens when the lanes are equal, because SmashLane handles that
	/// case.
	/// </summary>
	public virtual void SwitchLane()
	{
		if (commandStack.length > 0)
		{
			int tolane = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(commandStack[0]);
			if (powers.power2active && tolane != lane)
			{
				if (!teleportedStart)
				{
					s_Teleport.Play();
					teleportedStart = true;
					teleportStartTime = 0;
					if (tolane > lane)
					{
						teleportSide = 2;
					}
					else
					{
						teleportSide = 1;
					}
				}
			}
			else
			{
				int speed;
				if (heightmanager.frenzy)
				{
					speed = 1000;
				}
				else
				{
					speed = 900;
				}
				if (lane < tolane)
				{
					Move(speed * Time.deltaTime);
				}
				if (lane > tolane)
				{
					Move(-speed * Time.deltaTime);
				}
			}
		}
		else
		{
			clearStack();
		}
	}
	
	/// <summary>
	/// A lane counts only when the bounds x lies inside it with a margin of one fifth of a lane
	/// width at each side. In the gaps near the inner boundaries, lane keeps its previous value.
	/// For example, with width 100 the margin is 20, lane 1 covers 120 to 180, and x = 205 leaves
	/// lane unchanged.
	/// </summary>
	public virtual void CheckLane()
	{
		float lanePadding = Coords.getLaneWidth() / 5;
		float felixX = felixbounds.transform.position.x;
		if (!(felixX >= edge1 + lanePadding))
		{
			lane = -1;
		}
		else
		{
			if (!(felixX < edge1 + lanePadding) && !(felixX > edge2 - lanePadding) && lane != 0)
			{
				lane = 0;
			}
			else
			{
				if (!(felixX < edge2 + lanePadding) && !(felixX > edge3 - lanePadding) && lane != 1)
				{
					lane = 1;
				}
				else
				{
					if (!(felixX < edge3 + lanePadding) && !(felixX > edge4 - lanePadding) && lane != 2)
					{
						lane = 2;
					}
					else
					{
						if (!(felixX < edge4 + lanePadding) && !(felixX > edge5 - lanePadding) && lane != 3)
						{
							lane = 3;
						}
						else
						{
							if (!(felixX <= edge5 - lanePadding))
							{
								lane = 4;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// In Playing, reaching the head lane starts a smash, which Smash itself gates. In Falling, the
	/// entry is just dropped so that the queue drains without attacks.
	/// </summary>
	public virtual void SmashLane()
	{
		if (commandStack.length > 0)
		{
			int tolane = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(commandStack[0]);
			if (lane == tolane && scenemanager.CurrentScene == SceneManage.Playing)
			{
				Smash();
			}
			else
			{
				if (lane == tolane && scenemanager.CurrentScene == SceneManage.Falling)
				{
					commandStack.Shift();
				}
			}
		}
	}
	
	/// <summary>
	/// Ends an attack and removes the served lane from the queue. Smashing stays disabled until
	/// isHome calls CanSmash. A boosted return plays AttackUp and starts the boost-animation timer
	/// that FixedUpdate ends after roundDelay.
	/// </summary>
	public virtual void Return(bool boosted)
	{
		if (boosted)
		{
			felixAnim.Play("AttackUp");
			fistAnim.Play("AttackUp");
			boostAnimation = true;
		}
		else
		{
			felixAnim.Play("Return");
			fistAnim.Play("Return");
		}
		CantSmash();
		returning = true;
		FireEnd();
		heightmanager.BouncerResume();
		attackstate = REST;
		attacking = false;
		elevatorhit = false;
		commandStack.Shift();
	}
	
	/// <summary>
	/// Refuses to move while the elevator hit or CantMove holds, or while time is paused. Within 80
	/// units of the left edge, only rightward moves are allowed; within 80 units of the right edge,
	/// only leftward moves are allowed. The step is dir scaled by Coords.getX(1).
	/// </summary>
	public virtual void Move(float dir)
	{
		if (!elevatorhit && !moveStop && Time.timeScale != 0)
		{
			bool left = false;
			bool right = false;
			if (!(felixbounds.transform.position.x - 80 > Coords.getEdgeLeft()))
			{
				left = true;
			}
			else
			{
				if (!(felixbounds.transform.position.x + 80 < Coords.getEdgeRight()))
				{
					right = true;
				}
			}
			if (left && !(dir >= 0))
			{
				return;
			}
			if (right && !(dir <= 0))
			{
				return;
			}
			Vector3 pos = this.transform.position;
			pos.x += Coords.getX(1) * dir;
			this.transform.position = pos;
		}
	}
	
	/// <summary>
	/// Once decided is set, Layers keeps the tears hidden.
	/// </summary>
	public virtual void Decided()
	{
		felixAnim.Play("Falling3");
		decided = true;
	}
	
	/// <summary>
	/// Starts an attack only when smashing is enabled and no attack is running; FixedUpdate then
	/// calls AttackDown every tick until Return. FireStart comes after attacking is set, so the
	/// lazer flame can be chosen for that fist.
	/// </summary>
	public virtual void Smash()
	{
		if (cansmash && !attacking)
		{
			felixAnim.Play("AttackDown");
			fistAnim.Play("AttackDown");
			attackFlash.Play("AttackFlash");
			attackstate = ATTACKDOWN;
			attacking = true;
			FireStart();
			float rand = UnityEngine.Random.value;
			s_attack.Play();
			if (GUITut.enabled)
			{
				TutSmash = true;
			}
		}
	}
	
	/// <summary>
	/// The end of an idle clip shows the shine. The end of an impact clip starts the idle loop in
	/// PosImpact with a 2 second delay and shows the score.
	/// </summary>
	public virtual void FelixAnimComplete(tk2dAnimatedSprite sprite, int clip)
	{
		if (clip == sprite.GetClipIdByName("Lick"))
		{
			ShineStart();
		}
		if (clip == sprite.GetClipIdByName("Blink"))
		{
			ShineStart();
		}
		if (clip == sprite.GetClipIdByName("Wash"))
		{
			ShineStart();
		}
		if (clip == sprite.GetClipIdByName("Impact") || clip == sprite.GetClipIdByName("Impact2") || clip == sprite.GetClipIdByName("Impact3Pos"))
		{
			posImpact = true;
			felixAnim.Play("Blink");
			posImpactTime = 2;
			scenemanager.ShowScore();
		}
		if (clip == sprite.GetClipIdByName("Recover"))
		{
		}
		if (clip == sprite.GetClipIdByName("AttackRecoverII"))
		{
			if (heightmanager.frenzy)
			{
				felixAnim.Play("RestFrenzy");
			}
		}
	}
	
	/// <summary>
	/// Counts the delay down. At zero, it picks an idle clip from one random value: below 0.4
	/// Blink, below 0.76 Lick with its sound, otherwise Wash with its sound. It then waits a new
	/// random 0.5 to 3.5 seconds.
	/// </summary>
	public virtual void PosImpact()
	{
		if (!(posImpactTime > 0))
		{
			ShineEnd();
			float blink = UnityEngine.Random.value;
			if (!(blink >= 0.4f))
			{
				felixAnim.Play("Blink");
			}
			else
			{
				if (!(blink >= 0.76f))
				{
					felixAnim.Play("Lick");
					s_Lick.Play();
				}
				else
				{
					if (!(blink > 1))
					{
						felixAnim.Play("Wash");
						s_Scrub.Play();
					}
				}
			}
			posImpactTime = UnityEngine.Random.value * 3 + 0.5f;
		}
		else
		{
			posImpactTime -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// The wind, trail and tears alphas each end up equal to speed_factor clamped to 0 to 1, once
	/// speed_factor passes 0.3, 0.5 and 0.75 respectively; below these thresholds they are 0. For
	/// example, 0.6 gives wind 0.6, trail 0.6 and no tears.
	/// </summary>
	public virtual void Layers()
	{
		int slowFps = 20;
		int fastFps = 30;
		float slowShake = 2.5f;
		// turbulence latches true above 0.6 and is cleared only by Impact.
		if (((speed_factor > 0.6f)) && turbulence == false)
		{
			turbulence = true;
		}
		if (!(speed_factor <= 0.3f))
		{
			float windAlpha = (speed_factor - 0.25f) / 0.1f;
			windAlpha = speed_factor;
			windAlpha = Mathf.Clamp(windAlpha, 0, 1);
			Color windColor = ((tk2dSprite)wind.GetComponent(typeof(tk2dSprite))).color;
			windColor.a = windAlpha;
			((tk2dSprite)wind.GetComponent(typeof(tk2dSprite))).color = windColor;
		}
		else
		{
			Color windColor = ((tk2dSprite)wind.GetComponent(typeof(tk2dSprite))).color;
			windColor.a = 0;
			((tk2dSprite)wind.GetComponent(typeof(tk2dSprite))).color = windColor;
		}
		if (!(speed_factor <= 0.5f))
		{
			float trailAlpha = (speed_factor - 0.5f) / 0.2f;
			trailAlpha = speed_factor;
			trailAlpha = Mathf.Clamp(trailAlpha, 0, 1);
			Color trailColor = ((tk2dSprite)trail.GetComponent(typeof(tk2dSprite))).color;
			trailColor.a = trailAlpha;
			((tk2dSprite)trail.GetComponent(typeof(tk2dSprite))).color = trailColor;
		}
		else
		{
			Color trailColor = ((tk2dSprite)trail.GetComponent(typeof(tk2dSprite))).color;
			trailColor.a = 0;
			((tk2dSprite)trail.GetComponent(typeof(tk2dSprite))).color = trailColor;
		}
		if (!(speed_factor <= 0.75f) && !decided)
		{
			float tearsAlpha = (speed_factor - 0.75f) / 0.1f;
			tearsAlpha = speed_factor;
			tearsAlpha = Mathf.Clamp(tearsAlpha, 0, 1);
			Color tearsColor = ((tk2dSprite)tears.GetComponent(typeof(tk2dSprite))).color;
			tearsColor.a = tearsAlpha;
			((tk2dSprite)tears.GetComponent(typeof(tk2dSprite))).color = tearsColor;
		}
		else
		{
			Color tearsColor = ((tk2dSprite)tears.GetComponent(typeof(tk2dSprite))).color;
			tearsColor.a = 0;
			((tk2dSprite)tears.GetComponent(typeof(tk2dSprite))).color = tearsColor;
		}
		// Linear between 20 and 30 fps, for example 20 + 10 × 0.6 = 26. shakeFact goes from 1.3 to
		// 2.8, for example 1.3 + 1.5 × 0.6 = 2.2.
		float clipFps = slowFps + (fastFps - slowFps) * speed_factor;
		((tk2dAnimatedSprite)GetComponent(typeof(tk2dAnimatedSprite))).ClipFps = clipFps;
		shakeFact = 1.3f + (slowShake - 1) * speed_factor;
	}
	
	public virtual void FallBoost()
	{
		AshBrief();
	}
	
	/// <summary>
	/// Adds cosine offsets to the position on every tick, with frequency and amplitude both scaled
	/// by shakeFact. The fast mode shakes harder vertically and also bobs the trail; the slow mode
	/// sways more horizontally. It does nothing while time is paused.
	/// </summary>
	public virtual void Shake()
	{
		if (Time.timeScale != 0)
		{
			if (shakingFast)
			{
				shakeTime += Time.deltaTime;
				float offsetY = Mathf.Cos(shakeTime * 50 * shakeFact) * 5 * shakeFact;
				float offsetX = Mathf.Cos(shakeTime * 10 * shakeFact) * 2.5f * shakeFact;
				float trailOffsetY = Mathf.Cos(shakeTime * 3) * 2;
				Vector3 posY = this.transform.position;
				posY.y += offsetY;
				this.transform.position = posY;
				Vector3 posX = this.transform.position;
				posX.x += offsetX;
				this.transform.position = posX;
				Vector3 trailPos = trail.transform.position;
				trailPos.y += trailOffsetY;
				trail.transform.position = trailPos;
			}
			else
			{
				shakeTime += Time.deltaTime;
				float offsetY = Mathf.Cos(shakeTime * 25 * shakeFact) * 2.5f * shakeFact;
				float offsetX = Mathf.Cos(shakeTime * 5 * shakeFact) * 5 * shakeFact;
				Vector3 posY = this.transform.position;
				posY.y += offsetY;
				this.transform.position = posY;
				Vector3 posX = this.transform.position;
				posX.x += offsetX;
				this.transform.position = posX;
			}
		}
	}
	
	/// <summary>
	/// Ends the fall: stops the sprite and the shaking and hides every fall effect. AshEnd takes
	/// nulls because it ignores its arguments.
	/// </summary>
	public virtual void Impact()
	{
		felixAnim.Stop();
		falling = false;
		shaking = false;
		turbulence = false;
		AshEnd(null, null);
		FireEnd();
		SmokeEnd();
		TrailEnd();
		TearsEnd();
		WindEnd();
	}
	
	public virtual void ShineStart()
	{
		shine.active = true;
		((tk2dSpriteAnimator)shine.GetComponent(typeof(tk2dSpriteAnimator))).Play("Shine");
	}
	
	/// <summary>
	/// Each End method stops the clip and resets its frame before hiding the object, so the next
	/// Start plays from the beginning.
	/// </summary>
	public virtual void ShineEnd()
	{
		((tk2dSpriteAnimator)shine.GetComponent(typeof(tk2dSpriteAnimator))).StopAndResetFrame();
		shine.active = false;
	}
	
	public virtual void AshBrief()
	{
		ash.active = true;
		((tk2dSpriteAnimator)ash.GetComponent(typeof(tk2dSpriteAnimator))).Play("AshBrief");
		((tk2dSpriteAnimator)GameObject.Find("FireFlash").GetComponent(typeof(tk2dSpriteAnimator))).Play("FlameFlash");
	}
	
	public virtual void AshEnd(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip)
	{
		((tk2dSpriteAnimator)ash.GetComponent(typeof(tk2dSpriteAnimator))).StopAndResetFrame();
		ash.active = false;
	}
	
	/// <summary>
	/// Uses the lazer flame only for fist FIST9 during an attack; otherwise it uses the normal
	/// flame.
	/// </summary>
	public virtual void FireStart()
	{
		fire.active = true;
		if (Prefs.GetActiveFist() == Ref.FIST9 && attacking)
		{
			((tk2dSpriteAnimator)fire.GetComponent(typeof(tk2dSpriteAnimator))).Play("FlameLazer");
		}
		else
		{
			((tk2dSpriteAnimator)fire.GetComponent(typeof(tk2dSpriteAnimator))).Play("Flame");
		}
	}
	
	public virtual void FireEnd()
	{
		((tk2dSpriteAnimator)fire.GetComponent(typeof(tk2dSpriteAnimator))).StopAndResetFrame();
		fire.active = false;
	}
	
	public virtual void SmokeStart()
	{
		smoke.active = true;
		((tk2dSpriteAnimator)smoke.GetComponent(typeof(tk2dSpriteAnimator))).Play("Smoke");
	}
	
	public virtual void SmokeEnd()
	{
		((tk2dSpriteAnimator)smoke.GetComponent(typeof(tk2dSpriteAnimator))).StopAndResetFrame();
		smoke.active = false;
	}
	
	public virtual void TrailStart()
	{
		trail.active = true;
		((tk2dSpriteAnimator)trail.GetComponent(typeof(tk2dSpriteAnimator))).Play("Trail");
	}
	
	public virtual void TrailEnd()
	{
		((tk2dSpriteAnimator)trail.GetComponent(typeof(tk2dSpriteAnimator))).StopAndResetFrame();
		trail.active = false;
	}
	
	public virtual void TearsStart()
	{
		tears.active = true;
		((tk2dSpriteAnimator)tears.GetComponent(typeof(tk2dSpriteAnimator))).Play("Tears");
	}
	
	public virtual void TearsEnd()
	{
		((tk2dSpriteAnimator)tears.GetComponent(typeof(tk2dSpriteAnimator))).StopAndResetFrame();
		tears.active = false;
	}
	
	public virtual void WindStart()
	{
		wind.active = true;
		((tk2dSpriteAnimator)wind.GetComponent(typeof(tk2dSpriteAnimator))).Play("Wind");
	}
	
	public virtual void WindEnd()
	{
		((tk2dSpriteAnimator)wind.GetComponent(typeof(tk2dSpriteAnimator))).StopAndResetFrame();
		wind.active = false;
	}
	
	/// <summary>
	/// Only flags the fall; FixedUpdate performs FallPrep once no attack, return or boost animation
	/// is running.
	/// </summary>
	public virtual void CallFallPrep()
	{
		callfall = true;
	}
	
	/// <summary>
	/// Clears every attack-related flag and lowers Felix by 173 units. The bouncer is shifted by
	/// the same amount so that the two stay aligned.
	/// </summary>
	public virtual void FallPrep()
	{
		callfall = false;
		smashing = false;
		boosting = false;
		returning = false;
		boostAnimation = false;
		falling = true;
		Vector3 pos = this.transform.position;
		pos.y -= 173;
		this.transform.position = pos;
		heightmanager.BouncerFelixAddPos(-173);
		CantSmash();
		FireEnd();
	}
	
	/// <summary>
	/// Puts the bouncer back at the normal Felix height and the fire at 20 fps.
	/// </summary>
	public virtual void SlowFall()
	{
		TrailEnd();
		SmokeEnd();
		TearsEnd();
		WindEnd();
		shakingFast = false;
		heightmanager.BouncerFelixPos(Ref.FELIXNORM);
		((tk2dSpriteAnimator)fire.GetComponent(typeof(tk2dSpriteAnimator))).ClipFps = 20;
	}
	
	/// <summary>
	/// Only acts while falling. The trail is ended and started again so that its clip restarts.
	/// Felix drops 50 units only while above y 500, and the fire speeds up to 35 fps.
	/// </summary>
	public virtual void FastFall()
	{
		if (falling)
		{
			TrailEnd();
			TrailStart();
			FallBoost();
			if (!(this.transform.position.y <= 500))
			{
				Vector3 pos = this.transform.position;
				pos.y -= 50;
				this.transform.position = pos;
			}
			heightmanager.BouncerFelixAddPos(-3);
			SmokeStart();
			TearsStart();
			WindStart();
			shakingFast = true;
			((tk2dSpriteAnimator)fire.GetComponent(typeof(tk2dSpriteAnimator))).ClipFps = 35;
		}
	}
	
	/// <summary>
	/// Places the fire at local (-90, 0), stores the fall intensity for Layers and Shake, and
	/// begins slow shaking.
	/// </summary>
	public virtual void Fall(float factorIN)
	{
		Vector3 firePosX = fire.transform.localPosition;
		firePosX.x = -90;
		fire.transform.localPosition = firePosX;
		Vector3 firePosY = fire.transform.localPosition;
		firePosY.y = 0;
		fire.transform.localPosition = firePosY;
		FireStart();
		speed_factor = factorIN;
		shaking = true;
		shakingFast = false;
	}
	
	/// <summary>
	/// Runs once per hit until Return clears elevatorhit. It also sets moveStop, which only CanMove
	/// clears.
	/// </summary>
	public virtual void ElevatorHit()
	{
		if (!elevatorhit)
		{
			elevatorhit = true;
			felixAnim.Play("Elevator");
			heightmanager.BouncerSuspend();
			CantSmash();
			CantMove();
		}
	}
	
	/// <summary>
	/// Keeps the local flag and the fist collider in step; CanSmash reverses both.
	/// </summary>
	public virtual void CantSmash()
	{
		cansmash = false;
		((FistCollider)GameObject.Find("FistCollider").GetComponent(typeof(FistCollider))).CantSmash();
	}
	
	public virtual void CanSmash()
	{
		cansmash = true;
		((FistCollider)GameObject.Find("FistCollider").GetComponent(typeof(FistCollider))).CanSmash();
	}
	
	public virtual void CantMove()
	{
		moveStop = true;
	}
	
	public virtual void CanMove()
	{
		moveStop = false;
	}
	
	public virtual void Main()
	{
	}
}
