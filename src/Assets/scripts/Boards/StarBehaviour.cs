/*
 * A pooled star moves downward once Move is called. Each frame it falls by 0.6 of the player
 * speed, scaled by Coords.getY. Free resets its state, returns it to StarPool and starts a random
 * clip. Start registers AnimComplete as the animator's completion callback, so a finished clip
 * also leads to Free.
 */
using System;
using UnityEngine;

[Serializable]
public class StarBehaviour : MonoBehaviour {
  private bool moving;
	
  private HeightManage heightmanager;

  private tk2dSpriteAnimator spriteComp;
	
  private GameObject felix;
  private FelixBehaviour felixB;

  public int lane;

  private bool caught;
  public StarBehaviour () {
    // A lane of -2 marks an idle star, and Free restores this value.
    this.lane = -2;
  }

  // Use this for initialization
  public virtual void  Start () {
    this.heightmanager = GameObject.Find("Scene").GetComponent(typeof(HeightManage)) as HeightManage;
    this.spriteComp = this.gameObject.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
    spriteComp.AnimationCompleted = AnimComplete;
    felixB = GameObject.Find("Felix").GetComponent(typeof(FelixBehaviour)) as FelixBehaviour;
  }
	
	// Update is called once per frame
  public virtual void  Update () {
    if (moving) {
      // For example, with player_speed 500 at the default resolution and a 0.02 s frame, the star
      // drops 500 × 0.02 × 0.6 = 6 units.
      base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - Coords.getY(heightmanager.player_speed) * Time.deltaTime * 0.6f, base.transform.position.z);
      if (base.transform.position.y >= Coords.totalHeight())
        this.Free();
    }
  }

  public virtual void  Move () {
    this.moving = true;
  }

  public virtual void  OnTriggerEnter (Collider other) {
		
  }
	
    
  public virtual void  Free () {
    this.caught = false;
    this.lane = -2;
    this.moving = false;
    // This places the star one sprite height below y = 0.
    base.transform.position = new Vector3(base.transform.position.x, 0 - (this.gameObject.GetComponent(typeof(tk2dSprite)) as tk2dSprite).GetBounds().size.y, base.transform.position.z);
    (GameObject.Find("StarPool").GetComponent(typeof(ObjectPool)) as ObjectPool).FreeRobot(this.gameObject);
    // Each reuse picks one of the two clips with even odds.
    if (UnityEngine.Random.value > 0.5f)
      spriteComp.Play("Scrap1");
    else
      spriteComp.Play("Scrap2");
  }
  public virtual void  AnimComplete (tk2dSpriteAnimator anim, tk2dSpriteAnimationClip currentClip) {
    this.Free();
  }

  public virtual void  Main () {}
}
