/*
 * Runs the arena-to-ending sequence of the game as a scene state machine held in CurrentScene: the
 * intro, the breathing idle, the jump and punch, the rise into the scrolling climb, the fall, the
 * three impact endings and the earth sequence that ends on the score screen. Start wires up the
 * scene objects and pre-computes two scrolling layers of level pieces, and Update advances
 * whichever timed effects are switched on. Many steps are driven from sprite-animation frame
 * callbacks rather than from Update, and these callbacks chain into each other by starting the
 * next clip. Public Call methods let other components move the sequence between states.
 */
using UnityEngine;

[System.Serializable]
public class SceneManage : MonoBehaviour
{
	/// <summary>
	/// Scene ids are compared by order as well as by equality: Update and removed treat every value
	/// from Rising (3) up to Credits (8) as a scrolling scene, so new ids must keep that ordering.
	/// </summary>
	public static int Intro = 0;
	public static int Arena = 1;
	public static int Jump = 2;
	public static int Rising = 3;
	public static int Playing = 4;
	public static int Holding = 5;
	public static int Falling = 6;
	public static int Impacting = 7;
	public static int Credits = 8;
	public int CurrentScene = 0;
	
	/// <summary>
	/// The rise timing fields below are seconds on the Time.deltaTime clock; riseTime is reset to 0
	/// only by gameReset.
	/// </summary>
	private float animDuration = 0f;
	private float animTime = -1;
	private float smashTime = 0f;
	private float riseTime = 0f;
	public float jumpDuration = 0f;
	public float glideDuration = 0f;
	public float smashDuration = 0f;
	
	//Hold Animation
	private float Xstartpos = Coords.getX(636);
	private float Xendpos = Coords.getX(400);
	private float Ystartpos = Coords.getY(204);
	private float Ymaxpos = Coords.getY(556);
	private float Yendpos = Coords.getY(270);
	
	//Rise Animation
	private float riseDuration = 0.0f;
	/// <summary>
	/// The rise has three phases: 0.2 s up, 1 s hold and 2 s down. Start sums them into
	/// riseDuration, giving 3.2 s.
	/// </summary>
	private float riseUpDuration = 0.2f;
	private float riseHoldDuration = 1;
	private float riseDownDuration = 2;
	/// <summary>
	/// riseYmax is overwritten per level by CallJumpAnimation and again during the hold phase of
	/// riseAnimation, so this initial value is only a fallback.
	/// </summary>
	private float riseYstart = Coords.getY(270);
	private float riseYmax = Coords.getY(900);
	private float riseYend = Coords.getY(Ref.FELIXNORM);
	
	//IntroAnimation eventInt
	public static int ANIMRISE1 = 0;
	
	//RiseAnimation eventInt
	public static int ANIMRISE2 = 1;
	/// <summary>
	/// felixState takes these values so that each rise clip is started once rather than on every
	/// frame.
	/// </summary>
	public static int ANIMRECOV = 2;
	
	/// <summary>
	/// Type codes stored in levelObjs1. The value 0, the array default, marks a slot that was never
	/// filled.
	/// </summary>
	private static int WALL = 1;
	private static int WALL2 = 2;
	private static int WALL3 = 3;
	/// <summary>
	/// Type codes stored in levelObjs2. The codes share the values 1 to 3 with the wall codes but
	/// refer to a different array.
	/// </summary>
	private static int WOOD = 1;
	private static int METAL = 2;
	private static int RUST = 3;
	
	private tk2dAnimatedSprite felixAnim;
	private tk2dAnimatedSprite fistAnim;
	private tk2dAnimatedSprite bossAnim;
	private tk2dAnimatedSprite gloveAnim;
	private tk2dAnimatedSprite ropeAnim;
	private tk2dSpriteAnimator flashAnim;
	
	private GameObject fist; 
	private GameObject felix;
	private GameObject boss;
	private GameObject glove;
	private GameObject rope;
	
	//Arena animation frame array
	private int[][] jumpPos = new int[][] { 
		new int[] {522,237}, 
		new int[] {523,249}, 
		new int[] {509,266}, 
		new int[] {496,350}, 
		new int[] {482,414}, 
		new int[] {462,497}, 
		new int[] {449,495}, 
		new int[] {437,491}, 
		new int[] {429,494}, 
		new int[] {423,494}, 
		new int[] {408,485}, 
		new int[] {393,471}, 
		new int[] {354,462},
		new int[] {354,462}};
		
	/// <summary>
	/// Absolute fist positions indexed by the Jump clip's frameNum, paired entry for entry with
	/// jumpPos. Both tables have 14 rows, so the Jump clip must not exceed 14 frames, and the
	/// repeated last row holds the pose on the final frame.
	/// </summary>
	private int[][] jumpFistPos = new int[][] { 
		new int[] {628,278}, 
		new int[] {581,174}, 
		new int[] {578,181}, 
		new int[] {571,247}, 
		new int[] {555,311}, 
		new int[] {540,404}, 
		new int[] {517,448}, 
		new int[] {495,498}, 
		new int[] {486,538}, 
		new int[] {480,538},
		new int[] {472,531},
		new int[] {414,503},
		new int[] {343,428},  
		new int[] {343,428}};
		
	/// <summary>
	/// Absolute fist positions for the Breathe clip, indexed by frame.eventInt (0 to 2).
	/// </summary>
	private int[][] breatheFistPos = new int[][] {new int[] {616,321},new int[] {612,321},new int[] {609,319}};
	
	//Intro animation frame array
	private int[][] introPos = new int[][] { 
		new int[] {675,392}, 
		new int[] {598,339}, 
		new int[] {549,253}, 
		new int[] {531,230}, 
		new int[] {524,212}, 
		new int[] {533,215}, 
		new int[] {524,207}, 
		new int[] {524,231}, 
		new int[] {523,241},
		new int[] {523,234},
		new int[] {526,238}};
		
	/// <summary>
	/// Absolute fist positions for the Intro clip, paired with introPos. Both are indexed by
	/// frame.eventInt from 0 to 10.
	/// </summary>
	private int[][] introFistPos = new int[][] { 
		new int[] {749,504}, 
		new int[] {713,433}, 
		new int[] {657,357}, 
		new int[] {610,333}, 
		new int[] {477,308}, 
		new int[] {452,177}, 
		new int[] {462,181}, 
		new int[] {481,266}, 
		new int[] {566,305},
		new int[] {597,321},
		new int[] {612,321}};
	
	/// <summary>
	/// Fist offsets from Felix's current position, shared by the Rise1, Rise2 and Recover clips, so
	/// the fist follows Felix while he moves.
	/// </summary>
	private int[][] riseFistPos = new int[][] { 
		new int[] {-11,-19}, 
		new int[] {27,-58}, 
		new int[] {47,-71}, 
		new int[] {52,-70}, 
		new int[] {49,-70}, 
		new int[] {46,-69}, 
		new int[] {51,-70}, 
		new int[] {49,-69}, 
		new int[] {47,-70},
		new int[] {49,-70},
		new int[] {46,-70},
		new int[] {58,-59},
		new int[] {76,-55}, 
		new int[] {94,-43}, 
		new int[] {105,-26}, 
		new int[] {108,3}, 
		new int[] {89,112}};
		
	/// <summary>
	/// Fist offsets from Felix for AttackUp and AttackRecoverII. Row 5 is also reused by the Rest
	/// clips in AnimationEventDelegateFist.
	/// </summary>
	private int[][] attackUpFistPos = new int[][] { 
		new int[] {81,-37}, 
		new int[] {94,121}, 
		new int[] {99,131}, 
		new int[] {106,137}, 
		new int[] {106,124}, 
		new int[] {106,105}};
		
	/// <summary>
	/// Fist offsets from Felix, shared by the FallPrep and Falling fist clips.
	/// </summary>
	private int[][] fallPrepFistPos = new int[][] { 
		new int[] {72,280}, 
		new int[] {76,278}, 
		new int[] {80,276}, 
		new int[] {97,240}, 
		new int[] {97,232}, 
		new int[] {94,237},
		new int[] {72,-7},  
		new int[] {50,-90}};
		
	/// <summary>
	/// Fist positions written to localPosition, not world position, during the Impact clips.
	/// </summary>
	private int[][] impactFistPos = new int[][] { 
		new int[] {45,-50}, 
		new int[] {0,-61}, 
		new int[] {-2,-62}, 
		new int[] {-1,-63}, 
		new int[] {-4,-59},  
		new int[] {11,-60},  
		new int[] {1,-4}, 
		new int[] {-3,1}, 
		new int[] {-10,-45}, 
		new int[] {-15,3},  
		new int[] {-15,3}, 
		new int[] {-15,3},  
		new int[] {-15,3}, 
		new int[] {-15,3}, 
		new int[] {-15,3}, 
		new int[] {-15,3}};
	
	/// <summary>
	/// Per-event increments added to Felix's current position, not absolute positions. If events 0
	/// to 15 each fire once, Felix ends up (302, -80) away from where the impact call put him.
	/// </summary>
	private int[][] impactFelixPos = new int[][] { 
		new int[] {0,0}, 
		new int[] {45,17}, 
		new int[] {82,63}, 
		new int[] {25,17}, 
		new int[] {31,27}, 
		new int[] {30,6}, 
		new int[] {40,-76}, 
		new int[] {28,-79}, 
		new int[] {17,-11}, 
		new int[] {4,-45}, 
		new int[] {0,1}, 
		new int[] {0,0}, 
		new int[] {0,0}, 
		new int[] {0,0}, 
		new int[] {0,0}, 
		new int[] {0,0}};
		
	/// <summary>
	/// Per-event increments to the boss position during ImpactMaxPre. Like impactFelixPos, they add
	/// up over the clip.
	/// </summary>
	private int[][] bossImpactMaxPrePos = new int[][] { 
		new int[] {0,0}, 
		new int[] {0,0},  
		new int[] {-219,-218},  
		new int[] {29,114}, 
		new int[] {-20,-112}, 
		new int[] {1,0},  
		new int[] {2,-1}, 
		new int[] {83,229}, 
		new int[] {-2,1}};
		
	/// <summary>
	/// Holds -1 before a rise starts, then ANIMRISE1, ANIMRISE2 or ANIMRECOV. gameReset puts it
	/// back to -1 so the next rise replays Rise1.
	/// </summary>
	private int felixState = -1;
	
	/// <summary>
	/// The SceneManage found on the "Scene" object. removed checks that object's CurrentScene, not
	/// necessarily this instance's.
	/// </summary>
	private SceneManage SceneManager;
	private HeightManage heightmanager;
	
