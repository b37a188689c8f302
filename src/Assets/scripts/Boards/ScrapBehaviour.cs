/*
 * A pooled scrap piece that, once activated, moves toward a target in up to two phases. Activate
 * first eases it toward the fixed spread point (SPREADX, SPREADY) and then, after a delay, toward
 * the GUI's scrapPos. ActivateFall skips the spread and heads straight for scrapPos. Update drives
 * both phases from the flags and reports the catch to HeightManage. Free clears every flag and
 * velocity, returns the object to ScrapPool and parks it at Coords.trashXScrap, so it can be
 * activated again.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrapBehaviour : MonoBehaviour {
  public bool activated;
  public GameObject fist;
  public float speedX, speedY; //indicate the speed of the movement of the scraps
  public float SPREADX, SPREADY; //the x,y limits of the spreading;

  private bool spreading;
  private bool catching;
  private float moveTime;
  private float rotSpeed;
  private ObjectPool scrapPool;
  private float roundDelay;
  private float randSpread;
  private SceneManage scene;
  private tk2dSprite spriteComp;
  private Vector3 velocity, spreadVelocity; //smoothing velocities of the catch and the spread, kept between frames

  public int sign;
  public Vector3 target;
  public HeightManage height;
  [NonSerialized]
  public static float MAX_V = Coords.getX(1400), ACCELY = Coords.getX(100), ACCELX = Coords.getX(50);
	
	// Use this for initialization
	public virtual void  Start () {
    this.spriteComp = this.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
    this.scene = GameObject.Find("Scene").GetComponent(typeof(SceneManage)) as SceneManage;
    this.height = GameObject.Find("Scene").GetComponent(typeof(HeightManage)) as HeightManage;
    this.fist = GameObject.Find("FistCollider");
    this.scrapPool = GameObject.Find("ScrapPool").GetComponent(typeof(ObjectPool)) as ObjectPool;
    transform.position = new Vector3(transform.position.x, transform.position.y, Coords.zScrap);
    // A random sign and a magnitude between 200 and 1200 give each scrap its own spin direction
    // and speed.
    if (UnityEngine.Random.value >= 0.5f)
      this.rotSpeed = 200 + UnityEngine.Random.value*1000;
    else         	
      this.rotSpeed = -200 - UnityEngine.Random.value*1000;
  } 
	
	// Update is called once per frame
    public virtual void  Update () {
    if (this.activated) {
      // This counts time since activation; Free resets it to zero, so reused scraps start their
      // delay fresh.
      this.moveTime += Time.deltaTime;
      if (this.catching) {
        float smoothTime = 0.05f;
        base.transform.position = Vector3.SmoothDamp(base.transform.position, this.target, ref velocity, smoothTime);
        // Once the scrap is within 40 units vertically of the target, it is handed to
        // HeightManage.caughtScrap. The horizontal distance is not checked.
        if (UnityEngine.Mathf.Abs(base.transform.position.y - this.target.y) <= 40)
          this.height.caughtScrap(base.gameObject);
      }
		 
      if (this.spreading) {
        float smoothTime = 0.09f;
        // The spread point keeps the scrap depth, so only x and y are damped.
        Vector3 spreadTarget = new Vector3(this.SPREADX, this.SPREADY, (float)Coords.zScrap);
        base.transform.position = Vector3.SmoothDamp(base.transform.position, spreadTarget, ref spreadVelocity, smoothTime);
        // The phase switch happens when elapsed time reaches the delay. For example, with delayI
        // 0.5 and randSpread 0.2 the scrap spreads for 0.7 s and then heads to the target.
        if (this.moveTime >= this.roundDelay) {
          this.spreading = false;
          this.catching = true;
        }
      }
      // The tint is reapplied every frame, so leaving frenzy restores white immediately.
      if (scene.frenzy)
        this.spriteComp.color = scene.colorPipe;
      else
        this.spriteComp.color = Color.white;
    }
    
      
  }
    
    
    public virtual void  Free () {
    this.moveTime = 0;
    // The damping velocities are zeroed so a reused scrap does not inherit the previous run's
    // momentum.
    this.velocity = this.spreadVelocity = Vector3.zero;
    this.spreading = false;
    this.catching = false;
    this.activated = false;
    this.scrapPool.FreeRobot(base.gameObject);
    base.transform.position = new Vector3(Coords.trashXScrap, base.transform.position.y, base.transform.position.z);
  }
    
    /* Scrap jumps around and finally falls down. Use delay to create shower effect. */
    public virtual void  Activate (float delayI) {
    this.target = (GameObject.Find("GUI").GetComponent(typeof(GUIPlay)) as GUIPlay).scrapPos;
    // Copying the current z keeps the scrap at its render depth while SmoothDamp moves it.
    this.target.z = this.transform.position.z;
    // A random extra of 0 to 0.3 s staggers scraps that share the same delayI, giving the shower
    // effect.
    this.randSpread = UnityEngine.Random.value * 0.3f;
    this.roundDelay = delayI + this.randSpread;
    this.activated = true;
    this.spreading = true;
  }

  public virtual void  ActivateFall () {
    this.target = (GameObject.Find("GUI").GetComponent(typeof(GUIPlay)) as GUIPlay).scrapPos;
    this.target.z = this.transform.position.z;
    this.catching = true;        
    this.activated = true;
    
    
  }
    
    public virtual void  Main () {}
}
