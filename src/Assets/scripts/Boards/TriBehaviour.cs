/*
 * Moves a pooled triangle sprite upward at a random speed while the spawner's tricolor alpha is
 * nonzero, tinting it with the scene's pipe colour and that alpha. Positions wrap between -200 and
 * the total screen height. Once the alpha is zero, the sprite turns fully transparent and is
 * handed back to TriSpawner through Free, which repeats on each frame that this Update still runs.
 */
using System;
using UnityEngine;

[Serializable]
public class TriBehaviour : MonoBehaviour {
		
  private bool up;
  private TriSpawner spawner;
  private SceneManage scene;
  private float rand;
  private tk2dSprite spritecomp;
		
  /* if up going up */
  public TriBehaviour () {
    this.up = true;
  }
	
	// Use this for initialization
  public virtual void  Start () {
    this.spawner = GameObject.Find("RiseScene").GetComponent(typeof(TriSpawner)) as TriSpawner;
    this.scene = GameObject.Find("Scene").GetComponent(typeof(SceneManage)) as SceneManage;
    // Speed between 100 and 900 units per second.
    this.rand = UnityEngine.Random.value * 800 + 100;
    this.spritecomp = GetComponent(typeof(tk2dSprite)) as tk2dSprite;
  }
	
	// Update is called once per frame
  public virtual void  Update () {
		
    if (this.spawner.tricolor.a != 0) {
      if (this.up) {
        // The wrap check runs before the move, so a sprite can stay one frame past the edge.
        if (base.transform.position.y > Coords.totalHeight())
          this.exitUp();
      } else {
        if (base.transform.position.y < -200)
          this.exitDown();
      }
			
      base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + this.rand * Time.deltaTime, base.transform.position.z);
      spritecomp.color = new Color(this.scene.colorPipe.r, this.scene.colorPipe.g, this.scene.colorPipe.b, this.spawner.tricolor.a);
    } else {
      spritecomp.color = new Color(this.scene.colorPipe.r, this.scene.colorPipe.g, this.scene.colorPipe.b, 0f);
      this.Free();
    }
  }

  public virtual void  exitDown () {
    base.transform.position = new Vector3(base.transform.position.x, Coords.totalHeight(), base.transform.position.z);
  }

  public virtual void  exitUp () {
    base.transform.position = new Vector3(base.transform.position.x, -200, base.transform.position.z);
  }

  public virtual void  Free () {
    this.spawner.Free(this.gameObject);
  }

  public virtual void  Main () {}
}
