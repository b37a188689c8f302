/*
 * Runs a pooled falling obstacle through a warning phase and then a drop. Begin starts a timer and
 * plays a first warning animation. Update switches to a second warning 0.7 s before the delay
 * ends, hands the warning object back to WarningPool, and starts the fall. While falling, the
 * obstacle moves down at SPEED units per second and drags Felix along once he has been hit. Free
 * returns the obstacle to its pool and asks the RiseScene spawner to rebuild its matrix.
 */
using UnityEngine;

[System.Serializable]
public class ObstacleBehaviour : MonoBehaviour {
	
	SceneManage SceneManager;
	public bool moving = false;
	public bool waiting = false;
	public ObjectPool pool;
	public float delay = 0;
	public float delayTime = 0;
	public float amount = 0;
	public GameObject felix;
	public bool hitFelix  = false;
	public tk2dSpriteAnimator warning;
	public bool fullWarning;

	[System.NonSerialized]
	public static float SPEED = 3500;

	public virtual void Start(){
		Vector3 startPos = transform.position;
		startPos.x = Coords.trashXElevator;
		transform.position = startPos;
		SceneManager = (SceneManage)GameObject.Find("Scene").GetComponent(typeof(SceneManage));
		felix = GameObject.Find("Felix");
	}

	public virtual void Update(){
		UpdateSpeed();
		if (moving) {
			// If the scene has dropped below Rising while the obstacle is moving, the obstacle is
			// freed at once instead of falling.
			if (SceneManager.CurrentScene >= SceneManage.Rising) {
					Vector3 pos = transform.position;
					pos.y -= SPEED*Time.deltaTime;
					transform.position = pos;
					if (hitFelix) {
						Vector3 felixPos = felix.transform.position;
						felixPos.y -= SPEED*Time.deltaTime;
						felix.transform.position = felixPos;
					}
				// Frees the obstacle once the sprite's top edge (y plus bounds height) is at or
				// below 0; for example, y -50 with height 40 gives -10.
				if (!(transform.position.y + ((tk2dSprite)gameObject.GetComponent(typeof(tk2dSprite))).GetBounds().size.y > 0)) Free ();
			}
			else Free ();
		}
		if (waiting){
			delayTime += Time.deltaTime;
			// With a delay of 3, Warning2 starts when delayTime reaches 2.3; fullWarning keeps it
			// from restarting every frame.
			if (delayTime >= delay-0.7f && !fullWarning){
				fullWarning = true;
				warning.Play ("Warning2");
			}
			if (delayTime >= delay) {
				waiting = false;
				moving = true;
				Vector3 warningPos = warning.gameObject.transform.position;
				warningPos.z = -1000;
				warning.gameObject.transform.position = warningPos;
				GameObject.Find ("WarningPool").GetComponent<ObjectPool>().FreeRobot(warning.gameObject);
			}
		}
	}


	public virtual void Free()
	{
		Vector3 pos = transform.position;
		pos.x = Coords.trashXElevator;
		transform.position = pos;
		waiting = false;
		moving = false;
		pos = transform.position;
		pos.x = Coords.totalWidth() + 1000;
		transform.position = pos;
		pool.FreeRobot(gameObject);
		GameObject.Find ("RiseScene").GetComponent<RobotSpawner>().rebuildMatrix();
		hitFelix  = false;
	}

	public virtual void Begin(float delayI, tk2dSpriteAnimator warningI)
	{
		moving = false;
		waiting = true;
		delay = delayI;
		warning = warningI;
		delayTime = 0;
		warning.active = true;
		warning.Play ("Warning1");
		fullWarning = false;
	}

	public virtual void OnTriggerEnter(Collider other){
		// Robots are only exploded during the fall, not while the warning is showing.
		if (other.tag == "robot" && moving){
			((RobotSpawner)GameObject.Find ("RiseScene").GetComponent(typeof(RobotSpawner))).ExplodeSingle(other.gameObject);
		}
		// hitFelix limits the hit to once per drop; Free clears it so the next drop can hit again.
		if (other.tag == "player" && !hitFelix) {
			((FelixBehaviour)GameObject.Find("Felix").GetComponent(typeof(FelixBehaviour))).ElevatorHit();
			hitFelix = true;
		}
	}

	public virtual void UpdateSpeed()
	{
		float playerHeight = ((HeightManage)GameObject.Find("Scene").GetComponent(typeof(HeightManage))).player_height;
	}

	public virtual void Interrupt()
	{
		// Only a waiting obstacle is cancelled; one that is already falling continues.
		if (waiting){
			Free ();
			Vector3 warningPos = warning.gameObject.transform.position;
			warningPos.z = -1000;
			warning.gameObject.transform.position = warningPos;
			warning.active = false;
		}
	}
}
