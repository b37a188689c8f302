/*
 * Runs a 4-lane by 3-row grid of pooled robots: it fills the grid, finds same-type groups in the
 * front row and in each lane, and explodes tagged groups when a lane is hit. GotContact is the
 * per-lane entry point: a grouped front robot goes through propagateBlock and explodeMatrix, while
 * an ungrouped one rotates its lane with switchMatrix and then lineMatrix regroups the grid. After
 * an explosion, Update waits roundDelay seconds and calls rebuildMatrix, which shifts survivors
 * forward, refills the gaps, retypes new robots through makePossible when hasLines finds nothing,
 * and regroups. Update also drives the hint timer and three timers that turn random robots
 * special. removeMatrix sets gameOver, which stops the round and hint logic in Update and turns
 * the grouping, switching and exploding methods into no-ops until Restart.
 */
using UnityEngine;

[System.Serializable]
public class RobotSpawner : MonoBehaviour {

	private ObjectPool pool;
	private HeightManage heightmanager;
	private SceneManage scenemanager;
	private float currentTimer;
	private UnityScript.Lang.Array waveRobots = new UnityScript.Lang.Array();
	
	
	public bool activated = true;
	public bool isdelay;
	
	/// <summary>
	/// Pending delayed-spawn settings, written by DelayedSpawn and zeroed by Restart.
	/// </summary>
	public float spawn_int;
	public int spawn_num;
	public int delay_position;
	public int spawn_type;
	public int targetNum;
	public bool canSpawn = true;
	
	/// <summary>
	/// Grid indexed [lane, row]: lanes 0 to 3 run left to right in x, and rows run 0 to 2. Row 2 is
	/// the front row that GotContact and Pop reach first, and pullUp shifts robots toward it. A
	/// null cell is a robot that was exploded and not yet replaced.
	/// </summary>
	public GameObject[,] matrix = new GameObject[4,3];
    public UnityScript.Lang.Array explodeStack = new UnityScript.Lang.Array();
	public float matrixpos = 0;
    ObjectPool explosionP;
    ObjectPool flashP;
    ObjectPool scrapP;
	
	bool gameOver = false;
	public float roundDelay;
    /// <summary>
    /// roundTime counts up while nextRound is set. explodeMatrix sets nextRound, and once roundTime
    /// reaches roundDelay Update calls rebuildMatrix and clears both.
    /// </summary>
    float roundTime = 0;
    bool nextRound = false;

    /// <summary>
    /// possibleStack holds the robots last returned by hasLines, or null. tipTimer waits 4 seconds
    /// before the first hint and 0.5 seconds between later ones.
    /// </summary>
    UnityScript.Lang.Array possibleStack = new UnityScript.Lang.Array();
    bool tipping = false;
    float tipTimer = 4f;
    /// <summary>
    /// Robots that pullUp spawned this round, kept so that makePossiblePhase2 retypes only those.
    /// </summary>
    UnityScript.Lang.Array spawnStack = new UnityScript.Lang.Array();

    AudioSource s_explode;
    AudioSource s_explodeSpecial;
    AudioSource s_explodeBase;
    AudioSource s_explodeBasePlus;
    AudioSource s_switch;
    AudioSource s_group;
    AudioSource s_matrixEnter;
    AudioSource s_gameTheme;

    FirstLineBehaviour FirstLine;
		