	private ObjectPool WallPool;
	private ObjectPool Wall2Pool;
	private ObjectPool Wall3Pool;
	/// <summary>
	/// lastItemBot1 to lastItemTop1 is the range of layer-1 indexes that have been placed on
	/// screen. updatelayer1 widens it and removed narrows it.
	/// </summary>
	private int lastItemTop1 = 0;
	private int lastItemBot1 = 0;
	private float visibleTop1 = 0;
	private float visibleBot1 = 0;
	/// <summary>
	/// Parallel arrays: the type code and the world height of each layer-1 piece, filled once by
	/// buildlevel.
	/// </summary>
	private int[] levelObjs1;
	private float[] levelCoords1;
	/// <summary>
	/// Running height where the next layer-1 piece will be stacked.
	/// </summary>
	private float lastCoord1 = 0;
	private float FACTOR1 = 1f;
	private int Z1 = Coords.zBackground;
	/// <summary>
	/// Next free slot in levelObjs1 and levelCoords1.
	/// </summary>
	private int lastIndex1 = 0;
	
	private ObjectPool SeparatorPool;
	private ObjectPool Separator2Pool;
	private ObjectPool Separator3Pool;
	/// <summary>
	/// The same window and build state as the layer-1 fields, kept for the separator layer.
	/// </summary>
	private int lastItemTop2 = 0;
	private int lastItemBot2 = 0;
	private float visibleTop2 = 0;
	private float visibleBot2 = 0;
	private int[] levelObjs2;
	private float[] levelCoords2;
	private float lastCoord2 = 0;
	/// <summary>
	/// Multiplier on the player height when computing layer 2's view, so layer 2 can scroll at a
	/// different rate from layer 1.
	/// </summary>
	private float FACTOR2 = 1f;
	private int Z2 = Coords.zSeparators;
	private int lastIndex2 = 0;
	
	public tk2dSprite darkness;
	public tk2dSprite whiteness;
	
	/// <summary>
	/// State for a timed white flash started by FlashWhite and advanced in Update.
	/// </summary>
	public bool flashingWhite = false;
	public float flashingWhiteTime = 0.0f;
	public float flashingWhiteDuration = 0;
	public float flashingWhiteAlpha = 0;
	public bool flashingWhiteFade = false;
	
	/// <summary>
	/// State for a timed black flash started by FlashBlack and advanced in Update.
	/// </summary>
	public bool flashingBlack = false;
	public float flashingBlackTime = 0.0f;
	public float flashingBlackDuration = 0f;
	public float flashingBlackAlpha = 0;
	public bool flashingBlackFade = false;
	/// <summary>
	/// When set, the black flash ramps up to its alpha instead of fading out, and the overlay stays
	/// dark when the flash ends.
	/// </summary>
	public bool flashingBlackInvert = false;
	/// <summary>
	/// Records the alpha last given to SetDarkness. Start and Restart set it to 0.
	/// </summary>
	public float darknessPermA = 0;
	
	public tk2dSprite smokeBoss;
	public tk2dSprite piecesBoss;
	public tk2dSprite ringfront;
	public tk2dSprite ringfloor;
	public tk2dSprite ringfrontB;
	public tk2dSprite ringfloorB;
	public tk2dSprite ringhole;
	public tk2dSprite armBoss;
	
	/// <summary>
	/// ImpactShake runs each frame while this is set and clears it when impactShakeTime reaches
	/// zero.
	/// </summary>
	private bool shaking = false;
	private float impactShakeTime = 0.5f;
	private tk2dSprite background;
	private tk2dSprite floor;
	public tk2dSprite pimp;
	
	private tk2dSpriteAnimator shineAnim;
	/// <summary>
	/// Counts completed Shine clips so ShineCompleteDelegate can move the shine to its next spot.
	/// Restart sets it to 0.
	/// </summary>
	private int shineCounter = 0;
	private GameObject shine;
	private GameObject bossFlash;
	private GameObject bossLeft;
	private GameObject bossRight;
	/// <summary>
	/// While set, ImpactMaxUpdate moves the two boss halves apart and sinks Felix. spreadTime
	/// measures this phase.
	/// </summary>
	private bool spreading = false;
	private float spreadTime = 0;
	private GameObject rocks;
	
	/// <summary>
	/// fadingToWhite and fadingFromWhite share fadeTime, fadeFromA, fadeToA and fadeDuration, so
	/// starting either fade resets the other's timing.
	/// </summary>
	private bool fadingFromWhite = false;
	private bool fadingToWhite = false;
	private float fadeFromA = 0;
	private float fadeToA = 0;
	private float fadeDuration = 0;
	private float fadeTime = 0;
	
	private bool shakingBoss = false;
	/// <summary>
	/// While set, Update cycles colorPipe through three tints every 0.05 s.
	/// </summary>
	public bool frenzy = false;
	private bool flashing = false;
	private float flashTime = 0;
	private float flashTotalTime = 0;
	/// <summary>
	/// flashSeq selects the current tint (0, 1 or 2) and flashTime is the time spent in that tint.
	/// </summary>
	private int flashSeq = 0;
	/// <summary>
	/// Colour recomputed by Update while frenzy is on.
	/// </summary>
	public Color colorPipe = new Color(1,1,1);
	
	/// <summary>
	/// impactingMax is set when the destroy clip reaches its last event and cleared by the fade to
	/// white or by Restart.
	/// </summary>
	private bool impactingMax = false;
	private float impactMaxTime = 0;
	private GameObject crater;
	private GameObject floorDestroyed;
	private GameObject riseScene;
	private BarBehaviour bar;
	public BigPimpBehaviour bigpimp;
	private GameObject trigger;
	
	//Audio
	private GameObject hud;
	private AudioSource s_ArenaEnter;
	private AudioSource s_ArenaEnterPre;
	private AudioSource s_ArenaJump;
	private AudioSource s_arenaPunch;
	private AudioSource s_arenaRise;
	private AudioSource s_MatrixPreEnter;
	
	private AudioSource s_ImpactCrash1;
	private AudioSource s_ImpactCrash2;
	private AudioSource s_ImpactCrash3;
	private AudioSource s_ImpactSplit3;
	private AudioSource s_ImpactExplodeA3;
	private AudioSource s_ImpactExplodeB3;
	private AudioSource s_ImpactExplodeC3;
	
	private AudioSource s_Earthquake;
	private AudioSource s_Earthexplode;
	private AudioSource s_EarthEnter;
	
	/// <summary>
	/// Each flag below switches on one timed stage of impactEarthUpdate. The stages hand over to
	/// each other in order, and each has its own elapsed-time field.
	/// </summary>
	private bool earthDestroy = false;
	private bool earthDelay = false;
	private bool earthShake1 = false;
	private bool earthShake2 = false;
	private bool earthDelay2 = false;
	private bool earthDelay3 = false;
	
	/// <summary>
	/// earthDelayTime doubles as a first-frame marker: while it is exactly 0, impactEarthUpdate
	/// shows the earth and starts the shrink stage.
	/// </summary>
	private float earthDelayTime = 0f;
	private float earthShake1Time = 0f;
	private float earthShake2Time = 0f;
	private float earthShake3Time = 0f;
	private float earthDelay2Time = 0f;
	private float earthDelay3Time = 0f;
	
	private GameObject earth;
	
	private GameObject arenaPerks;
	/// <summary>
	/// Drives the slide-in of the perk icons. It is started at Intro event 5 and stops after 0.7 s.
	/// </summary>
	private bool arenaPerksEnter = false;
	private float arenaPerksEnterTime = 0f;
	
	public virtual void Start ()
	{
		// Both pools must be found before buildlevel below, because building the level reads their
		// template sprite sizes.
		WallPool = (ObjectPool) GameObject.Find("WallPool").GetComponent(typeof(ObjectPool));
		SeparatorPool = (ObjectPool) GameObject.Find("SeparatorPool").GetComponent(typeof(ObjectPool));
		bigpimp = (BigPimpBehaviour)GameObject.Find("BigPimp").GetComponent(typeof(BigPimpBehaviour));
		
		arenaPerks = GameObject.Find("ArenaPerks");
		// Parks the perk icons at y = -300. The slide-in later starts them from -1000.
		arenaPerks.transform.position = new Vector3(arenaPerks.transform.position.x, -300, arenaPerks.transform.position.z);

		// initVars must come first because most of the objects hidden or shown below are found
		// there.
		initVars();
		
		// 0.2 + 1 + 2 gives a total rise of 3.2 s.
		riseDuration = riseUpDuration + riseHoldDuration + riseDownDuration;

		// The intro clip is not started here. CallIntroAnimation starts it when another component
		// calls it.
		CurrentScene = Intro;
		
		// heightmanager must be set before any scrolling scene, because updatelayer1 and
		// updatelayer2 read its player_height every frame.
		SceneManager = (SceneManage) GameObject.Find("Scene").GetComponent(typeof(SceneManage));
		heightmanager = (HeightManage) GameObject.Find("Scene").GetComponent(typeof(HeightManage));
		
		riseScene = GameObject.Find("RiseScene");
		
		// Pre-computes both layers and places their first pieces, using the visible-window values
		// that are still 0 at this point.
		buildlevel();
		
		// Only the intact ring and the rope start visible. All impact and ending props are hidden
		// until their step of the sequence.
		smokeBoss.active = false;
		piecesBoss.active = false;
		ringfront.active = true;
		ringfloor.active = true;
		ringfrontB.active = false;
		ringfloorB.active = false;
		ringhole.active = false;
		armBoss.active = false;
		shine.active = false;
		bossLeft.active = false;
		bossRight.active = false;
		bossFlash.active = false;
		rocks.active = false;
		
		// Both overlays start fully transparent. Their colour channels are kept and only alpha is
		// changed, here and in every later overlay update.
		darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, 0f);
		
		whiteness.color = new Color(whiteness.color.r, whiteness.color.g, whiteness.color.b, 0f);
		
		darknessPermA = 0;
		
		crater.active = false;
		rope.active = true;
		floorDestroyed.active = false;
		
		hud = GameObject.Find("GUI");
		
		// The trigger is only enabled by CallHold and is disabled again by each impact call.
		trigger.active = false;

		s_ArenaEnter = (AudioSource)GameObject.Find("S_ArenaEnter").GetComponent(typeof(AudioSource));
		s_ArenaEnterPre = (AudioSource) GameObject.Find("S_ArenaEnterPre").GetComponent(typeof(AudioSource));
		s_ArenaJump = (AudioSource)GameObject.Find("S_ArenaJump").GetComponent(typeof(AudioSource));
		s_arenaPunch = (AudioSource)GameObject.Find("S_ArenaPunch").GetComponent(typeof(AudioSource));
		s_arenaRise = (AudioSource)GameObject.Find("S_ArenaRise").GetComponent(typeof(AudioSource));
		s_MatrixPreEnter = (AudioSource) GameObject.Find("S_MatrixPreEnter").GetComponent(typeof(AudioSource));
		
		s_ImpactCrash1 = (AudioSource) GameObject.Find("S_ImpactCrash1").GetComponent(typeof(AudioSource));
		s_ImpactCrash2 = (AudioSource) GameObject.Find("S_ImpactCrash2").GetComponent(typeof(AudioSource));
		s_ImpactCrash3 = (AudioSource) GameObject.Find("S_ImpactCrash3").GetComponent(typeof(AudioSource));
		s_ImpactSplit3 = (AudioSource) GameObject.Find("S_ImpactSplit3").GetComponent(typeof(AudioSource));
		s_ImpactExplodeA3 = (AudioSource) GameObject.Find("S_ImpactExplodeA3").GetComponent(typeof(AudioSource));
		s_ImpactExplodeB3 = (AudioSource) GameObject.Find("S_ImpactExplodeB3").GetComponent(typeof(AudioSource));
		s_ImpactExplodeC3 = (AudioSource) GameObject.Find("S_ImpactExplodeC3").GetComponent(typeof(AudioSource));
		
