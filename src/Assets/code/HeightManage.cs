using UnityEngine;

//behaviour class for the player's persistent height ;: normally features a progression between players round games, which
//culminate with a final major "height" where the player gets scrap ;: the player controls the speed of the height with a
//button that boosts it upwards, and an arrow indicator for visual feedback ;: the player must control the speed with good timing,
//acting when the indicator's reaches the height required
[System.Serializable]
public class HeightManage : MonoBehaviour
{
    //reference to the scripts
    RobotSpawner spawner;
    FelixBehaviour felix;
    GameObject matrix;
    public SceneManage scene;
    
    //public variables
    public float player_height;//player's current height
    public float player_speed;//player's current speed
    private int play_duration = 90;//time limit of the match
    public bool counting;//boolean for the running game
    public bool powerpause;//boolean for powers (visual sync adjust)
    public float powertimer;//timer for powers
    public bool exploding;//boolean for the headquarters exploding
    public float explodeTimer;//explosion timer
    public float explodeDuration;//duration of the explosion
    public float run_time;//player's current time of match
    public bool canSpawn = true;//boolean for the spawner, allowing spawns
    public float offsetF;//the offset of height of felix
    public float offsetM;//the offset of the backgrounds: matrix (trees), skyline, mountains
    public UnityScript.Lang.Array explodeStack = new UnityScript.Lang.Array();//used for the explosion
    public bool fallprep;//falling preparation
    public bool fallhold;//falling holding
    public bool falling;//falling
    public bool bouncing = true;//felix bouncing
    private float bouncerFelix = Ref.FELIXNORM;//felix bouncer position
    [HideInInspector]
    public int combo;//the multiple hits combo for robots, adding more height upwards and more scrap in the end
    private bool felixIsHome;//felix parameter for the bouncer, whenever felix is flying or not
    
    //private variables
    private GameObject hud;//the player's HUD, whenever hiding it
    [HideInInspector]
    public float comboTime;//the combo hit time pressing
    [HideInInspector]
    public float comboDuration = 4f;//how much the player has left to hit the robot again to extend the combo
    
    private float roundDelay;//time delay between rounds
    private int hitcounter;//counter for hits of simple robots
    StarSpawner starspawner;//reference to the star spawner script
    private int stars;//how many stars were collected this round
    
    BarBehaviour bar;
    
    AudioSource s_scrap;//references to the audioSources
    private int scrap_sign;//scrap sign so no permanent increment is unbalanced

    private GameObject skyline;//the skyline background gameObject
  
    [HideInInspector]
    public bool frenzy;//boolean value for frenzy
    [HideInInspector]
    public float frenzyTime;//the time left of frenzy
    private float frenzyDuration = 6f;//the duration of the frenzy time
    private TriSpawner trispawner;//the holder for triggers, so they can start frenzies
    
    [HideInInspector]
    public int scrap;//scrap gathered this match
    private bool scrap_doubler;//scrap from the category coin doubler active
    private int scrap_part;
    private int scrap_next = 30;//scrap next target for tutorial to pop up
    private int scrap_boost;//scrap the player earn from buying scrap right away
    private ObjectPool scrapPool;//pool of scraps that will pop up
    
    private int falltouchCount;//number of falling steps?
    private int falltouchLimit = 5;//limit of falling stuff
    /// <summary>
    /// This starts at 1 so the post-frenzy bonus in HitCounter stays closed until a frenzy has
    /// ended.
    /// </summary>
    private float timeSinceFrenzy = 1;//how long after the frenzy
    private float speed_factor;//factor for the speed
    private int impactType;//impact type
    private int roundMaxHeight;//the max height
    
    private bool fastfalling;//boolean for fast falling
    private float totalFallSpeed;//total speed of the falling
    private float reducedFallSpeed;//reduced speed of the falling
    
    private bool combosUnlocked;//combos unlocked as reward
    public bool frenzyUnlocked;//frenzy unlocked as reward
    
    private AudioSource s_themeGame1;//the 4 theme arrangement for the game
    private AudioSource s_themeGame2;
    private AudioSource s_themeGame3;
    private AudioSource s_themeGame4;
    private AudioSource s_tictac;//the reloader sound (counter)
    private AudioSource s_alarm;//the alarm sound
    private AudioSource s_fallPrep; //falling preparation sound
    private AudioSource s_rocketFall; //a choose of loop
    private AudioSource s_rocketLoop;//rocket lauch sounds
    private AudioSource s_rocketLoop0;//fist 1 - diy
    private AudioSource s_rocketLoop1;//fist 2 - bear
    private AudioSource s_rocketLoop2;//fist 3 - astro
    private AudioSource s_rocketLoop3;//fist 4 - zombie
    private AudioSource s_rocketLoop4;//special 1
    private AudioSource s_rocketLoop5;//special 2
    private AudioSource s_rocketLoop6;
    private AudioSource s_rocketLoop7;
    private AudioSource s_rocketLoop8;
    private AudioSource s_rocketLoop9;//fist?
    private AudioSource s_rocketWind; //rocket fall wind
    
    private AudioSource s_fallPress;//fall press sound
    private AudioSource s_bigPress1;//fall press 1 - normal
    private AudioSource s_bigPress2;//fall press 2 - lll
    private AudioSource s_bigPress3;//fall press 3 - rare
    
    private AudioSource s_FrenzyEnd;//end of the frenzy sfx

    private bool ended;//end of the game
    private bool playedAlarm;//boolean for the played alarm
    /// <summary>
    /// This starts at 2 so the first alarm plays as soon as 60 s have passed.
    /// </summary>
    private float alarmTimer = 2;//the timer for the alarm
    private FallFXBehaviour FallFX;//falling particle and fx

    
    /*******************************************************************
     * falling
     *******************************************************************/

    private bool FingerUp = true;//the finger is aparently up, or in hiberation
    private float fastFallCounter;//counter assimilating 2 seconds to provide continual fast fall
    private int fallPresses;//amount of fall press force

    /*******************************************************************
     * boosting
     *******************************************************************/

    private float multiplier;//total multiplier of boost from items
    private bool applyDrag;//boolean to apply drag (should be obsolete)
    private float specialBoostValue;//special boost value
    private float specialBoostTime;//special boost time
    private bool injectingSpecialBoost = true;//boolean for injecting special boosts
    private float boostValue;//boost height per second
    private float boostTime;//boosting time
    private TextMesh boostText;//boosting text
    private bool showingBoostText;//boolean for showing height points on-screen (flowing button likely)
    private float boostTextTime;//boosting text time for display purpose
    private int comboExtra;//comboExtra bonus for the AstroBot/ComboBoost
    
    private PowersBehaviour powers;//powers activated by the utilities
    private GUIPlay guiPlay;//the gui script of the play
    private float player_level;//the player's level
    
