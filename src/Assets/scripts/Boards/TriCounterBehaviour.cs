/*
 * Finds, by name, three circle objects, their inner sprites and the RobotSpawner on the RiseScene
 * object when it starts, and maps colour codes to colours; it does nothing per frame. Start must
 * run before the cached references are used, and each lookup needs the named object to exist.
 */
using System;
using UnityEngine;

[Serializable]
public class TriCounterBehaviour : MonoBehaviour {
  private GameObject circle1out;
  private GameObject circle2out;
  private GameObject circle3out;
  private tk2dSprite circle1in;
  private tk2dSprite circle2in;
  private tk2dSprite circle3in;
  private tk2dSprite glow;
  private RobotSpawner spawner;
  public TriCounterBehaviour () {
  }

  // Use this for initialization
  public virtual void  Start () {
    this.circle1out = GameObject.Find("Circle1");
    this.circle2out = GameObject.Find("Circle2");
    this.circle3out = GameObject.Find("Circle3");
    this.circle1in = GameObject.Find("Circle1In").GetComponent(typeof(tk2dSprite)) as tk2dSprite;
    this.circle2in = GameObject.Find("Circle2In").GetComponent(typeof(tk2dSprite)) as tk2dSprite;
    this.circle3in = GameObject.Find("Circle3In").GetComponent(typeof(tk2dSprite)) as tk2dSprite;
    this.spawner = GameObject.Find("RiseScene").GetComponent(typeof(RobotSpawner)) as RobotSpawner;
  }
	
	// Update is called once per frame
  public virtual void  Update () {
		
  }

  /// <summary>
  /// Codes 1, 2 and 3 give green, blue and red; 0 and any other value give transparent black, so an
  /// out-of-range code is fully invisible.
  /// </summary>
  public virtual Color GetColor (int type) {
    switch (type) {
      case 0:
        return new Color(0f, 0f, 0f, 0f);
      case 1:
        return Color.green;
      case 2:
        return Color.blue;
      case 3:
        return Color.red;
      default:
        return new Color(0f, 0f, 0f, 0f);
    }
  }

  public virtual void  Main () {}
}
