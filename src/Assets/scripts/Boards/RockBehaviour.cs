/*
 * Drives a rock sprite that rises up the screen each frame once Climb sets it active. Start
 * records its spawn point and picks random speeds, and Restart puts it back there and leaves it
 * idle. A rock named RockS1 loops from the top back to below the bottom while spinning fast. Any
 * other rock makes a short fast leap, then drifts upward at a speed that depends on its height.
 */
using System;
using UnityEngine;

[Serializable]
public class RockBehaviour : MonoBehaviour {
  public bool activated;
  public float posX, posY, rotation, sizeY;
  public float smallSpeed, bigSpeed;
  public float climbtime, climbdelta, jumpspeed;

  public RockBehaviour () {
    this.climbdelta = 3000;
    this.jumpspeed = 1500f;
  }

  // Use this for initialization
  public virtual void  Start () {
    this.posX = base.transform.position.x;
    this.posY = base.transform.position.y;

    this.sizeY = (base.GetComponent(typeof(tk2dSprite)) as tk2dSprite).GetBounds().size.y;
    // Between 400 and 800 units per second; the rotation below lands between -15 and 15 degrees
    // per second.
    this.smallSpeed = UnityEngine.Random.value * 400 + 400;
    // Speed scales with the starting height: y = 800 gives 40 * 800 / 400 = 80 units per second.
    this.bigSpeed = 40 * base.transform.position.y / 400;
    this.rotation = (-0.5f + UnityEngine.Random.value) * 30;
  }

  // Update is called once per frame
  public virtual void  Update () {
    if(this.activated) {
      if(base.name == "RockS1")
      {
        base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + smallSpeed * Time.deltaTime, base.transform.position.z);
        if(base.transform.position.y > Coords.totalHeight())
        {
          // Placing it a full sprite height below zero lets it re-enter from beneath; sizeY comes
          // from Start, so Start must run before the first active Update.
          base.transform.position = new Vector3(base.transform.position.x, -sizeY, base.transform.position.z);
        }
        base.transform.Rotate(Vector3.forward * Time.deltaTime * 300, Space.World);
			} else {
        climbtime = climbtime + Time.deltaTime;
        // For the first 0.2 seconds after activation, the rock leaps at jumpspeed and spins three
        // times faster.
        if(climbtime >= 0.2f)
        {
          base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + this.bigSpeed * Time.deltaTime, base.transform.position.z);
          base.transform.Rotate(Vector3.forward * Time.deltaTime * rotation, Space.World);

				} else {
          base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + jumpspeed* Time.deltaTime, base.transform.position.z);
          // After the first frame's 1500 units per second, the speed is reset so the next step
          // moves about 250 / 80 = 3.125 units when frame times are even.
          jumpspeed = 250/ (80 * Time.deltaTime);
          base.transform.Rotate(Vector3.forward * Time.deltaTime * rotation * 3, Space.World);
				}
      }
		}
  }
    
    /// <summary>
    /// Restores the position saved by Start and the leap state, so a later Climb replays the leap;
    /// smallSpeed, bigSpeed and rotation keep their values.
    /// </summary>
    public virtual void  Restart () {
    this.jumpspeed = 1500f;
    this.activated = false;
      base.transform.position = new Vector3(posX, base.transform.position.y, base.transform.position.z);
      base.transform.position = new Vector3(base.transform.position.x, posY, base.transform.position.z);
      climbtime = 0;
  }

  public virtual void  Climb () {
    this.activated = true;
  }

  public virtual void  Main () {}
}