	/// <summary>
	/// Zeroes the special counters, arms the three special timers, and looks up sounds, pools and
	/// managers by scene object name. Each GameObject.Find must return an object, or the
	/// GetComponent call on its result throws.
	/// </summary>
	public void Start ()
	{
		colorStack[0] = 0;
		colorStack[1] = 0;
		colorStack[2] = 0;

		armSpecial1Timer();
		armSpecial2Timer();
		armSpecial3Timer();

        s_matrixEnter = (AudioSource)GameObject.Find("S_MatrixEnter").GetComponent(typeof(AudioSource));
        s_explode = (AudioSource)GameObject.Find("S_RoboExplode").GetComponent(typeof(AudioSource));
        s_explodeSpecial = (AudioSource)GameObject.Find("S_RoboSpecial").GetComponent(typeof(AudioSource));
        s_explodeBase = (AudioSource)GameObject.Find("S_RoboExplodeBase").GetComponent(typeof(AudioSource));
        s_explodeBasePlus = (AudioSource)GameObject.Find("S_RoboExplodeBasePlus").GetComponent(typeof(AudioSource));
        s_switch = (AudioSource)GameObject.Find("S_RoboSwitch").GetComponent(typeof(AudioSource));
        s_group = (AudioSource)GameObject.Find("S_RoboGroup").GetComponent(typeof(AudioSource));
        s_gameTheme = (AudioSource)GameObject.Find("GameTheme1").GetComponent(typeof(AudioSource));

        explosionP = (ObjectPool)GameObject.Find("ExplosionPool").GetComponent(typeof(ObjectPool));
        flashP = (ObjectPool)GameObject.Find("FlashPool").GetComponent(typeof(ObjectPool));
        scrapP = (ObjectPool)GameObject.Find("ScrapPool").GetComponent(typeof(ObjectPool));
        heightmanager = (HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage));
        scenemanager = (SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage));
        pool = (ObjectPool)GameObject.Find("RobotPool").GetComponent(typeof(ObjectPool));
		waveRobots.length = 3;

        powers = (PowersBehaviour)GameObject.Find("Powers").GetComponent(typeof(PowersBehaviour));
	}
	
	/// <summary>
	/// Calls Start first so lookups and timers are refreshed, then resets the grid, stacks and
	/// flags to a fresh round. Clearing gameOver re-enables the guarded methods, and clearing
	/// createdMatrix halts the special timers in Update until createMatrix runs again.
	/// </summary>
	public void Restart ()
	{
		Start();
		
		waveRobots = new UnityScript.Lang.Array();
		activated = true;
		isdelay = false;
		spawn_int = 0;
		spawn_num = 0;
		delay_position = 0;
		spawn_type = 0;
		targetNum = 0;
		canSpawn = true;
		matrix = new GameObject[4,3];
        explodeStack = new UnityScript.Lang.Array();
		matrixpos = 0;
		
		gameOver = false;
		roundTime = 0;

        possibleStack = new UnityScript.Lang.Array();
        tipping = false;
        tipTimer = 4f;

   		spawnStack = new UnityScript.Lang.Array();
		
		spawnSpecial1 = false;
		spawnSpecial2 = false;
		spawnSpecial3 = false;
		
		colorStack = new int[3];
		
		createdMatrix = false;
	}

	/// <summary>
	/// A special type unlocks only when the player level reaches its Ref threshold and its perk
	/// count is at least 1. The perks are then zeroed, so a perk counts only for the matrix being
	/// created; createMatrix calls this last.
	/// </summary>
	public void SetUnlocks()
	{
		if (Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL1 && Prefs.GetPerk3() >= 1)
			special1Unlocked = true;
		else
			special1Unlocked = false;
		
		if (Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL2 && Prefs.GetPerk4() >= 1)
			special2Unlocked = true;
		else
			special2Unlocked = false;
		
		if (Prefs.GetLevel() >= Ref.UNLOCK_SPECIAL3 && Prefs.GetPerk5() >= 1)
			special3Unlocked = true;
		else
			special3Unlocked = false;
		
		Prefs.SetPerk3(0);
		Prefs.SetPerk4(0);
		Prefs.SetPerk5(0);
	}

	/// <summary>
	/// Seconds left until each special type is requested. Update counts them down, and makeSpecial
	/// rearms one after it converts a robot.
	/// </summary>
	float special1Timer = 0;
	float special2Timer = 0;
	float special3Timer = 0;
	
	/// <summary>
	/// Set once a timer reaches zero. Cleared only when makeSpecial finds a robot of that type, so
	/// a request carries over to later frames while none exists.
	/// </summary>
	bool spawnSpecial1 = false;
	bool spawnSpecial2 = false;
	bool spawnSpecial3 = false;
	int[] colorStack = new int[3];

	bool createdMatrix;
	PowersBehaviour powers;
	bool special1Unlocked;
	bool special2Unlocked;
	bool special3Unlocked;
	
	/// <summary>
	/// Random.value lies in [0,1], so the timer falls between 7 and 37 seconds.
	/// </summary>
	public void armSpecial1Timer()
	{
		special1Timer = 7+(Random.value*30);
	}
	
	public void armSpecial2Timer()
	{
		special2Timer = 7+(Random.value*30);
	}
	
	public void armSpecial3Timer()
	{
		special3Timer = 7+(Random.value*30);
	}
	
	public void StopSpawning()
	{
		activated = false;
	}
	
	public void Update () 
	{	
		// Round rebuilds and hint tipping stop once removeMatrix sets gameOver.
		if (!gameOver)
		{
			if (nextRound)
			{
				roundTime += Time.deltaTime;
				if (roundTime >= roundDelay)
				{
					rebuildMatrix();
					nextRound = false;
					roundTime = 0;
				}
			}
	    	if (tipping)
	    	{
		    	tipTimer -= Time.deltaTime;
	    		if (tipTimer <= 0)
	    		{
		    		// After the first 4-second wait, hints repeat every half second until a block
		    		// hit in GotContact resets tipTimer to 4.
		    		ShowPossible();
	    			tipTimer = .5f;
	    		}
	    	}
	    }
		
		// Special timers run only after createMatrix, and they pause once frenzy is on with
		// run_time at 57 or above. makeSpecial is called every frame but acts only on requests
		// that are pending and unlocked.
		if (createdMatrix)
		if (heightmanager.run_time < 57 || !heightmanager.frenzy)
		{
			special1Timer -= Time.deltaTime;
			special2Timer -= Time.deltaTime;
			special3Timer -= Time.deltaTime;
		
			if (special1Timer <= 0)
				spawnSpecial1 = true;
			if (special2Timer <= 0)
				spawnSpecial2 = true;
			if (special3Timer <= 0)
				spawnSpecial3 = true;

			makeSpecial();
		}
	}

    /// <summary>
    /// Recomputes the candidates through hasLines rather than reusing possibleStack, so each tip
    /// matches the current grid.
    /// </summary>
    public void ShowPossible()
    {
        GameObject robot = null;
        possibleStack = hasLines();
        for (int i = 0; i <= possibleStack.length - 1; i++)
        {
            robot = possibleStack[i] as GameObject;
            RobotBehaviour robo = (RobotBehaviour)robot.GetComponent(typeof(RobotBehaviour));
            robo.Tip();
        }
    }

    /// <summary>
    /// Walks the lane from the front row (2) back to row 0 and pops the first robot that is not
    /// already popped; a grouped robot pops its whole group through PropagatePop. Returns false
    /// when every robot in the lane is popped or absent. Example: row 2 popped and row 1 not, so
    /// row 1 is popped and true is returned.
    /// </summary>
    public bool Pop(int lane)
    {
        RobotBehaviour roboB = null;
        for (int j=2;j>-1;j--)
        {
            if (matrix[lane, j] != null)
            {
                roboB = (RobotBehaviour)matrix[lane, j].GetComponent(typeof(RobotBehaviour));
                if (!roboB.popped)
                {
                    if (roboB.block != 0)   // Propagate block
                        PropagatePop(roboB.block);
                    else                                // Pop individual
                        PopRobot(roboB);
                    return true;
                }
            }
        }
        return false;
    }

    public void PopRobot(RobotBehaviour roboB)
    {
        roboB.Pop();
    }

    /// <summary>
    /// Pops every grid robot whose block id equals block. Id 0 means no group, and both callers
    /// pass only nonzero ids.
    /// </summary>
    public void PropagatePop(int block)
    {
        RobotBehaviour roboB = null;
        for (int i = 0;i<4;i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (matrix[i, j] != null)
                {
                    roboB = (RobotBehaviour)matrix[i, j].GetComponent(typeof(RobotBehaviour));
                    if (block == roboB.block)
                        PopRobot(roboB);
                }
            }
        }
    }

    /// <summary>
    /// Unpops every robot still in the grid.
    /// </summary>
    public void ClearPop()
    {
        RobotBehaviour roboB = null;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (matrix[i, j] != null)
                {
                    roboB = (RobotBehaviour)matrix[i, j].GetComponent(typeof(RobotBehaviour));
                    roboB.Unpop();
                }
            }
        }
    }
	
	/// <summary>
	/// Takes a pooled robot, parents it under the Matrix object, and gives it a random type from 1
	/// to 3 and its grid indices before it plays its entrance. begin is true for the initial fill
	/// and false for refills. Screen coordinates are not set here, and the caller stores the robot
	/// in matrix.
	/// </summary>
	public GameObject SpawnInstantRobot (int posX, int posY, bool begin)
	{
        GameObject newRobo = pool.GetRobotForUse();
        newRobo.transform.parent = GameObject.Find("Matrix").transform;
		
        int value = Randomize(3);
		((RobotBehaviour)newRobo.GetComponent(typeof(RobotBehaviour))).posX = posX;
		((RobotBehaviour)newRobo.GetComponent(typeof(RobotBehaviour))).posY = posY;

		((RobotBehaviour)newRobo.GetComponent(typeof(RobotBehaviour))).MakeType(value);
		((RobotBehaviour)newRobo.GetComponent(typeof(RobotBehaviour))).Play(begin, heightmanager.combo);

		((RobotBehaviour)newRobo.GetComponent(typeof(RobotBehaviour))).Activate();
		return newRobo;
	}
	
	/// <summary>
	/// Maps lane i and row j to screen coordinates. Lanes step by lane width from the left edge,
	/// rows step by lane height from offsetY plus the lane offset, and each type adds its own
	/// offset from Ref.ROBOOFFSET.
	/// </summary>
	public Vector2 GetRobotPos (int i, int j, int type)
	{
		float x = (Coords.getEdgeLeft())+Ref.ROBOOFFSET[type][0]+(i*Coords.getLaneWidth());
		float y = Coords.offsetY()+Ref.ROBOOFFSET[type][1]+(j*Coords.getLaneHeight())+Coords.getLaneOffset();

		return new Vector2(x,y);
	}
	
	/// <summary>
	/// Animates the robot toward its target cell and records both the screen coordinates and the
	/// grid indices on it. The matrix array is not touched here, so callers assign the cell
	/// themselves.
	/// </summary>
	public void moveTo(int sourceX, int sourceY, int toX, int toY, GameObject robo)
	{
		RobotBehaviour roboB = (RobotBehaviour)robo.GetComponent(typeof(RobotBehaviour));
		Vector2 newPosition = GetRobotPos(toX,toY,roboB.type);
		roboB.moveTo(newPosition.x,newPosition.y);
		
		roboB.coordX = newPosition.x;
		roboB.coordY = newPosition.y;
		roboB.posX = toX;
		roboB.posY = toY;
	}
	
	/// <summary>
	/// Rotates the lane one step: the front robot goes to the back and the others move forward.
	/// Example: rows 0,1,2 holding A,B,C become C,A,B. The lead is saved first because slot 2 is
	/// overwritten, and each moveTo reads its source slot before the next line reassigns it.
	/// </summary>
	public void switchMatrix(RobotBehaviour roboB)
	{
		if (!gameOver)
		{
			int currentLane = roboB.posX;
			GameObject lead = matrix[currentLane,2];
	
			matrix[currentLane,2] = matrix[currentLane,1];
	 		moveTo(currentLane,1,currentLane,2,matrix[currentLane,1]);
	
			matrix[currentLane,1] = matrix[currentLane,0];
			moveTo(currentLane,0,currentLane,1,matrix[currentLane,0]);

			matrix[currentLane,0] = lead;
			moveTo(currentLane,2,currentLane,0,lead);
			
			roboB.Bounce();
		}
	}
	
	public void Retreat(float speed)
	{
		
	}
		
	/// <summary>
	/// Only Ref.DELAYED_STAT picks a lane, and Randomize(3) gives a lane from 1 to 3.
	/// </summary>
	public void DelayedSpawn (int number, float interval, int type)
	{
		isdelay = true;
		spawn_int = interval;
		spawn_num = number;
		spawn_type = type;
		
		if (type == Ref.DELAYED_STAT)
		delay_position = Randomize(3);
	}
	
	/// <summary>
	/// Splits [0,1] into equal slices and returns the first slice number whose upper bound reaches
	/// x, giving 1 to cases for whole-number cases. Example: cases 3 and x 0.5; 1/3 is below 0.5
	/// and 2/3 is not, so 2 is returned.
	/// </summary>
	public int Randomize (float cases)
	{
		float x = Random.value;
		float temp = 0;
		
		for (int i=1;i<=cases;i++)
		{
			temp = i*(1/cases);
			if (x <= temp)
			return i;
		}
		
		// Reached when cases is not a whole number and x lies above the last bound, for example
		// cases 2.5 with x 0.9, where the loop stops at bound 0.8.
		return 0;
	}

	    /// <summary>
	    /// Uses the same slicing as Randomize(cases) but redraws until the result differs from
	    /// exclude; an exclude outside the range returns the first draw. When exclude lies in
	    /// 1..cases, cases must be at least 2 for any draw to differ.
	    /// </summary>
	    public int Randomize(float cases, int exclude)
    {
        float x = Random.value;
        float temp = 0;
        int newValue = exclude;

        while (newValue == exclude)
        {
            x = Random.value;
            for (int i = 1; i <= cases; i++)
            {
                temp = i * (1 / cases);
                if (x <= temp)
                {
                    newValue = i;
                    break;
                }
            }
        }

        return newValue;
    }
	
	/// <summary>
	/// Handles a hit on the lane's front robot, so matrix[lane,2] must be filled.
	/// </summary>
	public void GotContact(int lane)
	{
		int combo;
		RobotBehaviour roboB = (RobotBehaviour)matrix[lane,2].GetComponent(typeof(RobotBehaviour));
	    // A grouped front robot explodes its whole group. Tagging and the hint reset come before
	    // explodeMatrix, which acts only on tagged robots.
	    if (roboB.block != 0)
	    {
	    	tipTimer = 4f;
	       	roboB.tagged = true;

            // The type is read before explodeMatrix frees the robot, for the Ref.ROBO2 achievement
            // check.
            int blastColor = roboB.type;

        	propagateBlock(roboB);
	       	combo = explodeMatrix();
	        heightmanager.HitCounter(combo);
	        heightmanager.returnFelix(true, combo);
	        
	        // combo is the number of robots freed: 3 or fewer plays the base sound, and more plays
	        // the stronger one, for example 4 for a full front-row group.
	        if (combo <= 3)
	        	s_explodeBase.Play();
	    	else
	    		s_explodeBasePlus.Play();
	    		
	        s_explode.Play();
	        
	        Achievements.robotSmashed(combo);
	        if (blastColor == Ref.ROBO2) Achievements.smashedBlues(combo);
	        else Achievements.smashedNotBlues();
	    } 
	    else
	    {
            ((FirstLineBehaviour)GameObject.Find("HighLights").GetComponent(typeof(FirstLineBehaviour))).DeactivateRelated(lane);
	    	// Ungrouped path: after the lane's highlights are dropped, the lane rotates, then
	    	// groups and highlights are recomputed for the new order.
	    	s_switch.Play();
	    	heightmanager.returnFelix(false, 0);
	    	switchMatrix(roboB);
	    	lineMatrix();
	    	highlightMatrix();
	    }
	}
	
	/// <summary>
	/// Tags every robot that shares roboB's nonzero block id and zeroes its delay, so the group
	/// explodes together. A zero id tags nothing.
	/// </summary>
	public void propagateBlock(RobotBehaviour roboB)
	{
		if (!gameOver)
		{
			int block = roboB.block;
			RobotBehaviour robo = null;
	
			for (int i = 0;i<4;i++)
			{
				for (int j = 0; j < 3; j++)
				{
					if (matrix[i,j] != null)
					{
						robo = (RobotBehaviour)matrix[i,j].GetComponent(typeof(RobotBehaviour));
						if (robo.block == block && block != 0)
						{
							robo.tagged = true;
							robo.delay = 0;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Flood-fills from roboB into left, right, up and down neighbours of the same type, tagging
	/// each one and giving it a delay 0.1 s larger than its parent's. A neighbour in the same
	/// nonzero block keeps the parent's delay. Tagging before recursing stops cycles. Example: from
	/// delay 0, a same-type neighbour gets 0.1 and its own neighbour gets 0.2, unless they share a
	/// block.
	/// </summary>
	public void propagate(RobotBehaviour roboB, float delay)
	{
		if (!gameOver)
		{
			float k = .1f;
			int posi = roboB.posX;
			int posj = roboB.posY;
			RobotBehaviour neighbour = null;
			
			delay += k;
			// go left
			if ((posi-1) >= 0 && matrix[posi-1,posj] != null)
			{
				neighbour = (RobotBehaviour)matrix[posi-1,posj].GetComponent(typeof(RobotBehaviour));
				if (!neighbour.tagged && roboB.type == neighbour.type)
				{
					neighbour.tagged = true;
					if (roboB.block == neighbour.block && roboB.block != 0)
						neighbour.delay = delay-k; 
					else
						neighbour.delay = delay;
					propagate(neighbour,neighbour.delay);
				}
			}
			// go right 
			if ((posi+1) <= 3 && matrix[posi+1,posj] != null)
			{
				neighbour = (RobotBehaviour)matrix[posi+1,posj].GetComponent(typeof(RobotBehaviour));
				if (!neighbour.tagged && roboB.type == neighbour.type)
				{
					neighbour.tagged = true;
					if (roboB.block == neighbour.block && roboB.block != 0)
						neighbour.delay = delay-k; 
					else
						neighbour.delay = delay;
					propagate(neighbour,neighbour.delay);
				}
			}
			// go up
			if ((posj-1) >= 0 && matrix[posi,posj-1] != null)
			{
				neighbour = (RobotBehaviour)matrix[posi,posj-1].GetComponent(typeof(RobotBehaviour));
				if (!neighbour.tagged && roboB.type == neighbour.type)
				{
					neighbour.tagged = true;
					if (roboB.block == neighbour.block && roboB.block != 0)
						neighbour.delay = delay-k; 
					else
						neighbour.delay = delay;
					propagate(neighbour,neighbour.delay);
				}
			}
			// go down
			if ((posj+1) <= 2 && matrix[posi,posj+1] != null)
			{
				neighbour = (RobotBehaviour)matrix[posi,posj+1].GetComponent(typeof(RobotBehaviour));
				if (!neighbour.tagged && roboB.type == neighbour.type)
				{
					neighbour.tagged = true;
					if (roboB.block == neighbour.block && roboB.block != 0)
						neighbour.delay = delay-k; 
					else
						neighbour.delay = delay;
					propagate(neighbour,neighbour.delay);
				}
			}	
		}
	}
	
	/// <summary>
	/// Frees every tagged robot and empties its cell, returning how many were freed; untagged
	/// robots get a shockwave instead. Setting nextRound makes Update call rebuildMatrix after
	/// roundDelay to refill the empty cells. Returns 0 without acting once gameOver is set.
	/// </summary>
	public int explodeMatrix()
	{
		if (!gameOver)
		{	    
		    int combo = 0;
	    
		    for (int i=0;i<4;i++)
		    {
		        for (int j=0;j<3;j++)
		        {
		            if (matrix[i,j] != null)
		            {
		                RobotBehaviour roboB = (RobotBehaviour)matrix[i,j].GetComponent(typeof(RobotBehaviour));
		                
		                if (roboB.tagged)
		                {			                
			                // Scrap drops in scene frenzy or for groups larger than 3, such as a
			                // four-robot front row. A special robot also boosts height and
			                // activates the power of its type.
			                if (scenemanager.frenzy || roboB.blocksize > 3)
                                DropParts(matrix[i, j]);
		                    if (roboB.special)
		                    {
		                    	heightmanager.injectBoostSpecial();
                                powers.activate(roboB.type);
		                	}
                            // MakeBlast reads the robot's position and sprite, so it runs before
                            // Free.
                            MakeBlast(roboB);
                            ((FirstLineBehaviour)GameObject.Find("HighLights").GetComponent(typeof(FirstLineBehaviour))).DeactivateRelated(i);
		                    roboB.Free();
		
		                    matrix[i,j] = null;
		                    combo++;
		                }
                        else
		                {
			                roboB.Shockwave(heightmanager.combo);
		                }
		            }
		        }
		    }
		    explodeStack.Clear();
		    nextRound = true;
		    return combo;
		}
		else
			return 0;
		
	}

	/// <summary>
	/// Removes one robot outside a group hit. lineMatrix then meets the empty cell, so it only
	/// resets every block id to 0 and forms no group until the cell is filled.
	/// </summary>
	public void ExplodeSingle(GameObject robo)
	{
		RobotBehaviour roboB = (RobotBehaviour)robo.GetComponent(typeof(RobotBehaviour));
		nullMatrix(roboB.posX,roboB.posY);

        MakeBlast(roboB);

        roboB.Free();
        lineMatrix();
	}
	
	/// <summary>
	/// Spawns 3 scrap pieces, or 5 in height-manager frenzy, at the centre of the robot's sprite,
	/// and gives each a spread target 150 units away. The angles start at 3.7699113 radians and
	/// step by 2.5132742/max, so 3 pieces sit about 0.838 radians apart. Each piece carries the
	/// robot's block id as sign.
	/// </summary>
	public void DropParts(GameObject robo)
	{
		int max;
		
		if (heightmanager.frenzy)
			max = 5;
		else
			max = 3;
		
		float newX;
		float newY;
        GameObject part = null;
		for (int i = 0; i < max; i++)
		{
            part = scrapP.GetRobotForUse();
            ScrapBehaviour scrap = (ScrapBehaviour)part.GetComponent(typeof(ScrapBehaviour));

            float posx = robo.transform.position.x + ((tk2dSprite)robo.transform.Find("Small_Robot").GetComponent(typeof(tk2dSprite))).GetBounds().size.x / 2;
            part.transform.position = new Vector3(posx, part.transform.position.y, part.transform.position.z);

			float posy = robo.transform.position.y + ((tk2dSprite)robo.transform.Find("Small_Robot").GetComponent(typeof(tk2dSprite))).GetBounds().size.y / 2;
            part.transform.position = new Vector3(part.transform.position.x, posy, part.transform.position.z);
      
                newX = part.transform.position.x + (150 * Mathf.Cos((3.7699113f + (2.5132742f / max) * i)));

                newY = part.transform.position.y + (150 * Mathf.Sin((3.7699113f + (2.5132742f / max) * i)));
            
                scrap.SPREADX = newX;
                scrap.SPREADY = newY;
			scrap.Activate(roundDelay);
			scrap.sign = ((RobotBehaviour)robo.gameObject.GetComponent(typeof(RobotBehaviour))).block;
		}
	}
	
	/// <summary>
	/// Places a pooled explosion at the sprite centre (position plus half the bounds), moves it to
	/// explosion depth, marks it special when the robot is, and plays the frenzy or normal
	/// animation for the robot's type.
	/// </summary>
	public void MakeBlast(RobotBehaviour robo)
	{
        GameObject explosion = explosionP.GetRobotForUse();
        ExplosionBehaviour blast = (ExplosionBehaviour)explosion.GetComponent(typeof(ExplosionBehaviour));

        tk2dAnimatedSprite robotSprite = (tk2dAnimatedSprite)robo.transform.Find("Small_Robot").GetComponent(typeof(tk2dAnimatedSprite));

        float posx = robo.transform.position.x + robotSprite.GetBounds().size.x / 2;
        explosion.transform.position = new Vector3(posx, explosion.transform.position.y, explosion.transform.position.z);

        float posy = robo.transform.position.y + robotSprite.GetBounds().size.y / 2;
        Vector3 pos = explosion.transform.position;
        pos.y = posy;
        explosion.transform.position = pos;

        pos = explosion.transform.position;
        pos.z = Coords.zExplosion;
        explosion.transform.position = pos;

        if (robo.special)
            blast.makeSpecial();

        if (scenemanager.frenzy)
            blast.PlayFrenzy(robo.type);
        else
            blast.PlayNormal(robo.type);
	}
	
	/// <summary>
	/// Fills all 12 cells with entering robots. Outside the tutorial it makes a line available and
	/// starts hinting; in tutorial mode it applies the fixed forceMatrix layout and swaps to the
	/// tutorial GUI.
	/// </summary>
	public void createMatrix()
	{
		for (int i = 0;i<4;i++)
		{
			for (int j = 0; j<3; j++)
			{
				matrix[i,j] = SpawnInstantRobot(i,j,true);
			}
		}
		
		if (Prefs.GetTutorial() == 0)
		{
			if (hasLines() == null)
			{
				// The cast truncates, so val is 1 or 2, and 3 only when value is exactly 1. Giving
				// lanes 1 to 3 one type in row 0 lets the lane scan in hasLines find a three-lane
				// run.
				int val = (int)(1+Random.value*2);
				((RobotBehaviour)matrix[1,0].GetComponent(typeof(RobotBehaviour))).MakeType(val);
				((RobotBehaviour)matrix[2,0].GetComponent(typeof(RobotBehaviour))).MakeType(val);
				((RobotBehaviour)matrix[3,0].GetComponent(typeof(RobotBehaviour))).MakeType(val);
			}
			
			lineMatrix();
			possibleStack = hasLines();
            tipping = true;
		}
		else
		{
			forceMatrix();
			((GuiTutorial)GameObject.Find("GUI").GetComponent(typeof(GuiTutorial))).enabled = true;
			((GUIPlay)GameObject.Find("GUI").GetComponent(typeof(GUIPlay))).enabled = false;
		}
		
		s_matrixEnter.Play();
		s_gameTheme.Play();

        // Enables the special timers in Update. SetUnlocks runs after this, reading and then
        // zeroing the perks.
        createdMatrix = true;

        SetUnlocks();
	}

	/// <summary>
	/// Sends every robot off with Retreat and empties the grid and highlights. It then sets
	/// gameOver and clears createdMatrix, halting rebuilds, hints and special timers until Restart.
	/// </summary>
	public void removeMatrix()
	{

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (matrix[i, j] != null)
                {
                    ((RobotBehaviour)matrix[i, j].GetComponent(typeof(RobotBehaviour))).Retreat();
                    matrix[i, j] = null;
                }
            }
        }

        DisableHighlightMatrix();
        
		gameOver = true;
		createdMatrix = false;
	}
	
	/// <summary>
	/// Overwrites the types of all 12 robots with a fixed tutorial layout; createMatrix must have
	/// filled every cell first.
	/// </summary>
	public void forceMatrix()
	{
		((RobotBehaviour)matrix[0,2].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO2);
		((RobotBehaviour)matrix[0,1].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO2);
		((RobotBehaviour)matrix[0,0].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO2);
		((RobotBehaviour)matrix[1,2].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO1);
		((RobotBehaviour)matrix[1,1].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO3);
		((RobotBehaviour)matrix[1,0].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO1);
		((RobotBehaviour)matrix[2,2].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO3);
		((RobotBehaviour)matrix[2,1].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO1);
		((RobotBehaviour)matrix[2,0].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO1);
		((RobotBehaviour)matrix[3,2].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO2);
		((RobotBehaviour)matrix[3,1].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO2);
		((RobotBehaviour)matrix[3,0].GetComponent(typeof(RobotBehaviour))).MakeType(Ref.ROBO1);
	}
	
	public void nullMatrix(int i, int j)
	{
		matrix[i,j] = null;
	}
	
	/// <summary>
	/// Rebuilds groups from scratch: every robot's block id and size are reset, and no group forms
	/// while any cell is empty. Otherwise row 2 is checked for four, left three or right three of a
	/// type, then each lane for three of a type. Each group gets a fresh random id, and if any
	/// member is already popped the whole group is popped. The group sound plays when any group
	/// exists and stops otherwise.
	/// </summary>
	public void lineMatrix()
	{
		if (!gameOver)
		{
		    bool create = false;
		    
		    for (int i=0;i<=3;i++)
		    {
		        for (int j=0;j<=2;j++)
		        {
		            if (matrix[i,j] != null)
		            {
		                ((RobotBehaviour)matrix[i,j].GetComponent(typeof(RobotBehaviour))).block = 0;
		                ((RobotBehaviour)matrix[i,j].GetComponent(typeof(RobotBehaviour))).blocksize = 0;
		            }
		            else
		            {
		                create = true;
		            }
		        }
		    }
		    
		    if (!create)
		    {
		        float newBlock = 0;
		        RobotBehaviour r00 = null;
		        RobotBehaviour r10 = null;
		        RobotBehaviour r20 = null;
		        RobotBehaviour r30 = null;
		
		    	bool play = false;
		    	
		        // Runs once, for the front row only.
		        for (int j = 2; j <= 2; j++)
		        {
		            r00 = (RobotBehaviour)matrix[0,j].GetComponent(typeof(RobotBehaviour));
		            r10 = (RobotBehaviour)matrix[1,j].GetComponent(typeof(RobotBehaviour));
		            r20 = (RobotBehaviour)matrix[2,j].GetComponent(typeof(RobotBehaviour));
		            r30 = (RobotBehaviour)matrix[3,j].GetComponent(typeof(RobotBehaviour));
		            // Row ids fall between 1 and 3001.
		            newBlock = 1+Mathf.RoundToInt(Random.value*3000);
		            // Four is tried first, so the left-three and right-three cases apply only when
		            // all four don't match, and at most one row group forms.
		            if (r00.type == r10.type && r10.type == r20.type && r20.type == r30.type)  // First four
		            {   			
		                r00.block = (int)newBlock;
		                r10.block = (int)newBlock;
		                r20.block = (int)newBlock;
		                r30.block = (int)newBlock;
		                r00.blocksize = 4;
		                r10.blocksize = 4;
		                r20.blocksize = 4;
		                r30.blocksize = 4;
		                
		                play = true;

                        if (r00.popped)
                            PropagatePop((int)newBlock);
                        else if (r10.popped)
                            PropagatePop((int)newBlock);
                        else if (r20.popped)
                            PropagatePop((int)newBlock);
                        else if (r30.popped)
                            PropagatePop((int)newBlock);
                        
		
		            }
		            else if (r00.type == r10.type && r10.type == r20.type)                      // Leftward three
		            {
		                r00.block = (int)newBlock;
		                r10.block = (int)newBlock;
		                r20.block = (int)newBlock;
		                r00.blocksize = 3;
		                r10.blocksize = 3;
		                r20.blocksize = 3;
		                
		                play = true;

                        if (r00.popped)
                            PropagatePop((int)newBlock);
                        else if (r10.popped)
                            PropagatePop((int)newBlock);
                        else if (r20.popped)
                            PropagatePop((int)newBlock);
		            }
		            else if (r10.type == r20.type && r20.type == r30.type)                      // Rightward three
		            {
		                r10.block = (int)newBlock;
		                r20.block = (int)newBlock;
		                r30.block = (int)newBlock;
		                r10.blocksize = 3;
		                r20.blocksize = 3;
		                r30.blocksize = 3;
		                
		                play = true;

                        if (r10.popped)
                            PropagatePop((int)newBlock);
                        else if (r20.popped)
                            PropagatePop((int)newBlock);
                        else if (r30.popped)
                            PropagatePop((int)newBlock);
		            }
		        }
		
		        for (int i = 0; i <= 3; i++)
		        {
		            r00 = (RobotBehaviour)matrix[i,0].GetComponent(typeof(RobotBehaviour));
		            r10 = (RobotBehaviour)matrix[i,1].GetComponent(typeof(RobotBehaviour));
		            r20 = (RobotBehaviour)matrix[i,2].GetComponent(typeof(RobotBehaviour));
		            newBlock = 3002+i+4*Mathf.RoundToInt(Random.value*1000);// above the row's ids (1 to 3001), one column's own
		            
		            // r20.block == 0 skips a lane whose front robot already belongs to the row
		            // group, so no robot takes two ids.
		            if (r00.type == r10.type && r10.type == r20.type && r20.block == 0)
		            {
		                r00.block = (int)newBlock;
		                r10.block = (int)newBlock;
		                r20.block = (int)newBlock;
		                r00.blocksize = 3;
		                r10.blocksize = 3;
		                r20.blocksize = 3;
		                play = true;

                        if (r00.popped)
                            PropagatePop((int)newBlock);
                        else if (r10.popped)
                            PropagatePop((int)newBlock);
                        else if (r20.popped)
                            PropagatePop((int)newBlock);
		            }
		        }
		        
	            if (play)
                    s_group.Play();
	            else
	            	s_group.Stop();
		    }
		}
	}
	
	/// <summary>
	/// Returns robots that show a line can be made, or null. It checks in order: a front-row four,
	/// left three or right three; then any lane whose three robots match, scanning from lane 3 down
	/// to 0; then a cross-lane scan. Every cell must be filled, since no cell is checked for null.
	/// </summary>
	public UnityScript.Lang.Array hasLines()
	{
		int r0 = 0;
		int r1 = 0;
		int r2 = 0;
		bool tagged0 = false;
	    bool tagged1 = false;
	    bool tagged2 = false;
	    
	    UnityScript.Lang.Array arr0 = new UnityScript.Lang.Array();
	    UnityScript.Lang.Array arr1 = new UnityScript.Lang.Array();
	    UnityScript.Lang.Array arr2 = new UnityScript.Lang.Array();
	    
	    if (((RobotBehaviour)matrix[0,2].GetComponent(typeof(RobotBehaviour))).type == ((RobotBehaviour)matrix[1,2].GetComponent(typeof(RobotBehaviour))).type && ((RobotBehaviour)matrix[1,2].GetComponent(typeof(RobotBehaviour))).type == ((RobotBehaviour)matrix[2,2].GetComponent(typeof(RobotBehaviour))).type && ((RobotBehaviour)matrix[2,2].GetComponent(typeof(RobotBehaviour))).type == ((RobotBehaviour)matrix[3,2].GetComponent(typeof(RobotBehaviour))).type)
	    {
	        arr0.Add(matrix[0,2]);
	        arr0.Add(matrix[1,2]);
	        arr0.Add(matrix[2,2]);
	        arr0.Add(matrix[3,2]);
	        return arr0;
	    }
	    else if (((RobotBehaviour)matrix[0,2].GetComponent(typeof(RobotBehaviour))).type == ((RobotBehaviour)matrix[1,2].GetComponent(typeof(RobotBehaviour))).type && ((RobotBehaviour)matrix[1,2].GetComponent(typeof(RobotBehaviour))).type == ((RobotBehaviour)matrix[2,2].GetComponent(typeof(RobotBehaviour))).type)
	    {
	        arr0.Add(matrix[0,2]);
	        arr0.Add(matrix[1,2]);
	        arr0.Add(matrix[2,2]);
	        return arr0;
	    }
	    else if (((RobotBehaviour)matrix[1,2].GetComponent(typeof(RobotBehaviour))).type == ((RobotBehaviour)matrix[2,2].GetComponent(typeof(RobotBehaviour))).type && ((RobotBehaviour)matrix[2,2].GetComponent(typeof(RobotBehaviour))).type == ((RobotBehaviour)matrix[3,2].GetComponent(typeof(RobotBehaviour))).type)
	    {
	        arr0.Add(matrix[1,2]);
	        arr0.Add(matrix[2,2]);
	        arr0.Add(matrix[3,2]);
	        return arr0;
	    }
	    else
	    {
			for (int lane=3;lane>=0;lane--)
			{
				int laneType = ((RobotBehaviour)matrix[lane, 0].GetComponent(typeof(RobotBehaviour))).type;
				if (laneType == ((RobotBehaviour)matrix[lane, 1].GetComponent(typeof(RobotBehaviour))).type && laneType == ((RobotBehaviour)matrix[lane, 2].GetComponent(typeof(RobotBehaviour))).type)
				{
					if (laneType == Ref.ROBO1)
					{
						arr0.Add(matrix[lane, 0]);	
  						arr0.Add(matrix[lane, 1]);
	  					arr0.Add(matrix[lane, 2]);
						return arr0;
					}
					else if (laneType == Ref.ROBO2)
					{
						arr1.Add(matrix[lane, 0]);	
  						arr1.Add(matrix[lane, 1]);
	  					arr1.Add(matrix[lane, 2]);
						return arr1;
					}
						else if (laneType == Ref.ROBO3)
					{
						arr2.Add(matrix[lane, 0]);	
  						arr2.Add(matrix[lane, 1]);
	  					arr2.Add(matrix[lane, 2]);
						return arr2;
					}
				}
			}
			
			// Scans lanes left to right and takes, in each lane, the front-most robot of each
			// type; a type found in three consecutive lanes returns those three. Example: ROBO2 in
			// lanes 1, 2 and 3 but not lane 0 leaves arr1 empty after lane 0, then returns it once
			// lane 3 adds the third robot.
			for (int xx = 0;xx<=3;xx++)
	        {
	            for (int yy = 2;yy>=0;yy--)
	            {
	                if (((RobotBehaviour)matrix[xx,yy].GetComponent(typeof(RobotBehaviour))).type == Ref.ROBO1 && !tagged0)
	                {
	                    r0++;
	                    arr0.Add(matrix[xx,yy]);
	                    tagged0 = true;
	                    if (arr0.length > 2)
	                    {
	                        return arr0;
	                    }
	                }
	                if (((RobotBehaviour)matrix[xx,yy].GetComponent(typeof(RobotBehaviour))).type == Ref.ROBO2 && !tagged1)
	                {
	                    r1++;
	                    arr1.Add(matrix[xx,yy]);
	                    tagged1 = true;
	                    if (arr1.length > 2)
	                    {
	                        return arr1;
	                    }
	                }
	                if (((RobotBehaviour)matrix[xx,yy].GetComponent(typeof(RobotBehaviour))).type == Ref.ROBO3 && !tagged2)
	                {
	                    r2++;
	                    arr2.Add(matrix[xx,yy]);
	                    tagged2 = true;
	                    if (arr2.length > 2)
	                    {
	                        return arr2;
	                    }
	                }
	            }
	
	            // A type absent from this lane loses its run, so only consecutive lanes count; the
	            // per-lane flags then reset for the next lane.
	            if (!tagged0)
	            {
	                r0 = 0;
	                arr0.Clear();
	            }
	            if (!tagged1)
	            {
	                r1 = 0;
	                arr1.Clear();
	            }
	            if (!tagged2)
	            {
	                r2 = 0;
	                arr2.Clear();
	            }
	            
	            tagged0 = false;
	            tagged1 = false;
	            tagged2 = false;
	        }
	    	return null;
		}
	}
	
	/// <summary>
	/// Order matters: pullUp compacts and refills the grid and records the new robots, makePossible
	/// may retype them, and only then are groups and highlights computed on the final types.
	/// </summary>
	public void rebuildMatrix ()
	{
		if (!gameOver)
		{
			pullUp();
		
            makePossible();

			lineMatrix();
			highlightMatrix();
		}
	}
	
	/// <summary>
	/// For each pending, unlocked special type, picks a random robot of that type, makes it
	/// special, plays the effect at its Special child, clears the request and rearms the timer.
	/// With no robot of that type, the request stays for a later frame.
	/// </summary>
	public void makeSpecial()
	{
		RobotBehaviour roboB = null;
		UnityScript.Lang.Array lst;

		if (spawnSpecial1 && special1Unlocked)
		{
			// special type 1
			lst = new UnityScript.Lang.Array();
			for (int i = 0;i<4;i++)
			{
				for (int j = 0;j<3;j++)
				{
					if (matrix[i,j] != null)
					{
						roboB = (RobotBehaviour)matrix[i,j].GetComponent(typeof(RobotBehaviour));
						if (roboB.type == Ref.ROBO1)
							lst.Add(roboB);
					}
				}
			}
			if (lst.length > 0)
			{
				// Subtracting .01 keeps value 1 from producing an index equal to length, and the
				// clamp lifts the -1 that value 0 produces. Example: length 4 with value 1 gives
				// floor(3.99) = 3.
				int random = Mathf.FloorToInt((lst.length*Random.value)-.01f);
				random = Mathf.Clamp(random,0,lst.length-1);
				roboB = (RobotBehaviour)lst[random];
				roboB.makeSpecial();
				((specialFXBehaviour)GameObject.Find("SpecialFX").GetComponent(typeof(specialFXBehaviour))).Activate(roboB.transform.Find("Special").position.x,roboB.transform.Find("Special").position.y);
				spawnSpecial1 = false;
				armSpecial1Timer();
			}
		}
		
		if (spawnSpecial2 && special2Unlocked)
		{
			// special type 2
			lst = new UnityScript.Lang.Array();
			for (int i = 0;i<4;i++)
			{
				for (int j = 0;j<3;j++)
				{
					if (matrix[i,j] != null)
					{
						roboB = (RobotBehaviour)matrix[i,j].GetComponent(typeof(RobotBehaviour));
						if (roboB.type == Ref.ROBO2)
							lst.Add(roboB);
					}
				}
			}
			if (lst.length > 0)
			{
				int random = Mathf.FloorToInt((lst.length*Random.value)-.01f);
				random = Mathf.Clamp(random,0,lst.length-1);
				roboB = (RobotBehaviour)lst[random];
				roboB.makeSpecial();
				((specialFXBehaviour)GameObject.Find("SpecialFX").GetComponent(typeof(specialFXBehaviour))).Activate(roboB.transform.Find("Special").position.x,roboB.transform.Find("Special").position.y);
				spawnSpecial2 = false;
				armSpecial2Timer();
			}
		}
		
		if (spawnSpecial3 && special3Unlocked)
		{
			// special type 3
			lst = new UnityScript.Lang.Array();
			for (int i = 0;i<4;i++)
			{
				for (int j = 0;j<3;j++)
				{
					if (matrix[i,j] != null)
					{
						roboB = (RobotBehaviour)matrix[i,j].GetComponent(typeof(RobotBehaviour));
						if (roboB.type == Ref.ROBO3)
							lst.Add(roboB);
					}
				}
			}
			if (lst.length > 0)
			{
				int random = Mathf.FloorToInt((lst.length*Random.value)-.01f);
				random = Mathf.Clamp(random,0,lst.length-1);
				roboB = (RobotBehaviour)lst[random];
				roboB.makeSpecial();
				((specialFXBehaviour)GameObject.Find("SpecialFX").GetComponent(typeof(specialFXBehaviour))).Activate(roboB.transform.Find("Special").position.x,roboB.transform.Find("Special").position.y);
				spawnSpecial3 = false;
				armSpecial3Timer();
			}
		}
	}

    /// <summary>
    /// When no line is possible, all newly spawned robots are given one type and hasLines runs
    /// again; possibleStack can still be null afterwards.
    /// </summary>
    public void makePossible()
    {
        possibleStack = hasLines();
        if (possibleStack == null)
        {
            makePossiblePhase2();
            possibleStack = hasLines();
        }
    }
	
	/// <summary>
	/// val lies from 1 to 3. Every robot in spawnStack takes that type and replays its entrance
	/// with the current combo.
	/// </summary>
	public void makePossiblePhase2()
	{
        GameObject robot = null;
		RobotBehaviour roboB = null;
		int val = (int)Mathf.Round(1+Random.value*2);
		for (int i = 0; i < spawnStack.length; i++)
		{
            robot = spawnStack[i] as GameObject;
			roboB = (RobotBehaviour)robot.GetComponent(typeof(RobotBehaviour));
			roboB.MakeType(val);

			roboB.Play(false, heightmanager.combo);
			roboB.Activate();
		}
	}

	/// <summary>
	/// For each lane, walks from the front row back, counting empty cells and shifting each robot
	/// forward by the count of empties in front of it. The top nullCount rows are then exactly the
	/// vacated ones; they get new robots, which also replace stale references left at old
	/// positions. Example: rows 0,1,2 holding A, empty, C; C stays, A moves to row 1, and row 0
	/// gets a new robot.
	/// </summary>
	public void pullUp()
	{
		s_group.Stop();
		
		// Cleared on each rebuild so that spawnStack holds only this round's new robots.
		spawnStack.Clear();
	    for (int x = 0; x < 4; x++)
	    {
	        int nullCount = 0;
	        for (int y = 2; y >= 0; y--)
	        {
	            if (matrix[x,y] == null)
	            {
	                nullCount++;
	            }
	            else
	            {
	                matrix[x,y+nullCount] = matrix[x,y];
	                moveTo(x,y,x,y+nullCount,matrix[x, y]);
	            }
	        }
	        for (int z = 0; z < nullCount; z++)
	        {
	            matrix[x,z] = SpawnInstantRobot(x,z,false);
	            spawnStack.Add(matrix[x,z]);
	        }
	    }
	}
	
	/// <summary>
	/// Moves every robot's world y by amount and adds amount to the running offset in matrixpos.
	/// </summary>
	public void Bounce(float amount)
	{
	    matrixpos += amount;
	    for (int x = 0; x < 4; x++)
	    {
	        for (int y = 0; y < 3; y++)
	        {
	            if (matrix[x,y] != null)
	            {
	                Vector3 pos = matrix[x,y].gameObject.transform.position;
		            pos.y += amount;
		            matrix[x,y].gameObject.transform.position = pos;
	            }
	        }
	    }
	}
	
	/// <summary>
	/// Highlights show only outside the tutorial.
	/// </summary>
	public void highlightMatrix()
	{
		if (Prefs.GetTutorial() == 0)
		    ((FirstLineBehaviour)GameObject.Find("HighLights").GetComponent(typeof(FirstLineBehaviour))).Highlight();
	}
	
	public void DisableHighlightMatrix()
	{
        ((FirstLineBehaviour)GameObject.Find("HighLights").GetComponent(typeof(FirstLineBehaviour))).DisableAll();
	}

    public void Main()
    {
    }
}
