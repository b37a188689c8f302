/*
 * Once activated, this periodically places a warning marker and an elevator obstacle in one of two
 * lanes, both taken from pools. StartSpawning stamps the start time, and Update calls
 * SpawnObstacle once more than spawnTime seconds have passed. Each spawn restamps that time.
 * StopSpawning halts this and interrupts only the most recently spawned elevator.
 */
using System;

public class ObstacleSpawner : UnityEngine.MonoBehaviour
{
	public ObjectPool ElevatorPool;
	private HeightManage heightmanager;
	private ObjectPool warningpool;
	private float startTimer;
	private float currentTimer;
	private float spawnTime;
	public bool activated;
	private ObstacleBehaviour lastElevator;
	
	public ObstacleSpawner()
	{
		// Seconds between spawns, compared against Time.time differences.
		spawnTime = 10;
	}

	public virtual void Start()
	{
		heightmanager = (HeightManage)UnityEngine.GameObject.Find("Scene").GetComponent(typeof(HeightManage));
	}

	public virtual void StartSpawning()
	{
		activated = true;
		startTimer = UnityEngine.Time.time;
	}

	public virtual void StopSpawning()
	{
		activated = false;
		if (lastElevator != null)
			lastElevator.Interrupt();
	}

	public virtual void Update()
	{
		currentTimer = UnityEngine.Time.time;
		if (activated && currentTimer - startTimer > spawnTime)
		{
			SpawnObstacle();
		}
	}

	public virtual void SpawnObstacle()
	{
		float leftEdge = Coords.getEdgeLeft();
		float gameWidth = Coords.gameWidth();
		float spacing = gameWidth / 4;
		int side = UnityEngine.Mathf.RoundToInt(UnityEngine.Random.value);
		// side is 0 or 1, so x lands a quarter or three quarters across; with left edge -4 and
		// width 8 this gives -2 or 2.
		float xPosit = leftEdge + spacing + 2 * spacing * side;
		UnityEngine.GameObject warningitem = warningpool.GetRobotForUse();
		warningitem.transform.parent = UnityEngine.GameObject.Find("Anchor").transform;
		warningitem.transform.localPosition = new UnityEngine.Vector3(xPosit, 0.0f, 1.0f);
		((WarningBehaviour)warningitem.GetComponent(typeof(WarningBehaviour))).pool = warningpool;
		// Restamping here makes Update wait another full spawnTime before the next spawn.
		startTimer = UnityEngine.Time.time;
		UnityEngine.GameObject elevatoritem = ElevatorPool.GetRobotForUse();
		elevatoritem.transform.position = new UnityEngine.Vector3(xPosit, Coords.totalHeight(), (float)Coords.zObstacles);
		// Only this latest elevator is remembered, so earlier ones are not interrupted by
		// StopSpawning.
		lastElevator = (ObstacleBehaviour)elevatoritem.GetComponent(typeof(ObstacleBehaviour));
		lastElevator.pool = ElevatorPool;
		lastElevator.Begin(3, (tk2dSpriteAnimator)warningitem.GetComponent(typeof(tk2dSpriteAnimator)));
	}
}