		s_Earthquake = (AudioSource) GameObject.Find("S_Earthquake").GetComponent(typeof(AudioSource));
		s_Earthexplode = (AudioSource) GameObject.Find("S_RoboExplodeBase").GetComponent(typeof(AudioSource));
		s_EarthEnter = (AudioSource) GameObject.Find("S_EarthEnter").GetComponent(typeof(AudioSource));
		
		// The earth stays hidden until impactEarthUpdate's first frame.
		earth = GameObject.Find("Earth");
		earth.active = false;
		
		// Must run after the perk icons exist and are active, because it locates them by name.
		activatePerkIcons();
	}
	
	public virtual void Update ()
	{
		// riseAnimation is checked before it adds this frame's time, so it runs one more frame
		// after riseTime passes riseDuration. That frame takes its final branch, which switches
		// the scene to Playing.
		if (CurrentScene == Rising && riseTime <= riseDuration)
		{
			riseAnimation();
			arenaPerks.active = false;
		}
			
		// Layer pieces are only streamed in scrolling scenes (Rising up to Credits). The intro,
		// arena and jump keep the layers as built.
		if(CurrentScene >= Rising){
			updatelayer1();	
			updatelayer2();
		}
		
		
		// The white overlay's alpha goes from the starting alpha down to 0 over the flash
		// duration. For example, FlashWhite(0.2, 0.8, true) gives 0.4 after 0.1 s. Without fade,
		// the alpha holds until the timer runs out and then drops to 0.
		if(flashingWhite){
			if(flashingWhiteTime > 0){
				flashingWhiteTime -= Time.deltaTime;
				if(flashingWhiteFade){
					// Remaining time divided by total time, so the alpha falls linearly as the
					// timer counts down.
					float fadeA = flashingWhiteTime /(flashingWhiteDuration) * flashingWhiteAlpha;
					whiteness.color = new Color(whiteness.color.r, whiteness.color.g, whiteness.color.b, fadeA);
				}
			}else{
				flashingWhite = false;
				whiteness.color = new Color(whiteness.color.r, whiteness.color.g, whiteness.color.b, 0f);
			}
		}
		
		// The black flash either fades out like the white one or, in invert mode, rises from 0 to
		// its alpha.
		if(flashingBlack){
			if(flashingBlackTime > 0){
				// Normal mode: the remaining fraction of time scales the alpha down.
				if(!flashingBlackInvert){
					flashingBlackTime -= Time.deltaTime;
					if(flashingBlackFade){
						float fadeA = flashingBlackTime /(flashingBlackDuration) * flashingBlackAlpha;
						darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, fadeA);
					}
				}else{
					// Invert mode: the elapsed fraction scales the alpha up. For example, with a
					// duration of 1 and alpha 0.6, the alpha is 0.3 halfway through.
					flashingBlackTime -= Time.deltaTime;
					if(flashingBlackFade){
						// At the invert mode's first frame this replaces the full alpha that
						// FlashBlack set with a value near 0, so the visible effect is a ramp up.
						float fadeA = ((flashingBlackDuration) - flashingBlackTime) /(flashingBlackDuration) * flashingBlackAlpha;
						darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, fadeA);
					}
				}
			}else{
				// The timer has run out. Normal mode clears the overlay, and invert mode leaves it
				// at the full flash alpha.
				flashingBlack = false;
				if(!flashingBlackInvert){
					darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, 0f);
				}else{
					// The elapsed time equals the duration here, so this works out to exactly
					// flashingBlackAlpha.
					float fadeA = ((flashingBlackDuration) - 0f) /(flashingBlackDuration) * flashingBlackAlpha;
					darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, fadeA);
				}
			}
		}
		
		// CallImpact2Animation starts the shake by setting shaking and a duration.
		if(shaking){
			ImpactShake();
		}
		
		// Both of these gate their work on their own flags, so calling them every frame costs
		// little when idle.
		ImpactMaxUpdate();
		impactEarthUpdate();
		
		// Each tint lasts flashMax (0.05 s), so a full white, red-ramp, green-ramp cycle takes
		// 0.15 s.
		if(frenzy){
			float flashMax = 0.05f;
			flashTime += Time.deltaTime;
			// On wrap-around flashTime is set to 0 rather than reduced by flashMax, so the
			// overshoot of that frame is dropped.
			if(flashTime >= flashMax){
				flashSeq++;
				if(flashSeq > 2)
					flashSeq = 0;
				
				flashTime = 0;
			}
						
			// Tint 1 ramps the red channel from 0 up to 1 and tint 2 ramps green the same way,
			// using the fraction of the 0.05 s step already spent.
			if(flashSeq == 0)
				colorPipe = new Color(1,1,1);
			else if(flashSeq == 1)
				colorPipe = new Color(1*flashTime/flashMax,1,1);
			else if(flashSeq == 2)
				colorPipe = new Color(1,1*flashTime/flashMax,1);
		}
		
		// The perk icons slide up from y = -1000. Ease.outCubic is given the elapsed time, 0, 1133
		// and 0.7.
		if(arenaPerksEnter){
			arenaPerksEnterTime += Time.deltaTime;
			// -1000 is the start height, and the eased offset is added to it.
			float arenaPerksY = -1000 + Ease.outCubic(arenaPerksEnterTime, 0, 1133, 0.7f);
			arenaPerks.transform.position = new Vector3(arenaPerks.transform.position.x, arenaPerksY, arenaPerks.transform.position.z);

			// The slide ends once 0.7 s have passed. A frame overshooting 0.7 is still passed to
			// the ease before the flag clears.
			if(arenaPerksEnterTime >= 0.7f)
				arenaPerksEnter = false;
			
		}
	}
	
	/// <summary>
	/// Hides the arena perk icon for each of the five perks whose Prefs value is 0. Other values
	/// leave the icon as it is.
	/// </summary>
	public virtual void activatePerkIcons (){

		// Each icon is found by name, so it must still be active when this runs.
		if(Prefs.GetPerk1() == 0){
			GameObject.Find("arenaPerk1").active = false;
		}

		if(Prefs.GetPerk2() == 0){
			GameObject.Find("arenaPerk2").active = false;
		}

		if(Prefs.GetPerk3() == 0){
			GameObject.Find("arenaPerk3").active = false;
		}

		if(Prefs.GetPerk4() == 0){
			GameObject.Find("arenaPerk4").active = false;
		}

		if(Prefs.GetPerk5() == 0){
			GameObject.Find("arenaPerk5").active = false;
		}
	}
	
	/// <summary>
	/// Runs the maximum-impact aftermath each frame: splitting the boss, the white-out and the fade
	/// back, with each part gated by its own flag. AnimationEventDelegateBoss sets those flags.
	/// </summary>
	public virtual void ImpactMaxUpdate ()
	{
		// Started by the ImpactMaxPos clip at event 3. For 3 s the halves drift apart at 3 units
		// per second each way, while Felix sinks at 2 units per second and flattens slightly.
		if(spreading){
			// The -1 and 1 factors set the direction. Time.deltaTime makes the motion rate
			// frame-independent.
			float x = bossLeft.transform.position.x + (-1*Time.deltaTime)*3;
			bossLeft.transform.position = new Vector3(x, bossLeft.transform.position.y, bossLeft.transform.position.z);

			float x2 = bossRight.transform.position.x + (1*Time.deltaTime)*3;
			bossRight.transform.position = new Vector3(x2, bossRight.transform.position.y, bossRight.transform.position.z);

			// Felix sinks at 2 units per second while the halves spread.
			float y = felix.transform.position.y + (-1*Time.deltaTime)*2;
			felix.transform.position = new Vector3(felix.transform.position.x, y, felix.transform.position.z);
			
			// The y scale shrinks by 0.01 per second, so after 3 s it is about 0.97 of its
			// starting value.
			float y2 = felix.transform.localScale.y + (-1*Time.deltaTime)*0.01f;
			felix.transform.localScale = new Vector3(felix.transform.localScale.x, y2, felix.transform.localScale.z);
			
			spreadTime += Time.deltaTime;
			
			// After 2 s the shine is shown and its clip is started once. The active check stops it
			// from restarting every frame.
			if(spreadTime > 2){
				if(!shine.active){
					shine.active = true;
					shineAnim.StopAndResetFrame();
					shineAnim.Play("Shine");
				}
			}
			
			// After 3 s the split view is replaced: the halves are hidden, the whole boss is
			// raised 50 and moved to the front depth, and the destroy clip starts. Its events
			// continue the sequence.
			if(spreadTime > 3){
				spreading = false;
				
				bossLeft.active = false;
				bossRight.active = false;
				// The boss is raised 50 units before it is moved to the front depth.
				y = boss.transform.position.y + 50;
				boss.transform.position = new Vector3(boss.transform.position.x, y, boss.transform.position.z);
				
				// Moving the darkness overlay to its front depth along with the boss changes what
				// it covers during the destroy clip.
				boss.transform.position = new Vector3(boss.transform.position.x, boss.transform.position.y, Coords.zBossFront);
				
				darkness.transform.position = new Vector3(darkness.transform.position.x, darkness.transform.position.y, Coords.zDarknessFront);
				bossAnim.Play("ImpactMaxDestroy");
			}
		}
		
		// Started by FadeToWhite from ImpactMaxDestroy event 4. With (0, 1, 3), the alpha is
		// fadeTime / 3, so the overlay reaches full white at 3 s and is held past that until 5 s.
		if(fadingToWhite){
			fadeTime += Time.deltaTime;
			// With fadeFromA of 0 this reduces to (fadeToA / fadeDuration) * fadeTime.
			float fadeA = (fadeFromA + (fadeToA - fadeFromA)/fadeDuration)*fadeTime;
			whiteness.color = new Color(whiteness.color.r, whiteness.color.g, whiteness.color.b, fadeA);
			
			// The 2 s beyond fadeDuration keep the screen white while the scene behind it is
			// swapped to the crater view.
			if(fadeTime > fadeDuration+2){
				fadingToWhite = false;
				// FadeFromWhite sets this flag too. It resets fadeTime, which the shared fade
				// fields require before the fade back can start.
				fadingFromWhite = true;
				// A 6 s fade back. The fadingFromWhite block below runs in this same frame, so its
				// first step already counts one frame.
				FadeFromWhite(1,0,6);
				impactingMax = false;
				ringfront.active = false;
				ringfloor.active = false;
				ringhole.active = false;
				crater.active = true;
				floorDestroyed.active = true;
				rocks.active = false;
				rope.active = false;
				
				// Felix is placed at (312, 10) in the crater, x first and then y.
				felix.transform.position = new Vector3(312, felix.transform.position.y, felix.transform.position.z);
				
				felix.transform.position = new Vector3(felix.transform.position.x, 10, felix.transform.position.z);
				
				felixAnim.Play("Impact3Hold");
				felixAnim.color = Color.white;
				
				darkness.transform.position = new Vector3(darkness.transform.position.x, darkness.transform.position.y, Coords.zDarknessBack);
				// Leaves the overlay at 0.6 alpha behind the scene, at the back depth set just
				// above.
				SetDarkness(0.6f);
			}
		}
		
		// With (1, 0, 6) the alpha is 1 - fadeTime / 6. For example it is 0.5 at 3 s and reaches 0
		// at 6 s.
		if(fadingFromWhite){
			fadeTime += Time.deltaTime;
			// The expression starts from 1 and does not use fadeFromA as its base value.
			float fadeA = 1 - ((fadeFromA - fadeToA)/fadeDuration)*fadeTime;
			whiteness.color = new Color(whiteness.color.r, whiteness.color.g, whiteness.color.b, fadeA);
			
			// When the fade ends, Felix switches to his post-impact pose and the ring-destroyed
			// achievement is recorded.
			if(fadeTime > fadeDuration){
				fadingFromWhite = false;
				felixAnim.Play("Impact3Pos");
				Achievements.destroyedRing();
			}
		}
		
		// Once the destroy clip sets this flag, the boss keeps rising at 20 units per second until
		// Restart clears it.
		if(shakingBoss){
			float y = boss.transform.position.y + (20*Time.deltaTime);
			boss.transform.position = new Vector3(boss.transform.position.x, y, boss.transform.position.z);
		}
	}
	
	/// <summary>
	/// Plays the earth sequence that CallImpact4Animation starts, as timed stages in order: a 5 s
	/// shrink, a 5 s shake that grows, a 5 s shake that dies down, a 1 s pause before the
	/// explosion, then a 2 s wait before the score shows. That is about 18 s in all.
	/// </summary>
	public virtual void impactEarthUpdate(){
		// Each stage clears its own flag and sets the next one. Several stages never run in the
		// same frame, except that a stage may start in the frame its predecessor finished.
		if(earthDestroy){
			// The first call has earthDelayTime at 0, which shows the earth and starts the shrink
			// stage. After one frame of shrinking the value is above 0, so this runs once.
			if(earthDelayTime == 0){
				earthDelay = true;
				earth.active = true;
			}
			if(earthDelay){
				earthDelayTime+= Time.deltaTime;
				// X and y scales are both 0.8 minus Ease.linear(elapsed, 0, 0.1, 5). The earth is
				// looked up by name again even though the earth field holds it.
				float earthScaleX = 0.8f - Ease.linear(earthDelayTime,0, 0.1f, 5f);
				Vector3 earthScale = GameObject.Find("Earth").transform.localScale;
				earthScale.x = earthScaleX;
				GameObject.Find("Earth").transform.localScale = earthScale;
				float earthScaleY = 0.8f - Ease.linear(earthDelayTime,0, 0.1f, 5f);
				earthScale = GameObject.Find("Earth").transform.localScale;
				earthScale.y = earthScaleY;
				GameObject.Find("Earth").transform.localScale = earthScale;
				// After 5 s the shrink ends and the quake sound starts, at the volume the shake
				// stage then sets each frame.
				if(earthDelayTime >= 5){
					earthDelay = false;
					earthShake1 = true;
					s_Earthquake.Play();
				}
			}
			// First shake: x oscillates around 385 at 60 radians per second, and its amplitude
			// grows from 0 to 8 over 5 s. For example, the amplitude is 4 at 2.5 s.
			if(earthShake1){
				earthShake1Time += Time.deltaTime;
				// Amplitude is 8 * t / 5. The volume below follows the same t / 5 ramp from 0 to
				// 1.
				float shake = 385f + 8 * Mathf.Sin(earthShake1Time*60) * earthShake1Time/5f;
				Vector3 earthPos = GameObject.Find("Earth").transform.position;
				earthPos.x = shake;
				GameObject.Find("Earth").transform.position = earthPos;
				// Volume rises in step with the shake amplitude.
				s_Earthquake.volume = earthShake1Time/5f;
				if(earthShake1Time >= 5){
					earthShake1 = false;
					earthShake2 = true;
				}
			}
			// Second shake: the mirror of the first, with amplitude and volume falling from full
			// to 0 over 5 s.
			if(earthShake2){
				earthShake2Time += Time.deltaTime;
				// Amplitude is 8 * (1 - t / 5), 8 at the start and 0 at 5 s.
				float shake = 385f + 8 * Mathf.Sin(earthShake2Time*60) * (1 - earthShake2Time/5);
				Vector3 earthPos = GameObject.Find("Earth").transform.position;
				earthPos.x = shake;
				GameObject.Find("Earth").transform.position = earthPos;
				s_Earthquake.volume = 1 - earthShake2Time /5f;
				if(earthShake2Time >= 5){
					earthShake2 = false;
					earthDelay2 = true;
				}
			}
			// A 1 s pause, then the earth explodes: its particles play, its sprite is made fully
			// transparent, and the explosion sound starts.
			if(earthDelay2){
				earthDelay2Time += Time.deltaTime;
				// The earth is hidden through its alpha rather than deactivated, so it stays
				// active and can still be found by name.
				if(earthDelay2Time >= 1){
					((ParticleSystem)GameObject.Find("ParticlesEarth").GetComponent(typeof(ParticleSystem))).Play();
					tk2dSprite earthSprite = (tk2dSprite) GameObject.Find("Earth").GetComponent(typeof(tk2dSprite));
					// Only alpha changes, and the sprite's colour channels are kept.
					earthSprite.color = new Color(earthSprite.color.r, earthSprite.color.g, earthSprite.color.b, 0f);
					
					earthDelay2 = false;
					earthDelay3 = true;
					s_Earthexplode.Play();
				}
			}
			// A 2 s wait after the explosion. Then the sequence ends, the score GUI is shown and
			// the planet achievement is recorded.
			if(earthDelay3){
				earthDelay3Time+= Time.deltaTime;
				if(earthDelay3Time >= 2){
					earthDelay3 = false;
					earthDestroy = false;
					ShowScore();
					Achievements.destroyedPlanet();
				}
			}
		} 
	}
	
	/// <summary>
	/// Returns the arena scene to its pre-impact look and rebuilds both scrolling layers. The scene
	/// state, riseTime and felixState are not touched here; gameReset handles those.
	/// </summary>
	public virtual void Restart ()
	{
		// Stopping both fades first keeps ImpactMaxUpdate from undoing the restored visuals on the
		// next frame.
		fadingToWhite = false;
		fadingFromWhite = false;
		// With the counter at 0, the next Shine clip completions walk through the shine positions
		// again from the first one.
		shineCounter = 0;
		ringfront.color = Color.white;
		ringfloor.color = Color.white;
		pimp.gameObject.active = true;
		darknessPermA = 0;
		
		shine.active = false;

		// The intact ring front goes back to depth 10. ImpactMaxPre events move it one unit in
		// front of the floor.
		ringfront.transform.position = new Vector3(ringfront.transform.position.x, ringfront.transform.position.y, 10);
		ringfront.active = true;
		
		ringfloor.active = true;
		ringfrontB.active = false;
		ringfloorB.active = false;
		ringhole.active = false;
		smokeBoss.active = false;
		piecesBoss.active = false;
		armBoss.active = false;
		bossLeft.active = false;
		bossRight.active = false;
		bossFlash.active = false;
		spreading = false;
		spreadTime = 0;

		// The boss halves return to (0, 0) and (269, 0), which undoes the spreading drift.
		bossLeft.transform.position = new Vector3(0, bossLeft.transform.position.y, bossLeft.transform.position.z);
		bossLeft.transform.position = new Vector3(bossLeft.transform.position.x, 0, bossLeft.transform.position.z);

		bossRight.transform.position = new Vector3(269, bossRight.transform.position.y, bossRight.transform.position.z);
		bossRight.transform.position = new Vector3(bossRight.transform.position.x, 0, bossRight.transform.position.z);
		
		boss.transform.position = new Vector3(boss.transform.position.x, boss.transform.position.y, Coords.zBossBack);
		
		darkness.transform.position = new Vector3(darkness.transform.position.x, darkness.transform.position.y, Coords.zDarknessBack);
		
		darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, 0f);
		
		whiteness.color = new Color(whiteness.color.r, whiteness.color.g, whiteness.color.b, 0f);
		
		// The visible windows must be set before buildlevel, because it places each layer's first
		// piece at its height minus visibleBot. With visibleBot2 = -100, the first separator lands
		// 100 units higher than its stored height.
		visibleBot1 = 0;
		visibleBot2 = -100;
		visibleTop1 = Coords.totalHeight();
		visibleTop2 = Coords.totalHeight()+100;
		
		// buildlevel replaces the piece arrays with new ones, so layer 2 gets new random gaps on
		// every restart.
		buildlevel();
		
		// Undoes the y-scale shrink applied while the boss halves spread apart.
		felix.transform.localScale = new Vector3(felix.transform.localScale.x, 1, felix.transform.localScale.z);
		
		felixAnim.color = Color.white;
		fistAnim.color = Color.white;
		
		rocks.active = false;
		
		shakingBoss = false;
		impactMaxTime = 0;
		impactingMax = false;
		crater.active = false;
		floorDestroyed.active = false;
		rope.active = true;
	}
	
	/// <summary>
	/// Finds every scene object and component used later by name and registers the animation
	/// callbacks. Start calls it before anything else reads these fields, and a missing object
	/// would leave its field null.
	/// </summary>
	public virtual void initVars ()
	{
		bar = (BarBehaviour) GameObject.Find("Bar").GetComponent(typeof(BarBehaviour));
		
		darkness = (tk2dSprite) GameObject.Find("Darkness").GetComponent(typeof(tk2dSprite));
		whiteness = (tk2dSprite) GameObject.Find("Whiteness").GetComponent(typeof(tk2dSprite));
		smokeBoss = (tk2dSprite) GameObject.Find("SmokeBoss").GetComponent(typeof(tk2dSprite));
		piecesBoss = (tk2dSprite) GameObject.Find("Pieces").GetComponent(typeof(tk2dSprite));
		ringfront = (tk2dSprite) GameObject.Find("RingFront").GetComponent(typeof(tk2dSprite));
		ringfloor = (tk2dSprite) GameObject.Find("RingFloor").GetComponent(typeof(tk2dSprite));
		ringfrontB = (tk2dSprite) GameObject.Find("RingFrontBroke").GetComponent(typeof(tk2dSprite));
		ringfloorB = (tk2dSprite) GameObject.Find("RingFloorBroke").GetComponent(typeof(tk2dSprite));
		ringhole = (tk2dSprite) GameObject.Find("RingHole").GetComponent(typeof(tk2dSprite));
		armBoss = (tk2dSprite) GameObject.Find("Arm").GetComponent(typeof(tk2dSprite));
		background = (tk2dSprite) GameObject.Find("Wall").GetComponent(typeof(tk2dSprite));
		floor = (tk2dSprite) GameObject.Find("Floor").GetComponent(typeof(tk2dSprite));
		pimp = (tk2dSprite) GameObject.Find("Pimp").GetComponent(typeof(tk2dSprite));
		shineAnim = (tk2dSpriteAnimator) GameObject.Find("ShineBoss").GetComponent(typeof(tk2dSpriteAnimator));
		
		felix = GameObject.Find("Felix");
		fist = GameObject.Find("Fist");
		boss = GameObject.Find("Boss");
		glove = GameObject.Find("Glove");
		rope = GameObject.Find("Rope");
		shine = GameObject.Find("ShineBoss");
		bossLeft = GameObject.Find("BossLeft");
		bossRight = GameObject.Find("BossRight");
		bossFlash = GameObject.Find("BossFlash");
		felixAnim = (tk2dAnimatedSprite)felix.GetComponent(typeof(tk2dAnimatedSprite));
		fistAnim = (tk2dAnimatedSprite)fist.GetComponent(typeof(tk2dAnimatedSprite));
		// Felix, the fist and the boss each get their own frame-event handler, so a clip name only
		// has meaning within the handler of the sprite that plays it.
		felixAnim.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(AnimationEventDelegate);
		fistAnim.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(AnimationEventDelegateFist);
		bossAnim = (tk2dAnimatedSprite)boss.GetComponent(typeof(tk2dAnimatedSprite));
		bossAnim.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(AnimationEventDelegateBoss);
		gloveAnim = (tk2dAnimatedSprite) glove.GetComponent(typeof(tk2dAnimatedSprite));
		ropeAnim = (tk2dAnimatedSprite) rope.GetComponent(typeof(tk2dAnimatedSprite));
		
		// Each completion of a clip on the shine animator goes to ShineCompleteDelegate, which
		// chains the next shine.
		shineAnim.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(ShineCompleteDelegate);
		flashAnim = (tk2dSpriteAnimator) GameObject.Find("FlashGlove").GetComponent(typeof(tk2dSpriteAnimator));
		rocks = GameObject.Find("MaxDestroyRocks");
		crater = GameObject.Find("Crater");
		floorDestroyed = GameObject.Find("FloorDestroyed");
		rope = GameObject.Find("Rope");
		
		trigger = GameObject.Find("Trigger");
	}
	
	/// <summary>
	/// Enables the trigger and enters Holding, which is one of the scrolling scenes, so layer
	/// streaming continues.
	/// </summary>
	public virtual void CallHold ()
	{
		trigger.active = true;
		CurrentScene = Holding;
	}
	
	/// <summary>
	/// Starts the intro clips. Their frame events move Felix and the fist, show the bar and the
	/// perks, and finally set the scene to Arena.
	/// </summary>
	public virtual void CallIntroAnimation ()
	{		
		felixAnim.Play("Intro");
		fistAnim.Play("Intro");
		ropeAnim.Play("Intro");
		s_ArenaEnterPre.Play();
	}
	
	/// <summary>
	/// Starts the jump, and picks how high the rise will peak from the level: up to 5 gives 800, 6
	/// to 10 gives 900, 11 to 13 gives 1000, 14 gives 1100, and any other value gives 800. For
	/// example, level 12 peaks at Coords.getY(1000).
	/// </summary>
	public virtual void CallJumpAnimation (int level)
	{
		bigpimp.Show(level);
		felixAnim.Play("Jump");
		fistAnim.Play("Jump");
		CurrentScene = Jump;
		
		// The tiers are tested in ascending order, so each else-if only catches the levels above
		// the previous bound.
		if(level <= 5)
			riseYmax = Coords.getY(800);
		else if(level <= 10)
			riseYmax = Coords.getY(900);
		else if(level <= 13)
			riseYmax = Coords.getY(1000);
		else if(level <= 14)
			riseYmax = Coords.getY(1100);
		else
			riseYmax = Coords.getY(800);
		
		s_ArenaJump.Play();
	}
	
	/// <summary>
	/// Starts the fall-prep clips. The fist's FallPrep handler sets heightmanager.fallhold at frame
	/// 5.
	/// </summary>
	public virtual void CallFallPrepAnimation ()
	{
		felixAnim.Play("FallPrep");
		fistAnim.Play("FallPrep");
		bossAnim.Play("Wait");
		// Hides the glove that Jump frame 11 showed.
		glove.renderer.enabled = false;
	}
	
	/// <summary>
	/// Falling is a scrolling scene, so layer streaming continues during the fall.
	/// </summary>
	public virtual void CallFallingAnimation ()
	{
		felixAnim.Play("Falling");
		fistAnim.Play("Falling");
		CurrentScene = Falling;
	}
	
	/// <summary>
	/// First impact ending: Felix is placed at (250, 269), the boss is nudged by (-114, -4) from
	/// where it stands, and the Impact clips start. Their frame events move Felix by the
	/// impactFelixPos increments.
	/// </summary>
	public virtual void CallImpactAnimation (){
		CurrentScene = Impacting;

		pimp.gameObject.active = false;

		((FelixBehaviour)felix.GetComponent(typeof(FelixBehaviour))).Impact();
		
		// Placement happens before the Impact clip starts, because that clip's events add offsets
		// to Felix's current position.
		felix.transform.position = new Vector3(250, felix.transform.position.y, felix.transform.position.z);
		
		felix.transform.position = new Vector3(felix.transform.position.x, 269, felix.transform.position.z);
		
		// The nudge is relative, so calling this twice moves the boss twice.
		float x2 = boss.transform.position.x + -114; 
		boss.transform.position = new Vector3(x2, boss.transform.position.y, boss.transform.position.z);
		
		float y2 = boss.transform.position.y + -4; 
		boss.transform.position = new Vector3(boss.transform.position.x, y2, boss.transform.position.z);
		
		felixAnim.Play("Impact");
		fistAnim.Play("Impact");
		bossAnim.Play("Impact1");
		trigger.active = false;
		s_ImpactCrash1.Play();
	}
	
	/// <summary>
	/// Second impact ending: like the first, but the boss is placed absolutely at (135, 176), the
	/// ring swaps to its broken sprites, smoke and pieces play, and the screen flashes and shakes.
	/// </summary>
	public virtual void CallImpact2Animation (){
		CurrentScene = Impacting;

		pimp.gameObject.active = false;

		((FelixBehaviour)felix.GetComponent(typeof(FelixBehaviour))).Impact();
		
		felix.transform.position = new Vector3(250, felix.transform.position.y, felix.transform.position.z);
		
		felix.transform.position = new Vector3(felix.transform.position.x, 269, felix.transform.position.z);
		
		boss.transform.position = new Vector3(135, boss.transform.position.y, boss.transform.position.z);
		
		boss.transform.position = new Vector3(boss.transform.position.x, 176, boss.transform.position.z);
		
		felixAnim.Play("Impact2");
		fistAnim.Play("Impact");
		bossAnim.Play("Impact2");
		smokeBoss.active = true;
		((tk2dSpriteAnimator) smokeBoss.GetComponent(typeof(tk2dSpriteAnimator))).Play("Smoke");
		piecesBoss.active = true;
		((tk2dSpriteAnimator) piecesBoss.GetComponent(typeof(tk2dSpriteAnimator))).Play("Pieces");
		ringfront.active = false;
		ringfloor.active = false;
		ringfrontB.active = true;
		ringfloorB.active = true;
		ringhole.active = true;
		armBoss.active = true;
		// A 0.2 s white flash that fades from 0.8 alpha to 0.
		FlashWhite(0.2f, 0.8f, true);
		// A 0.3 s shake, which ImpactShake counts down.
		impactShakeTime = 0.3f;
		shaking = true;
		trigger.active = false;
		s_ImpactCrash2.Play();
	}
	
	/// <summary>
	/// Third impact ending: places the boss at (183, 188), turns off its ScreenPosArena so that
	/// placement holds, and hides the play GUI. The ImpactMaxPre clip's boss events then drive the
	/// rest of the sequence.
	/// </summary>
	public virtual void CallImpact3Animation (){
		CurrentScene = Impacting;

		pimp.gameObject.active = false;
		
		// The boss is placed x first and then y.
		boss.transform.position = new Vector3(183, boss.transform.position.y, boss.transform.position.z);
		
		boss.transform.position = new Vector3(boss.transform.position.x, 188, boss.transform.position.z);

		((ScreenPosArena)boss.GetComponent(typeof(ScreenPosArena))).isActive = false;
		((FelixBehaviour)felix.GetComponent(typeof(FelixBehaviour))).Impact();
		felixAnim.Play("Clear");
		fistAnim.Play("Clear");
		// This clip's events move the boss, flash the screen and, at event 8, bring Felix back
		// with the Impact3 clip.
		bossAnim.Play("ImpactMaxPre");
		((GUIPlay)hud.GetComponent(typeof(GUIPlay))).onDisable();
		((GUIPlay)hud.GetComponent(typeof(GUIPlay))).enabled = false;
		trigger.active = false;
	}
	
	
	/// <summary>
	/// Fourth ending: moves the trigger, Felix, the arena scene and any pressed coins to x = 10000,
	/// disables the play GUI, and hands over to impactEarthUpdate.
	/// </summary>
	public virtual void CallImpact4Animation (){
		// Moving objects along x rather than deactivating them keeps them findable by name.
		trigger.transform.position = new Vector3(10000, trigger.transform.position.y, trigger.transform.position.z);

		((FelixBehaviour)felix.GetComponent(typeof(FelixBehaviour))).Impact();
		felix.transform.position = new Vector3(10000, felix.transform.position.y, felix.transform.position.z);
		
		Vector3 arenaPos = GameObject.Find("ArenaScene").transform.position;
		arenaPos.x = 10000;
		GameObject.Find("ArenaScene").transform.position = arenaPos;
		// Pressed coins are optional. The coins are moved only if an active object with that name
		// exists.
		if(GameObject.Find("PressedCoins") != null){
			Vector3 coinsPos = GameObject.Find("PressedCoins").transform.position;
			coinsPos.x = 10000;
			GameObject.Find("PressedCoins").transform.position = coinsPos;
		}
		((GUIPlay)hud.GetComponent(typeof(GUIPlay))).enabled = false;
		// impactEarthUpdate reacts to this flag from the next Update onward.
		earthDestroy = true;
	}
	
	/// <summary>
	/// Pulses the background, floor and broken-ring scales for impactShakeTime seconds, then puts
	/// them back to 1 and stops the shake.
	/// </summary>
	public virtual void ImpactShake ()
	{
		float shake = 1.1f;
		// cos(200 * time) times 0.1 added to 1.1 keeps the scale between 1.0 and 1.2, so the
		// sprites only ever grow during the shake.
		float scaleShake = 1.1f + Mathf.Cos(Time.time*200)*(shake-1);
		// The reset to 1 happens on the frame after the timer reaches 0, so the scenery never
		// stays enlarged.
		if(impactShakeTime <= 0){
			scaleShake = 1;
			shaking = false;
		} else
			impactShakeTime -= Time.deltaTime;

		background.scale = new Vector3(scaleShake,scaleShake,1);
		floor.scale = new Vector3(scaleShake,scaleShake,1);
		ringfrontB.scale = new Vector3(scaleShake,scaleShake,1);
		ringfloorB.scale = new Vector3(scaleShake,scaleShake,1);
	}
	
	/// <summary>
	/// Lays out both scrolling layers as fixed 90000-slot arrays of type codes and heights,
	/// starting one screen height up. It then resets each on-screen window to index 0 and places
	/// that first piece, so a rebuild discards the old layout.
	/// </summary>
	public virtual void buildlevel ()
	{
			lastIndex1 = 0;
			// Pieces start at Coords.totalHeight(), so the first piece begins one screen height
			// above 0.
			lastCoord1 = Coords.totalHeight();
			// New arrays are allocated on every build. Any slot that is not filled keeps code 0
			// and height 0.
			levelObjs1 = new int[90000];
			levelCoords1 = new float[90000];
			
			lastIndex2 = 0;
			lastCoord2 = Coords.totalHeight();
			levelObjs2 = new int[90000];
			levelCoords2 = new float[90000];
					
			// Fills both layers' arrays.
			buildPattern1();
			
			// Each window is reset before its first piece is placed, so streaming grows the window
			// outward from index 0.
			lastItemTop2 = 0;
			lastItemBot2 = 0;
			// insertObjectlayer2 reads visibleBot2, so Start and Restart must set it before this
			// point.
			insertObjectlayer2(0);
			
			
			// The same reset and first placement for the wall layer.
			lastItemTop1 = 0;
			lastItemBot1 = 0;
			insertObjectlayer1(0);
	}
	
	/// <summary>
	/// Takes a layer number and a side compared with Scrolling.TOP, and shrinks that layer's
	/// on-screen index window by one from that side, so updatelayer1 or updatelayer2 will place the
	/// piece again when it comes back into view.
	/// </summary>
	public virtual void removed (int pos, int layerNum)
	{
		// Reads CurrentScene from the SceneManager field, so this works only in scrolling scenes.
		if(SceneManager.CurrentScene >= Rising){
			if(layerNum == 1){ 
				// A piece leaving at the top moves the top index down. Any other side moves the
				// bottom index up.
				if(pos == Scrolling.TOP)
					lastItemTop1--;
				else
					lastItemBot1++;
				
			}else if(layerNum == 2){
				if(pos == Scrolling.TOP)
					lastItemTop2--;
				else
					lastItemBot2++;
			}
		}
	}
	
	/// <summary>
	/// Takes a wall from the pool that matches the piece's type code and places it at x = 0, its
	/// stored height minus visibleBot1 and depth Z1. It then tells the piece's Scrolling component
	/// its pool, manager, layer and start height before activating it.
	/// </summary>
	public virtual void insertObjectlayer1 (int item)
	{
		GameObject obj = null;
		
		// Only codes 1 to 3 select a pool. obj stays null for any other code.
		if(levelObjs1[item] == WALL){
			obj = WallPool.GetRobotForUse();
			((Scrolling)obj.GetComponent(typeof(Scrolling))).pool = WallPool;
		
		}else if(levelObjs1[item] == WALL2){
			obj = Wall2Pool.GetRobotForUse();
			((Scrolling)obj.GetComponent(typeof(Scrolling))).pool = Wall2Pool;
		
		}else if(levelObjs1[item] == WALL3){
			obj = Wall3Pool.GetRobotForUse();
			((Scrolling)obj.GetComponent(typeof(Scrolling))).pool = Wall3Pool;
		}
		
		// Placement is relative to the current view bottom. For example, the first wall at height
		// totalHeight with visibleBot1 = 0 is placed at y = totalHeight.
		float y = levelCoords1[item] - visibleBot1;
		int z = Z1;
		
		obj.transform.position = new Vector3(obj.transform.position.x, y, obj.transform.position.z);
		
		// Walls are placed at x = 0. Separators are centred instead.
		obj.transform.position = new Vector3(0, obj.transform.position.y, obj.transform.position.z);
		
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, z);
		((Scrolling)obj.GetComponent(typeof(Scrolling))).manager = this;
		((Scrolling)obj.GetComponent(typeof(Scrolling))).layerNum = 1;
		((Scrolling)obj.GetComponent(typeof(Scrolling))).startH = levelCoords1[item];
		((Scrolling)obj.GetComponent(typeof(Scrolling))).Activate();
	}
	
	/// <summary>
	/// Same as insertObjectlayer1 for separators, except that each piece is centred horizontally
	/// and gets depth Z2.
	/// </summary>
	public virtual void insertObjectlayer2 (int item)
	{
		GameObject obj = null;
    	Scrolling script = null;
		
		if(levelObjs2[item] == WOOD){
			obj = SeparatorPool.GetRobotForUse();
			script = (Scrolling)obj.GetComponent(typeof(Scrolling));
			script.pool = SeparatorPool;
		
		}else if(levelObjs2[item] == METAL){
			obj = Separator2Pool.GetRobotForUse();
			script = (Scrolling)obj.GetComponent(typeof(Scrolling));
			script.pool = Separator2Pool;
		}else if(levelObjs2[item] == RUST){
			obj = Separator3Pool.GetRobotForUse();
			script = (Scrolling)obj.GetComponent(typeof(Scrolling));
			script.pool = Separator3Pool;
		}
		
		// Height is relative to layer 2's own view bottom, which can differ from layer 1's through
		// FACTOR2.
		float y = levelCoords2[item]-visibleBot2;
		// Centres the sprite: the middle x minus half its bounds width. For example, a 200-wide
		// piece with a middle of 384 goes at x = 284.
		float x =  Coords.getMiddle() - ((tk2dBaseSprite)obj.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.x/2;
		int z = Z2;
		
		obj.transform.position = new Vector3(obj.transform.position.x, y, obj.transform.position.z);
		
		obj.transform.position = new Vector3(x, obj.transform.position.y, obj.transform.position.z);
		
		obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, z);
		script.manager = this;
		script.layerNum = 2;
		script.startH = levelCoords2[item];
		script.Activate();
	}
	
	/// <summary>
	/// Appends one wall at the running height, then raises that height by the wall template's
	/// sprite height, so walls stack with no gap.
	/// </summary>
	public virtual void addWall ()
	{
		levelObjs1[lastIndex1] = WALL;
		levelCoords1[lastIndex1] = lastCoord1;
		
		// The height comes from the pool's template object, so every wall in a layer adds the same
		// amount.
		lastCoord1 += ((tk2dBaseSprite)WallPool.robot.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y;
		lastIndex1++;
	}
	
	public virtual void addWall2 ()
	{
		levelObjs1[lastIndex1] = WALL2;
		levelCoords1[lastIndex1] = lastCoord1;
		
		lastCoord1 += ((tk2dBaseSprite)Wall2Pool.robot.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y;
		lastIndex1++;
	}
	
	public virtual void addWall3 ()
	{
		levelObjs1[lastIndex1] = WALL3;
		levelCoords1[lastIndex1] = lastCoord1;
		
		lastCoord1 += ((tk2dBaseSprite)Wall3Pool.robot.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y;
		lastIndex1++;
	}
	
	/// <summary>
	/// Appends a wood separator and advances only three quarters of its height, so consecutive
	/// woods overlap by a quarter. For example, an 80-tall piece advances the next one by 60.
	/// </summary>
	public virtual void addWood ()
	{
		levelObjs2[lastIndex2] = WOOD;
		levelCoords2[lastIndex2] = lastCoord2;
		
		// Height minus a quarter of the height.
		lastCoord2 += ((tk2dBaseSprite)SeparatorPool.robot.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y - ((tk2dBaseSprite)SeparatorPool.robot.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y/4;
		lastIndex2++;
	}
	
	public virtual void addMetal ()
	{
		levelObjs2[lastIndex2] = METAL;
		levelCoords2[lastIndex2] = lastCoord2;
		
		lastCoord2 += ((tk2dBaseSprite)Separator2Pool.robot.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y;
		lastIndex2++;
	}
	
	public virtual void addRust ()
	{
		levelObjs2[lastIndex2] = RUST;
		levelCoords2[lastIndex2] = lastCoord2;
		
		lastCoord2 += ((tk2dBaseSprite)Separator3Pool.robot.GetComponent(typeof(tk2dBaseSprite))).GetBounds().size.y;
		lastIndex2++;
	}
	
	/// <summary>
	/// Adds vertical space to layer 2 without adding a piece.
	/// </summary>
	public virtual void addSpaceLayer2 (float amount)
	{
		lastCoord2+=amount;
	}
	
	/// <summary>
	/// Fills all 90000 layer-1 slots with walls. Layer 2 is filled in groups of two woods, a random
	/// 200 to 600 gap, three woods and a random 100 to 400 gap.
	/// </summary>
	public virtual void buildPattern1 ()
	{
		// One wall per slot, so layer 1 ends exactly full.
		for(int i = 0; i< levelObjs1.GetLength(0); i++)
			addWall();
		
		// The loop counter steps by 6 while each pass adds 5 separators, so its 15000 passes fill
		// 75000 of the 90000 layer-2 slots. The rest keep code 0.
		for(int i = 0; i <= levelObjs2.GetLength(0) - 6; i += 6)
		{
			addWood ();
			addWood ();
			addSpaceLayer2 (UnityEngine.Random.value * 400 + 200);
			addWood ();
			addWood ();
			addWood ();
			addSpaceLayer2 (UnityEngine.Random.value * 300 + 100);
		}
	}
	
	/// <summary>
	/// Stacks groups of six Wall2 pieces with one metal separator framed by fixed gaps of 136 and
	/// 1204, until the wall layer passes 40000 scaled units.
	/// </summary>
	public virtual void buildPattern2 ()
	{
		// The stopping test checks only the wall layer's height.
		while(lastCoord1 < 40000*Ref.HEIGHT_F){
			addWall2();
			addWall2();
			addWall2();
			addWall2();
			addWall2();
			addWall2();
			addSpaceLayer2(136);
			addMetal();
			addSpaceLayer2(1204);
		}
	}
	
	public virtual void buildPattern3 ()
	{
		while(lastCoord1 < 60000*Ref.HEIGHT_F){
			addWall3();
			addWall3();
			addWall3();
			addWall3();
			addWall3();
			addWall3();
			addSpaceLayer2(136);
			addRust();
			addSpaceLayer2(1204);
		}
	}
	
	/// <summary>
	/// Recomputes the visible band from the player's height and places every wall whose stored
	/// height has entered it at either edge.
	/// </summary>
	public virtual void updatelayer1 ()
	{
		// The band is one screen tall, starting at the player's height converted by Coords.getY.
		visibleBot1 = Coords.getY(heightmanager.player_height);
		visibleTop1 = visibleBot1 + Coords.totalHeight();
		
		// Places pieces above the window while the next one starts below the top of the view. Each
		// step widens the window by one index.
		while(levelCoords1[lastItemTop1+1] < visibleTop1){
			lastItemTop1++;
			insertObjectlayer1(lastItemTop1);
		}
		
		// Places pieces below while the lowest placed piece starts above the view bottom. The
		// second test keeps the index from moving below 0 once the view is under the first piece.
		while(levelCoords1[lastItemBot1] > visibleBot1 && visibleBot1 > levelCoords1[0]){
			lastItemBot1--;
			insertObjectlayer1(lastItemBot1);
		}
	}
	
	/// <summary>
	/// The separator-layer equivalent of updatelayer1, with the view bottom scaled by FACTOR2.
	/// </summary>
	public virtual void updatelayer2 ()
	{
		// With FACTOR2 at 1 this band matches layer 1's.
		visibleBot2 = Coords.getY(heightmanager.player_height)*FACTOR2;
		visibleTop2 = visibleBot2 +  Coords.totalHeight();
		
		while(levelCoords2[lastItemTop2+1] < visibleTop2){
			lastItemTop2++;
			insertObjectlayer2(lastItemTop2);
		}
		
		while(levelCoords2[lastItemBot2] > visibleBot2 && visibleBot2 > levelCoords2[0]){
			lastItemBot2--;
			insertObjectlayer2(lastItemBot2);
		}
	}
	
	/// <summary>
	/// Moves Felix through the three rise phases by elapsed time and starts the matching clips once
	/// each. On its last frame it starts play and switches the scene to Playing.
	/// </summary>
	public virtual void riseAnimation ()
	{
		riseTime += Time.deltaTime;
		
		// Rise2 starts 0.7 s before the end, at 2.5 s of 3.2 s. Otherwise Rise1 starts once, while
		// felixState is still -1. Because this is an else-if, Rise1 is never started in the frame
		// Rise2 starts.
		if(riseTime >= riseDuration-0.7f && felixState != ANIMRISE2){
			felixAnim.Play("Rise2");
			fistAnim.Play("Rise2");
			felixState = ANIMRISE2;
			s_MatrixPreEnter.Play();
		}
		else if(felixState < ANIMRISE1){
			felixAnim.Play("Rise1");
			fistAnim.Play("Rise1");
			felixState = ANIMRISE1;
		}
		
		// Up phase: linear from riseYstart to riseYmax over 0.2 s.
		if(riseTime <= riseUpDuration){
			float newRiseY = Ease.linear(riseTime, riseYstart, riseYmax-riseYstart, riseUpDuration);
			felix.transform.position = new Vector3(felix.transform.position.x, newRiseY, felix.transform.position.z);
			
		}else if(riseTime <= (riseUpDuration+riseHoldDuration)){
			// Hold phase: Felix stays still, and riseYmax takes his actual height so the down
			// phase starts exactly where he stopped.
			riseYmax = felix.transform.position.y;
			
		}else if(riseTime <= riseDuration){
			// Down phase: eases from riseYmax down to riseYend over the remaining 2 s, with
			// elapsed time measured from the end of the hold.
			float newRiseY = riseYmax - Ease.inOutCubic(riseTime-riseUpDuration-riseHoldDuration, 0, riseYmax-riseYend, riseDownDuration);
			felix.transform.position = new Vector3(felix.transform.position.x, newRiseY, felix.transform.position.z);
			
		}else {
			// Reached once riseTime passes 3.2 s. Update's guard means this normally happens on a
			// single frame.
			if(felixState != ANIMRECOV){
				felixAnim.Play("Recover");
				fistAnim.Play("Recover");
				felixState = ANIMRECOV;
				heightmanager.StartPlay();
			}
			
			// gameStart switches the scene to Playing, which stops Update from calling this
			// method.
			gameStart();
		}
	}
	
	/// <summary>
	/// Enters Playing and raises the player height to at least 200 scaled units, so play never
	/// starts below that floor.
	/// </summary>
	public virtual void gameStart ()
	{
		CurrentScene = Playing;
		// For example, if HEIGHT_F were 1 and the player was at 150, the height becomes 200.
		if(heightmanager.player_height < 200*Ref.HEIGHT_F) heightmanager.player_height = 200*Ref.HEIGHT_F;
	}
	
	/// <summary>
	/// Returns to Arena, restarts the height manager and the arena scene, and clears the rise
	/// timing so the next jump's rise starts from 0.
	/// </summary>
	public virtual void gameReset ()
	{
		CurrentScene = Arena;
		heightmanager.Restart();
		
		GameObject arena = GameObject.Find("ArenaScene");
		
		((ArenaManager)arena.GetComponent(typeof(ArenaManager))).ArenaRestart();
		
		// These two must be reset together: riseTime restarts the phases, and felixState = -1 lets
		// Rise1 play again.
		riseTime = 0;
		felixState = -1;
	}
	
	/// <summary>
	/// Swaps the play GUI for the score GUI and starts its display. Called at the end of the earth
	/// sequence.
	/// </summary>
	public virtual void ShowScore(){
		((GUIPlay)hud.GetComponent(typeof(GUIPlay))).onDisable();
		((GUIPlay)hud.GetComponent(typeof(GUIPlay))).enabled = false;
		((GUIScore)hud.GetComponent(typeof(GUIScore))).enabled = true;
		((GUIScore)hud.GetComponent(typeof(GUIScore))).ShowDinamic();
	}
	
	
	//tk2d
	public virtual void AnimationEventDelegate (tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		// Jump indexes its tables by frameNum, not frame.eventInt as the other clips do. Felix and
		// the fist are placed at absolute positions from the paired tables.
		if(clip.name == "Jump")
		{
			// Each axis is written separately, keeping the other axis and the depth.
			int x = jumpPos[frameNum][0]; 
			felix.transform.position = new Vector3(x, felix.transform.position.y, felix.transform.position.z);
			
			int y = jumpPos[frameNum][1]; 
			felix.transform.position = new Vector3(felix.transform.position.x, y, felix.transform.position.z);
			
			int x2 = jumpFistPos[frameNum][0]; 
			fist.transform.position = new Vector3(x2, fist.transform.position.y, fist.transform.position.z);
			
			int y2 = jumpFistPos[frameNum][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y2, fist.transform.position.z);
			
			// Frame 3 starts the boss punch and slows time to 0.85, which frame 13 restores to 1.
			if(frameNum == 3){
				bossAnim.Play("Punch");
				// Time.timeScale is global, so every deltaTime-based effect runs slower until
				// frame 13.
				Time.timeScale = 0.85f;
			}
			if(frameNum == 11){
				glove.renderer.enabled = true;
				gloveAnim.Play("PunchGlove");
			}
			// Frame 13 is the hand-off to the rise: the scene becomes Rising, so Update starts
			// calling riseAnimation and streaming the layers.
			if(frameNum == 13){
				CurrentScene = Rising;     
				heightmanager.Activate();
				// A 1 s black flash fading from full to 0.
				FlashBlack(1f, 1f, true, false);
				flashAnim.Play("Flash");
				Time.timeScale = 1f;
				s_arenaPunch.Play();
				s_arenaRise.Play();
			}
		}
		
		// Intro places Felix and the fist at absolute positions indexed by frame.eventInt, 0 to
		// 10.
		if(clip.name == "Intro")
		{
			// The clip's event ints must stay within 0 to 10 to match the 11-row tables.
			int x = introPos[frame.eventInt][0]; 
			felix.transform.position = new Vector3(x, felix.transform.position.y, felix.transform.position.z);
			
			int y = introPos[frame.eventInt][1]; 
			felix.transform.position = new Vector3(felix.transform.position.x, y, felix.transform.position.z);
			
			int x2 = introFistPos[frame.eventInt][0]; 
			fist.transform.position = new Vector3(x2, fist.transform.position.y, fist.transform.position.z);
			
			int y2 = introFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y2, fist.transform.position.z);
			// Event 5 shows the bar, starts the perk slide-in and plays the entry sound.
			if(frame.eventInt == 5){
				bar.Show();
				arenaPerksEnter = true;
				s_ArenaEnter.Play();
			}
			// Event 10 ends the intro: the breathing idle loops, the bar is activated, and the
			// scene becomes Arena.
			if(frame.eventInt == 10){
				felixAnim.Play("Breathe");
				fistAnim.Play("Breathe");
				bar.Activate();
				CurrentScene = Arena; 
			}
		}
		// Breathe moves only the fist, to absolute positions. Felix stays where the intro left
		// him.
		if(clip.name == "Breathe")
		{
			int x = breatheFistPos[frame.eventInt][0]; 
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
			
			int y = breatheFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
		}
		
		
		// The Rise1, Rise2 and Recover clips keep the fist at an offset from Felix, so it tracks
		// him while riseAnimation moves him.
		if(clip.name == "Rise1"){
			
			float x = felix.transform.position.x + riseFistPos[frame.eventInt][0];
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
			
			float y = felix.transform.position.y + riseFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
			
		}
		
		if(clip.name == "Rise2"){
			
			float x = felix.transform.position.x + riseFistPos[frame.eventInt][0];
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
			
			float y = felix.transform.position.y + riseFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
			
		}
		
		if(clip.name == "Recover"){
			
			float x = felix.transform.position.x + riseFistPos[frame.eventInt][0];
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
			
			float y = felix.transform.position.y + riseFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
			
		}
		
		// AttackDown holds the fist at a fixed offset of (81, -51) from Felix on every event.
		if(clip.name == "AttackDown"){
			float x = felix.transform.position.x + 81; 
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
			
			float y = felix.transform.position.y + -51; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
		}
		
		// Both clips share one offset table, indexed by eventInt from 0 to 5.
		if(clip.name == "AttackUp" || clip.name == "AttackRecoverII"){
			float x = felix.transform.position.x + attackUpFistPos[frame.eventInt][0]; 
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
			
			float y = felix.transform.position.y + attackUpFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
		}
		
		// Only event 1 moves the fist, to (106, 105) from Felix, the same offset as
		// attackUpFistPos row 5.
		if(clip.name == "Return")
		{
			if (frame.eventInt == 1){
				float x = felix.transform.position.x + 106; 
				fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
				
				float y = felix.transform.position.y + 105; 
				fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
			}
		}
		
		// Event 1 of Falling switches Felix to Falling2 and gives a white flash of one frame at 24
		// fps, fading from 0.3.
		if(clip.name == "Falling" && frame.eventInt == 1){
			felixAnim.Play("Falling2");
			// 1/24 of a second.
			FlashWhite(1/24f, 0.3f, true);
		}
		
		// The fist is placed in local coordinates while Felix is moved by increments, so Felix's
		// drift adds up across the clip but the fist's pose does not.
		if(clip.name == "Impact"||clip.name == "Impact2" || clip.name == "Impact3"){
			int x = impactFistPos[frame.eventInt][0]; 
			fist.transform.localPosition = new Vector3(x, fist.transform.localPosition.y, fist.transform.localPosition.z);
			
			int y = impactFistPos[frame.eventInt][1]; 
			fist.transform.localPosition = new Vector3(fist.transform.localPosition.x, y, fist.transform.localPosition.z);
		
			// Relative moves. For example, event 1 shifts Felix 45 right and 17 up from wherever
			// event 0 left him.
			float x2 = felix.transform.position.x + impactFelixPos[frame.eventInt][0]; 
			felix.transform.position = new Vector3(x2, felix.transform.position.y, felix.transform.position.z);
			
			float y2 = felix.transform.position.y + impactFelixPos[frame.eventInt][1]; 
			felix.transform.position = new Vector3(felix.transform.position.x, y2, felix.transform.position.z);
		}
		
	}
	
	/// <summary>
	/// Positions the fist for clips played on the fist's own animator. Events here come from that
	/// sprite, separate from Felix's handler.
	/// </summary>
	public virtual void AnimationEventDelegateFist (tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		// On event 1 of any Rest clip the fist goes to attackUpFistPos row 5 minus 20 on each
		// axis: an offset of (86, 85) from Felix.
		if(clip.name == "RestRed" || clip.name == "RestGreen" || clip.name == "RestBlue"){
			if(frame.eventInt == 1){
				float x = felix.transform.position.x + attackUpFistPos[5][0] - 20; 
				fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
				
				float y = felix.transform.position.y + attackUpFistPos[5][1] - 20; 
				fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
			}
		}
		
		// Keeps the fist offset from Felix during fall prep, and sets fallhold on the height
		// manager at frame 5.
		if(clip.name == "FallPrep"){
			float x = felix.transform.position.x + fallPrepFistPos[frame.eventInt][0]; 
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
			
			float y = felix.transform.position.y + fallPrepFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
			// frameNum here is the clip frame, not the event int used for the table index.
			if(frameNum == 5)
				heightmanager.fallhold = true;
		}
		
		if(clip.name == "Falling"){
			float x = felix.transform.position.x + fallPrepFistPos[frame.eventInt][0]; 
			fist.transform.position = new Vector3(x, fist.transform.position.y, fist.transform.position.z);
	
			float y = felix.transform.position.y + fallPrepFistPos[frame.eventInt][1]; 
			fist.transform.position = new Vector3(fist.transform.position.x, y, fist.transform.position.z);
		}
	}
	
	/// <summary>
	/// Runs the boss's maximum-impact clips through their frame events: ImpactMaxPre flashes and
	/// moves the boss, ImpactMaxPos starts the split, and ImpactMaxDestroy leads into the
	/// white-out. Each clip hands over to the next.
	/// </summary>
	public virtual void AnimationEventDelegateBoss (tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
		// In this clip eventFloat 1 marks the hand-off frame, and every other frame moves the boss
		// and may flash.
		if(clip.name == "ImpactMaxPre"){
			// Each ordinary frame moves the ring front one depth unit from the floor and adds this
			// event's boss increment.
			if(frame.eventFloat != 1){
				// Restart puts the front back at depth 10.
				float z = ringfloor.transform.position.z - 1; 
				ringfront.transform.position = new Vector3(ringfront.transform.position.x, ringfront.transform.position.y, z);
				
				// Increments add up. For example, events 2 and 3 move the boss by (-219, -218) and
				// then (29, 114).
				float x = boss.transform.position.x + bossImpactMaxPrePos[frame.eventInt][0]; 
				boss.transform.position = new Vector3(x, boss.transform.position.y, boss.transform.position.z);
				
				float y = boss.transform.position.y + bossImpactMaxPrePos[frame.eventInt][1]; 
				boss.transform.position = new Vector3(boss.transform.position.x, y, boss.transform.position.z);
				
				// The flashes last one clip frame: 1 / clip.fps. For example, 0.1 s at 10 fps.
				if(frame.eventInt == 2 || frame.eventInt == 4) {
					ringfront.color = Color.grey;
					ringfloor.color = Color.grey;
					SetDarkness(0.6f);
					// Without fade, the flash holds 0.6 alpha for that frame, then clears.
					FlashWhite(1/clip.fps, 0.6f, false);
				}else if(frame.eventInt == 3){
					FlashBlack(1/clip.fps, 1, false, false);
					s_ImpactCrash3.Play();
				}else if(frame.eventInt == 5 || frame.eventInt == 6 || frame.eventInt == 8){
					FlashBlack(1/clip.fps, 0.6f, false, true);
					shineAnim.Play("Shine");
				}
			}else if(frame.eventFloat == 1){
				FlashWhite(1/clip.fps, 0.6f, false);
				bossAnim.Play("ImpactMaxPos");
				
				// The nudge is relative, like the table increments.
				float x = boss.transform.position.x + 12; 
				boss.transform.position = new Vector3(x, boss.transform.position.y, boss.transform.position.z);
				
				float y = boss.transform.position.y + -26; 
				boss.transform.position = new Vector3(boss.transform.position.x, y, boss.transform.position.z);
			}
			// Tested apart from the branches above, so event 8 also runs whichever branch
			// eventFloat picks. Felix returns at (288, 185) in the Impact3 clip, tinted grey like
			// the ring.
			if(frame.eventInt == 8){
				FlashWhite(0.5f/clip.fps, 1, false);
				felixAnim.Play("Impact3");
				fistAnim.Play("Impact3");
				
				felix.transform.position = new Vector3(288, felix.transform.position.y, felix.transform.position.z);
				
				felix.transform.position = new Vector3(felix.transform.position.x, 185, felix.transform.position.z);
				
				felixAnim.color = Color.gray;
				fistAnim.color = Color.gray;
			}
		}else if(clip.name == "ImpactMaxPos"){
			if(frame.eventInt == 3){
				bossLeft.active = true;
				bossRight.active = true;
				spreading = true;
			}
		}else if(clip.name == "ImpactMaxDestroy"){
			if(frame.eventInt == 0){
				((GUIPlay)hud.GetComponent(typeof(GUIPlay))).enabled = false;
				FlashWhite(1/clip.fps, 0.6f, false);
			}else if(frame.eventInt == 1){
				FlashBlack(1/clip.fps, 1f, false, false);
				bossFlash.active = true; 

				((tk2dSpriteAnimator)bossFlash.GetComponent(typeof(tk2dSpriteAnimator))).Play("FlashBoss");
				s_ImpactExplodeA3.Play();
				s_ImpactExplodeB3.Play();
				s_ImpactExplodeC3.Play();

			}else if(frame.eventInt == 2){
				FlashBlack(1/clip.fps, 1, false, false);
			}else if(frame.eventInt == 3){
				FlashWhite(2/clip.fps, 1, false);
			}else if(frame.eventInt == 4){
				// Darkness is cleared before the rocks appear, and the fade to white takes over
				// the screen from here.
				SetDarkness(0);
				rocks.active = true;
				rocks.BroadcastMessage("Climb");
				FadeToWhite(0, 1, 3);
				impactingMax = true;
				shakingBoss = true;
			}
		}
	}
	
	/// <summary>
	/// Moves the shine to the next of nine fixed local positions each time a shine clip finishes,
	/// and replays it. After the ninth move the counter passes 9 and the chain stops.
	/// </summary>
	public virtual void ShineCompleteDelegate (tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip)
	{
		GameObject shine = GameObject.Find("ShineBoss");
		// Counting starts at 1, so the first completion sends the shine to (210, 168) and plays
		// the split sound.
		shineCounter++;
		// Each case sets x, then y, then restarts the clip, whose completion calls back in here.
		if(shineCounter == 1){
			shine.transform.localPosition = new Vector3(210, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 168, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
			s_ImpactSplit3.Play();
		}else if(shineCounter == 2){
			shine.transform.localPosition = new Vector3(90, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 54, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}else if(shineCounter == 3){
			shine.transform.localPosition = new Vector3(200, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 100, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}else if(shineCounter == 4){
			shine.transform.localPosition = new Vector3(100, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 2, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}else if(shineCounter == 5){
			shine.transform.localPosition = new Vector3(180, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 175, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}else if(shineCounter == 6){
			shine.transform.localPosition = new Vector3(120, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 35, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}else if(shineCounter == 7){
			shine.transform.localPosition = new Vector3(180, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 102, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}else if(shineCounter == 8){
			shine.transform.localPosition = new Vector3(120, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 167, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}else if(shineCounter == 9){
			shine.transform.localPosition = new Vector3(150, shine.transform.localPosition.y, shine.transform.localPosition.z);
			
			shine.transform.localPosition = new Vector3(shine.transform.localPosition.x, 67, shine.transform.localPosition.z);
			shineAnim.Play("Shine");
		}
	}
	
	/// <summary>
	/// Shows the white overlay at the given alpha at once and starts a timer. Update clears or
	/// fades it when the duration ends, and a new call simply replaces the running flash.
	/// </summary>
	public virtual void FlashWhite (float duration, float alpha, bool fade)
	{
		flashingWhite = true;
		// The alpha is applied immediately, so a zero duration still shows for the frame before
		// Update clears it.
		whiteness.color = new Color(whiteness.color.r, whiteness.color.g, whiteness.color.b, alpha);
		flashingWhiteTime = duration;
		flashingWhiteDuration = duration;
		flashingWhiteAlpha = alpha;
		flashingWhiteFade = fade;
	}
	
	/// <summary>
	/// Like FlashWhite for the darkness overlay, with invert to ramp up instead of fading out. Any
	/// value set with SetDarkness is overwritten while the flash runs.
	/// </summary>
	public virtual void FlashBlack (float duration, float alpha, bool fade, bool invert)
	{
		flashingBlack = true;
		
		darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, alpha);
		flashingBlackTime = duration;
		flashingBlackDuration = duration;
		flashingBlackAlpha = alpha;
		flashingBlackFade = fade;
		flashingBlackInvert = invert;
	}
	
	/// <summary>
	/// Sets the darkness alpha with no timer, so it stays until another flash or call changes it.
	/// The value is also kept in darknessPermA.
	/// </summary>
	public virtual void SetDarkness (float alpha)
	{
		darkness.color = new Color(darkness.color.r, darkness.color.g, darkness.color.b, alpha);
		
		darknessPermA = alpha;
	}
	
	/// <summary>
	/// Starts the fade handled in ImpactMaxUpdate. It shares its timing fields with FadeFromWhite
	/// and resets fadeTime.
	/// </summary>
	public virtual void FadeToWhite (float fromA, float toA, float duration)
	{
		fadingToWhite = true;
		fadeFromA = fromA;
		fadeToA = toA;
		fadeDuration = duration;
		fadeTime = 0;
		
	}
	
	/// <summary>
	/// Starts the fade back handled in ImpactMaxUpdate, resetting the shared fadeTime. The
	/// fade-from-white formula starts from alpha 1.
	/// </summary>
	public virtual void FadeFromWhite (float fromA, float toA, float duration)
	{
		fadingFromWhite = true;
		fadeFromA = fromA;
		fadeToA = toA;
		fadeDuration = duration;
		fadeTime = 0;
	}
	
	/// <summary>
	/// Draws a filled rectangle with Unity's immediate-mode GUI, so it must be called from OnGUI.
	/// Each call creates a new 1x1 texture.
	/// </summary>
	public virtual void DrawQuad (Rect position, Color color)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0,0,color);
		texture.Apply();
		// Changes the background of the shared GUI skin's box style, so later boxes drawn with
		// that skin also use this colour.
		GUI.skin.box.normal.background = texture;
		GUI.Box(position, GUIContent.none);
	}
}