    [System.NonSerialized]
    public static float ini_speed = 7000;//initial speed of the launch
    
    //executed before the Update
    public void Start()
    {
        //initialize audio pieces into game randomizer
        s_themeGame1 = (AudioSource)GameObject.Find("GameTheme1").GetComponent(typeof(AudioSource));
        s_themeGame2 = (AudioSource)GameObject.Find("GameTheme2").GetComponent(typeof(AudioSource));
        s_themeGame3 = (AudioSource)GameObject.Find("GameTheme3").GetComponent(typeof(AudioSource));
        s_themeGame4 = (AudioSource)GameObject.Find("GameTheme4").GetComponent(typeof(AudioSource));
        
        //tictac is the counter sound, the alarm is the train station like sound, the FallPrep is the sound that follows the falling preparation
        //wheras the S_Scrap is the sound coming from when commuted/catching scrap
        s_tictac = (AudioSource)GameObject.Find("S_TicTac").GetComponent(typeof(AudioSource));
        s_alarm = (AudioSource)GameObject.Find("S_Alarm").GetComponent(typeof(AudioSource));
        s_fallPrep = (AudioSource)GameObject.Find("S_FallPrep").GetComponent(typeof(AudioSource));
        s_scrap = (AudioSource)GameObject.Find("S_Scrap").GetComponent(typeof(AudioSource));
        
        //loop rocket gets to play all times, loopRocketLoops are the rocket loop from each glove, so one gets the made playLoop variable plays game
        //over felix model, which has a intro and then plays until the match is over
        s_rocketFall = (AudioSource)GameObject.Find("S_RocketFall").GetComponent(typeof(AudioSource));
        s_rocketLoop0 = (AudioSource)GameObject.Find("S_RocketLoop0").GetComponent(typeof(AudioSource));//diy
        s_rocketLoop1 = (AudioSource)GameObject.Find("S_RocketLoop1").GetComponent(typeof(AudioSource));//Bear
        s_rocketLoop2 = (AudioSource)GameObject.Find("S_RocketLoop2").GetComponent(typeof(AudioSource));//Astronaut
        s_rocketLoop3 = (AudioSource)GameObject.Find("S_RocketLoop3").GetComponent(typeof(AudioSource));//Zombie
        s_rocketLoop4 = (AudioSource)GameObject.Find("S_RocketLoop4").GetComponent(typeof(AudioSource));//6fist
        s_rocketLoop5 = (AudioSource)GameObject.Find("S_RocketLoop5").GetComponent(typeof(AudioSource));//7fist
        s_rocketLoop6 = (AudioSource)GameObject.Find("S_RocketLoop6").GetComponent(typeof(AudioSource));//8fist
        s_rocketLoop7 = (AudioSource)GameObject.Find("S_RocketLoop7").GetComponent(typeof(AudioSource));//9fist
        s_rocketLoop8 = (AudioSource)GameObject.Find("S_RocketLoop8").GetComponent(typeof(AudioSource));//10fist
        s_rocketLoop9 = (AudioSource)GameObject.Find("S_RocketLoop9").GetComponent(typeof(AudioSource));
        s_rocketWind = (AudioSource)GameObject.Find("S_RocketWind").GetComponent(typeof(AudioSource));
        
        //fall press plays S_FallPress as the general tutorial-like, for rare item, and S_BigPress2 for utilities press
        s_fallPress = (AudioSource)GameObject.Find("S_FallPress").GetComponent(typeof(AudioSource));
        s_bigPress1 = (AudioSource)GameObject.Find("S_BigPress1").GetComponent(typeof(AudioSource));
        s_bigPress2 = (AudioSource)GameObject.Find("S_BigPress2").GetComponent(typeof(AudioSource));
        s_bigPress3 = (AudioSource)GameObject.Find("S_BigPress3").GetComponent(typeof(AudioSource));
        
        //frenzy end
        s_FrenzyEnd = (AudioSource)GameObject.Find("S_FrenzyEnd").GetComponent(typeof(AudioSource));

        //initialize values from objects, pools and the scene itself
        trispawner = (TriSpawner)GameObject.Find("RiseScene").GetComponent(typeof(TriSpawner));//the trigger spawner for the frenzies
        spawner = (RobotSpawner)GameObject.Find("RiseScene").GetComponent(typeof(RobotSpawner));//the robot spawner for robots
        felix = (FelixBehaviour)GameObject.Find("Felix").GetComponent(typeof(FelixBehaviour));//felix, the character, the player
        matrix = GameObject.Find("Matrix");//matrix, the trees around
        scene = (SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage));//the scene obviously itself, the theater
        hud = GameObject.Find("GUI");//the GUI object, holding most of the texts and bars on-screen
        bar = (BarBehaviour)GameObject.Find("Bar").GetComponent(typeof(BarBehaviour));//the bar, holding the level of the player
        scrapPool = (ObjectPool)GameObject.Find("ScrapPool").GetComponent(typeof(ObjectPool));//the section that popup the scraps the player can commute
        starspawner = (StarSpawner)GameObject.Find("RiseScene").GetComponent(typeof(StarSpawner));//the star spawner for player to grab games
        FallFX = (FallFXBehaviour)GameObject.Find("FallFX").GetComponent(typeof(FallFXBehaviour));//the falling particles and effects displayed in win
        
        //start match with these values in zero, variables to be used as references
        run_time = 0;
        
        fallprep = false;
        // AdjustRound reads scene and writes to spawner and felix, so it must follow their lookups
        // above.
        AdjustRound();
        CalculateBoostMultiplier();
        
        //initialize specific objects that should not be initialized in-game
        boostText = (TextMesh)GameObject.Find("boostText").GetComponent(typeof(TextMesh));
        // The text stays hidden until showBoostText turns it on.
        boostText.active = false;
        
        //powers activated by the utilities
        powers = (PowersBehaviour)GameObject.Find("Powers").GetComponent(typeof(PowersBehaviour));
        guiPlay = (GUIPlay)hud.GetComponent("GUIPlay");
        
        player_level = Prefs.GetLevel();
    }
    
    //execution for FixedUpdate, differenciates from Update in that Update is responsible for per-frame checkup, with its speed varying
    //from game machines, where FixedUpdate runs with the same execution for machines
    //the game uses time per execution, so the game gets the machine time per execution, and the speed of the game remain the same for ever and ever
    public void FixedUpdate()
    {
        // Height and bouncer only advance while counting. Impact clears counting, so both freeze
        // after the match.
        if (counting)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so every timer here advances
            // by the same amount each tick.
            run_time += Time.deltaTime;//the runTime of the game, how long the player is playing a match
            Velocity();
            Bouncer();
        }

        //play alarm, when the falling is getting near
        if (run_time >= 60 && !ended)//after 60 seconds
        {
            // alarmTimer starts at 2, so the alarm sounds on the first tick past 60 s and then
            // once a second until ended is set.
            alarmTimer += Time.deltaTime;//count the alarm time
            if (alarmTimer >= 1)//a second has passed, play the sound again
            {
                s_alarm.Play();
                alarmTimer = 0;
            }
        }
        
        // The end waits until felix is not attacking, no frenzy is running and felix is at home.
        // Until felix is home, CantSmash and the power shut-off repeat every tick. Setting ended
        // makes FallPrep run only once.
        if (run_time >= 60 && felix.attacking == false && !frenzy && !ended)
        {
            //felix cant smash, so he stop bouncing and smashing the robots so the match can be ended
            felix.CantSmash();
            
            //turn off all powers
            powers.active = false;

            //prepare playing for falling
            if (fallprep == false && felixIsHome){
                FallPrep();
                guiPlay.resetScrap();
                ended = true;
            }
        }

        //slow the player down while preparing the fall or holding
        if (fallprep == true || fallhold == true)
            if(player_speed > -100) //decrease up to -100
                        player_speed += -2000 * Time.deltaTime;
        //hold the player, holding for the maxheight effect for the falling, to toughen/challenge reducing
        if (fallhold == true)
        {
            // While preparing or holding, speed drops by 2000 per second until it is at or below
            // -100, and it can pass that by one step. Once speed reaches 0 the hold ends. Fall
            // clears fallhold, so this block runs once.
            if(player_speed <= 0){
                scene.CallHold();
                Prefs.SetLastHeight(roundMaxHeight);
                Fall();
            }

        }
        if(falling == true)
        {
            // Type 3 impacts fire early, at 500 * HEIGHT_F, instead of waiting for height 0. The
            // exact zero test relies on Velocity clamping height to 0 in the falling scene.
            if(player_height == 0 || (player_height <= 500*Ref.HEIGHT_F && impactType == 3))
            {
                Impact();
                felix.CantMove();
                player_height = 0;
            }
            else if(player_height <= 0)
            {
                player_height = 0;
            }
            
            
            
            // Below 1500 * HEIGHT_F felix decides once for impact types 1 and above. The decided
            // flag keeps Decided from repeating.
            if(player_height <= 1500*Ref.HEIGHT_F)
            {
                if(impactType >= 1)
                    if(!felix.decided)
                        felix.Decided();
            }
            // Fast fall ends 2 s after it started or after the last press, since FallTouchYes
            // resets this counter on each repeat press.
            if(fastfalling){
                fastFallCounter += Time.deltaTime;//a timer
                if (fastFallCounter >= 2)
                {
                    FallTouchTimeout();
                    fastFallCounter = 0;
                }
            }
        }
        // Outside frenzy, a combo expires after comboDuration seconds unless a hit resets
        // comboTime.
        if (combo > 0 && !frenzy)
        {
            comboTime += Time.deltaTime;
            
            if (comboTime >= comboDuration)
            {
                Combo (0);
                comboTime = 0;
                guiPlay.resetScrap();
            }
        }
        if (frenzy)
        {
            
            //the frenzy is being played
            if (run_time > 60)
                if(powers.power1active)
                    frenzyTime -= 0.7f*Time.deltaTime;
                else
                    frenzyTime -= 1.3f * Time.deltaTime;
            else
                if(powers.power1active)
                    frenzyTime -= 0.5f*Time.deltaTime;
                else
                    frenzyTime -= 1 * Time.deltaTime;
            // Frenzy drains 1 per second before 60 s and 1.3 after, or 0.5 and 0.7 with power 1. A
            // full 6 s frenzy lasts 6 s early, 12 s early with power 1, and about 4.6 s after 60 s
            // without it.
            if (frenzyTime <= 0)
            {
                EndFrenzy ();
            }
        }
        // The tick sound plays only during 57-60 s, and Stop runs on every other tick.
        if (run_time >= 57 && run_time < 60)//57-60 seconds
        {
            if (!s_tictac.isPlaying)
                s_tictac.Play();
        }
        else //otherwise stop counters
           s_tictac.Stop();
        
        //show boost text
        //has a timer, so it is shown during a delay
        //also has a statically moving autoincrement :]
        if (showingBoostText)
        {
            // The text rises 130 units per second and hides after 1 s.
            boostTextTime += Time.deltaTime;
            Vector3 textPos = boostText.transform.position;
            textPos.y = textPos.y + Time.deltaTime * 130;
            boostText.transform.position = textPos;
            if (boostTextTime >= 1f)
            {
                boostText.active = false;
                boostTextTime = 0;
                showingBoostText = false;
            }
        }
        
        // This counts up every tick. EndFrenzy zeroes it, which opens the 1 s bonus window in
        // HitCounter.
        timeSinceFrenzy += Time.deltaTime;
        
        //over 75 seconds
        if(run_time >=75)
            Achievements.over75Seconds();
        
    }



    //method to get the round max points for the round
    public int getRoundMax()
    {
        return roundMaxHeight;
    }

    //set unlocks for perks bought in the game: perk1 unlocks combos and perk2 unlocks frenzy
    public void SetUnlocks()
    {
        // A bought perk is consumed here. Reading 1 enables it for this match and stores 0, so
        // each purchase covers one match.
        if (Prefs.GetPerk1() == 1)
        {
            combosUnlocked = true;
            Prefs.SetPerk1(0);
        }
        else
            combosUnlocked = false;
        
        if (Prefs.GetPerk2() == 1)
        {
            frenzyUnlocked = true;
            Prefs.SetPerk2(0);
        }
        else
            frenzyUnlocked = false;
        
        CalculateBoostMultiplier();
    }


    //manage velocity of the game body, the meat and the heart of the game practically, its update, per FixedUpdate execution
    //from the physics, everything function differently per situations where the game is and where the player is going
    //using a ton of conditional statements to count for the right stuff happening, normally the returned boost force is deduced
    public void Velocity()
    {
        if (scene.CurrentScene == SceneManage.Playing)
        {
            //when the player is boosted from powers, items or sort
            if(boostTime > 0)
            {
                player_height += boostValue * Time.deltaTime;
                boostTime -= Time.deltaTime;
            }
            else
            {
                boostTime = 0;
                boostValue = 0;
                
                //player speed reduced, does 1000 force affect to the vertical velocity reduction
                float speed_resistance = player_speed + 1000;
                
                //reduce player velocity towards -1000
                player_speed += -speed_resistance * Time.deltaTime;
                
                //limit player velocity to a minimum of -500 (-200 near the ground, 200 in frenzy)
                if (player_speed < -500)
                    player_speed = -500;
                // This runs after the -500 floor, so near the ground the limit tightens to -200.
                // The frenzy check comes last, so its floor of 200 overrides both.
                if (player_height < (300 * Ref.HEIGHT_F) && player_speed < -200)
                    player_speed = -200;
                if (frenzy && player_speed < 200)
                    player_speed = 200;
                
                //increase player height with the updated player vertical speed
                player_height += player_speed * Time.deltaTime;
            }
            
            //special boost
            if(injectingSpecialBoost)
            {
                // injectingSpecialBoost starts true with specialBoostTime 0, so the first Playing
                // tick switches it off unless a boost time was set.
                specialBoostTime -= Time.deltaTime;
                if (specialBoostTime <= 0)
                    injectingSpecialBoost = false;
                else
                    player_height += specialBoostValue * Time.deltaTime;
            }

            //use the highest player roundMaxHeight to define whether the player has come over the reward
            if (player_height > roundMaxHeight)
                roundMaxHeight = (int)player_height;
            
        }
        else if (scene.CurrentScene == SceneManage.Rising)
        {
            //rising speed and increase of player height
            
            if(player_speed < -100)//no falling
                player_speed = 100;
            // Speeds below -100 are replaced by +100, not clamped, so only a small downward speed
            // (-100 to 0) can lower the height here.
            player_height += player_speed * Time.deltaTime;
        }
        else if (scene.CurrentScene == SceneManage.Falling)
        {
            //falling counting in play
            
            if(fastfalling)//falling at a fast rate, or a slow rate?
                player_speed = totalFallSpeed;
            else
                player_speed = reducedFallSpeed;
                
            player_height += player_speed * Time.deltaTime;//calculate with speed and time passed 
            
            // Height is clamped to exactly 0, which the player_height == 0 check in FixedUpdate
            // needs before it calls Impact.
            if(player_height <= 0){
                player_height = 0;
                s_rocketLoop.Stop ();
                s_rocketWind.Stop ();
            }
            
            // Wind pitch rises by 0.2 per second of fast falling and is not reset here.
            if(fastfalling)
                s_rocketWind.pitch = s_rocketWind.pitch + Time.deltaTime*0.2f;
        }
    }
    
    //shows height on-screen indications
    //sets position and shows text from a object placed somewhere in the game
    public void showBoostText(int quant)
    {
        boostText.active = true;
        showingBoostText = true;
        boostText.text = "+" + quant;
        boostText.characterSize = 10 + comboExtra*1;
        Vector3 textPos = boostText.transform.position;
        textPos.x = GameObject.Find("Fist").transform.position.x;
        boostText.transform.position = textPos;
        textPos = boostText.transform.position;
        // Only x follows the fist; y is fixed at 2.5 lane heights above offsetY plus the lane
        // offset.
        textPos.y = Coords.offsetY() +  2.5f * Coords.getLaneHeight() + Coords.getLaneOffset();
        boostText.transform.position = textPos;
        if (powers.power3active)
            boostText.color = Color.red;
        else
            boostText.color = Color.white;
        // The size is 10 + comboExtra, then scaled by 1.5. For example, comboExtra 4 gives 21.
        boostText.characterSize = boostText.characterSize * 1.5f;
    }
    
    public void injectBoostSpecial()
    {
        //useless here
    }

    //boosted from utilities
    public void BoostNormal(float quant, float tempo)
    {
        if (powers.power3active)
            quant += quant;
        showBoostText((int)quant);
        float boostLeft = 0;
        if (boostTime > 0)
            boostLeft = boostTime * boostValue / Ref.HEIGHT_F;
        float boostSum = quant + boostLeft;
        boostTime = tempo;
        // Turns the combined boost into a per-second rate over the new duration. For example,
        // quant 200 and tempo 0.3 with nothing left over give 666.7 * HEIGHT_F per second, which
        // adds 200 * HEIGHT_F in total. The duration is replaced, not extended, so any carried
        // amount is also delivered within tempo.
        boostValue = boostSum/boostTime * Ref.HEIGHT_F;
    }

    //return felix to base and add boosts from celebrating from utility return and robot smash (v2)
    public void returnFelix(bool boost, int robotNum)
    {
        if(boost)//return for felix, take the boost and raise the height
            if (robotNum > 3)//robot number 4 for instance is a ComboBoost Robot, hold it disappear that fast and boost higher to the player
            {
                // Robot numbers above 3 give a speed floor of 1500 + 600 per combo and a boost of
                // 400 + 100 per combo and per comboExtra, over 0.6 + 0.4 per combo seconds. For
                // example, combo 2 with comboExtra 0 gives speed at least 2700 and 600 over 1.4 s.
                if(player_speed < 1500 + combo * 600)
                    player_speed = 1500 + combo * 600;
                // Bouncer clamps offsetF to 200, so this lifts felix no more than 200.
                BouncerOffsetAdd(400);
                BoostNormal(400 + combo * 100 + comboExtra*100, 0.6f + combo * 0.4f);
            }
            else//take the smashing boost as standard sequence
            {
                // A standard smash with combo 1 and comboExtra 0 gives speed at least 1050 and 250
                // over 0.5 s.
                if(player_speed < 750 + combo * 300)
                    player_speed = 750 + combo * 300;
                BouncerOffsetAdd(100);
                BoostNormal(200 + combo * 50 + comboExtra*50, 0.3f + combo * 0.2f );
            }
        
        // Felix returns whether or not a boost was given.
        felix.Return(boost);
    }
    
    //initiate a framzy
    public void StartFrenzy()
    {
        frenzyTime = frenzyDuration;//change the time of the frenzy (how long the frenzy should spork, if to be reset)
        frenzy = true;//turn it true, dah :]
        // Velocity keeps the speed at or above 200 during the frenzy, so this launch is never cut
        // to a fall.
        player_speed = 4000;
        //darkness 0.2 to the scene
        scene.FlashBlack(0.2f,0.6f, true, true);
        // This must be set before AdjustRound, which reads scene.frenzy to pick the 0.1 s delay.
        scene.frenzy = true;//frenzy to true -> again multiple checkup (the frenzy verification is needed throughout the whole code in some extent)
        AdjustRound();//the frenzy's shorter round delay
        GameObject[] pipelist = GameObject.FindGameObjectsWithTag("pipe");
        foreach (var pipe in pipelist){//for each pipe, flash the pipes (lit them in red?)
                Scrolling scroll = (Scrolling)pipe.GetComponent(typeof(Scrolling));
                scroll.Flash();
        }
        
        Achievements.frenzyIn();//frenzy come in
        
        if (run_time < 5)//use the time to determine if the player has met the achievement
            Achievements.frenzyLessThan5();
    }
    
    //end the frenzy
    public void EndFrenzy()
    {
        // The end sound plays only if a frenzy was running. The rest always runs, since FallPrep
        // calls this unconditionally.
        if (frenzy)
            s_FrenzyEnd.Play();
        
        frenzy = false;//turn the frenzy off
        Combo(0);//tell the function to empty the combo
        comboTime = 0;//time of the combo is 0
        scene.SetDarkness(0);//de-darken the scene
        scene.FlashBlack(0.4f,0.6f, true, false);//unflash the pipes
        // This is cleared before AdjustRound so that it picks the 0.2 s delay.
        scene.frenzy = false;//turn the function off
        AdjustRound();//back to the normal round delay
        //flash the pipes off in the pipes pool
        GameObject[] pipelist = GameObject.FindGameObjectsWithTag("pipe");
        foreach (var pipe in pipelist){
            Scrolling scroll = (Scrolling)pipe.GetComponent(typeof(Scrolling));
            scroll.NoFlash();
        }
        
        guiPlay.resetScrap();//restart the height bar and animations
        
        timeSinceFrenzy = 0;//time since the frenzy ended
        Achievements.frenzyOut ();//frenzy achievement tracking
    }
    
    //public function for out of the game "reset" - be again
    public void Restart()
    {
        // Only the match state is reset here; combo, frenzy, scrap and boost values are not
        // touched.
        fallhold = false;
        fallprep = false;
        counting = false;
        falling = false;
        player_height = 0;
        player_speed = 0;
        run_time = 0;
        canSpawn = true;
        offsetF = 0;//flying felix height offset
        offsetM = 0;//matrix with the trees height (nhumbers) offset
        ended = false;//a new match has not ended
        roundMaxHeight = 0;//nor reached any height yet
        // This undoes the +100 that Fall adds to the bounce target.
        BouncerFelixPos(Ref.FELIXNORM );//define highest bouncing up
    }
    
    //fetch ups and downs, extra adjustments from items, using volatile values and different ways of boosting at the end of a game
    public void CalculateBoostMultiplier()
    {
        // This starts at 1 and adds each owned glove's bonus, plus ACHIEVE_MULT for each earned
        // achievement not still marked new. For example, gloves adding 0.25 and 0.5 plus one
        // achievement at 0.1 give 1.85. It is rebuilt from scratch, so calling it again does not
        // stack.
        multiplier = 1;
        if (Prefs.GetDiyFistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FISTDIY];
        }
        if (Prefs.GetBearFistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FISTBEAR];
        }
        if (Prefs.GetAstroFistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FISTASTRO];
        }
        if (Prefs.GetZombieFistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FISTZOMBIE];
        }
        if (Prefs.Get6FistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FIST6];
        }
        if (Prefs.Get7FistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FIST7];
        }
        if (Prefs.Get8FistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FIST8];
        }
        if (Prefs.Get9FistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FIST9];
        }
        if (Prefs.Get10FistPurchased())
        {
            multiplier += Ref.GLOVEMULTS[Ref.FIST10];
        }
        if (Prefs.GetAchievement1() == 1 && Achievements.newAchievements[1] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement2() == 1 && Achievements.newAchievements[2] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement3() == 1 && Achievements.newAchievements[3] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement4() == 1 && Achievements.newAchievements[4] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement5() == 1 && Achievements.newAchievements[5] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement6() == 1 && Achievements.newAchievements[6] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement7() == 1 && Achievements.newAchievements[7] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement8() == 1 && Achievements.newAchievements[8] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement9() == 1 && Achievements.newAchievements[9] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement10() == 1 && Achievements.newAchievements[10] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement11() == 1 && Achievements.newAchievements[11] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement12() == 1 && Achievements.newAchievements[12] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement13() == 1 && Achievements.newAchievements[13] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement14() == 1 && Achievements.newAchievements[14] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement15() == 1 && Achievements.newAchievements[15] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
        if (Prefs.GetAchievement16() == 1 && Achievements.newAchievements[16] == 0)
        {
            multiplier += Ref.ACHIEVE_MULT;
        }
    }
    
    //method for jumping, boost player, through utilities in the game and Felix's smashes (Robots which initiate a boost)
    public void Jump()
    {
        float level = bar.CheckLevel();//the length of the level to use as variables
        scene.CallJumpAnimation((int)level);//jump to the top
        BouncerSuspend();//stop the bouncing
        // For example, level 7 with multiplier 1.5 gives (4000 + 2000) * 1.5 = 9000, and level 14,
        // the full bar, gives 8000 * multiplier. Activate reads this static value, so Jump must
        // run first for the launch to use this level.
        ini_speed = (4000 + ((level/14) * 4000) ) *multiplier;//player speed increased (increasing force, getting higher up to the sky)
        
        //using the values, verify whether the leveling stop value means a perfect practice, or a failed one for the achievements
        if (level == 14)
            Achievements.perfectLaunch();
        else 
            Achievements.failedLaunch();
    }
    
    //function for the impact and game end
    public void Impact()
    {
        guiPlay.FallOff ();
        FallFX.Stop ();
        s_rocketLoop.Stop();
        s_rocketWind.Stop();
        starspawner.Deactivate ();//if player has picked up any stars, ignore them when the player has already won
        scene.SetDarkness (0);//undarken on the game over screen
        falling = false;//the falling is over
        counting = false;//match ended so stop counting
        // Impact types 1..4 each pick an animation, and other values play none.
        if (impactType == 1)
            ((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallImpactAnimation();
        else if(impactType == 2)
            ((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallImpact2Animation();
        else if(impactType == 3)
            ((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallImpact3Animation();
        else if(impactType == 4)
            ((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallImpact4Animation();
        
        // The best height is stored in raw units and submitted through the page call in display
        // units, divided by HEIGHT_F.
        if(roundMaxHeight > Prefs.GetBestHeight()) {//best height management
            Prefs.SetBestHeight(roundMaxHeight);
        
            int temp = (int)(roundMaxHeight/Ref.HEIGHT_F);
            Application.ExternalCall ("kongregate.stats.submit", "Highscore", temp);
        }

    }
    
    //public function for the falling requirement, the final trigger is hit to make the client be able to finish the game
    //this function handles the falling preparation, its animations and the sequence from the game
    //its called with words like Prep and called "Falling when the call is made
    public bool FallPrep()
    {
        ((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallFallPrepAnimation();
        EndFrenzy ();//one way or another, the frenzy ends for the FallPrep, if not, it's anticipating the game a bit too much, at least the player will get a little of the frenzy
        combo = 0;//set the combo to zero for the falling
        spawner.removeMatrix();//destroy the matrix to pile new tiles (pipes)
        felix.FallPrep();//call felix to fly up-ish
        fallprep = true;//turn it true for the game's behaviour
        s_fallPrep.Play();//prepare it for launch
        s_themeGame1.Stop();s_themeGame2.Stop();s_themeGame3.Stop(); s_themeGame4.Stop();//stop all of the music themes
        // reachedHeight takes the height in display units.
        Achievements.reachedHeight((int)(player_height/Ref.HEIGHT_F)); 
        // This always returns false.
        return false;
    }
    
    //anouncing the fall of the game, ready to prepare the cash register
    public void Fall()
    {
        ((SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage))).CallFallingAnimation();//call the falling animations
        fallhold = false;//no holding anymore
        falling = true;//obvious game mode, falling
        // Fall speed is a quarter of the height, then clamped between -FALLMAXSPEED and
        // -FALLMINSPEED. For example, height 8000 gives -2000 before clamping.
        player_speed = -player_height/4;//how the mode calculates the falling speed, by a divisor of the player's height, logically, just made on the way yes
        if(player_speed < -Ref.FALLMAXSPEED)
            player_speed = -Ref.FALLMAXSPEED;//pushing the maximum speed for the lying fall down
        if(player_speed > -Ref.FALLMINSPEED)//pushing the minimum speed for 
            player_speed = -Ref.FALLMINSPEED;
        totalFallSpeed = player_speed;//assigning speed
        // Slow falling uses a fifth of the fall speed. For example, -2000 gives -400.
        reducedFallSpeed = player_speed/5;//assigning a 5-factorized speed for slow falling
        float min_bright = 0.3f;
        float max_bright = 0.9f;//maximum and minimum bright
        
        //calculate speed factors, bright factors and the scene darkness the player should suffer from falling
        speed_factor = ((-1 * player_speed) - Ref.FALLMINSPEED)/(Ref.FALLMAXSPEED - Ref.FALLMINSPEED);
        float  bright_factor = min_bright + speed_factor * (max_bright - min_bright);
        scene.SetDarkness(bright_factor);
        
        DecideImpact();//choose the impact
        felix.Fall (speed_factor);//running felix to the bottom
        // The bounce target and felix both move up by 100 so they stay in step. Restart resets
        // bouncerFelix to FELIXNORM, which undoes this.
        BouncerFelixAddPos(100);
        Vector3 felixPos = felix.gameObject.transform.position;
        felixPos.y = felixPos.y + 100;
        felix.gameObject.transform.position = felixPos;//move felix up by 100
        
        s_fallPrep.Stop ();//stop the fall preparation sound
        s_alarm.Stop ();//stop the alarm
        
        s_rocketFall.Play ();//idle loop
        s_rocketWind.Play ();//wind loop
        
        // Fist values 0..9 each pick a loop. Any other value keeps whichever loop was last
        // assigned.
        int fist = Prefs.GetActiveFist();//get the active item
        
        //get the respective audioSource for the falling state to be played, one rocket loop for each glove

        if(fist == 0)//the diy glove
            s_rocketLoop = s_rocketLoop0;
        else if(fist == 1)//go around the rest :]
            s_rocketLoop = s_rocketLoop1;
        else if(fist == 2)
            s_rocketLoop = s_rocketLoop2;
        else if(fist == 3)
            s_rocketLoop = s_rocketLoop3;
        else if(fist == 4)
            s_rocketLoop = s_rocketLoop4;
        else if(fist == 5)
            s_rocketLoop = s_rocketLoop5;
        else if(fist == 6)
            s_rocketLoop = s_rocketLoop6;
        else if(fist == 7)
            s_rocketLoop = s_rocketLoop7;
        else if(fist == 8)
            s_rocketLoop = s_rocketLoop8;
        else if(fist == 9)
            s_rocketLoop = s_rocketLoop9;

        //the sound play, bring it to the party
        s_rocketLoop.Play();//loop to be played
    }
    
    //impact decisions after the game is shot with the bullets, and the player hit the big uge target :]
    public void DecideImpact()
    {
        //check functions for the bonuses

        if ( roundMaxHeight/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[2]  && Prefs.GetLevel() >= Ref.UNLOCK_FRENZY)
            impactType = 2;
        else
            impactType = 1;

        // Later checks overwrite impactType, so the last matching milestone decides it, and tier 5
        // (type 4) wins over all. Each milestone writes its stored flag, so its special impact
        // happens once per save, and crossing several in one fall marks them all.
        if ( roundMaxHeight/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[3]  && Prefs.GetReachedTier3() <= 0  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTier3(1);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[4]  && Prefs.GetReachedTier4() == 0  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL2) {
            impactType = 3;
            Prefs.SetReachedTier4(1);
        }

        // The milestones from 70000 to 170000 display units, in steps of 10000, share one stored
        // counter. Each check passes only while the counter is below its own tens value, then
        // raises it to that value.
        if ( roundMaxHeight/Ref.HEIGHT_F >= 70000  && Prefs.GetReachedTens() < 7  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(7);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 80000  && Prefs.GetReachedTens() < 8  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(8);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 90000  && Prefs.GetReachedTens() < 9  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(9);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 100000  && Prefs.GetReachedTens() < 10  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(10);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 110000  && Prefs.GetReachedTens() < 11  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(11);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 120000  && Prefs.GetReachedTens() < 12  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(12);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 130000  && Prefs.GetReachedTens() < 13  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(13);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 140000  && Prefs.GetReachedTens() < 14  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(14);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 150000  && Prefs.GetReachedTens() < 15  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(15);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 160000  && Prefs.GetReachedTens() < 16  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(16);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= 170000  && Prefs.GetReachedTens() < 17  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1) {
            impactType = 3;
            Prefs.SetReachedTens(17);
        }

        if ( roundMaxHeight/Ref.HEIGHT_F >= Ref.HEIGHTLEVELS[5]  && Prefs.GetReachedTier5() == 0  && Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL3) {
            impactType = 4;
            Prefs.SetReachedTier5(1);
        }
    }
    
    //finger pressed on the scene while the falling is on-going: adds fall presses (rarely big ones) and starts the fast fall
    public void FallTouchYes()
    {
        if (scene.CurrentScene == SceneManage.Falling && FingerUp)
        {
            float rand = Random.value;
            //check probabilities
            int easy = 1;
            int regular = 100;
            int rare = 500;
            float prob = 0;

            // A press is worth 500 with a 0.6% chance above level 5, 100 with chance up to 3%
            // above level 2, and 1 otherwise. At levels 3 to 5 the lowest rolls also give 100, so
            // that chance is 3% there. The doubler doubles the result.
            if (rand <= 0.006f && player_level > 5 ) {
                prob = rare;
                s_bigPress3.Play ();
            } else if (rand <= 0.03f && player_level > 2 ) {
                prob = regular;
                s_bigPress2.Play ();
            } else {
                prob = easy;
                s_bigPress1.Play ();
            }
            
            if (scrap_doubler) prob = 2 * prob;
            fallPresses += (int)prob;//fall presses get added for different situations in the button pressing falling process
            guiPlay.popPresses(fallPresses);//show the presses on-screen
            // Only one press counts per touch, until FallTouchNo or the timeout sets FingerUp
            // again.
            FingerUp = false;//update fingerUp variable
            felix.FastFall ();
            // Effects start only on the first press. Later presses restart the 2 s fast-fall
            // window.
            if (fastfalling == false)
            {
                fastfalling = true;
                FallFX.Begin (speed_factor);
                ((TriggerBehaviour)GameObject.Find("Trigger").GetComponent(typeof(TriggerBehaviour))).blinkFast();
                guiPlay.FallOn(speed_factor);
            }
            else
                fastFallCounter = 0;
        }
    }
    
    //called when the player releases the screen while falling
    public void FallTouchNo()
    {
        if (scene.CurrentScene == SceneManage.Falling)
        {
            FingerUp = true;//update fingerUp variable
        }
    }
    
    public void FallTouchTimeout()
    {
        fastfalling = false;
        felix.SlowFall ();
        FallFX.Stop ();
        ((TriggerBehaviour)GameObject.Find("Trigger").GetComponent(typeof(TriggerBehaviour))).blinkSlow();
        guiPlay.FallOff();
        FingerUp = true;
    }
    
    //clear the stars collected this round
    public void clearStars()
    {
        stars = 0;
        
    }
    
    //pause for powers, sets the power timer and tells felix
    public void PowerPause()
    {
        // This holds the start time of the pause, not a countdown.
        powertimer = Time.time;
        powerpause = true;
        felix.powerpause = true;
    }
    
    //start counting the match and launch the player with the initial speed
    public void Activate()
    {
        // The speed is ini_speed as last set by Jump, or 7000 if Jump never ran.
        counting = true;
        player_speed = ini_speed;
    }
    
    //rebuild the matrix when the trigger is played
    public void TriggerPlay()
    {
        spawner.rebuildMatrix ();
    }
    
    //prepare and start the play: create the matrix, resume bouncing, check the coin doubler and unlocks
    public void StartPlay()
    {
        run_time = 0;
        spawner.createMatrix();
        BouncerResume();
        guiPlay.Phase2();
        checkCoinDoubler();
        SetUnlocks();
    }

    //randomize rounds of the play and gets the algorithm right for the next round
    public int Randomize(float cases)
    {
        float rand = Random.value;
        float prog = 0; 
        int r;
        for (r = 1; r <= cases; r++)
        {
            // This splits 0..1 into cases equal bins. For example, cases 4 and rand 0.3 return 2.
            // The result is 1..cases, and 0 comes back only if rand lies above every bin, as with
            // cases below 1.
            prog = r * (1/cases);
            if (rand <= prog)
            {
                return r;
            }
        }
        return 0;
    }

    //randomize game elements for the process and flow of the rounds
    public int Randomize(float cases, int exclude)
    {
        float rand = Random.value;
        float prog = 0;
        //set random value 1-8 and check until value is different from ex
        int r2 = exclude;
        // This redraws until the result differs from exclude. cases must allow another value,
        // since the loop only ends on one.
        while (r2 == exclude)
        {
            rand = Random.value;
            for (int r = 1; r <= cases; r++)
            {
                prog = r * (1/cases);
                if (rand <= prog)
                {
                    r2 = r;
                    break;
                }
            }
        }
        return r2;
    }
    
    //check hits for combo and add extra metres ;: also handling frenzy time extensions and the combo extra bonus
    public int HitCounter(int count)
    {
        // With combos locked nothing changes and the current combo is returned.
        if (combosUnlocked)
        {
            if ( !frenzy)
            {
                
                if (count == 4 )//a robot with coll like properties has been stroken
                {
                    if( timeSinceFrenzy < 1)
                    {
                        // A count-4 hit within 1 s after a frenzy ends adds 2. Setting
                        // timeSinceFrenzy to 10 allows that bonus only once per frenzy end.
                        Combo (combo + 2);
                        timeSinceFrenzy = 10;
                    }
                    else
                        Combo (combo + 1);
                    felix.combo = combo;
                    
                    // Darkness is 0.25 * combo / FRENZY_NUM, so it reaches 0.25 at the frenzy
                    // threshold.
                    scene.SetDarkness (0.25f * ((float)combo / Ref.FRENZY_NUM));
                    guiPlay.setCombo(combo);
                }
                else//otherwise reset the combo time
                {
                    // Any other count while combos are on only restarts the combo timer, which
                    // keeps the combo alive.
                    comboTime = 0;
                }
            }
            
            else//in frenzy, extend its time
            {
                // In frenzy, a hit adds 1.8 s for count 4 or more and 0.4 s otherwise, capped at
                // frenzyDuration (6 s).
                if( count >= 4 )
                {
                    frenzyTime = frenzyTime + 1.8f ;
                    trispawner.Show ();//show the trigger briefly
                }
                else
                {
                    frenzyTime = frenzyTime + 0.4f;
                }
                if (frenzyTime > frenzyDuration)
                    frenzyTime = frenzyDuration;
                
                if (count == 4) {//special hit counter
                    comboExtra++;
                    // comboExtra is capped at 15 below UNLOCK_SPECIAL3 and at 12 below
                    // UNLOCK_SPECIAL2. Otherwise it is not capped here.
                    if(comboExtra > 15 && Prefs.GetLevel() < Ref.UNLOCK_SPECIAL3)
                        comboExtra = 15;
                    if(comboExtra > 12 && Prefs.GetLevel() < Ref.UNLOCK_SPECIAL2)
                        comboExtra = 12;

                    guiPlay.Incentive(comboExtra);
                    
                }
            }
        }
        return combo;
    }
    
    //frenzy durations being the same for everything
    public float GetFrenzyDuration()
    {
        return frenzyDuration;
    }
    
    //combo procedures like reseting and inviting frenzies
    public void Combo(int n)
    {
        // Values above FRENZY_NUM leave combo unchanged and only restart the timer with a 3 s
        // window. Without frenzy unlocked, combo stays below FRENZY_NUM.
        if (n <= Ref.FRENZY_NUM) {
            if(frenzyUnlocked)
                combo = n;
            else{
                if(n < Ref.FRENZY_NUM)
                    combo = n;
            }
            comboTime = 0;
            // The combo window shrinks as combo grows: 5 s at 0 and 2.7 s at FRENZY_NUM. It is
            // computed from combo after the update, so when n is refused the old combo is used.
            comboDuration = 5 - (((float)combo) * 2.3f / Ref.FRENZY_NUM);
            AdjustRound();//adjust the round delay
            AdjustMusic();
        } else {
            comboTime = 0;
            comboDuration = 3;
        }
        
        //start frenzy if combo is valid
        if ( n == Ref.FRENZY_NUM && frenzyUnlocked)
        {
            // A frenzy starts only when n is exactly FRENZY_NUM and frenzy is unlocked.
            // AdjustMusic runs again after StartFrenzy.
            StartFrenzy();
            AdjustMusic();
        }
        
        // A reset also clears the frenzy hit bonus.
        if(n == 0)
            comboExtra = 0;
    }
    
    //adjust the music playing according to the combo, switching between the 4 theme tracks at the same position
    public void AdjustMusic()
    {
        // Only combo 0..3 switch tracks, and any other combo leaves the music as it is. Combo 0
        // restarts theme 1 from the beginning.
        if (combo == 0)
        {
            //play normal, other stops
            s_themeGame1.timeSamples = 0;
            s_themeGame1.Play();
            s_themeGame2.Stop();
            s_themeGame3.Stop();
            s_themeGame4.Stop();
        }
        else if (combo == 1)
        {
            //play initial combo
            s_themeGame2.timeSamples = s_themeGame1.timeSamples;
            // The position comes from the track one step below, which is the one playing when
            // combo rises by one, so the arrangement changes without jumping in time.
            s_themeGame1.Stop();
            s_themeGame2.Play();
            s_themeGame3.Stop();
            s_themeGame4.Stop();
        }
        else if (combo == 2)
        {
            //play second combo
            s_themeGame3.timeSamples = s_themeGame2.timeSamples;
            s_themeGame1.Stop();
            s_themeGame2.Stop();
            s_themeGame3.Play();
            s_themeGame4.Stop();
        }
        else if (combo == 3)
        {
            //play frentzy combo
            s_themeGame4.timeSamples = s_themeGame3.timeSamples;
            s_themeGame1.Stop();
            s_themeGame2.Stop();
            s_themeGame3.Stop();
            s_themeGame4.Play();
        }
    }
    
    //adjust round delay, shorter during a frenzy
    public void AdjustRound()
    {
        // The delay is 0.1 s in frenzy and 0.2 s otherwise, and felix gets 0.1 s more (0.2 or
        // 0.3).
        float delay = 0;
        if (scene.frenzy)
            delay = 0.1f;
        else
            delay = 0.2f;
        
        //change delay
        spawner.roundDelay = delay;
        felix.round(delay + 0.1f);
        roundDelay = delay;
    }
    
    //check whether the coin doubler was bought
    public void checkCoinDoubler()
    {
        // Without a biller, the previous doubler state is kept.
        if (Unibiller.biller != null)
        {
            if (Prefs.GetCD() == 1)
            {
                scrap_doubler = true;
            }
            else
                scrap_doubler = false;
        }
    }
    
    //start the scrap catching, answer the call of this machine
    public void caughtScrap(GameObject scrapIn)
    {
        ScrapBehaviour script_scrap = (ScrapBehaviour)scrapIn.GetComponent(typeof(ScrapBehaviour));//fetch value from game object
        if (scrap_doubler) {
            scrap+= 2;//if coin doubler is activated by the item, double the scrap for the little cash register comparison and calculations
        }else
            scrap++;//just increment if there is no coin doubler obviously
        script_scrap.Free();//stop the trail of the game scrap
        guiPlay.setScrap(scrap);//set the scrap on the screen along with every other extra applied to the scrap
        s_scrap.Play();//play the scrap sound
    }

    /*******************************************************************
     * bouncer - felix and his bouncing movement in frenzy
     * *****************************************************************/

    //smoothly move felix and the matrix towards their bouncing positions
    public void Bouncer()
    {
        if (bouncing)
        {//follow and refresh felix's position and the matrix location on the game screen
            
            // offsetF decays 100 per second and stays within 0..200.
            offsetF -= Time.deltaTime * 100;
            if (offsetF < 0)
                offsetF = 0;
            
            //limit and enhance the current offset to see it getting higher with the bounce
            offsetF = Mathf.Clamp(offsetF, 0, 200);
            
            //smooth callout to the functions and updates in the game
            float smoothTime = 0.1f;
            // yVelocity is zeroed on each call, so SmoothDamp carries no speed between ticks.
            float yVelocity = 0.0f;

            float felixY = Mathf.SmoothDamp(felix.gameObject.transform.position.y, bouncerFelix + offsetF, ref yVelocity, smoothTime);
            Vector3 felixPos = felix.gameObject.transform.position;
            felixPos.y = felixY;
            felix.gameObject.transform.position = felixPos;


            //the way points of height, very nice to match an offset that its very playable and match the full sequence of the games approach
            float fMax;
            if(scene.frenzy)
                fMax = 170;
            else
                fMax = 150;
                
            // Felix counts as home within 170 units of the target in frenzy and 150 otherwise,
            // provided no boost animation runs. isHome fires only on the change to home.
            if (Mathf.Abs(felixY - bouncerFelix) < fMax  && !felix.boostAnimation)
            {
                if (felixIsHome == false)
                    felix.isHome();
                felixIsHome = true;
            }
            else
                felixIsHome = false;
        }
        
        //bounce the matrix trees up
        offsetM -= Time.deltaTime * 250;//reduce offset
        // The matrix offset decays 250 per second within 0..100 and runs even while felix's
        // bouncing is suspended. A positive offset moves the matrix down from MATRIXNORM.
        offsetM = Mathf.Clamp(offsetM, 0, 100);
        float smoothTime2 = 0.01f;
        float yVelocity2 = 0.0f;
        float matrixY = Mathf.SmoothDamp(matrix.transform.position.y, Ref.MATRIXNORM - offsetM, ref yVelocity2, smoothTime2);
        Vector3 matrixPos = matrix.transform.position;
        matrixPos.y = matrixY;
        matrix.transform.position = matrixPos;
    }
    
    //set felix's bouncing position
    public void BouncerFelixPos(float pos)
    {
        bouncerFelix = pos;
    }

    //the bouncer but adding to the value of the felix position
    public void BouncerFelixAddPos(float pos)
    {
        bouncerFelix += pos;
    }
    
    //stopping the bouncing
    public void BouncerSuspend()
    {
        bouncing = false;
        // Clearing felixIsHome holds back FallPrep until Bouncer sees felix home again, which
        // needs BouncerResume first.
        felixIsHome = false;
    }

    //resume the bouncing
    public void BouncerResume()
    {
        bouncing = true;
    }
    
    //when hitting, bounce felix up, and the matrix too during a frenzy
    public void BouncerOffsetAdd(float off)
    {
        //matrix only bounces in frenzy, at half the offset
        if (frenzy)
            offsetM += off/2;
        
        //felix is jumping a lot on hits
        offsetF += off;
    }
    
}
